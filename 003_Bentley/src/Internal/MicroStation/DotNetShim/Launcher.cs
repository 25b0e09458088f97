using System;
using System.Reflection;
using System.Runtime.Remoting.Lifetime;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Bentley.General.Process;
using ForkParams = Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams;

namespace Bentley.Internal.MicroStation.DotNetShim
{

/****************************************************************************
Class: Launcher
---
Purpose:
---
    Responsible for invoking tasks within an assembly. The instance of
this class gets unloaded if it is inside an AppDomain that got unloaded.
****************************************************************************/
    public partial class Launcher : System.MarshalByRefObject
    {
        static bool s_IsInitializedInThisDomain = false;
        static bool s_IsPrimordialAppDomain = false;
        static string AppManagerSingletonKey = "AppManager.MicroStation";
        string    m_mdlTaskId;
        MarshalByRefObject m_addIn;     // the add-in of either generation

        const int StatusSuccess = 0;
        const int StatusMdlNotFound = -113;
        const int StatusNoAddInClassInAssembly = -128;
        const int StatusLoadingAssemblyFailed = -2004;
        const int StatusAssemblyNotVerifiable = -2006;

        [DllImport("ustation.dll")]
        static extern int ustnmdl_isMainThread();

        internal Bentley.MicroStation.AddIn AddIn
            {
            get {return m_addIn as Bentley.MicroStation.AddIn;}
            }

        internal Bentley.MstnPlatformNET.AddIn NewerAddIn
            {
            get {return m_addIn as Bentley.MstnPlatformNET.AddIn;}
            }

        internal AppDomain GetAppDomain()
            {
            return AppDomain.CurrentDomain;
        	}

        static string[] s_AddInPath = null;
        static string[] s_AddInDependencyPath = null;

        static unsafe bool areAssembliesLoadedInDomain
(
string[] simpleAssemblyNames,
AppDomain appDomain
)
            {
            uint e;
            Assembly[] loadedAssemblies = appDomain.GetAssemblies();
            loadedAssemblies.GetEnumerator();
            uint assemblyCount = 0;
            for (e=0; e<((uint)loadedAssemblies.Length); e++)
                {
                uint a;
                for (a=0; a<((uint)simpleAssemblyNames.Length); a++)
                    {
                    string partId = simpleAssemblyNames[a] + ",";
                    string fullyExpandedName = loadedAssemblies[e].FullName;
                    if (fullyExpandedName.StartsWith(partId))
                        {
                        assemblyCount++;
                        if ((uint)simpleAssemblyNames.Length == assemblyCount)
                            {
                            return true;
                            }
                        break;
                        }
                    }
                }
            return false;
        	}

        static void loadUStationAssemblyClosure()
            {
            //
            // We use reflection to invoke this because we do not wish to force
            // a static reference to UStation from UStationldr.DLL.
            //
            Assembly uStationAssembly = Assembly.Load ("ustation");
            Type uStationMixedModeInitializerType =
                uStationAssembly.GetType ("Bentley.MicroStation.MixedModeInitializer");
            MethodInfo uStationMixedModeInitializeMethod =
                uStationMixedModeInitializerType.GetMethod ("LoadUsedMixedModeAssembliesIntoCurrentAppDomain");
            uStationMixedModeInitializeMethod.Invoke (null, null);
            }

        static void DummyUserPrefChangedHandler (System.Object sender, Microsoft.Win32.UserPreferenceChangedEventArgs eargs)
            {
                // nothing. for workaround bug in AppDomain.Unload()
            }

        static void WorkAroundAppDomainSystemEventsBugThreadStart ()
            {
            Microsoft.Win32.UserPreferenceChangedEventHandler dummyhandler = new Microsoft.Win32.UserPreferenceChangedEventHandler (DummyUserPrefChangedHandler);
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += dummyhandler;
            Microsoft.Win32.SystemEvents.UserPreferenceChanged -= dummyhandler;
            }

        public static void WorkAroundAppDomainSystemEventsBug ()
            {
            Thread workaroundThread = new Thread (new ThreadStart (Launcher.WorkAroundAppDomainSystemEventsBugThreadStart));
            workaroundThread.Name = "WorkAroundAppDomainSystemEventsBug";
            workaroundThread.IsBackground = true;

            //
            // Make the thread run once.
            //
            workaroundThread.Start ();

            //
            // Wait for exactly one thread to complete.
            //
            workaroundThread.Join ();
            }

        internal static void InitializePrimordialAppDomain()
            {
            s_IsPrimordialAppDomain = true;
            Initialize();
            }

