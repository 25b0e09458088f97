/*
 * Wraps file paths in FileName objects whose properties query System.IO on every access, and keeps
 * them in a FileNameList. The list sorts by full path and finds entries by name, treating a UNC
 * path and a local path as one file when their size, timestamps and attributes match.
 * MstnInteropQueryHandler is a lazily created singleton that, after InitIndexManager has run,
 * hands out one cached DgnIndexECQueryHelper per host name. Each helper uses the directory map in
 * its DgnIndexerConfig to translate between server-local directories and \\host\share paths, and
 * rewrites the FILEPATH values in query results to the UNC form. The remaining classes hold line
 * style, sheet, recent-command and named-expression keyword data, some of it around native model
 * pointers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using System.Reflection;

using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;


namespace Bentley.Internal.MstnPlatformNET
{




/// <summary>
/// Extends ArrayList. The typed Add, Insert and Remove only forward to the base, and FindByName's
/// foreach casts every item to FileName, so the list is expected to hold FileName objects only.
/// </summary>
[System.Reflection.DefaultMember ("Item")]
public class FileNameList : System.Collections.ArrayList
{
    public int Add (FileName fileName)
    {
    return base.Add (fileName);
    }

    /// <summary>
    /// Returns the first matching entry in list order, or null. When the query and the entry agree
    /// on being UNC or local, their strings are compared whole and case-insensitively with no
    /// normalization, so C:\A.dgn matches c:\a.dgn but not C:\x\..\A.dgn. When they differ, both
    /// files are inspected on disk instead. For example, \\srv\share\a.dgn matches a stored
    /// C:\data\a.dgn when both files exist and their metadata agrees.
    /// </summary>
    public FileName FindByName (string fileName)
    {
    // The empty list returns before fileName is read, so a null argument only throws once the list
    // has entries.
    if (Count < 1)
        { return null; }

    // Created lazily, at most once per call, and reused for every mixed-kind entry.
    System.IO.FileInfo myFileInfo = null;
    System.IO.FileInfo fileInfo;

    // A path counts as remote exactly when it starts with two backslashes.
    bool isRemotePath = fileName.StartsWith ("\\\\");

    foreach (FileName currentFileName in this)
        {
            
        bool currentIsRemotePath = currentFileName.StoredName.StartsWith ("\\\\");
        if (currentIsRemotePath != isRemotePath)
            {
            // Check to see if the file we are looking for is 
            // this file , but via a different path (and the same size and time stamp)
            
            try
                {
                if (null == myFileInfo)
                    { myFileInfo = new System.IO.FileInfo (fileName); }

                // FileInfo does not throw for missing files, so Exists guards the comparison.
                // Malformed paths do throw, and the catch then moves on to the next entry.
                fileInfo = new System.IO.FileInfo(currentFileName.StoredName);

                if (null != myFileInfo && myFileInfo.Exists)
                    {
                    if (null != fileInfo && fileInfo.Exists)
                        {
                        // All five properties must be equal, and the two timestamps must match to
                        // the tick.
                        if (fileInfo.Length == myFileInfo.Length &&
                            fileInfo.IsReadOnly == myFileInfo.IsReadOnly &&
                            fileInfo.CreationTime == myFileInfo.CreationTime &&
                            fileInfo.LastWriteTime == myFileInfo.LastWriteTime &&
                            fileInfo.Attributes == myFileInfo.Attributes)
                            {
                            string name1 = myFileInfo.Name;
                            string name2 = fileInfo.Name;
                            
                            // The file names are checked only after the metadata matches, so a
                            // copy under another name never matches.
                            if (0 == String.Compare (name2, name1, StringComparison.InvariantCultureIgnoreCase))
                                { return currentFileName; }
                            }
                        }
                    }
                }
            catch (Exception) { continue; }
            }
        else
            {
            if (0 == String.Compare (currentFileName.StoredName, fileName, StringComparison.InvariantCultureIgnoreCase))
                { return currentFileName; }
            }
        }
    GC.KeepAlive (this);
    return null;
    }

    public void Insert (int index, FileName fileName)
    {
    base.Insert (index, fileName);
    }

    public void Remove (FileName fileName)
    {
    base.Remove (fileName);
    }

    /// <summary>
    /// Replaces the parameterless ArrayList.Sort with an ascending FileNameListSorter sort, so
    /// callers of the base signature also get full-path ordering. Lists of zero or one item are
    /// left untouched.
    /// </summary>
    public override void Sort ()
    {
    if (Count > 1) { Sort (true); }
    }

    public void Sort (bool sortAscending)
    {
    // ArrayList.Sort is not stable, so entries with equal full names may swap places.
    if (Count > 1) { System.Collections.IComparer myComparer = new FileNameListSorter (sortAscending); base.Sort (myComparer); }
    }
}

}

namespace Bentley.DgnIndexer
{

/// <summary>
/// Pairs a directory on the index server's own disk with a share name. The host is not stored here:
/// GetDirectoryMap forms \\host\ plus UncName from the helper's host name. ExtensionData carries
/// unknown members through a serialization round trip.
/// </summary>
[System.Runtime.Serialization.DataContract ()]
internal class DirectoryMapEntry : System.Runtime.Serialization.IExtensibleDataObject
    {
    private System.Runtime.Serialization.ExtensionDataObject m_extensionDataObject;

    private string m_localDirectory;
    private string m_uncName;
    private bool m_isRecursive;

    [System.Runtime.Serialization.DataMember ()]
    public virtual string LocalDirectory { get { return m_localDirectory; } set { m_localDirectory = value; } }
    [System.Runtime.Serialization.DataMember ()]
    public virtual string UncName { get { return m_uncName; } set { m_uncName = value; } }
    [System.Runtime.Serialization.DataMember ()]
    public virtual bool IsRecursive { get { return m_isRecursive; } set { m_isRecursive = value; } }

    public virtual System.Runtime.Serialization.ExtensionDataObject ExtensionData { get { return m_extensionDataObject; } set { m_extensionDataObject = value; } }
    }


    /// <summary>
    /// Configuration data contract for the index server. DirectoryMap and ExtensionList drive
    /// GetDirectoryMap and IsPathSupported. Either may be null, and those methods then treat every
    /// path as unmapped or unsupported.
    /// </summary>
    [System.Runtime.Serialization.DataContract()]
internal class DgnIndexerConfig : System.Runtime.Serialization.IExtensibleDataObject
    {
    private System.Runtime.Serialization.ExtensionDataObject m_extensionDataObject;

    private string m_connectionString;
    private int m_version;
    private DirectoryMapEntry[] m_directoryMap;
    private string m_location;
    private string[] m_extensionList;

    [System.Runtime.Serialization.DataMember()]
    public virtual string ConnectionString { get { return m_connectionString; } set { m_connectionString = value; } }
    [System.Runtime.Serialization.DataMember()]
    public virtual string Location { get { return m_location; } set { m_location = value; } }
    [System.Runtime.Serialization.DataMember()]
    public virtual int Version { get { return m_version; } set { m_version = value; } }
    public virtual System.Runtime.Serialization.ExtensionDataObject ExtensionData { get { return m_extensionDataObject; } set { m_extensionDataObject = value; } }
    [System.Runtime.Serialization.DataMember()]
    public virtual DirectoryMapEntry[] DirectoryMap { get { return m_directoryMap; } set { m_directoryMap = value; } }
    [System.Runtime.Serialization.DataMember()]
    public virtual string[] ExtensionList { get { return m_extensionList; } set { m_extensionList = value; } }
    }


/// <summary>
/// Status data contract. Of its fields, only QueueLength is exchanged.
/// </summary>
[System.Runtime.Serialization.DataContract()]
internal class DgnIndexerStatus : System.Runtime.Serialization.IExtensibleDataObject
    {
    private System.Runtime.Serialization.ExtensionDataObject m_extensionDataObject;
    private int m_queueLength;
    private int m_indexSize;

    public virtual System.Runtime.Serialization.ExtensionDataObject ExtensionData { get { return m_extensionDataObject; } set { m_extensionDataObject = value; } }
    [System.Runtime.Serialization.DataMember()]
    public virtual int QueueLength { get { return m_queueLength; } set { m_queueLength = value; } }
    }

}


namespace Bentley.DgnIndexer
{

using Bentley.MstnPlatformNET;
using Bentley.ECSystem;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Repository;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Schema;

internal partial class DgnIndexECQueryHelper : IDisposable
    {
    /// <summary>
    /// The constructor sets these to null. Members that read m_config treat null as having no
    /// configuration.
    /// </summary>
    private ECSession m_session;
    private RepositoryConnection m_repoConnection;
    private RepositoryConnectionRemoteServiceProxy m_repoProxy;
    private Bentley.EC.Persistence.PersistenceServiceProxy m_persistanceProxy;
    private IECSchema m_schema;
    private object m_schemaContext;
    private DgnIndexerConfig m_config;

    /// <summary>
    /// Serves as the key in MstnInteropQueryHandler's cache and as the server part of every
    /// \\host\share prefix.
    /// </summary>
    private string m_hostname;
    private int m_port;

    /// <summary>
    /// Returns the first entry in array order whose prefix fits, so overlapping entries resolve by
    /// position. Local paths match on LocalDirectory. UNC paths skip entries without a UncName;
    /// with getServerLocalPath false they must start with \\host\UncName, and with true they are
    /// tested against LocalDirectory. The tests are case-insensitive string prefixes, so C:\Data
    /// also matches C:\Data2\x.dgn.
    /// </summary>
    private DirectoryMapEntry GetDirectoryMap (string path, bool getServerLocalPath)
        {
        if (null == m_config) { return null; }

        if (String.IsNullOrEmpty (path)) { GC.KeepAlive (this); return null; }

        bool isRemotePath = false;
        if (!path.StartsWith ("\\\\")) { isRemotePath = false; } else { isRemotePath = true; }

        DirectoryMapEntry[] directoryMap = m_config.DirectoryMap;
        if (null == directoryMap) { GC.KeepAlive (this); return null; }
        for (int mapIndex = 0; mapIndex < directoryMap.Length; mapIndex++)
            {
            DirectoryMapEntry mapEntry = directoryMap[mapIndex];
            if (isRemotePath)
                {
                if (String.IsNullOrEmpty (mapEntry.UncName)) { continue; }
                if (!getServerLocalPath)
                    {
                    // For example, with host srv and UncName dgn the prefix is \\srv\dgn, which
                    // \\SRV\dgn\a.dgn matches.
                    string uncJoin = "\\\\" + m_hostname + '\\';
                    if (path.StartsWith (uncJoin + mapEntry.UncName, StringComparison.InvariantCultureIgnoreCase))
                        { return mapEntry; /* we already have the right path */ }
                    }
                else
                    {
                    if (path.StartsWith (mapEntry.LocalDirectory, StringComparison.InvariantCultureIgnoreCase)) { return mapEntry; }
                    }
                }
            else
                {
                if (String.IsNullOrEmpty (mapEntry.LocalDirectory)) { continue; }
                if (getServerLocalPath && String.IsNullOrEmpty (mapEntry.UncName)) { continue; }
                if (path.StartsWith (mapEntry.LocalDirectory, StringComparison.InvariantCultureIgnoreCase)) { return mapEntry; }
                }
            }

        GC.KeepAlive (this);
        return null;
        }

    /// <summary>
    /// Has the EventHandler signature. It drops this host's entry from the singleton's cache so
    /// that the next GetConnection for the name attaches anew; it does not dispose the helper.
    /// </summary>
    private void ConnectionClosing (Object sender, EventArgs ev)
        {
        MstnInteropQueryHandler.GetInstance ().RemoveConnection (m_hostname);
        GC.KeepAlive (this);
        }

    /// <summary>
    /// Only records the host and port. AttachToHostName calls CreateSession next and keeps the
    /// helper only when that call returns true.
    /// </summary>
    public DgnIndexECQueryHelper (string hostname, int port)
        {
        m_session = null;
        m_repoConnection = null;
        m_repoProxy = null;
        m_config = null;
        m_persistanceProxy = null;

        m_hostname = hostname;
        m_port = port;
        return;
        }

    /// <summary>
    /// Closes the persistence channel first, then closes the repository connection through
    /// m_repoProxy, and closes that proxy's own channel last so the proxy is still usable for the
    /// Close call.
    /// </summary>
    protected virtual void Dispose (bool disposing)
        {
        if (disposing)
            {
            m_persistanceProxy.CloseChannel ();
            if (null != m_persistanceProxy) { (m_persistanceProxy as IDisposable).Dispose (); }

            m_repoProxy.Close (m_repoConnection, null);
            IDisposable connection = m_repoConnection as IDisposable;
            if (null != connection) { connection.Dispose (); }

            m_repoProxy.CloseChannel ();
            if (null != m_repoProxy) { (m_repoProxy as IDisposable).Dispose (); }

            GC.KeepAlive (this);
            }
        return;
        }

    public RepositoryConnection GetConnection ()
        { return m_repoConnection; }
    public IECSchema GetSchema ()
        { return m_schema; }
    public EC.Persistence.PersistenceService GetPersistenceService ()
        { return m_persistanceProxy; }

    /// <summary>
    /// Runs the query with LoadModifiers.None and then walks ElementsInAllPages, which fetches
    /// every page before returning. Each non-null FILEPATH value in the enumerated instances is
    /// rewritten through GetUncPath. For example, with host srv and a map from C:\Index to share
    /// idx, C:\Index\A.dgn becomes \\srv\idx\a.dgn.
    /// </summary>
    public EC.Persistence.QueryResults ExecuteQuery (ECQuery query)
        {
        EC.Persistence.QueryResults results;

        results = m_persistanceProxy.ExecuteQuery (m_repoConnection, query, -1, EC.Persistence.LoadModifiers.None, null);
        using (IEnumerator<ECObjects.Instance.IECInstance> pageableEnum = results.ElementsInAllPages.GetEnumerator ())
            {
            while (pageableEnum.MoveNext ())
                {
                ECObjects.Instance.IECPropertyValue filepath = pageableEnum.Current["FILEPATH"];
                if (filepath.IsNull) { continue; }

                filepath.NativeValue = GetUncPath (filepath.StringValue);
                }
            }

        GC.KeepAlive (this);
        return results;
        }

    public string HostName { get { return m_hostname; } }
    public int Port { get { return m_port; } }

    /// <summary>
    /// Returns false when there is no config or no extension list, or when a non-empty extension is
    /// absent from the list; the check is a case-insensitive whole-string compare, so .DGN passes
    /// against .dgn but .dwg fails. A null or empty extension skips the list check. The resolved
    /// path must then fall under a map entry as seen from the client, meaning UNC paths need the
    /// \\host\share prefix.
    /// </summary>
    public bool IsPathSupported (string path, string extension)
        {
        string validExtension = null;
        DgnIndexerConfig config = m_config;
        if (null == config) { return false; }

        if (null == config.ExtensionList) { GC.KeepAlive (this); return false; }

        bool inputExtensionIsNull = String.IsNullOrEmpty (extension);
        bool extensionFound = false;
        foreach (string e in m_config.ExtensionList)
            {
            if ((null != e) && (0 == String.Compare (e, extension, true)))
                { extensionFound = true; break; }
            }
        if (!extensionFound && !inputExtensionIsNull) { GC.KeepAlive (this); return false; }

        string resolvedPath = validExtension;
        GetResolvedPath (ref resolvedPath, path);
        return (null != GetDirectoryMap (resolvedPath, false));
        }

    /// <summary>
    /// Turns a client-visible path into the server's local path by replacing \\host\UncName with
    /// LocalDirectory. A translated result is fully lowercased, while an unmapped path comes back
    /// as passed in. For example, host SRV, UncName Proj and LocalDirectory D:\Data turn
    /// \\srv\proj\A.dgn into d:\data\a.dgn.
    /// </summary>
    public string GetServerLocalPath (string path)
        {
        string resolvedPath = null;

        GetResolvedPath (ref resolvedPath, path);
        DirectoryMapEntry mapEntry = GetDirectoryMap (resolvedPath, false);
        if (null == mapEntry) { return path; } // Return the original path

        string lowerResPath = resolvedPath.ToLower ();
        string join = "\\\\" + m_hostname.ToLower () + '\\';
        string uncPrefix = join + (mapEntry.UncName ?? String.Empty).ToLower ();
        string localDirectory = mapEntry.LocalDirectory.ToLower ();

        // String.Replace substitutes every occurrence of the prefix, not only the leading one.
        string res = lowerResPath.Replace (uncPrefix, localDirectory);
        GC.KeepAlive (this);
        return res;
        }

    /// <summary>
    /// Does the reverse of GetServerLocalPath. The lookup with true matches the server-local
    /// directory, and that directory is then replaced by \\host\UncName. For example, D:\Data\A.dgn
    /// becomes \\srv\proj\a.dgn.
    /// </summary>
    public string GetUncPath (string path)
        {
        DirectoryMapEntry mapEntry = GetDirectoryMap (path, true); // True == get server local path
        if (null == mapEntry) { return path; } // Return the original path

        // For a host named localhost, mapped paths are returned exactly as the server reported
        // them, with no lowercasing.
        if (0 == String.Compare ("localhost", m_hostname, true))
            { GC.KeepAlive (this);  return path; // Return the original path
            }

        string lowerPath = path.ToLower ();
        string join = "\\\\" + m_hostname.ToLower () + '\\';
        string uncPrefix = join + mapEntry.UncName.ToLower ();
        string localDirectory = mapEntry.LocalDirectory.ToLower ();

        string res = lowerPath.Replace (localDirectory, uncPrefix);
        GC.KeepAlive (this);
        return res;
        }
    
    #region IDisposable Members

    /// <summary>
    /// Disposes the managed resources and suppresses finalization, following the standard pattern.
    /// </summary>
    public void Dispose ()
        {
        Dispose (true);
        GC.SuppressFinalize (this);
        GC.KeepAlive (this);
        }

    #endregion
    }
}


