/*
 * Keeps one AppManager per application domain, stored in the domain's data slot under SingletonKey
 * and reached through Instance, so the static helpers and the ISingletonMap members share one
 * Hashtable. Its DomainCollection links each Domain to its MdlApps, and lookups by name or task ID
 * go through it to reach an app's descriptor, launcher, add-in or app domain. The unload commands
 * pass descriptors to the native remove routine. UnloadAddInByTaskId unloads the program directly,
 * then prunes the app and drops and unloads its Domain once that Domain is empty. Other commands
 * load an application list from configuration and force or report garbage collection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Security.Policy;
using System.Runtime.InteropServices;
using System.Globalization;

using Bentley.General;
using Bentley.Interop;
using Bentley.MstnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET.DotNetShim
{
	/// <summary>
	/// Keeps track of the application domains and MDL applications that are loaded.
	/// </summary>
	/// <remarks>
	///
	/// INSTANCING:
	///
	/// The AppManager class is not marked as SingleInstance.  Please use the static Instance
	/// property instead.
	///
	/// </remarks>
	public class AppManager : MarshalByRefObject, IDisposable, ISingletonMap
	{
        private static string       UseAddInNameAsDomainName = "AddInName";

        /// <summary>	The singleton instance key.	</summary>
        private static string       SingletonKey = "AppManager.MicroStation";

        /// <summary>	A version key to append to the temp folder of the architecture.	</summary>
        /// 
        /// <value>	The application manager version.	</value>

        private static string       AppManagerVersion = "1.0";

        /// <summary>	The singleton instance.	</summary>
        internal static AppManager  m_instance = null;
		/// <summary>
		/// Set by DisposeManagedResources and never cleared.
		/// </summary>
		private        bool         disposed;
		/// <summary>
		/// Created once in the constructor and exposed through Domains; every lookup and removal
		/// works on this one collection.
		/// </summary>
		private DomainCollection    domains;
		private MainForm            mainForm;

        /// <summary>	The application domain that initiated the last load command.	</summary>
        /// 
        /// <value>	The m load initiating domain.	</value>

        private AppDomain m_loadInitiatingDomain;

        /// <summary>	The singleton map table.	</summary>
        /// 
        /// <value>	A map of the singletons.	</value>

        public Hashtable            m_hashtable;
		
        /// <summary>	Default constructor.	</summary>

        private AppManager()
		{
            // The constructor is private, so instances come only from Instance, which also
            // registers each new one with the app domain.
            domains = new DomainCollection();
			
            // Backs GetData and SetData; the Hashtable indexer returns null for a missing key
            // instead of throwing.
            m_hashtable = new Hashtable();

            return;
		}

        /// <summary>
        /// Gives the object an infinite lifetime.
        /// </summary>
        /// <returns>null</returns>

		public override object InitializeLifetimeService()
        {
			// The default nominal lifetime value of a remote object is 5 minutes.
			// In this case, we return null, which denotes an infinite lifetime.
			return null;
		}

        /// <summary>
        /// Return data associted with the given key
        /// </summary>
        /// <param name="key">Some key, using any type as long as it can be formed into
        /// a hash code.</param>
        /// <returns>Object retrieved for the key.</returns>
		public static object GetData(object key)
		{
			// Goes through Instance, so the first call in an app domain creates and registers the
			// manager.
			return Instance.m_hashtable[key];
		}

        /// <summary>
        /// Store data in the map.
        /// </summary>
        /// <param name="key">Some key, using any type as long as it can be formed into
        /// a hash code.</param>
        /// <param name="value">The value to store for the key field.</param>

		public static void SetData(object key, object value)
		{
			// The indexer adds the key or overwrites it, so a duplicate key replaces the earlier
			// value; a null key throws ArgumentNullException.
			Instance.m_hashtable[key] = value;
		}

        /// <summary>	Gets the data.	</summary>
        /// 
        /// <param name="key">	The key.	</param>
        /// 
        /// <returns>	data.	</returns>

		public virtual object ISingleMapGetData(object key)
		{
			object returnValue = GetData(key);
			GC.KeepAlive(this);
			return returnValue;
		}

        /// <summary>	Gets the data.	</summary>
        /// 
        /// <param name="key">	The key.	</param>
        /// 
        /// <returns>	data.	</returns>

        object ISingletonMap.GetData(Object key)
		{
			// Forwards to the virtual method, so an override there also changes what interface
			// callers get.
			return ISingleMapGetData(key);
		}

        /// <summary>	Sets the data.	</summary>
        /// 
        /// <param name="key">  	The key.	</param>
        /// <param name="value">	The value.	</param>

		public virtual void ISingleMapSetData(Object key, Object value)
		{
			SetData(key, value);
			GC.KeepAlive(this);
		}

        /// <summary>	Sets the data.	</summary>
        /// 
        /// <param name="key">  	The key.	</param>
        /// <param name="value">	The value.	</param>

		void ISingletonMap.SetData(Object key, Object value)
		{
			ISingleMapSetData(key, value);
		}

        /// <summary>	Gets the instance.	</summary>
        /// 
        /// <value>	The instance.	</value>

        internal static AppManager Instance
		{
			get
			{
				// Once m_instance is cached, later calls skip the app domain lookup entirely.
				if (null == m_instance)
				{
					AppDomain appDomain = AppDomain.CurrentDomain;
					string key = SingletonKey;

					// Reuses a manager already stored under SingletonKey in this app domain before
					// building a new one.
					m_instance = (AppManager)appDomain.GetData(key);
					if (null == m_instance)
					{
						m_instance = new AppManager();

						AppDomain currentDomain = AppDomain.CurrentDomain;
						AppManager singleton = m_instance;
						key = SingletonKey;

						// Later AppDomain.GetData calls with the same key find this same object.
						currentDomain.SetData(key, singleton);

						// Call after m_instance is set!
						Switchboard.RecordProcessSingletonMapInCurrentAppDomain(m_instance);
					}
				}

				return m_instance;
			}
		}

        /// <summary>	Gets the primordial application domain.	</summary>
        /// 
        /// <returns>	The primordial application domain.	</returns>

        public static AppDomain GetPrimordialAppDomain() => Instance._GetPrimordialAppDomain();

        /// <summary>	Internal function: gets the primordial application domain.	</summary>
        /// 
        /// <returns>	The primordial application domain.	</returns>

        internal AppDomain _GetPrimordialAppDomain()
		{
			// When the call arrives through a proxy from another app domain, it runs in the domain
			// that holds the manager, so the result is that domain and not the caller's.
			AppDomain result = AppDomain.CurrentDomain;
			GC.KeepAlive(this);
			return result;
		}
		
        /// <summary>	Base name from assembly name.	</summary>
        /// 
        /// <param name="dllOrExeNameWithOptionalPathInfo">	The dll or executable name with optional path information.	</param>
        /// 
        /// <returns>	A string.	</returns>

        internal static string BaseNameFromAssemblyName(string dllOrExeNameWithOptionalPathInfo)
		{
			const string DllFileExtension = ".dll";
			const string ExeFileExtension = ".exe";

			// Strips any directory part, so bin\Tool.DLL becomes Tool.DLL; a null name passes
			// through every step and comes back as null.
			var justFileName          = Path.GetFileName(dllOrExeNameWithOptionalPathInfo); // Assume it is already a simple name
			var fileExtension         = Path.GetExtension(justFileName);
			string justNameNoExtension;
			// The comparison ignores case under the invariant culture, so Tool.DLL and Tool.exe
			// both give Tool, while Tool.ma keeps its extension.
			if      (0 == string.Compare(DllFileExtension, fileExtension, true, CultureInfo.InvariantCulture))
				justNameNoExtension = Path.GetFileNameWithoutExtension(justFileName);
			else if (0 == string.Compare(ExeFileExtension, fileExtension, true, CultureInfo.InvariantCulture))
				justNameNoExtension = Path.GetFileNameWithoutExtension(justFileName);
			else
				justNameNoExtension = justFileName;
            return justNameNoExtension;
		}

        static string s_MdlAppTempPath = null;
		
		static string MdlAppTempPath
		{
			get
			{
				if (null == s_MdlAppTempPath)
				{
                    // Joins the fixed prefix with AppManagerVersion, giving a folder named
                    // AddInLoader1.0 under the user's local temporary path.
                    string path = "AddInLoader" + AppManagerVersion;
                    s_MdlAppTempPath = Path.Combine(Switchboard.StandardFileLocations.LocalUserTemporaryPath,path);
					// The folder is created only on the first access; after that the path is
					// cached, so a folder deleted later is not created again by this property.
					if(!Directory.Exists(s_MdlAppTempPath))
					{
						Directory.CreateDirectory(s_MdlAppTempPath);
					}
				}

				return s_MdlAppTempPath;
			}
		}

        /// <summary>	Eliminate the inactive addin.	</summary>
        /// 
        /// <param name="mdlApp">	The mdl app.	</param>

        void EliminateInactiveAddIn(MdlApp mdlApp)
		{
			// Removes the app from its own Domain. When it was the last app, the Domain leaves the
			// collection before its app domain is unloaded.
			Domain domain = mdlApp.Domain;

			domain.MdlApps.Remove(mdlApp);
			if (0 == domain.MdlApps.Count)
			{
				Domains.Remove(domain);
				domain.UnloadAppDomain();
			}

			GC.KeepAlive(this);
		}

        /// <summary>	Query if 'nameCommaTaskID' is add in loaded.	</summary>
        /// 
        /// <param name="nameCommaTaskID">	Name and task ID, separated by a comma.	</param>
        /// 
        /// <returns>	The MDL descriptor if the add in is loaded, otherwise IntPtr.Zero.	</returns>

        internal IntPtr IsAddInLoaded(string nameCommaTaskID)
		{
			// The name carries the task ID after a comma; IntPtr.Zero means no app matched.
			MdlApp mdlApp = Domains.FindMdlAppByName(nameCommaTaskID);
			if (null == mdlApp)
			{
				GC.KeepAlive(this);
				return IntPtr.Zero;
			}

			IntPtr result = mdlApp.MdlDescriptor;
			GC.KeepAlive(this);
			return result;
		}

        /// <summary>	Internal function: finds a launcher by task ID.	</summary>
        /// 
        /// <param name="taskId">	Identifier for the task.	</param>
        /// 
        /// <returns>	The found launcher by task ID.	</returns>

        internal Launcher _FindLauncherByTaskId(string taskId)
		{
			MdlApp mdlApp = Domains.FindMdlAppByTaskId(taskId);

			// With no matching app the launcher is null, and both wrappers below pass that null on
			// as their own result.
			var launcher = (null == mdlApp) ? null : mdlApp.Launcher;

			GC.KeepAlive(this);

			return launcher;
		}

        /// <summary>	Searches for the first by task identifier.	</summary>
        /// 
        /// <param name="taskId">	Identifier for the task.	</param>
        /// 
        /// <returns>	The found by task identifier.	</returns>

        internal static Bentley.MstnPlatformNET.AddIn FindAddInByTaskId(string taskId)
		{
            var launcher = Instance._FindLauncherByTaskId(taskId);

			return (null == launcher) ? null : launcher.AddIn;
		}

        /// <summary>	Retrieves the application domain for task identifier.	</summary>
        /// 
        /// <param name="taskId">	Identifier for the task.	</param>
        /// 
        /// <returns>	The application domain for task identifier.	</returns>

        public static AppDomain GetAppDomainForTaskId(string taskId)
		{
			var launcher = Instance._FindLauncherByTaskId(taskId);

			return (null == launcher) ? null : launcher.GetAppDomain();
		}

        /// <summary>	Unload add in by task identifier.	</summary>
        /// 
        /// <param name="taskId">  	Identifier for the task.	</param>
        /// <param name="keepStub">	true to keep stub.	</param>
        /// 
        /// <returns>	True if it succeeds, false if it fails.	</returns>

        internal bool UnloadAddInByTaskId(string taskId, bool keepStub)
		{
			// Returns false only when no app has this task ID; otherwise it always returns true.
			MdlApp mdlApp = Domains.FindMdlAppByTaskId(taskId);

			if (null == mdlApp)
			{
				GC.KeepAlive(this);
				return false;
			}

			// The program is unloaded first, while the app and its Domain are still in the
			// collection, and only then pruned.
			mdlApp.UnloadMdlProgram(keepStub);
			EliminateInactiveAddIn(mdlApp);

			return true;
		}

        /// <summary>	Unload add in command.	</summary>
        /// 
        /// <param name="unparsed">	The unparsed.	</param>

        internal unsafe void UnloadAddInCmd(string unparsed)
		{
			// Tries a fuzzy name match first and then treats the text as a task ID, so either form
			// works; if neither matches, nothing happens.
			var mdlApp = Domains.FindMdlAppByNameFuzzy(unparsed);
			if (null == mdlApp)
			{
				mdlApp = Domains.FindMdlAppByTaskId(unparsed);
			}
			if (null != mdlApp)
			{
				var desc   = mdlApp.MdlDescriptor;

				// Only asks the native side to remove the app, giving USER_REQUESTED as the
				// reason; this method does not change the collection itself.
				Module1.ustnmdl_remove((mdlDesc*)desc.ToPointer(), (int)mdlLoadReason.USER_REQUESTED);
			}

			GC.KeepAlive(this);
		}
		
        /// <summary>	Unload application domain.	</summary>
        /// 
        /// <param name="unparsed">	The unparsed.	</param>

		private unsafe void UnloadAppDomainCmd(string unparsed)
		{
		    int i, count;
		    // The whole argument text is used as the domain name.
		    var domain = Domains.FindByName(unparsed);

		    if (null == domain)
		    {
		        GC.KeepAlive(this);
		        return;
		    }

		    count = domain.MdlApps.Count;

		    // Count is read once, and the loop walks from the last app to the first, so the
		    // indices stay valid even if each removal shortens MdlApps. With three apps it visits
		    // 2, 1 and then 0.
		    for (i = count; i > 0; --i)
		    {
		        var mdlApp = domain.MdlApps[i - 1];
		        var desc   = mdlApp.MdlDescriptor;

		        Module1.ustnmdl_remove((mdlDesc*)desc.ToPointer(), (int)mdlLoadReason.DOMAIN_UNLOADED);
		    }

		    GC.KeepAlive(this);
		}
		
        /// <summary>	Loads a configuration list command.	</summary>
        /// 
        /// <param name="unparsed">	The unparsed.	</param>

		private static unsafe void LoadConfigListCmd(string unparsed)
		{
            // Split on first space to get config file list and output file
            using (var configFileList = new ScopedString(unparsed.Split(new char[] {' '}, 2)[0]))
            using (var outputFile = new ScopedString(unparsed.Split(new char[] {' '}, 2)[unparsed.Split(new char[] { ' ' }, 2).Length - 1]))
            {
                // Text before the first space is the configuration file list and the rest is the
                // output file. For example, "a.cfg out.txt" gives a.cfg and out.txt, while "a.cfg"
                // alone gives a.cfg to both arguments.
                Module1.mdlSystem_loadApplicationListByCfg(configFileList.Uni(), outputFile.Uni());
            }
        }

        /// <summary>	Opens the dialog command.	</summary>
        /// 
        /// <param name="unparsed">	The unparsed.	</param>

		private void OpenDialogCmd(string unparsed)
		{
		}

        /// <summary>	Releases the main form and marks this object as disposed.	</summary>

        private void DisposeManagedResources()
		{
			// Repeat calls skip the release but still leave disposed set to true.
			if (!disposed)
			{
				if (null != mainForm)
				{
					mainForm = null;
				}
			}
			disposed = true;
		}

        /// <summary>	Gets the domains.	</summary>
        /// 
        /// <value>	The domains.	</value>

        internal DomainCollection Domains
		{
			get
			{
				return domains;
			}
		}

        /// <summary>	Command to collect garbage.	</summary>
        /// 
        /// <param name="stringP">	The string.	</param>

		private void GCCollectCmd(string stringP)
		{
			using (var unparsedMscStr = new ScopedString(stringP))
			{
			// Defaults to the highest generation when the text is not an integer. GC.Collect(n)
			// collects generations 0 through n, so "1" collects 0 and 1.
			int maxGeneration = System.GC.MaxGeneration;

			try
			{
				maxGeneration = Convert.ToInt32(stringP);
			}
			catch(FormatException )
			{
			}
			catch(OverflowException )
			{
			}

			if (maxGeneration < 0)
			{
				maxGeneration = System.GC.MaxGeneration;
			}

			System.GC.Collect(maxGeneration);
			}

			GC.KeepAlive(this);
		}

        /// <summary>	Command to get the total memory.	</summary>
        /// 
        /// <param name="stringP">	The string.	</param>

		private unsafe void GCGetTotalMemoryCmd(string stringP)
		{
            // Stays false unless the text parses as true or as the integer 1.
            var forceFullCollection = false;

			try
			{
				//Test for boolean first
				forceFullCollection = Convert.ToBoolean(stringP);
            }
			catch (FormatException)
			{
                //Test to see if integer is 1
			    int stringI = 0;
                try
                {
                    stringI = Convert.ToInt32(stringP);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                forceFullCollection = (1 == stringI) ? true : forceFullCollection;
            }
			// With true, the runtime collects before measuring, so the figure can come out lower
			// than with false.
			long tm = System.GC.GetTotalMemory(forceFullCollection);

			using (var unparsedMscStr = new ScopedString(String.Format("GetTotalMemory({0}): {1}", forceFullCollection, tm)))
			{
				// Prints a line such as "GetTotalMemory(True): 1048576" to the host status output.
				Module1.mdlOutput_statusU(unparsedMscStr.Uni());
			}

			GC.KeepAlive(this);
		}
	
		
        /// <summary>	Releases resources.	</summary>
        /// 
        /// <param name="fDisposing">	true to dispose.	</param>

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                DisposeManagedResources();
            }
        }

        /// <summary>	Disposes this object.	</summary>

        public void Dispose()
        {
            // Runs the managed release path first, then stops finalization for this object.
            Dispose(true);
            System.GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
	}
}