        public static void Initialize()
            {
            //
            // Make sure we get only called once in any given domain.
            //
            if (!s_IsInitializedInThisDomain)
                {
                s_IsInitializedInThisDomain = true;

                if (!s_IsPrimordialAppDomain)
                    {
                    //
                    // The following code is a work-around for a bug related to AppDomain.Unload() not working after calling CreateHandle.
                    // This image of Microsoft.Win32.SystemEvents gets cached in the AppDomain. If we string and then stop listening for
                    // some event, this works around it by spinning up a thread and triggering that image to get loaded and called in
                    // a background thread.
                    //
                    WorkAroundAppDomainSystemEventsBug();

                    //
                    // Now that we are in the sub AppDomain, record the singleton map for the whole process
                    // so that singleton accesses working consistently across AppDomains.
                    //
                    Bentley.General.Switchboard.RecordProcessSingletonMapInCurrentAppDomain
                        (
                        (Bentley.General.ISingletonMap)AppDomain.CurrentDomain.GetData(AppManagerSingletonKey)
                        );

                    //
                    // Copy folder search paths from primordial
                    // mixed mode AppDomain's AssemblyLocationService singleton to such folder search paths
                    // in DefaultDomain's singleton since file path resolution
                    // is done by singleton services.  This need only be done
                    // for the second and subsequent AppDomains since the
                    // primordial loadable is itself involved in the call
                    // to DefaultDomain.InstallMicroStationFileLocationProvider(
                    // ).
                    //
                    Session.InstallMicroStationFileLocationProvider();
                    }

                //
                // Now that we are in the sub AppDomain, preload the closure of MicroStation.Managed,
                // MicroStation.Graphics.Managed, DGNFilIO.Managed into the managed side of this AppDomain,
                // unless the closure of one or more of these has already been loaded into the managed
                // side of this AppDomain.
                //
                string[] names = { "ustation", "dgnfileio" };

                if (!areAssembliesLoadedInDomain(names, AppDomain.CurrentDomain))
                    {
                    // We need to load at least part of the closure into the managed domain
                    loadUStationAssemblyClosure();
                    }

                //
                // Save away some two lists of folders that are unchanged for the duration
                // of the whole session which we need in order to have effective AssemblyRedirect.
                // However, only do this if we are on the main MicroStation thread.
                //
                SaveAwayAddInSearchPathsIfOnMainThread();

                //
                // Register for the event for which MicroStation/managed ustation.dll, dgnfileio.dll and
                // any other Select managed dlls implement an AssemblyResolver method for handling.
                //
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolver);
                }
            }

        static Assembly LoadAssemblyFromSearchPaths(ParsedAssemblyName parsedAssemblyName, string[] dirNames)
            {
            uint a;
            String fileName = parsedAssemblyName.TextName + ".exe";
            String altFileName = parsedAssemblyName.TextName + ".dll";

            for (a=0; ((uint)a<(uint)dirNames.Length); a++)
                {
                if (System.IO.Directory.Exists(dirNames[a]))
                    {
                    uint i;
                    String[] fileNames = System.IO.Directory.GetFiles(dirNames[a]);
                    for (i=0; ((uint)i<(uint)fileNames.Length); i++)
                        {
                        System.String fileNameCands = fileNames[i];
                        System.String fileNameOnlyCands = System.IO.Path.GetFileName(fileNameCands);
                        if (0 == System.String.Compare(fileName, fileNameOnlyCands, true, CultureInfo.InvariantCulture)
                            || 0 == System.String.Compare(altFileName, fileNameOnlyCands, true, CultureInfo.InvariantCulture))
                            {
                            //
                            // See if the version matches what is expected.
                            //
                            bool isMatch = false;

                            try
                            {
                                ParsedAssemblyName candParsedAssemblyName = new ParsedAssemblyName(AssemblyName.GetAssemblyName(fileNameCands).FullName);
                                isMatch = candParsedAssemblyName.IsMatch(parsedAssemblyName);
                            }
                            catch (System.Exception)
                            {
                            }

                            if (isMatch)
                                {
                                return Assembly.LoadFrom(fileNameCands);
                                }
                            }
                        }
                    }
                }

            //
            // Not found.
            //
            return null;
            }

        static void SaveAwayAddInSearchPathsIfOnMainThread()
            {
            if (0 != ustnmdl_isMainThread())
                {
                AddInPath = GetPathListFromSearchCfgVar ("MS_ADDINPATH");
                AddInDependencyPath = GetPathListFromSearchCfgVar("MS_ADDIN_DEPENDENCYPATH");
                }
            }

        //
        // This AssemblyResolver method is the event handler (delegate) used in resolving the
        // managed assembly binding by AppDomain.
        // The order of folders in the configuration variable will define the priority. That is, the constructed
        //     path will first make sure we spot a dll in the top folder that matches our search criteria, then we cycle
        //     through all dlls in each folder.  As long as we find one file with a matching name AND
        //     we find an AssemblyName that has matching names, and then we'll use such a belt. This means if the
        //     top-priority folder has a DLL that reports an unacceptable version while a DLL in the second folder
        //     also exists with the acceptable version, then we will go to the next folder for a match.
        //
        static Assembly AssemblyResolver(object sender, ResolveEventArgs args)
            {
            // parse the fully expanded name into something that we can more easily evaluate.
            ParsedAssemblyName parsedRequiredAssemblyName = new ParsedAssemblyName(args.Name);

            // The hashtable and AddInPath may not be set if this is a background thread (names de-initialized since we saved away the values).
            SaveAwayAddInSearchPathsIfOnMainThread();

            if (parsedRequiredAssemblyName.IsMatch(Bentley.MstnPlatformNET.DigitalRights.PendingDynamicLoad))
                {
                return LoadAssemblyFromSearchPaths(parsedRequiredAssemblyName, AddInPath);
                }
            else
                {
                //
                // If not the MDL.EXE itself and not anything MsPrereqInterfaces, then try to find it in the Add-In dependency folder list.
                //
                return LoadAssemblyFromSearchPaths(parsedRequiredAssemblyName, AddInDependencyPath);
                }
            }

        static String[] AddInPath
            {
            get {return s_AddInPath;} set {s_AddInPath = value;}
            }

        static String[] AddInDependencyPath
            {
              get {return s_AddInDependencyPath;} set {s_AddInDependencyPath = value;}
            }

        public override Object InitializeLifetimeService()
            {
            // The default implementation would return an ILease object that has a five-minute lease
            // time on it. After five minutes of inactivity, the RemotingObject object would be disconnected
            // and garbage-collected. This custom code returns a null lease, making the lifetime infinite.
            return null;
            }

