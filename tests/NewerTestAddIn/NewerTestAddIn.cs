using System;
using System.Collections.Generic;
using Bentley.MstnPlatformNET;

namespace NewerTestAddIn
{
    /// <summary>An add-in of the newer generation: records what the host does to it, for the tests to read back.</summary>
    [AddIn(MdlTaskID = "NewerTestAddIn")]
    public sealed class NewerTestAddIn : AddIn
    {
        public static readonly List<string> Log = new List<string>();

        private NewerTestAddIn(IntPtr mdlDesc) : base(mdlDesc)
        {
        }

        protected override int Run(string[] commandLine)
        {
            Log.Add("run " + string.Join(" ", commandLine));
            ReloadEvent += (s, e) => Log.Add("reload " + string.Join(" ", e.CommandLine));
            UnloadingEvent += (s, e) => Log.Add("unloading " + e.UnloadKind);
            UnloadedEvent += (s, e) => Log.Add("unloaded " + e.UnloadKind);
            return 0;
        }
    }

    public static class Commands
    {
        public static void Echo(string unparsed)
        {
            AddIn addIn = AddIn.FindAddInByTaskId("NEWERTESTADDIN");
            Log("echo " + unparsed + " " + addIn.MdlTaskId);
            MessageCenter.Instance.ShowInfoMessage("echo " + unparsed, null, false);
        }

        public static void Alert(string unparsed)
        {
            MessageCenter.Instance.ShowErrorMessage(unparsed, null, true);
        }

        /// <summary>Subscribes to the host's events: a design file opening and opened, the active model, levels, reference
        /// attachments and other applications unloading; each is logged and shown in the message center.</summary>
        public static void Watch(string unparsed)
        {
            AddIn addIn = AddIn.FindAddInByTaskId("NEWERTESTADDIN");
            addIn.BeforeNewDesignFileEvent += (s, e) => Heard("opening " + e.Name);
            addIn.NewDesignFileEvent += (s, e) => Heard("newfile " + e.WhenCode + " " + e.Name);
            addIn.ModelChangedEvent += (s, e) => Heard("model " + e.Change);
            addIn.LevelChangeEvent += (s, e) => Heard("level " + e.Change + " " + (uint)e.Level.LevelId);
            addIn.ReferenceAttachedEvent += (s, e) => Heard("reference " + e.Cause);
            addIn.UnloadAnyAppEvent += (s, e) => Heard("app unloaded " + e.MdlTaskId);
        }

        static void Heard(string text)
        {
            Log(text);
            MessageCenter.Instance.ShowInfoMessage(text, null, false);
        }

        static void Log(string text)
        {
            NewerTestAddIn.Log.Add(text);
        }
    }
}