namespace Bentley.DgnIndexer
{

    using Bentley.DgnPlatformNET;

    public partial class MstnInteropQueryHandler
        {
        // Singleton class
        private Dictionary<string, DgnIndexECQueryHelper> m_helpers;
        /// <summary>
        /// Created on the first GetInstance call. Nothing here ever clears it.
        /// </summary>
        private static MstnInteropQueryHandler s_instance;

        /// <summary>
        /// m_helpers stays null until InitIndexManager runs, so GetConnection and RemoveConnection
        /// require that call first.
        /// </summary>
        private MstnInteropQueryHandler () { m_initDone = false; }
        /// <summary>
        /// Returns null when CreateSession returns false or when anything throws.
        /// </summary>
        private DgnIndexECQueryHelper AttachToHostName (string hostName, int port)
            {
            try
                {
                DgnIndexECQueryHelper newHelper = new DgnIndexECQueryHelper (hostName, port);
                if (newHelper.CreateSession ()) { return newHelper; }
                }
            catch (Exception) { return null; /* We don't need to do more than this if we have an exception */ }

            GC.KeepAlive (this);
            return null;
            }

        /// <summary>
        /// Keys use the dictionary's default case-sensitive comparer, so SRV and srv get separate
        /// helpers. A failed attach caches null as well, so later calls for that host return null
        /// without retrying until RemoveConnection removes the entry.
        /// </summary>
        internal DgnIndexECQueryHelper GetConnection (string hostName)
            {
            DgnIndexECQueryHelper helper = null;
            if (!m_helpers.TryGetValue (hostName, out helper))
                {
                helper = AttachToHostName (hostName, GetConnectionPort());
                m_helpers.Add (hostName, helper);
                }

            GC.KeepAlive (this);
            return helper;
            }