        private void SetAddInInstance(Bentley.MicroStation.AddIn addIn)
            {
            m_addIn = addIn;
            }

        private void SetAddInInstance(Bentley.MstnPlatformNET.AddIn addIn)
            {
            m_addIn = addIn;
            }

        /*---------------------------------------------------------------------------------**//**
        * Strip the directory and an optional ".ma" extension from the given file name.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public string GetAssemblyRootNameFromMaName(string fqMaFilename)
            {
            string fileName = System.IO.Path.GetFileName(fqMaFilename);
            string assemblyRootName;
            string extension = System.IO.Path.GetExtension(fileName);
            if (null != extension && 0 == System.String.Compare(extension, ".ma", true))
                {
                assemblyRootName = System.IO.Path.ChangeExtension(fileName, null);
                }
            else
                {
                assemblyRootName = fileName;
                }
            return assemblyRootName;
            }

        public unsafe System.Type GetAddInTypeThroughReflection
        (
        int*      statusCodeP,
        string*   taskIDOverridePP,
        string    assemblyRootName,
        string    taskId
        )
            {
            Assembly assembly = null;
            try
                {
                assembly = Bentley.MstnPlatformNET.DigitalRights.LoadAssemblyByTextName (assemblyRootName);
                }
            catch (ArgumentException)
                {
                *statusCodeP = StatusMdlNotFound;
                return null;
                }
            catch (System.IO.FileNotFoundException)
                {
                *statusCodeP = StatusMdlNotFound;
                return null;
                }
            catch (System.IO.FileLoadException e)
                {
                if (e is Bentley.MstnPlatformNET.Exceptions.AuthorizedAssemblyInGacException ||
                    e is Bentley.MstnPlatformNET.Exceptions.AuthorizedAssemblyInVerificationSkipListException)
                    {
                    *statusCodeP = StatusAssemblyNotVerifiable;
                    }
                else
                    {
                    *statusCodeP = StatusLoadingAssemblyFailed;
                    }
                return null;
                }

                // First check for the attribute specifying which class is the AddIn class.
                Type[] types = GetAddInTypesFromAssemblyAttribute (assembly);
                if(null != types)
                    {
                    Type addInType = GetAddInTypeFromAssembliesArray(statusCodeP, taskIDOverridePP, types, assembly, assemblyRootName, taskId);
                    if(null != addInType)
                        {
                        return addInType;
                        }
                    }

                // If no attribute, or the attribute didn't find the right class, search all types returned by the assembly.
                return GetAddInTypeFromAssembliesArray(statusCodeP, taskIDOverridePP, assembly.GetTypes(), assembly, assemblyRootName, taskId);
            }

        private unsafe System.Type GetAddInTypeFromAssembliesArray(int* statusCodeP, string* taskIDOverridePP, System.Type[] types, System.Reflection.Assembly assembly, string assemblyRootName, string taskId)
            {
            System.Type candidateType = null;
            int candidateCount = 0;
            int noTaskIdCandidateCount = 0;
            string candidateTaskId = null;
            System.Type noTaskIdCandidateType = null;
            //
            // Find the types in this assembly which are subclasses of the classes given above (either generation's AddIn).
            // Abstract classes are not considered real subclasses.
            //
            System.Type addInTypeClass = typeof (Bentley.MicroStation.AddIn);
            System.Type newerAddInTypeClass = typeof (Bentley.MstnPlatformNET.AddIn);

            System.Type [] duplicateArgTypes = new System.Type [1];
            duplicateArgTypes[0] = typeof (System.IntPtr);

            *statusCodeP = StatusSuccess;
            *taskIDOverridePP = taskId.ToUpper (System.Globalization.CultureInfo.InvariantCulture);

            foreach (System.Type candType in types)
                {
                if (!(candType.IsSubclassOf(addInTypeClass) || candType.IsSubclassOf(newerAddInTypeClass)) || candType.IsAbstract)
                    {
                    continue;
                    }

                //
                // If the class does not have a constructor taking an IntPtr, it hasn't got a chance of loading successfully.
                // Don't even consider it as a candidate.
                //

                if (null == candType.GetConstructor
                        (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance,
                         null,
                         System.Reflection.CallingConventions.HasThis,
                         duplicateArgTypes,
                         null))
                    {
                    continue;
                    }

                candidateCount++;
                candidateType = candType;

                candidateTaskId = GetMdlTaskIdFromAddInType (candType);
                if (null != candidateTaskId)
                    {
                    if (candidateTaskId.Equals (taskId))
                        {
                        //
                        // We found an explicitly-matching task id.
                        //
                        return candType;
                        }
                    }
                else
                    {
                    //
                    // This one has no task id in its AddInAttribute.
                    //
                    noTaskIdCandidateCount++;
                    noTaskIdCandidateType = candType;
                    }
                }

            //
            // The given task id is not in the list of known ids.
            //
            // By convention, the given task id may disagree in its number with the number of the task id
            // specified in the AddInAttribute attribute of the assembly.  This is only accepted if the
            // assembly name matches the given task id in its first 15 characters.
            //
            if (0 == System.String.Compare (assemblyRootName, 0, taskId, 0, 15, System.StringComparison.OrdinalIgnoreCase))
                {
                if (1 == noTaskIdCandidateCount)
                    {
                    //
                    // There is exactly one candidate without a task id.  Load it.
                    //
                    return noTaskIdCandidateType;
                    }

                if (1 == candidateCount)
                    {
                    //
                    // All right: there is exactly one candidate in the given assembly.  Load it
                    // under its own task id.
                    //
                    *taskIDOverridePP = candidateTaskId;
                    return candidateType;
                    }
                }

            *statusCodeP = StatusNoAddInClassInAssembly;
            return null;
            }

        private Type[] GetAddInTypesFromAssemblyAttribute(Assembly assembly)
            {
            System.Collections.ArrayList attribs = new System.Collections.ArrayList(assembly.GetCustomAttributes(typeof(Bentley.MicroStation.AddInClassAttribute), false));
            attribs.AddRange(assembly.GetCustomAttributes(typeof(Bentley.MstnPlatformNET.AddInClassAttribute), false));
            if (attribs.Count == 0)
                return null;

            System.Collections.ArrayList types = new System.Collections.ArrayList();

            foreach (object attrib in attribs)
            {
            Bentley.MicroStation.AddInClassAttribute addInClassAttrib = attrib as Bentley.MicroStation.AddInClassAttribute;
            Bentley.MstnPlatformNET.AddInClassAttribute newerAddInClassAttrib = attrib as Bentley.MstnPlatformNET.AddInClassAttribute;
            if (null != addInClassAttrib || null != newerAddInClassAttrib)
                {
                try
                    {
                    Type type = assembly.GetType(null != addInClassAttrib ? addInClassAttrib.ClassName : newerAddInClassAttrib.ClassName);
                    types.Add(type);
                    }
                catch (Exception)
                    {
                    // Just ignore. Maybe we can find the type anyway.
                    }
                }
            }
            return types.ToArray(typeof(Type)) as Type[];
            }

        private string GetPasswordFromAddInType (System.Type addInType)
            {
            Bentley.MicroStation.AddInAttribute attrib = (Bentley.MicroStation.AddInAttribute)System.Attribute.GetCustomAttribute(addInType, typeof(Bentley.MicroStation.AddInAttribute));
            if (null != attrib)
                {
                return attrib.Password;
                }
            return null;
            }

        private string GetMdlTaskIdFromAddInType (System.Type addInType)
            {
            Bentley.MicroStation.AddInAttribute attrib = (Bentley.MicroStation.AddInAttribute)System.Attribute.GetCustomAttribute(addInType, typeof(Bentley.MicroStation.AddInAttribute));
            if (null != attrib)
                {
                return attrib.MdlTaskID;
                }
            return Bentley.MstnPlatformNET.AddIn.GetMdlTaskID ((Bentley.MstnPlatformNET.AddInAttribute)System.Attribute.GetCustomAttribute(addInType, typeof(Bentley.MstnPlatformNET.AddInAttribute)));
            }

        public string MdlTaskId
            {
            get {return m_mdlTaskId;}
            }

        internal void Disconnect()
            {
            System.Runtime.Remoting.RemotingServices.Disconnect(this);
            }
        }

/****************************************************************************
Class: MdlApp
---
Purpose:
---
    A component of this class is an instance of the launcher in a secondary AppDomain.
****************************************************************************/
    public partial class MdlApp
        {
        Launcher launcher = null;
        string name;
        string m_mdlTaskId;
        System.IntPtr m_mdlDescriptor;
        Domain domainShim;

