// Stand-in for the CAD host's native core: extended attributes (XAttributes) kept per design file, the file
// format and rights of the design file, each design file's design history, the host's history of opened files
// (file-open dialog lists), its configuration variables and C string helpers.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Bentley
{
    public enum BentleyStatus { SUCCESS = 0, ERROR = 32768 }
}

namespace Bentley.Ustn.Element
{
    public struct XAttributeHandle { }
}

/// <summary>The recent lists of a file-open dialog.</summary>
public unsafe struct defaultfileinfo
{
    public int numFileEntries;
    public char** filenames;
    public int numFolderEntries;
    public char** folders;
    public int numLogicalEntries;
    public char** logicals;
    public char** filters;
}

internal static unsafe class DgnFileSupport
{
    internal static MSDgnFile* GetMasterDgnFileObj() { return (MSDgnFile*)Module1.dgnFileObj_getActive(); }
}

internal static unsafe class dgnFileObj
{
    /// <summary>The design files of the host carry no rights restrictions.</summary>
    internal static int MdlDgnFileObj_CheckRights(Bentley.DgnFile* file, uint rights, MessageDestination destination) { return 0; }
    /// <summary>The format the file is written in: the host writes V8 design files (2).</summary>
    internal static int DgnFileObj_GetTargetFormat(Bentley.DgnFile* file) { return 2; }
}

internal unsafe partial class Module1
{
    // ---- XAttributes: per file, by major id, in order of writing
    sealed class XAttribute { public IntPtr File; public ushort MajorId; public string Data; }
    static readonly List<IntPtr> s_fileXAttributes = new List<IntPtr>();
    static readonly Dictionary<IntPtr, XAttribute> s_xAttributeData = new Dictionary<IntPtr, XAttribute>();