        /// <summary>
        /// A missing key is a no-op, and the removed helper is not disposed.
        /// </summary>
        internal void RemoveConnection (string hostName)
            {
            m_helpers.Remove (hostName);
            GC.KeepAlive (this);
            return;
            }

        public static MstnInteropQueryHandler GetInstance ()
            {
            if (null != s_instance) { return s_instance; }
            s_instance = new MstnInteropQueryHandler ();
            return s_instance;
            }
        
        /// <summary>
        /// Set before the native registration, so if registration throws, a later call will not
        /// retry it.
        /// </summary>
        bool m_initDone;
        /// <summary>
        /// Only the first call creates the cache and registers the native query handler with the
        /// persistence manager; every later call does nothing.
        /// </summary>
        public unsafe void InitIndexManager ()
            {
            if (!m_initDone)
                {
      
                m_initDone = true;
                m_helpers = new Dictionary<string, DgnIndexECQueryHelper> ();
                MstnIndexQueryHandler *queryHandlerP = MstnIndexQueryHandlerManaged.GetMstnIndexQueryHandler();
                PersistenceManagerHelper.GetPersistenceManager().RegisterIndexQueryHandler(queryHandlerP, 1000);
                GC.KeepAlive (this);
                }
            }
        }
}


namespace Bentley.Internal.MstnPlatformNET
{

using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;

public partial class LineStyle
    {
    unsafe MstnPlatform.ListRow* m_listRow;
    /// <summary>
    /// The list-row and name constructors set this to 2147483392. IsCustom treats that same value,
    /// when returned by GetNumber, as custom.
    /// </summary>
    int m_lineStyleID;
    unsafe DgnPlatform.DgnModelRef* m_modelRef;
    /// <summary>
    /// Only the level-based constructors set this field.
    /// </summary>
    DgnPlatformNET.LevelHandle m_sourceLevel;
    string m_name;