        public MdlApp (string oMdlAppName, Domain oShimDomain) : base()
            {
            //
            // Normalize the name at the time it is entered in our data structures.
            //
            name = oMdlAppName.ToUpper (System.Globalization.CultureInfo.InvariantCulture);
            domainShim = oShimDomain;
            m_mdlTaskId = null;
            }

        public System.IntPtr MdlDescriptor
            {
            get {return m_mdlDescriptor;}
            }

        /*-------------------------------------------------------------------------------**//**
        * Get the launcher for this MdlApp.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public Launcher Launcher
            {
            get
                {
                System.Runtime.Remoting.ObjectHandle hndl;

                if (null != launcher)
                    return launcher;

                hndl = domainShim.AppDomain.CreateInstance (
                    "ustation",
                    "Bentley.Internal.MicroStation.DotNetShim.Launcher");
                if(null != hndl)
                    {
                    object lchrObj = hndl.Unwrap();
                    launcher = (Launcher)lchrObj;
                    }
                else
                    {
                    launcher = null;
                    }
                return launcher;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * Get the name of this MdlApp.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public string Name
            {
            get {return name;}
            }

        public string MdlTaskId
            {
            get {return m_mdlTaskId;}
            }

        public Domain Domain
            {
            get {return domainShim;}
            }

        internal Bentley.MicroStation.AddIn AddIn
            {
            get {return Launcher.AddIn;}
            }

        internal unsafe global::mdlDesc* LoadMdlProgram
(
int*      statusCodeP,
string    assemblyName,
string    taskID,
delegate*<ForkParams, global::mdlDesc*> forkFunc,
ForkParams* forkParams

)
            {
            System.IntPtr hStat = new System.IntPtr (statusCodeP);
            System.IntPtr forkFuncIntP = new System.IntPtr ((void*)forkFunc);
            System.IntPtr forkParamsIntP = new System.IntPtr (forkParams);

            System.IntPtr resultIntP = Launcher.LoadMdlProgram (hStat, assemblyName, taskID, forkFuncIntP, forkParamsIntP);

            m_mdlDescriptor = resultIntP;

            if (0 == *statusCodeP)
                {
                m_mdlTaskId = Launcher.MdlTaskId;
                }
            return (global::mdlDesc*)m_mdlDescriptor.ToPointer();
            }
        }

/*----------------------------------------------------------------------+
|                                                                       |
|   Collection of MdlApp instances                                      |
|   Derived from CollectionBase to take advantage of standard           |
|   collection manipulation functions.  IBindingList to make it          |
|   data-bindable with a DataGrid.  
|	Normally, to create a binding list (IBindingList), you can derive from
|	BindingList<T>. However, our class is derived from System.Collections.CollectionBase,
|	so we have to implement IBindingList manually.
|                                                                       |
+----------------------------------------------------------------------*/
    //Implement the IBindingList interface.
    //
    public class MdlAppCollection : System.Collections.CollectionBase, System.ComponentModel.IBindingList
        {
        private System.ComponentModel.ListChangedEventHandler ListChangedDel;

