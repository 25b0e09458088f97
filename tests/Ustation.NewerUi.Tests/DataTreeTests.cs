/*
 * Checks how an add-in reaches the host's data trees through XDataTreeSessionMgr. One test lists
 * and finds the tool box nodes of a library named in MS_DGNLIBLIST. Another keeps one UI extender
 * per class name and passes session events to it. A third sends refresh and closing events to a
 * registered edit dialog, and the dialog is told nothing while no design file is open. Extender
 * and EditDialog record each call they get as a short word in a list, so the tests can compare the
 * order of the calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.UI;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.XDataTree;
using CadHost;
using Host = CadHost.Host;
using Xunit;

// The host's data trees (tool boxes, tasks, menus) as a loaded add-in reaches them through the XDataTree session manager.
public class DataTreeTests
{
    public DataTreeTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void ToolBoxTreesOfTheListedLibrariesAreListedAndFoundByPath()
    {
        DataTreesProcessor toolBoxes = XDataTreeSessionMgr.ToolBoxDataTrees;
        // The processor can also be found by its own HandlerID, and that lookup is expected to
        // return the very same object.
        Assert.Same(toolBoxes, XDataTreeSessionMgr.GetDataTreesProcessor(toolBoxes.HandlerID));
        Host.NewDesignFile("tools.dgn");
        // The three lines are a tool box root, a named tool under it and a task root, so the tool
        // box tree should have Main as its only root.
        UserInterfaceTests.ListLibrary("ToolBox | Main | ToolContainer", @"ToolBox | Main\Place Line | NamedTool", "Task | Drawing | ToolContainer");
        try
        {
            using (XDataTreeRootNodesCollection roots = toolBoxes.GetRootNodeCollection())
                Assert.Equal(new[] { "Main" }, roots.Select(node => node.Name));
            // Each part of the path is matched without regard to case, so main\PLACE LINE finds
            // Place Line.
            Assert.Equal("Place Line", toolBoxes.FindNodeByPath("main\\PLACE LINE", (DgnFile)null).Name);

            // A wrong last part, or element id 0, finds nothing.
            Assert.Null(toolBoxes.FindNodeByPath("Main\\Place Arc", (DgnFile)null));
            Assert.Null(toolBoxes.FindNodeByElementID(0, DgnFile.GetDgnFile(Marshal.StringToHGlobalUni("tools.dgn"))));
        }
        finally
        {
            // MS_DGNLIBLIST is set for the whole process, so it is cleared even when an assertion
            // fails, and later tests do not see this library.
            System.Environment.SetEnvironmentVariable("MS_DGNLIBLIST", null);
        }
    }

    [Fact]
    public void ExtendersAreKeptOncePerClassNameAndFollowTheSession()
    {
        var extender = new Extender("DataTreeTests.Styles");
        XDataTreeSessionMgr.AddUIExtender(extender);
        // A second extender with the same class name is not kept, so the lookup still returns the
        // first one.
        XDataTreeSessionMgr.AddUIExtender(new Extender("DataTreeTests.Styles"));
        Assert.Same(extender, XDataTreeSessionMgr.GetUIExtenderByClassName("DataTreeTests.Styles"));

        // Startup, a design file opened (true) and shutdown are reported in that order, and the
        // first extender records them as start, open and shutdown.
        XDataTreeSessionMgr.InformExtendersOfStartup();
        XDataTreeSessionMgr.InformExtendersOfDesignFileEvent(true);
        XDataTreeSessionMgr.InformExtendersOfShutdown();
        Assert.Equal(new[] { "start", "open", "shutdown" }, extender.Events);
    }

    [Fact]
    public void EditDialogsAreRefreshedOnlyWhileTheGraphicsAreUp()
    {
        var dialog = new EditDialog();
        XDataTreeSessionMgr.XDataTreeEditDialogs.Add(dialog);
        try
        {
            // With no design file open, neither the refresh nor the preparation for closing
            // reaches the dialog.
            Session.Instance.CloseDesignFile();
            XDataTreeSessionMgr.RefreshAllSessionBasedData();
            XDataTreeSessionMgr.PrepareToCloseFile();
            Assert.Empty(dialog.Events);

            Host.NewDesignFile("menus.dgn");
            XDataTreeSessionMgr.RefreshAllSessionBasedData();
            XDataTreeSessionMgr.PrepareToCloseFile();
            // With a file open, the dialog is told to clear its grid change processing and refresh
            // its tree for the menu processor, and then that the file is closing.
            Assert.Equal(new[] { "clear Menu", "refresh Menu", "closing" }, dialog.Events);
        }
        finally
        {
            // The dialog list belongs to the session manager and outlives this test, so the dialog
            // is removed whatever the outcome.
            XDataTreeSessionMgr.XDataTreeEditDialogs.Remove(dialog);
        }
    }

    class Extender : IUIExtender
    {
        public readonly List<string> Events = new List<string>();
        public Extender(string className) { ClassName = className; }
        public string ClassName { get; private set; }
        public void SessionStart() { Events.Add("start"); }
        public void SessionShutdown() { Events.Add("shutdown"); }
        public void HandleNewDesignFileEvent(bool designFileOpened) { Events.Add(designFileOpened ? "open" : "close"); }
    }

    class EditDialog : IXDataTreeEditDialogs
    {
        public readonly List<string> Events = new List<string>();
        /// <summary>
        /// Gives a processor's kind by removing DataTreesProcessor from its type name; for example,
        /// a type named MenuDataTreesProcessor gives Menu.
        /// </summary>
        static string Kind(DataTreesProcessor processor) { return processor.GetType().Name.Replace("DataTreesProcessor", ""); }
        public void DesignFileClosing() { Events.Add("closing"); }
        public void ClearPropertyGridInstanceChangeProcessing(DataTreesProcessor processor) { Events.Add("clear " + Kind(processor)); }
        public void RefreshTreeData(DataTreesProcessor processor) { Events.Add("refresh " + Kind(processor)); }
        public void RefreshPropertyGridData(DataTreesProcessor processor) { Events.Add("grid " + Kind(processor)); }
        public void SelectNodeToEdit(XDataTreeNode node) { Events.Add("select " + node.Name); }
    }
}
