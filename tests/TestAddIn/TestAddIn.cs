/*
 * An add-in with task id TestAddIn and a key-in tree; in Run it subscribes to its own reload,
 * new-file and unload events. Each event appends a line to the static Log, which tests read back.
 * Commands holds the key-in handlers: echo, watching design-file events, describing the active
 * file, adding a line through COM, and closing the file. Note writes each line to both the log and
 * the host's message center. RefuseUnload lets a test make the next unload abort.
 */
using System;
using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.Ustn;
using Com = Bentley.Interop.MicroStationDGN;

namespace TestAddIn
{
    /// <summary>Records what the host does to it, for the tests to read back.</summary>
    [AddIn(MdlTaskID = "TestAddIn", KeyinTree = "TestAddIn.commands.xml")]
    public sealed class TestAddIn : AddIn
    {
        public static readonly List<string> Log = new List<string>();
        /// <summary>
        /// When this is set, OnUnloading answers UnloadAbort before handing the arguments to the
        /// base class.
        /// </summary>
        public static bool RefuseUnload;

        private TestAddIn(IntPtr mdlDesc) : base(mdlDesc)
        {
        }

        protected override int Run(string[] commandLine)
        {
            Log.Add("run " + string.Join(" ", commandLine));
            // Trim strips spaces at the ends of the joined arguments, so empty or padded arguments
            // leave no trailing text after "reload".
            ReloadEvent += (s, e) => Log.Add("reload " + string.Join(" ", e.CommandLine).Trim());
            NewDesignFileEvent += (s, e) => Log.Add("newfile " + e.WhenCode + " " + e.Name);
            UnloadingEvent += (s, e) => Log.Add("unloading " + e.UnloadKind);
            UnloadedEvent += (s, e) => Log.Add("unloaded " + e.UnloadKind);
            return 0;
        }

        protected override void OnUnloading(UnloadingEventArgs eventArgs)
        {
            // The response is set before the base call, so it is already on the arguments when the
            // base class handles them.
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

        /// <summary>Logs it and shows it in the host's messages.</summary>
        static void Note(string text)
        {
            TestAddIn.Log.Add(text);
            AddIn.FindAddInByTaskId("TESTADDIN").MessageCenter.ShowInfoMessage(text, null, false);
        }

        /// <summary>Subscribes to the design-file events the host raises: element, level and model changes, opening and closing.</summary>
        public static void Watch(string unparsed)
        {
            AddIn addIn = AddIn.FindAddInByTaskId("TESTADDIN");
            // The null-conditional leaves the type name empty when a change carries no new
            // element, instead of throwing.
            addIn.ElementChangedEvent += (s, e) => Note("element " + e.Change + " " + e.NewElement?.GetType().Name);
            // The level number is cast to uint so it is printed as an unsigned integer.
            addIn.LevelChangeEvent += (s, e) => Note("level " + e.Change + " " + (uint)e.Level.Number);
            addIn.ModelChangedEvent += (s, e) => Note("model " + e.Change);
            addIn.BeforeNewDesignFileEvent += (s, e) => Note("opening " + e.Name);
            addIn.ExitDesignFileStateEvent += (s, e) => Note("exit design file");
            addIn.ReferenceAttachedEvent += (s, e) => Note("reference " + e.Cause);
        }

        /// <summary>Shows the active design file as the managed layer reads it: its name, level count and references.</summary>
        public static unsafe void File(string unparsed)
        {
            List<string> references = new List<string>();
            modelRefIterator* iterator;
            // The native call fills the local pointer; ModelRefIterator takes its address, and the
            // using block disposes it after the walk. GetNext returns null once no attachment is
            // left.
            NativeMethods.mdlModelRefIterator_create(&iterator, ModelReference.Active.DgnModelRefPtr, 0, 0);
            using (ModelRefIterator attachments = new ModelRefIterator(&iterator))
                for (ReferenceAttachment reference = attachments.GetNext(); null != reference; reference = attachments.GetNext())
                    references.Add(new DgnFileObject(reference).Filename);
            Note(string.Format("file {0}, {1} levels, references {2}", Session.Instance.GetActiveFileName(),
                               DgnFileObject.GetMasterFile().LevelCount, string.Join(" ", references)));
        }

        /// <summary>Adds a line through the COM API: testaddin line X1 Y1 X2 Y2.</summary>
        public static void Line(string unparsed)
        {
            // The input is split on spaces, with runs of spaces ignored, and each part goes
            // through double.Parse with the current culture. At least four numbers are needed, or
            // the index below throws; Z stays 0, so "0 0 10 5" gives a line from (0,0) to (10,5).
            double[] xy = Array.ConvertAll(unparsed.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), double.Parse);
            Com.Point3d[] ends = { new Com.Point3d { X = xy[0], Y = xy[1] }, new Com.Point3d { X = xy[2], Y = xy[3] } };
            Com.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            // The line is created with a null template and added to the active model.
            app.ActiveModelReference.AddElement(app.CreateLineElement1(null, ref ends));
        }

        /// <summary>Closes the active design file.</summary>
        public static void Close(string unparsed)
        {
            Session.Instance.CloseDesignFile();
        }
    }
}