        public MdlAppCollection() : base()
            {
            ListChangedDel = null;
            }

        public MdlApp FindByName (string mdlAppName)
            {
            // Normalize the name we're looking for
            string upCasedMdlAppName = mdlAppName.ToUpper (System.Globalization.CultureInfo.InvariantCulture);

            System.Collections.IEnumerator mdlAppIterator = GetEnumerator();

            if (mdlAppIterator.MoveNext())
                    {
                    MdlApp mdlApp;
                    do
                        {
                        mdlApp = (MdlApp)mdlAppIterator.Current;
                        if (string.Equals (mdlApp.Name, upCasedMdlAppName))
                            {
                            return mdlApp;
                            }
                        }
					while (mdlAppIterator.MoveNext());
                    }
                return null;
            }

        public MdlApp FindByNameFuzzy (string mdlAppNameCommaTaskId)
            {
            MdlApp specificMdlApp = FindByName (mdlAppNameCommaTaskId);
            if (null != specificMdlApp)
                {
                return specificMdlApp;
                }

            MdlApp fuzzyMdlApp = null;

            // Normalize the name we're looking for.  Some ligitimate calls may have it at a different case than ours.
            string upCasedMdlAppName = mdlAppNameCommaTaskId.ToUpper (System.Globalization.CultureInfo.InvariantCulture);

            //
            // Strip away the task id part, including the comma, if it is there.
            //
            char comma = ',';

            System.Int32 commaIndex = upCasedMdlAppName.IndexOf(comma);
            System.Int32 nameComponentLength;

            if (commaIndex>0)
                {
                nameComponentLength = commaIndex;
                }
            else
                {
                nameComponentLength = upCasedMdlAppName.Length;
                }

            System.Collections.IEnumerator mdlAppIterator = GetEnumerator();

            if (mdlAppIterator.MoveNext())
                {
                MdlApp thisMdlApp;
                do
                    {
                    thisMdlApp = (MdlApp)mdlAppIterator.Current;
                    if (0 == System.String.CompareOrdinal (upCasedMdlAppName, 0, thisMdlApp.Name, 0, nameComponentLength))
                        {
                        if (null != fuzzyMdlApp)
                            {
                            //
                            // Disqualify ambiguous matches.
                            //
                            fuzzyMdlApp = null;
                            break;
                            }

                        fuzzyMdlApp = thisMdlApp;
                        }
                    }
                while (mdlAppIterator.MoveNext());
                }
            return fuzzyMdlApp;
            }

        public MdlApp FindByMdlTaskId (string mdlTaskId)
            {
            System.Collections.IEnumerator mdlAppIterator = GetEnumerator();

            // Normalize the name we're looking for
            string upCasedMdlTaskId = mdlTaskId.ToUpper (System.Globalization.CultureInfo.InvariantCulture);

            if (mdlAppIterator.MoveNext())
                {
                MdlApp thisMdlApp;
                do
                    {
                    thisMdlApp = (MdlApp)mdlAppIterator.Current;
                    if (null != thisMdlApp.MdlTaskId && string.Equals (thisMdlApp.MdlTaskId.ToUpper (System.Globalization.CultureInfo.InvariantCulture), upCasedMdlTaskId))
                        {
                        return thisMdlApp;
                        }
                    }
                while (mdlAppIterator.MoveNext());
                }
            return null;
            }

        #region IBindingList Members

