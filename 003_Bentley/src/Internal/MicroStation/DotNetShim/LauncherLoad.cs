/*
 * The loader steps the DotNetShim files call but do not hold: the launcher finds the add-in type (of
 * either generation), has the host fork a task for it and launches it; unloading drops it; and the
 * add-in manager's load, configuration-list and GC key-in commands and the dialog's Details, app
 * Unload and Key-ins buttons.
 */
using System;
using System.Runtime.InteropServices;

using ForkParams = Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams;

namespace Bentley.Internal.MicroStation.DotNetShim
{
    public partial class Launcher
        {
        /// <summary>
        /// Finds the AddIn type in the assembly, forks its task in the host (forkFunc with forkParams, whose
        /// taskIdP gets the task id and loadInfoP holds the argument text) and launches the add-in.
        /// Returns the task's descriptor, or zero with the status set.
        /// </summary>
        internal unsafe IntPtr LoadMdlProgram (IntPtr statusP, string assemblyName, string taskId, IntPtr forkFunc, IntPtr forkParamsP)
            {
            // The status int lives with the caller; a lookup failure or Launch's result is written
            // through this pointer.
            int* statusCodeP = (int*)statusP;
            string taskIdOverride;
            string assemblyRootName = GetAssemblyRootNameFromMaName (assemblyName);
            // A null or empty task id falls back to the assembly's root name.
            if (string.IsNullOrEmpty (taskId))
                taskId = assemblyRootName;
            // The lookup also fills taskIdOverride, and that value, not taskId, is what the host
            // receives for the fork.
            Type addInType = GetAddInTypeThroughReflection (statusCodeP, &taskIdOverride, assemblyRootName, taskId);
            if (null == addInType)
                return IntPtr.Zero;

            ForkParams* forkParams = (ForkParams*)forkParamsP;
            // The task id is copied to unmanaged ANSI memory and freed as soon as the fork
            // returns, so this text lives only for the duration of that call.
            IntPtr taskIdText = Marshal.StringToHGlobalAnsi (taskIdOverride);
            forkParams->taskIdP = taskIdText;
            // forkFunc is called as an unmanaged function pointer that takes ForkParams by value
            // and returns the new task's descriptor.
            mdlDesc* desc = ((delegate*<ForkParams, mdlDesc*>)forkFunc) (*forkParams);
            Marshal.FreeHGlobal (taskIdText);
            forkParams->descP = (IntPtr)desc;

            // The task id is read back from the descriptor, so m_mdlTaskId is the id the host
            // assigned.
            m_mdlTaskId = new string (global::Module1.mdlSystem_getMdlTaskID (desc));
            // When no load info is given, the argument text is empty.
            string arguments = IntPtr.Zero == forkParams->loadInfoP ? "" : Marshal.PtrToStringAnsi (forkParams->loadInfoP);
            // Example: root name "Tool" with arguments "a  b" gives ["Tool","a","b"]; removing
            // empty entries collapses runs of spaces, and the root name always comes first.
            string[] commandLine = (assemblyRootName + " " + arguments).Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // Types derived from the MstnPlatformNET AddIn take this branch; any other type found
            // goes through the MicroStation AddIn path below.
            if (addInType.IsSubclassOf (typeof (Bentley.MstnPlatformNET.AddIn)))
                {
                // The type and receiver delegate are registered under the task id before Launch
                // runs.
                Bentley.MstnPlatformNET.AddIn.set_AddInTypeToInstance (m_mdlTaskId, addInType);
                Bentley.MstnPlatformNET.AddIn.set_AddInReceiverDelegate (m_mdlTaskId, new Bentley.MstnPlatformNET.AddIn.ReceiverDelegate (SetAddInInstance));
                *statusCodeP = Bentley.MstnPlatformNET.AddIn.Launch (addInType, (IntPtr)desc, commandLine);
                return (IntPtr)desc;
                }
            Bentley.MicroStation.AddIn.set_AddInTypeToInstance (m_mdlTaskId, addInType);
            Bentley.MicroStation.AddIn.set_AddInReceiverDelegate (m_mdlTaskId, new Bentley.MicroStation.AddIn.ReceiverDelegate (SetAddInInstance));
            *statusCodeP = Bentley.MicroStation.AddIn.Launch (addInType, (IntPtr)desc, commandLine);
            return (IntPtr)desc;
            }

        internal void UnloadMdlProgram (int keepStub)
            {
            // Once the reference is dropped, AddInAssemblyLocation returns null.
            m_addIn = null;
            }

        /// <summary>Where the add-in's assembly was loaded from (asked in the add-in's own domain).</summary>
        internal string AddInAssemblyLocation
            {
            get {return null == m_addIn ? null : m_addIn.GetType ().Assembly.Location;}
            }