    /// <summary>
    /// Used by LineStyleEnumerator.Current for each row. The number is left at the 2147483392
    /// marker rather than read from the row.
    /// </summary>
    internal unsafe LineStyle (DgnPlatform.DgnModelRef* modelRef, MstnPlatform.ListRow* listRow)
        {
        m_modelRef = modelRef;
        m_lineStyleID = 2147483392;
        m_listRow = listRow;
        m_sourceLevel = null;
        m_name = null;
        }

    public unsafe LineStyle (DgnPlatformNET.DgnModelRef modelReference, string sname)
        {
        m_modelRef = (DgnPlatform.DgnModelRef*) modelReference.GetNative().ToPointer();
        m_lineStyleID = 2147483392;
        m_listRow = null;
        m_sourceLevel = null;
        m_name = sname;
        }

    /// <summary>
    /// Copies the level's by-level style number into an int at construction, so later changes to
    /// the level are not reflected.
    /// </summary>
    public unsafe LineStyle (IntPtr modelRef, DgnPlatformNET.LevelHandle level)
        {
        m_modelRef = (DgnPlatform.DgnModelRef*) modelRef.ToPointer();
        var lineStyle = level.GetByLevelLineStyle ();
        m_lineStyleID = lineStyle.Style;
        m_listRow = null;
        m_sourceLevel = level;
        m_name = null;
        }

