using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Xunit;

// The newer generation's native callbacks (Module1.cs) as the host stand-in makes them.
public class Module1Tests
{
    public Module1Tests()
    {
        CadHost.Host.Start();
    }

    [Fact]
    public void OpeningAndClosingDesignFilesRaiseTheSessionsFileAndModelEvents()
    {
        var events = new List<string>();
        Session.DgnFileEventHandler start = f => events.Add("start " + f.GetFileName());
        Session.DgnFileEventHandler changing = f => events.Add("changing " + f.GetFileName());
        Session.DgnFileEventHandler stop = f => events.Add("stop " + f.GetFileName());
        Session.ModelRefActivateEventHandler activated = (n, o) => events.Add("activated " + n.GetDgnModel().ModelName);
        Session session = Session.Instance;
        session.OnMasterFileStart += start;
        session.OnMasterFileChanging += changing;
        session.OnMasterFileStop += stop;
        session.OnModelRefActivated += activated;
        try
        {
            CadHost.Host.NewDesignFile("first.dgn");
            CadHost.Host.Keyin("newfile second.dgn");
            session.CloseDesignFile();
        }
        finally
        {
            session.OnMasterFileStart -= start;
            session.OnMasterFileChanging -= changing;
            session.OnMasterFileStop -= stop;
            session.OnModelRefActivated -= activated;
        }
        int first = events.IndexOf("start first.dgn");
        Assert.True(first >= 0);
        Assert.Equal(new[] { "start first.dgn", "activated Default", "changing first.dgn", "start second.dgn", "activated Default", "stop second.dgn" },
            events.GetRange(first, events.Count - first));
    }

    [Fact]
    public unsafe void AddInManagerFindsALoadedAddInByAssemblyNameAndTaskIdAndUnloadsIt()
    {
        CadHost.Host.Keyin("mdl load TestAddIn");
        fixed (char* assembly = "mdlapps/TestAddIn.dll")
        fixed (char* task = "TESTADDIN")
        {
            Assert.True(null != Module1.addInManager_isAddInLoadedByAssemblyNameAndTaskId(assembly, task));
            Assert.True(Module1.addInManager_unloadAddInByTaskId(task, false));
            Assert.True(null == Module1.addInManager_isAddInLoadedByAssemblyNameAndTaskId(assembly, task));
            Assert.False(Module1.addInManager_unloadAddInByTaskId(task, false));
        }
        CadHost.Host.Keyin("mdl unload TESTADDIN");     // the host's task too, so later tests load the add-in again
    }
}