        /*-------------------------------------------------------------------------------**//**
        * AllowEdit indicates whether the object is editable.  Always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool AllowEdit
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * AllowNew indicates whether new MdlApp instances can be added.  Always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool AllowNew
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * AllowRemove indicates whether removal is allowed.  Currently always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool AllowRemove
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * IsSorted indicates whether the list is sorted.  Always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool IsSorted
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SortDirection returns the direction of sort.  And exception is always thrown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual System.ComponentModel.ListSortDirection SortDirection
            {
            get
                {
                throw new System.NotSupportedException();
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SortProperty returns the property by which the list is sorted.  And exception is always thrown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual System.ComponentModel.PropertyDescriptor SortProperty
            {
            get
                {
                throw new System.NotSupportedException();
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SupportsChangeNotification returns whether change notifications are supported - that
        * is to say, do we call the databinding methods in response to changes to the IBindingList
        * list.  The answer is always yes.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool SupportsChangeNotification
            {
            get
                {
                return true;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SupportsSearching indicates whether lookup is supported.  Not for this project.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool SupportsSearching
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SupportsSorting indicates whether sorting is supported.  Not for this project.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool SupportsSorting
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * AddIndex performs hashtable sorting and is not supported for this collection.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void AddIndex(System.ComponentModel.PropertyDescriptor property)
            {
            }

        /*-------------------------------------------------------------------------------**//**
        * AddNew inserts new items into the list.  Not necessary in this case but required by the interface.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual object AddNew()
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * ApplySort.  Not supported.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * Find.  Not supported.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual int Find(System.ComponentModel.PropertyDescriptor property, object key)
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * RemoveIndex.  
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void RemoveIndex(System.ComponentModel.PropertyDescriptor property)
            {
            }

        /*-------------------------------------------------------------------------------**//**
        * RemoveSort.  Sorts are disallowed.  Exception is thraown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void RemoveSort()
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * event ListChanged.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual event System.ComponentModel.ListChangedEventHandler ListChanged
            {
            add
                {
                ListChangedDel = (System.ComponentModel.ListChangedEventHandler)
                    System.Delegate.Combine(ListChangedDel, value);
                }
            remove
                {
                ListChangedDel = (System.ComponentModel.ListChangedEventHandler)
                    System.Delegate.Remove(ListChangedDel, value);
                }
            }

        #endregion

        private void raise_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
            {
            if((System.MulticastDelegate)null != ListChangedDel)
                {
                ListChangedDel (sender, e);
                }
            }

        protected override void OnInsertComplete (int index, object value)
            {
            try
                {
                raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.ItemAdded, index));
                }
            catch (System.ArgumentOutOfRangeException)
                {
                //
                // This exception would be the result of somebody adding an object to our list
                // that is not an instance of MdlApp.  This would be caught subsequently by
                // our Item[] indexer, but first the default OnInsert method does a cast in order
                // to generate the event we are catching here.  This is harmless.  In general you should
                // never add an object to this collection which is not an instance of MdlApp!
                //
                // Here we prevent an otherwise harmless exception (because of our pattern in
                // which the managed side throws an Exception to avoid corrupting native memory).
                // Since we know about it, we can eliminate it.
                //
                }
            }

        protected override void OnRemoveComplete (int index, object value)
            {
            raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.ItemDeleted, index));
            }

        protected override void OnClearComplete ()
            {
            raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.Reset, -1));
            }

        protected override void OnSetComplete (int index, object oldValue, object newValue)
            {
            raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.ItemChanged, index));
            }

        public MdlApp this[ int index ]
            {
            get {return (MdlApp)(List[index]);}
            set {List[index] = value;}
            }

        public int Add(MdlApp value)
            {
            return (List.Add(value));
            }

        public int IndexOf(MdlApp value)
            {
            return (List.IndexOf(value));
            }

        public void Insert(int index, MdlApp value)
            {
            List.Insert(index, value);
            }

        public void Remove(MdlApp value)
            {
            List.Remove(value);
            }
        }

/****************************************************************************
Class: Domain
---
Purpose:
---
    MdlApp is pronounced MdlAppShim, thus we avoid the need to name that class
    and just name it MdlApp, where Shim is elided.  This class keeps track
of all MdlApp instances associated with a particular AppDomain.
****************************************************************************/
    public class Domain
        {
        private static string AppManagerSingletonKey = "AppManager.MicroStation";

        private System.AppDomain appDomain;

        private MdlAppCollection mdlApps;