    public unsafe LineStyle (DgnPlatformNET.DgnModelRef modelReference, DgnPlatformNET.LevelHandle level)
        {
        m_modelRef = (DgnPlatform.DgnModelRef*) modelReference.GetNative().ToPointer();
        var lineStyle = level.GetByLevelLineStyle ();
        m_lineStyleID = lineStyle.Style;
        m_listRow = null;
        m_sourceLevel = level;
        m_name = null;
        }

    /// <summary>
    /// The three numeric constructors differ only in how the model reference arrives: as a raw
    /// pointer, an IntPtr, or a managed DgnModelRef through GetNative.
    /// </summary>
    internal unsafe LineStyle (DgnPlatform.DgnModelRef* modelRef, int sid)
        {
        m_modelRef = modelRef;
        m_lineStyleID = sid;
        m_listRow = null;
        m_sourceLevel = null;
        m_name = null;
        }

    public unsafe LineStyle (IntPtr modelRef, int sid)
        {
        m_modelRef = (DgnPlatform.DgnModelRef*) modelRef.ToPointer();
        m_lineStyleID = sid;
        m_listRow = null;
        m_sourceLevel = null;
        m_name = null;
        }

    public unsafe LineStyle (DgnPlatformNET.DgnModelRef modelReference, int sid)
        {
        m_modelRef = (DgnPlatform.DgnModelRef*) modelReference.GetNative().ToPointer();
        m_lineStyleID = sid;
        m_listRow = null;
        m_sourceLevel = null;
        m_name = null;
        }

