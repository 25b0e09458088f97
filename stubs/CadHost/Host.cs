// Stand-in for the CAD host program: plays the host's native core. It starts the managed layer (003) the
// way the native core does, keeps the loaded tasks and the active design file (in Module1's native half),
// and runs key-ins: its own commands, the add-in manager's commands, then the key-in tables of the loaded
// add-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.DotNetShim;

namespace CadHost
{
    public static unsafe class Host
    {
        static bool s_started;

        /// <summary>Key-in handlers added by whoever joins the host (asked before the add-ins' key-in tables).</summary>
        public static readonly List<Func<string, bool>> KeyinHandlers = new List<Func<string, bool>>();

        /// <summary>Raised when the host is asked to end (key-in exit).</summary>
        public static event EventHandler Exiting;

        /// <summary>Every message the host or an add-in wrote, newest last.</summary>
        public static IList<string> Messages { get { return Module1.Messages; } }

        /// <summary>
        /// Starts the managed layer as the native core does: the managed runtime and the primordial app
        /// domain (with the add-in manager), then the system add-in. Add-ins are looked for in the host's
        /// folder and its mdlapps folder (MS_ADDINPATH, when set, adds its folders first).
        /// </summary>
        public static void Start()
        {
            if (s_started)
                return;
            s_started = true;
            string hostDir = Path.GetDirectoryName(typeof(Host).Assembly.Location);
            string addInPath = System.Environment.GetEnvironmentVariable("MS_ADDINPATH");
            addInPath = (string.IsNullOrEmpty(addInPath) ? "" : addInPath + ";") + hostDir + ";" + Path.Combine(hostDir, "mdlapps");
            System.Environment.SetEnvironmentVariable("MS_ADDINPATH", addInPath);
            System.Environment.SetEnvironmentVariable("MS_ADDIN_DEPENDENCYPATH", addInPath);

            // view 1 is on and selected (the view the older generation's view symbols read)
            Module1.mdlView_turnOn(0);
            // managed runtime, primordial app domain and add-in manager (both generations' start-up)
            if (!Module1.MicroStationDLLs_Attach() || !Module1.ustationDLL_initializeManaged())
            {
                Module1.WriteMessage("The managed layer did not start");
                return;
            }
            // one design file for the COM API (kept in the process-wide singleton map, so
            // one for every app domain) and the managed layer: the native core's levels and elements
            Bentley.Interop.MicroStationDGN.DesignFile.Store = new Module1.ComDesignFile();
            // a view change records a view group state (the view group history's back and forward lists)
            Module1.RecordViewChanges(Bentley.MicroStation.InteropServices.Utilities.ComApp);
            // the session object, one per process: made in the host's domain, so that add-ins in other domains reach it here
            GC.KeepAlive(Session.Instance);
            // the user's special folders (both generations): the product's file locations replace the temporary ones
            Module1.CreateSpecialFolders();
            Module1.CreateSessionFolders();
            // the named expressions' evaluator (both generations), their symbol sets, and the expression key-ins
            ExpressionKeyins.Join();
            KeyinHandlers.Add(ExpressionKeyins.Run);
            // system add-in
            Module1.CreateSystemAddIn(Module1.mdlSystem_getUstnMdlDesc());
            // the newer generation's system add-in, on the same host descriptor
            Module1.StartSingletonAddIn(Module1.mdlSystem_getUstnMdlDesc());
            // the managed dialog manager, with the host's docking system as its provider
            DockingDialogManager.Join();
            // the XDataTree session manager: every data tree processor under its handler id
            Module1.ecxDataTreeMgr_Initialize();
            KeyinHandlers.Add(DataTreeKeyins.Run);
            // the index query handler, registered with the index manager
            Bentley.DgnIndexer.MstnInteropQueryHandler.GetInstance().InitIndexManager();
            KeyinHandlers.Add(IndexSearch.Keyin);
            // the host's reference and design-file key-ins
            KeyinHandlers.Add(DesignFileKeyins.Run);
            // the command filter add-in, when the configuration names key-ins this product does not allow
            if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("MS_DISALLOWED_KEYINS")))
                Module1.mdlSystem_loadMdlProgram("ustation", null, null);
        }

        /// <summary>Runs one key-in; false when nothing knows it or the input filter blocks it (the host says so in its messages).</summary>
        public static bool Keyin(string keyin)
        {
            string text = keyin.Trim();
            if (0 == text.Length)
                return true;
            if (Module1.FilterInputCommand(text, 0))
            {
                Module1.WriteMessage("Command not allowed: " + text);
                return false;
            }
            Module1.JournalInput(text);
            bool known = Run(text);
            if (!known)
                Module1.WriteMessage("Unknown command: " + text);
            // key-ins the add-ins queued meanwhile
            while (true)
            {
                string queued;
                lock (Module1.KeyinQueue)
                {
                    if (0 == Module1.KeyinQueue.Count)
                        break;
                    queued = Module1.KeyinQueue.Dequeue();
                }
                Keyin(queued);
            }
            return known;
        }

        static bool Run(string text)
        {
            string[] words = text.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string first = words[0].ToLowerInvariant();
            string second = words.Length > 1 ? words[1].ToLowerInvariant() : "";
            string rest = words.Length > 2 ? words[2] : "";

            if ("exit" == first)
            {
                Exit();
                return true;
            }
            if ("mdl" == first && ("load" == second || "unload" == second || "reload" == second) && words.Length > 2)
            {
                string[] nameAndArgs = rest.Split(new char[] { ' ' }, 2);
                if ("load" == second)
                    Module1.mdlSystem_loadMdlProgram(nameAndArgs[0], null, nameAndArgs.Length > 1 ? nameAndArgs[1] : null);
                else if ("unload" == second)
                    Unload(nameAndArgs[0]);
                else
                    Reload(nameAndArgs[0], nameAndArgs.Length > 1 ? nameAndArgs[1] : "");
                return true;
            }
            if ("newfile" == first && words.Length > 1)
            {
                NewDesignFile(text.Substring(text.IndexOf(' ') + 1).Trim());
                return true;
            }
            if ("dotnet" == first && RunAddInManagerCommand(second, words.Length > 2 ? words[2] : ""))
                return true;

            foreach (Func<string, bool> handler in KeyinHandlers.ToArray())
                if (handler(text))
                    return true;
            return CommandTables.Dispatch(text);
        }

        /// <summary>
        /// The add-in manager's key-ins (command class and number as the native command table gives them):
        /// dotnet load NAME[,TASK[,DOMAIN]] [args] | loadlist FILE | unload NAME | unloaddomain DOMAIN |
        /// dialog | gc collect [GEN] | gc totalmemory [FORCE].
        /// </summary>
        static bool RunAddInManagerCommand(string verb, string unparsed)
        {
            command cmd;
            string argument = unparsed;
            switch (verb)
            {
                case "load": cmd.cmdClass = 1; cmd.cmdNumber = 1; break;
                case "loadlist": cmd.cmdClass = 1; cmd.cmdNumber = 2; break;
                case "unload": cmd.cmdClass = 2; cmd.cmdNumber = 1; break;
                case "unloaddomain": cmd.cmdClass = 2; cmd.cmdNumber = 2; break;
                case "dialog": cmd.cmdClass = 3; cmd.cmdNumber = 1; break;
                case "gc":
                    string[] gc = unparsed.Split(new char[] { ' ' }, 2);
                    cmd.cmdClass = 4;
                    cmd.cmdNumber = "collect" == gc[0].ToLowerInvariant() ? 1 : "totalmemory" == gc[0].ToLowerInvariant() ? 2 : 0;
                    argument = gc.Length > 1 ? gc[1] : "";
                    if (0 == cmd.cmdNumber)
                        return false;
                    break;
                default:
                    return false;
            }
            IntPtr argumentText = Marshal.StringToHGlobalAnsi(argument);
            Module1.addInManager_handleCommand(&cmd, (sbyte*)argumentText, 0);
            Marshal.FreeHGlobal(argumentText);
            return true;
        }

        /// <summary>Unloads a loaded application by its task id or name (the add-in may refuse).</summary>
        public static void Unload(string taskId)
        {
            mdlDesc* desc = FindTask(taskId);
            if (null == desc || Module1.mdlSystem_getUstnMdlDesc() == desc)
            {
                Module1.WriteMessage(string.Format("Application {0} is not loaded", taskId));
                return;
            }
            if (0 != Module1.ustnmdl_remove(desc, 1))
                Module1.WriteMessage(string.Format("Application {0} refused to unload", taskId));
        }

        /// <summary>A loaded application by its task id, or else by its name (as the add-in manager finds it).</summary>
        static mdlDesc* FindTask(string taskIdOrName)
        {
            mdlDesc* desc = Module1.FindTask(taskIdOrName);
            if (null == desc)
            {
                MdlApp app = AppManager.Instance.Domains.FindMdlAppByNameFuzzy(taskIdOrName);
                if (null != app && null != app.MdlTaskId)
                    desc = Module1.FindTask(app.MdlTaskId);
            }
            return desc;
        }

        /// <summary>Tells a loaded application that it is reloaded, with the given command line.</summary>
        public static void Reload(string taskId, string arguments)
        {
            mdlDesc* desc = FindTask(taskId);
            if (null == desc)
            {
                Module1.WriteMessage(string.Format("Application {0} is not loaded", taskId));
                return;
            }
            Delegate reload = Module1.GetFunction(desc, Module1.SYSTEM_RELOAD_PROGRAM);
            if (null == reload)
                return;
            // the older generation's hook takes narrow strings, the newer one's wide strings
            var newerReload = reload as Bentley.Internal.MstnPlatformNET.MdlReloadProgramDelegate;
            string[] args = (taskId + " " + arguments).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IntPtr[] argv = new IntPtr[args.Length];
            for (int i = 0; i < args.Length; i++)
                argv[i] = null != newerReload ? Marshal.StringToHGlobalUni(args[i]) : Marshal.StringToHGlobalAnsi(args[i]);
            fixed (IntPtr* p = argv)
                if (null != newerReload)
                    newerReload(args.Length, (char**)p);
                else
                    ((MdlReloadProgramDelegate)reload)(args.Length, (sbyte**)p);
            foreach (IntPtr a in argv)
                Marshal.FreeHGlobal(a);
        }

        /// <summary>Closes the active design file (if any) and opens a new one, telling every loaded application.</summary>
        public static void NewDesignFile(string name)
        {
            string old = null;
            sbyte* oldName = null;
            if (null != Module1.mdlDesign_getActiveFile())
            {
                old = new string((char*)Module1.mdlDesign_getActiveFile());
                oldName = (sbyte*)Marshal.StringToHGlobalAnsi(old);
                RaiseNewDesignFile(oldName, 0);     // before the design file closes
                Marshal.FreeHGlobal((IntPtr)oldName);
            }
            Module1.SetActiveDesignFile(name);
            Bentley.MicroStation.InteropServices.Utilities.ComApp.NewDesignFile(name);
            sbyte* newName = (sbyte*)Marshal.StringToHGlobalAnsi(name);
            RaiseNewDesignFile(newName, 1);         // after the design file opens
            Marshal.FreeHGlobal((IntPtr)newName);
            Module1.WriteMessage("Design file: " + name);
        }

        static void RaiseNewDesignFile(sbyte* name, int when)
        {
            foreach (IntPtr task in Module1.Tasks)
            {
                // the older generation's hook takes a narrow name, the newer one's a wide name
                Delegate handler = Module1.GetFunction((void*)task, Module1.SYSTEM_NEW_DESIGN_FILE);
                var newerHandler = handler as Bentley.Internal.MstnPlatformNET.MdlNewDesignFileDelegate;
                if (null != newerHandler)
                    fixed (char* wide = new string(name))
                        newerHandler(wide, (NewDesignFileReason)when);
                else if (null != handler)
                    ((MdlNewDesignFileDelegate)handler)(name, when);
            }
        }

        /// <summary>
        /// Ends the session: every application is unloaded (shutdown is not refused), the XDataTree extenders
        /// are told of the shutdown, the docking system saves its layout and stops, then the host exits.
        /// </summary>
        public static void Exit()
        {
            foreach (IntPtr task in Module1.Tasks)
                if ((mdlDesc*)task != Module1.mdlSystem_getUstnMdlDesc())
                    Module1.ustnmdl_remove((void*)task, -2);
            Module1.InformExtendersOfShutdown(null);
            // the docking system keeps its layout and stops
            Module1.guiDialog_saveNETDockingSystem_newer();
            Module1.guiDialog_stopNETDockingSystem_newer();
            Exiting?.Invoke(null, EventArgs.Empty);
        }
    }
}