        /// <summary>The folders named by a search configuration variable (';'-separated), or none.</summary>
        static string[] GetPathListFromSearchCfgVar (string cfgVarName)
            {
            string value = System.Environment.GetEnvironmentVariable (cfgVarName);
            if (string.IsNullOrEmpty (value))
                return new string[0];
            // Example: "C:\a;;C:\b;" yields two folders, because empty entries are dropped.
            return value.Split (new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

    public partial class MdlApp
        {
        internal void UnloadMdlProgram (int keepStub)
            {
            // Calling this when already unloaded does nothing; the launcher is disconnected and
            // cleared last, so repeat calls are no-ops.
            if (null == launcher)
                return;
            launcher.UnloadMdlProgram (keepStub);
            launcher.Disconnect ();
            launcher = null;
            }
        }

    public partial class AppManager
        {
        /// <summary>load NAME[,TASKID[,DOMAIN]] [arguments]</summary>
        static void LoadAddInCmd (string unparsed)
            {
            // Only the first space splits. Example: "MyApp,T1 -x y" gives name "MyApp", task id
            // "T1", no domain, and arguments "-x y".
            string[] parts = unparsed.Trim ().Split (new char[] { ' ' }, 2);
            string[] names = parts[0].Split (',');
            Bentley.MicroStation.AddIn.LoadLibraryAddIn (names[0], names.Length > 1 ? names[1] : null, names.Length > 2 ? names[2] : null, parts.Length > 1 ? parts[1] : null);
            }

        /// <summary>Loads each add-in named in a configuration list file (one NAME[,TASKID[,DOMAIN]] a line); a file that can't be read is reported.</summary>
        static unsafe void LoadConfigListCmd (string unparsed)
            {
            string[] lines;
            try
                {
                // The key-in text, trimmed, is the path of the list file.
                lines = System.IO.File.ReadAllLines (unparsed.Trim ());
                }
            catch (Exception e) when (e is System.IO.IOException || e is ArgumentException || e is UnauthorizedAccessException)
                {
                // The message is pinned so its characters can go to the native status line.
                fixed (char* text = e.Message)
                    global::Module1.mdlOutput_statusU (text);
                return;
                }
            // Blank lines and lines whose first non-space character is '#' are skipped; any text
            // after a name's first space becomes that add-in's arguments.
            foreach (string line in lines)
                if (0 != line.Trim ().Length && !line.TrimStart ().StartsWith ("#"))
                    LoadAddInCmd (line);
            }

        void GCCollectCmd (string stringP)
            {
            // By default every generation is collected. Text that is not a number or is out of
            // range keeps this default, and so does a negative value. Example: "1" collects
            // generations 0 and 1.
            int maxGeneration = System.GC.MaxGeneration;
            try
                {
                maxGeneration = Convert.ToInt32 (stringP);
                }
            catch (FormatException)
                {
                }
            catch (OverflowException)
                {
                }
            if (maxGeneration < 0)
                maxGeneration = System.GC.MaxGeneration;
            System.GC.Collect (maxGeneration);
            }

        unsafe void GCGetTotalMemoryCmd (string stringP)
            {
            // "true" or "false" in any case is read directly. Other text is tried as an int, where
            // only 1 forces a full collection and anything else leaves it false.
            bool forceFullCollection = false;
            try
                {
                forceFullCollection = Convert.ToBoolean (stringP);
                }
            catch (FormatException)
                {
                int stringI = 0;
                try
                    {
                    stringI = Convert.ToInt32 (stringP);
                    }
                catch (FormatException)
                    {
                    }
                catch (OverflowException)
                    {
                    }
                forceFullCollection = (1 == stringI) ? true : forceFullCollection;
                }
            long tm = System.GC.GetTotalMemory (forceFullCollection);
            // The reported text looks like "GetTotalMemory(True): 123456".
            fixed (char* text = String.Format ("GetTotalMemory({0}): {1}", forceFullCollection, tm))
                global::Module1.mdlOutput_statusU (text);
            }
        }

    public partial class MainForm
        {
        void DetailsButton_Click (object sender, System.EventArgs e)
            {
            Domain domain = DomainsListBox.SelectedItem as Domain;
            // Nothing happens when no domain is selected.
            if (null == domain)
                return;
            System.Windows.Forms.MessageBox.Show (this, String.Format ("Application domain: {0}\nBase folder: {1}\nApplications: {2}",
                domain.DisplayMember, domain.AppDomain.BaseDirectory, domain.MdlApps.Count), "Details");
            }

        void AppDetailButton_Click (object sender, System.EventArgs e)
            {
            MdlApp mdlApp = AppsListBox.SelectedItem as MdlApp;
            if (null == mdlApp)
                return;
            System.Windows.Forms.MessageBox.Show (this, String.Format ("Application: {0}\nTask id: {1}\nAssembly: {2}\nApplication domain: {3}",
                mdlApp.Name, mdlApp.MdlTaskId, mdlApp.Launcher.AddInAssemblyLocation, mdlApp.Domain.DisplayMember), "Details");
            }

        void AppKeyInsButton_Click (object sender, System.EventArgs e)
            {
            MdlApp mdlApp = AppsListBox.SelectedItem as MdlApp;
            if (null == mdlApp)
                return;
            // Lists the task's key-ins one per line.
            System.Windows.Forms.MessageBox.Show (this, String.Join ("\n", CommandTables.GetKeyins (mdlApp.MdlTaskId)), "Key-ins");
            }

        void AppUnloadButton_Click (object sender, System.EventArgs e)
            {
            MdlApp mdlApp = AppsListBox.SelectedItem as MdlApp;
            // The unload is requested by task id only when an app is selected.
            if (null != mdlApp)
                AppManager.Instance.UnloadAddInCmd (mdlApp.MdlTaskId);
            }
        }
}