    /// <summary>
    /// The range 0 to 7 is inclusive, so 7 is a line code while 8 and -1 are not.
    /// </summary>
    unsafe public static bool IsLineCode (int lineStyleID)
        {return 0 <= lineStyleID && 7 >= lineStyleID;}

    /// <summary>
    /// Reads the number through GetNumber(false). The 2147483392 marker and any value outside 0 to
    /// 7 count as custom. For example, 3 gives false while 8 and -1 give true.
    /// </summary>
    unsafe public bool IsCustom {get {var lineStyleID = GetNumber (false); if (2147483392 == lineStyleID) {return true;} if (0 <= lineStyleID && 7 >= lineStyleID) {GC.KeepAlive (this); return false;} return true;}}
    }

    public partial class LineStyleEnumerator : IEnumerator, IDisposable
        {
        unsafe DgnPlatform.DgnModelRef* m_modelRef;
        unsafe MstnPlatform.ListModel* m_styleListModel = null;
        unsafe MstnPlatform.ListRow* m_currentListRow = null;

        /// <summary>
        /// Every constructor funnels into Initialize. Its fourth argument is true only for the
        /// overloads that take allowByCell, and allowNone is false unless it is passed in.
        /// </summary>
        public unsafe LineStyleEnumerator (DgnPlatformNET.DgnModelRef modelReference, DgnPlatformNET.LevelHandle level, bool allowCustomLineStyle, bool allowByCell, bool allowNone) {DgnPlatform.DgnModelRef* dgnModel = (DgnPlatform.DgnModelRef*)modelReference.GetNative().ToPointer(); Initialize (dgnModel, level, allowCustomLineStyle, true, allowByCell, allowNone);}
        public unsafe LineStyleEnumerator (DgnPlatformNET.DgnModelRef modelReference, DgnPlatformNET.LevelHandle level, bool allowCustomLineStyle, bool allowByCell) {DgnPlatform.DgnModelRef* dgnModel = (DgnPlatform.DgnModelRef*)modelReference.GetNative().ToPointer(); Initialize (dgnModel, level, allowCustomLineStyle, true, allowByCell, false);}
        public unsafe LineStyleEnumerator (DgnPlatform.DgnModelRef* modelRef, DgnPlatformNET.LevelHandle level, bool allowCustomLineStyle) {Initialize (modelRef, level, allowCustomLineStyle, false, false, false);}
        public unsafe LineStyleEnumerator (IntPtr modelRef, DgnPlatformNET.LevelHandle level, bool allowCustomLineStyle) {Initialize ((DgnPlatform.DgnModelRef*)modelRef.ToPointer(), level, allowCustomLineStyle, false, false, false); GC.KeepAlive (this);}
        public unsafe LineStyleEnumerator (DgnPlatformNET.DgnModelRef modelReference, DgnPlatformNET.LevelHandle level, bool allowCustomLineStyle) { DgnPlatform.DgnModelRef* dgnModel = (DgnPlatform.DgnModelRef*) modelReference.GetNative().ToPointer(); Initialize (dgnModel, level, allowCustomLineStyle, false, false, false);}
        
