using System;
using System.Collections.Generic;
using Bentley.MicroStation;

namespace TestAddIn
{
    /// <summary>Records what the host does to it, for the tests to read back.</summary>
    [AddIn(MdlTaskID = "TestAddIn", KeyinTree = "TestAddIn.commands.xml")]
    public sealed class TestAddIn : AddIn
    {
        public static readonly List<string> Log = new List<string>();
        public static bool RefuseUnload;

        private TestAddIn(IntPtr mdlDesc) : base(mdlDesc)
        {
        }

        protected override int Run(string[] commandLine)
        {
            Log.Add("run " + string.Join(" ", commandLine));
            ReloadEvent += (s, e) => Log.Add("reload " + string.Join(" ", e.CommandLine).Trim());
            NewDesignFileEvent += (s, e) => Log.Add("newfile " + e.WhenCode + " " + e.Name);
            UnloadingEvent += (s, e) => Log.Add("unloading " + e.UnloadKind);
            UnloadedEvent += (s, e) => Log.Add("unloaded " + e.UnloadKind);
            return 0;
        }

        protected override void OnUnloading(UnloadingEventArgs eventArgs)
        {
            if (RefuseUnload)
                eventArgs.ResponseCode = UnloadingEventArgs.Response.UnloadAbort;
            base.OnUnloading(eventArgs);
        }
    }

    public static class Commands
    {
        public static void Echo(string unparsed)
        {
            AddIn addIn = AddIn.FindAddInByTaskId("TESTADDIN");
            TestAddIn.Log.Add("echo " + unparsed + " " + addIn.MdlTaskId);
            addIn.MessageCenter.ShowInfoMessage("echo " + unparsed, null, false);
        }

        /// <summary>Subscribes to the design-file events the host raises: element, level and model changes, opening and closing.</summary>
        public static void Watch(string unparsed)
        {
            AddIn addIn = AddIn.FindAddInByTaskId("TESTADDIN");
            addIn.ElementChangedEvent += (s, e) => TestAddIn.Log.Add("element " + e.Change + " " + e.NewElement?.GetType().Name);
            addIn.LevelChangeEvent += (s, e) => TestAddIn.Log.Add("level " + e.Change + " " + (uint)e.Level.Number);
            addIn.ModelChangedEvent += (s, e) => TestAddIn.Log.Add("model " + e.Change);
            addIn.BeforeNewDesignFileEvent += (s, e) => TestAddIn.Log.Add("opening " + e.Name);
            addIn.ExitDesignFileStateEvent += (s, e) => TestAddIn.Log.Add("exit design file");
            addIn.ReferenceAttachedEvent += (s, e) => TestAddIn.Log.Add("reference " + e.Cause);
        }
    }
}