        /*----------------------------------------------------------------------+
        |                                                                       |
        |   constructor.
        |                                                                       |
        +---------------+---------------+---------------+---------------+------*/
        public Domain(string domainName, System.AppDomain initiatingDomain) : base()
            {
            mdlApps = new MdlAppCollection();
            if ((0 == string.Compare("DEFAULTDOMAIN", domainName, true, CultureInfo.InvariantCulture)) ||
                (0 == string.Compare("DEFAULT", domainName, true, CultureInfo.InvariantCulture)))
                {
                // this is the defaultAppDomain
                appDomain = System.AppDomain.CurrentDomain;
                }
            else
            if ((0 == string.Compare("CURRENTDOMAIN", domainName, true, CultureInfo.InvariantCulture)) ||
                (0 == string.Compare("CURRENT", domainName, true, CultureInfo.InvariantCulture)))
                {
                appDomain = initiatingDomain;
                }
            else
                {
                //
                // We are trying to pass this over without signing it.
                // This means it would have to be a policy loadable that is not
                // itself a mixed mode application.
                //
                System.Security.Policy.Evidence securityEvidence = null;

                appDomain = System.AppDomain.CreateDomain(
                    domainName,
                    securityEvidence,
                    System.AppDomain.CurrentDomain.SetupInformation
                    );
                Bentley.General.ISingletonMap processSingletonMapH =
                    (Bentley.General.ISingletonMap)AppDomain.CurrentDomain.GetData(AppManagerSingletonKey);

                appDomain.SetData(
                    AppManagerSingletonKey,
                    processSingletonMapH
                    );

                //
                // Take one step in the new app domain before we continue with any method from this LOB.
                // This is absolutely required for the LOB not to cause an access violation later when we unload the
                // AppDomain containing the LOB.
                //
                CrossAppDomainDelegate initDel = new CrossAppDomainDelegate(Bentley.Internal.MicroStation.DotNetShim.Launcher.Initialize);

                appDomain.DoCallBack(initDel);
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * Unload the AppDomain associated with the given shim Domain. 
		* DO NOT WITNESS THE UNLOAD!  IF "this" domain is
		* the current one, it does nothing, but in the default domain,
		* the current domain is !!!already!!! set to the default domain, by
		* CoreAppInit which calls LoadForkLauncher()
        +---------------+---------------+---------------+---------------+---------------+--*/
        public void UnloadAppDomain()
            {
            // NOTE that changing JUST the native ustnmdl_mdlUnload (to add -forklauncher call to
            // native UnloadAppDomain) is NOT enough; here we also need to check whether the mdl
            // is in the appropriate AppDomain!
            if (!AppDomain.CurrentDomain.FriendlyName.Equals(appDomain.FriendlyName))
                {
                CrossAppDomainDelegate delegateObj = new System.CrossAppDomainDelegate(Bentley.MstnGeneral.WindowCleanup.CloseFormsInCurrentDomain);

                appDomain.DoCallBack(delegateObj);

                System.AppDomain.Unload (appDomain);
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * Call FindMdlAppByName on each of the MdlApp instances in our list, until the requested MdlApp
        * is found or all MdlApps have been scanned and not found.  If we have an MdlApp which has
        * not yet been established, call the constructor.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public  MdlApp getCreateMdlApp (string mdlAppName)
            {
            MdlApp mdlApp = mdlApps.FindByName (mdlAppName);

            if(null == mdlApp)
                {
                mdlApp = new MdlApp (mdlAppName, this);
                mdlApps.Add(mdlApp);
                }
            return mdlApp;
            }

        /*-------------------------------------------------------------------------------**//**
        * Call FindMdlAppByName on each of the MdlApp instances in our list, until the requested
        * MdlApp is found.  If not found, return null.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public MdlApp FindMdlAppByName(string mdlAppName)
            {
            return mdlApps.FindByName (mdlAppName);
            }

        /*-------------------------------------------------------------------------------**//**
        * Call FindMdlAppByNameFuzzy on each of the MdlApp instances in our list, until the requested
        * MdlApp is found.  If not found, return null.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public MdlApp FindMdlAppByNameFuzzy (string mdlAppName)
            {
            return mdlApps.FindByNameFuzzy (mdlAppName);
            }

        /*-------------------------------------------------------------------------------**//**
        * Call FindMdlAppByTaskId on each of the MdlApp instances in our list, until the requested
        * MdlApp is found.  If not found, return null.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public MdlApp FindMdlAppByTaskId (string mdlTaskId)
            {
            return mdlApps.FindByMdlTaskId (mdlTaskId);
            }

        public AppDomain AppDomain
            {
            get {return appDomain;}
            }

        /*-------------------------------------------------------------------------------**//**
        * Expose our member MdlApp list.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public MdlAppCollection MdlApps
            {
            get {return mdlApps;}
            }

        /*-------------------------------------------------------------------------------**//**
        * Expose the console friendly name for this AppDomain.
        +---------------+---------------+---------------+---------------+---------------+--*/
        public string DisplayMember
            {
            get {return appDomain.FriendlyName;}
            }
        }

/*----------------------------------------------------------------------+
|                                                                       |
|   Collection of Domain instances                                      |
|   Derived from CollectionBase to take advantage of standard           |
|   collection manipulation functions.  IBindingList to make it          |
|   data-bindable with a DataGrid.                                      |
|                                                                       |
+----------------------------------------------------------------------*/
    //Implement the IBindingList interface.
    //
    public class DomainCollection : System.Collections.CollectionBase, System.ComponentModel.IBindingList
        {
        private System.ComponentModel.ListChangedEventHandler ListChangedDel;

        public DomainCollection() : base()
            {
            ListChangedDel = null;
            }

        public Domain FindByName (string domainName)
            {
            // The preferred local cheat for the current domain can be hardcoded.
            if ((0 == string.Compare("DEFAULTDOMAIN", domainName, true, CultureInfo.InvariantCulture)) ||
                (0 == string.Compare("DEFAULT", domainName, true, CultureInfo.InvariantCulture)))
                {
                domainName = System.AppDomain.CurrentDomain.FriendlyName;
                }

            System.Collections.IEnumerator domainIterator = GetEnumerator();

            if (domainIterator.MoveNext())
                {
                Domain domain;
                do
                    {
                    domain = (Domain)domainIterator.Current;
                    if (string.Equals (domain.AppDomain.FriendlyName, domainName))
                        {
                        return domain;
                        }
                    }
                while (domainIterator.MoveNext());
                }
            return null;
            }

        public Domain getCreateDomain(string appDomainName, System.AppDomain initiatingDomain)
            {
            Domain domain;
            string appDomainNameUsedInSearch;

            if ((0 == string.Compare("CURRENTDOMAIN", appDomainName, true, CultureInfo.InvariantCulture)) ||
                (0 == string.Compare("CURRENT", appDomainName, true, CultureInfo.InvariantCulture)))
                {
                appDomainNameUsedInSearch = initiatingDomain.FriendlyName;
                }
            else
                {
                appDomainNameUsedInSearch = appDomainName;
                }
            domain = FindByName(appDomainNameUsedInSearch);

            if(null == domain)
                {
                domain = new Domain(appDomainName, initiatingDomain);
                Add(domain);
                }
            return domain;
            }

        public MdlApp FindMdlAppByName(string mdlAppName)
            {
            System.Collections.IEnumerator domainIterator = GetEnumerator();

            if (domainIterator.MoveNext())
                {
                MdlApp mdlApp;
                do
                    {
                    mdlApp = ((Domain)domainIterator.Current).FindMdlAppByName (mdlAppName);
                    if (null != mdlApp)
                        {
                        return mdlApp;
                        }
                    }
                while (domainIterator.MoveNext());
                }
            return null;
            }

        public MdlApp FindMdlAppByNameFuzzy (string mdlAppName)
            {
            MdlApp fuzzyMdlApp = null;
            System.Collections.IEnumerator domainIterator = GetEnumerator();

            if (domainIterator.MoveNext())
                {
                do
                    {
                    MdlApp thisMdlApp = ((Domain)domainIterator.Current).FindMdlAppByNameFuzzy (mdlAppName);
                    if (null != thisMdlApp)
                        {
                        if (null != fuzzyMdlApp)
                            {
                            //
                            // There is more than one fuzzy match.
                            //
                            return null;
                            }

                        fuzzyMdlApp = thisMdlApp;
                        }
                    }
                while (domainIterator.MoveNext());
                }
            return fuzzyMdlApp;
            }

        public MdlApp FindMdlAppByTaskId (string mdlTaskId)
            {
            System.Collections.IEnumerator domainIterator = GetEnumerator();

            if (domainIterator.MoveNext())
                {
                MdlApp mdlApp;
                do
                    {
                    mdlApp = ((Domain)domainIterator.Current).FindMdlAppByTaskId (mdlTaskId);
                    if (null != mdlApp)
                        {
                        return mdlApp;
                        }
                    }
                while (domainIterator.MoveNext());
                }
            return null;
            }

#region IBindingList Members

        /*-------------------------------------------------------------------------------**//**
        * AllowEdit indicates whether the object is editable.  Always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool AllowEdit
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * AllowNew indicates whether new Domain instances can be added.  Always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool AllowNew
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * AllowRemove indicates whether removal is allowed.  Currently always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool AllowRemove
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * IsSorted indicates whether the list is sorted.  Always false.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool IsSorted
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SortDirection returns the direction of sort.  And exception is always thrown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual System.ComponentModel.ListSortDirection SortDirection
            {
            get
                {
                throw new System.NotSupportedException();
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SortProperty returns the property by which the list is sorted.  And exception is always thrown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual System.ComponentModel.PropertyDescriptor SortProperty
            {
            get
                {
                throw new System.NotSupportedException();
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SupportsChangeNotification returns whether change notifications are supported - that
        * is to say, do we call the databinding methods in response to changes to the IBindingList
        * list.  The answer is always yes.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool SupportsChangeNotification
            {
            get
                {
                return true;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SupportsSearching indicates whether lookup is supported.  Not for this project.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool SupportsSearching
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * SupportsSorting indicates whether sorting is supported.  Not for this project.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool SupportsSorting
            {
            get
                {
                return false;
                }
            }

        /*-------------------------------------------------------------------------------**//**
        * AddIndex performs hashtable sorting and is not supported for this collection.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void AddIndex(System.ComponentModel.PropertyDescriptor property)
            {
            }

        /*-------------------------------------------------------------------------------**//**
        * AddNew inserts new items into the list.  Not necessary in this case but required by the interface.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual object AddNew()
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * ApplySort.  Not supported.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * Find.  Not supported.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual int Find(System.ComponentModel.PropertyDescriptor property, object key)
            {
            throw new System.NotSupportedException();
            }

        /*-------------------------------------------------------------------------------**//**
        * RemoveIndex.  
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void RemoveIndex(System.ComponentModel.PropertyDescriptor property)
            {
            }

        /*-------------------------------------------------------------------------------**//**
        * RemoveSort.  Sorts are disallowed.  Exception is thraown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual void RemoveSort()
            {
            throw new System.NotSupportedException();
            }
        
        /*-------------------------------------------------------------------------------**//**
        * event ListChanged.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual event System.ComponentModel.ListChangedEventHandler ListChanged
            {
            add
                {
                ListChangedDel = (System.ComponentModel.ListChangedEventHandler)
                    System.Delegate.Combine(ListChangedDel, value);
                }
            remove
                {
                ListChangedDel = (System.ComponentModel.ListChangedEventHandler)
                    System.Delegate.Remove(ListChangedDel, value);
                }
            }

#endregion

        private void raise_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
            {
            if((System.MulticastDelegate)null != ListChangedDel)
                {
                ListChangedDel (sender, e);
                }
            }

        protected override void OnInsertComplete (int index, object value)
            {
            try
                {
                raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.ItemAdded, index));
                }
            catch (System.ArgumentOutOfRangeException)
                {
                //
                // This exception would be the result of somebody adding an object to our list
                // that is not an instance of Domain.  This would be caught subsequently by
                // our Item[] indexer, but first the default OnInsert method does a cast in order
                // to generate the event we are catching here.  This is harmless.  In general you should
                // never add an object to this collection which is not an instance of MdlApp!
                //
                // Here we prevent an otherwise harmless exception (because of our pattern in
                // which the managed side throws an Exception to avoid corrupting native memory).
                // Since we know about it, we can eliminate it.
                //
                }
            }

        protected override void OnRemoveComplete (int index, object value)
            {
            raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.ItemDeleted, index));
            }

        protected override void OnClearComplete ()
            {
            raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.Reset, -1));
            }

        protected override void OnSetComplete (int index, object oldValue, object newValue)
            {
            raise_ListChanged (this, new System.ComponentModel.ListChangedEventArgs (System.ComponentModel.ListChangedType.ItemChanged, index));
            }

        public Domain this[ int index ]
            {
            get {return (Domain)(List[index]);}
            set {List[index] = value;}
            }

        public int Add(Domain value)
            {
            return (List.Add(value));
            }

        public int IndexOf(Domain value)
            {
            return (List.IndexOf(value));
            }

        public void Insert(int index, Domain value)
            {
            List.Insert(index, value);
            }

        public void Remove(Domain value)
            {
            List.Remove(value);
            }
        }

    }