        /// <summary>
        /// Clears only the current row pointer and leaves m_styleListModel as it is.
        /// </summary>
        public virtual unsafe void Reset() {m_currentListRow = null;}

        /// <summary>
        /// Each read builds a new LineStyle wrapping the same model and row pointers, so two reads
        /// return different objects.
        /// </summary>
        unsafe object System.Collections.IEnumerator.Current {get {return new LineStyle (m_modelRef, m_currentListRow);}}
        unsafe public LineStyle Current {get {return new LineStyle (m_modelRef, m_currentListRow);}}
        /// <summary>
        /// The attribute lets this method catch corrupted-state exceptions. Both branches pass the
        /// disposing flag on to FreeNativeResources.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose (bool disposing) {if (disposing) {FreeNativeResources (true);} else {FreeNativeResources (false);}}
        public void Dispose() {Dispose(true); GC.SuppressFinalize (this); GC.KeepAlive (this);}
        }
}




namespace Bentley.Internal.MstnPlatformNET
{
using Bentley.MstnPlatformNET.InteropServices;

/// <summary>
/// An immutable pair of a label and a command id, both fixed at construction.
/// </summary>
public class MRUItemModel
    {
        private string m_mruLabel;
        private string m_mruXCommandId;
        
        public MRUItemModel(string label, string xcommandId)
            {
            m_mruLabel = label;
            m_mruXCommandId = xcommandId;
            }
        public string GetLabel() { return m_mruLabel; }
        public string GetXCommandId() { return m_mruXCommandId; }
        
};

/// <summary>
/// Both fields are public and mutable, and cmdNum is an unsigned 64-bit value.
/// </summary>
public class CmdnumAndTaskIdModel
    {
    public UInt64 cmdNum;
    public string taskId;
    
    }


public class MRUQueue
        {
        /// <summary>
        /// Asks the native side on every call, passing the module's init function, and casts the
        /// result to int. Nothing is cached.
        /// </summary>
        unsafe public int Count()
            { int x = (int)BridgeCS.mruCount(NativeExportsHelpers.GetMdlSystemInitF(MrqDotNetModule.GetModule()));
            GC.KeepAlive (this);
            return x;
            }


        }


public class CmdNumAndTaskIdRetriever
    {
     }
    
    }