    static Bentley.Ustn.Element.XAttributeHandle* NextXAttribute(int from, IntPtr file, ushort majorId)
    {
        if (null != Remote) return (Bentley.Ustn.Element.XAttributeHandle*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), from, file, majorId);
        for (int i = from; i < s_fileXAttributes.Count; i++)
        {
            XAttribute x = s_xAttributeData[s_fileXAttributes[i]];
            if (x.File == file && x.MajorId == majorId)
                return (Bentley.Ustn.Element.XAttributeHandle*)s_fileXAttributes[i];
        }
        return null;
    }
    internal static Bentley.Ustn.Element.XAttributeHandle* mdlXAttr_findFirst(Bentley.DgnFile* file, ushort majorId) { return NextXAttribute(0, (IntPtr)file, majorId); }
    internal static Bentley.Ustn.Element.XAttributeHandle* mdlXAttr_findNext(Bentley.Ustn.Element.XAttributeHandle* handle)
    {
        if (null != Remote) return (Bentley.Ustn.Element.XAttributeHandle*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)handle);
        XAttribute x = s_xAttributeData[(IntPtr)handle];
        return NextXAttribute(s_fileXAttributes.IndexOf((IntPtr)handle) + 1, x.File, x.MajorId);
    }
    internal static string mdlXAttr_getData(Bentley.Ustn.Element.XAttributeHandle* handle) { if (null != Remote) return (string)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)handle); return s_xAttributeData[(IntPtr)handle].Data; }
    internal static int mdlXAttr_add(Bentley.DgnFile* file, ushort majorId, string data)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file, majorId, data);
        IntPtr handle = Marshal.AllocHGlobal(8);
        s_xAttributeData[handle] = new XAttribute { File = (IntPtr)file, MajorId = majorId, Data = data };
        s_fileXAttributes.Add(handle);
        return 0;
    }
    internal static int mdlXAttr_replace(Bentley.Ustn.Element.XAttributeHandle* handle, string data)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)handle, data);
        s_xAttributeData[(IntPtr)handle].Data = data;
        return 0;
    }

    // ---- design history: per design file (by name), its revisions in the order they were committed
    sealed class Revision { public string Number, Author, Note; public double Time; }
    static readonly Dictionary<string, List<Revision>> s_designHistory = new Dictionary<string, List<Revision>>(StringComparer.OrdinalIgnoreCase);
    static readonly Dictionary<IntPtr, List<Revision>> s_revisionVectors = new Dictionary<IntPtr, List<Revision>>();
    static List<Revision> History(void* file) { List<Revision> revisions; return s_designHistory.TryGetValue(DesignFileName(file), out revisions) ? revisions : null; }

    /// <summary>Commits a revision of the active design file's history (made on the first commit): its number.</summary>
    internal static string CommitDesignHistory(string author, string note)
    {
        if (null != Remote) return (string)InHostDomain(MethodBase.GetCurrentMethod(), author, note);
        List<Revision> revisions = History(s_activeDgnFile);
        if (null == revisions)
            s_designHistory[DesignFileName(s_activeDgnFile)] = revisions = new List<Revision>();
        Revision revision = new Revision { Number = (revisions.Count + 1).ToString(), Author = author, Note = note, Time = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds };
        revisions.Add(revision);
        return revision.Number;
    }
    /// <summary>The number of the file's last revision, or null when the file has no history.</summary>
    internal static string DesignHistoryRevision(void* file) { if (null != Remote) return (string)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file); List<Revision> revisions = History(file); return null == revisions ? null : revisions[revisions.Count - 1].Number; }
    internal static bool designHistory_exists(void* dgnFile) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)dgnFile); return null != History(dgnFile); }
    /// <summary>Reads the file's revisions into the vector (in place).</summary>
    internal static RevisionInfoVector* revisionInfoVector_construct(void* memory, void* dgnFile)
    {
        if (null != Remote) return (RevisionInfoVector*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)memory, (IntPtr)dgnFile);
        s_revisionVectors[(IntPtr)memory] = new List<Revision>(History(dgnFile) ?? new List<Revision>());
        return (RevisionInfoVector*)memory;
    }
    static Revision RevisionAt(void* vector, int index) { return s_revisionVectors[(IntPtr)vector][index]; }
    internal static char* revisionInfoVector_getAuthor(void* vector, int index) { if (null != Remote) return (char*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)vector, index); return (char*)Marshal.StringToHGlobalUni(RevisionAt(vector, index).Author); }
    internal static char* revisionInfoVector_getNote(void* vector, int index) { if (null != Remote) return (char*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)vector, index); return (char*)Marshal.StringToHGlobalUni(RevisionAt(vector, index).Note); }
    /// <summary>The revision's time in milliseconds since 1970 (UTC).</summary>
    internal static double revisionInfoVector_getTime(void* vector, int index) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)vector, index); return RevisionAt(vector, index).Time; }
    internal static int revisionInfoVector_getCount(void* vector) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)vector); return s_revisionVectors[(IntPtr)vector].Count; }

    // ---- file history: design files opened, newest first
    const uint DesignFileHistory = 0xffffff9b;
    static readonly Dictionary<uint, List<string>> s_fileHistory = new Dictionary<uint, List<string>>();
    internal static void RecordFileOpened(uint fileType, string name)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), fileType, name); return; }
        List<string> files;
        if (!s_fileHistory.TryGetValue(fileType, out files))
            s_fileHistory[fileType] = files = new List<string>();
        files.RemoveAll(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
        files.Insert(0, name);
    }
    static char** NativeStrings(List<string> strings)
    {
        char** array = (char**)Marshal.AllocHGlobal(IntPtr.Size * Math.Max(1, strings.Count));
        for (int i = 0; i < strings.Count; i++)
            array[i] = (char*)Marshal.StringToHGlobalUni(strings[i]);
        return array;
    }
    /// <summary>The recent files of the file type, their folders (each once), and no logicals or filters.</summary>
    internal static defaultfileinfo* mdlDialog_getDefaultFileInfo(uint fileType)
    {
        if (null != Remote) return (defaultfileinfo*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), fileType);
        List<string> files;
        files = s_fileHistory.TryGetValue(fileType, out files) ? files : new List<string>();
        List<string> folders = new List<string>();
        foreach (string file in files)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!folders.Contains(folder))
                folders.Add(folder);
        }
        defaultfileinfo* info = (defaultfileinfo*)Marshal.AllocHGlobal(sizeof(defaultfileinfo));
        info->numFileEntries = files.Count;
        info->filenames = NativeStrings(files);
        info->numFolderEntries = folders.Count;
        info->folders = NativeStrings(folders);
        info->numLogicalEntries = 0;
        info->logicals = NativeStrings(new List<string>());
        info->filters = NativeStrings(new List<string>());
        return info;
    }
}

namespace Bentley.Internal.MicroStation.Interop
{
    /// <summary>The host's configuration variables: the process environment; $(NAME) embeds one variable in another.</summary>
    internal static class Environment
    {
        internal static string GetLiteralVariableValue(string name) { return System.Environment.GetEnvironmentVariable(name); }
        internal static bool IsVariableDefined(string name) { return null != GetLiteralVariableValue(name); }
        internal static string ExpandVariable(string name) { return ExpandEmbeddedVariables(GetLiteralVariableValue(name) ?? ""); }
        internal static string ExpandEmbeddedVariables(string text)
        {
            return System.Text.RegularExpressions.Regex.Replace(text, @"\$\(([^)]+)\)", m => ExpandVariable(m.Groups[1].Value));
        }
    }
}

namespace Bentley.Native
{
    internal static unsafe class Methods
    {
        /// <summary>The first place of the character in the zero-ended string, or null.</summary>
        internal static char* wcschr(char* text, char c)
        {
            for (; 0 != *text; text++)
                if (c == *text)
                    return text;
            return null;
        }
    }
}

/// <summary>The header of an element linkage (its first word holds the size and flags).</summary>
public struct LinkageHeader { public ushort flags; public ushort primaryID; }