namespace Bentley.Internal.MstnPlatformNET
{

/// <summary>
/// Wraps a DgnModel. IsEnabled queries the native bridge on each read using the model's info.
/// </summary>
public class SheetDefinition
    {
    Bentley.DgnPlatformNET.DgnModel m_model;
    

    internal SheetDefinition (DgnPlatformNET.DgnModel model) {m_model = model;}
    
    public DgnPlatformNET.DgnModel DgnModel {get {return m_model;}}
    unsafe public bool IsEnabled {get {var isEnabled = BridgeCS.IsSheetEnabledForModel (m_model.GetModelInfo()); GC.KeepAlive (this); return isEnabled;}}
    }
    
}


namespace Bentley.Internal.MstnPlatformNET
{

using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;
using System;
using System.Collections.Generic;
using System.IO;

unsafe public class Thumbnail {
    }
}


namespace Bentley.Internal.MstnPlatformNET
{

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using global::System.Xml;
    using Bentley.MstnPlatformNET;
    using Bentley.MstnPlatformNET.InteropServices;

    /// <summary>
    /// An immutable name and file name pair. Null arguments are stored as they are, unlike
    /// NamedExpressionKeyword, which turns them into empty strings.
    /// </summary>
    public class NamedExpressionLookupSpec
            {
            string m_Name;
            string m_Filename;

            public NamedExpressionLookupSpec (string name, string filename)
                {
                m_Name = name;
                m_Filename = filename;
                }
            public string Name {get {return m_Name;}}
            public string Filename {get {return m_Filename;}}
            }
}

namespace Bentley.Internal.MstnPlatformNET

    {

    using System;
    using Bentley.MstnPlatformNET;
    using Bentley.MstnPlatformNET.InteropServices;

    public partial class NamedExpressionKeyword
        {
        string m_name;
        string m_label;
        string m_description;
        string m_iconName;

        /// <summary>
        /// Defaults the label, description and icon to empty before LoadFromXAttribute runs. m_name
        /// is not defaulted here, so it stays null unless that load sets it.
        /// </summary>
        unsafe internal NamedExpressionKeyword (DgnPlatform.XAttributeHandle* xAttr) { m_iconName = string.Empty; m_label = string.Empty; m_description = string.Empty; LoadFromXAttribute (xAttr); }
        /// <summary>
        /// Turns every null argument into an empty string, so none of the four fields starts as
        /// null.
        /// </summary>
        public NamedExpressionKeyword (string name, string label, string description, string iconName){m_name = null != name ? name : string.Empty; m_label = null != label ? label : string.Empty; m_description = null != description ? description : string.Empty; m_iconName = null != iconName ? iconName : string.Empty; GC.KeepAlive (this);}
        public NamedExpressionKeyword () {m_name = string.Empty; m_label = string.Empty; m_description = string.Empty; m_iconName = string.Empty;}
        
        public string Name {get {return m_name;} set {m_name = value;}}
        /// <summary>
        /// Falls back to Name only when the label is null; an empty label is returned as empty. The
        /// constructors never store null, so the fallback applies only after Label has been set to
        /// null. For example, with Label null and Name Area, this returns Area.
        /// </summary>
        public string Label {get { return null == m_label ? m_name : m_label; } set { m_label = value; }}
        public string Description {get {return m_description;} set {m_description = value;}} 
        public string IconName {get {return m_iconName;} set {m_iconName = value;}}
        /// <summary>
        /// Returns Label, so a list displays the label, or the name when the label is null.
        /// </summary>
        public override string ToString() { return Label;}
        }
    }
