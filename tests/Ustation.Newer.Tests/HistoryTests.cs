/*
 * Drives the input journal and the view group history through keyins sent to the host. The
 * constructor starts the host and loads TestAddIn before each test. Journal recording is switched
 * with the InputJournalRecord environment variable around calls to RecordReset.
 */
using System;
using Bentley.MstnPlatformNET;
using Xunit;

// Input journal and view group history of the newer generation, through the host stand-in.
public class HistoryTests
{
    public HistoryTests()
    {
        CadHost.Host.Start();
        CadHost.Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void TheHostJournalsItsInputWhileRecordingAndResetStartsANewFile()
    {
        // The variable is set before RecordReset, so the reset starts a fresh journal with
        // recording on. The file is expected to hold each keyin as one line, in order.
        Environment.SetEnvironmentVariable("InputJournalRecord", "1");
        InputJournalManager.RecordReset();
        CadHost.Host.Keyin("newfile journal.dgn");
        CadHost.Host.Keyin("xy=1,2");
        Assert.Equal(new[] { "newfile journal.dgn", "xy=1,2" }, System.IO.File.ReadAllLines(Module1.InputJournalPath));

        // Reset while the variable is still 1, then set to 0. Afterwards recording reads as off,
        // and a keyin leaves no journal file.
        InputJournalManager.RecordReset();
        Environment.SetEnvironmentVariable("InputJournalRecord", "0");
        Assert.False(InputJournalManager.IsRecordingActive);
        CadHost.Host.Keyin("newfile unrecorded.dgn");
        Assert.False(System.IO.File.Exists(Module1.InputJournalPath));
    }

    [Fact]
    public void AViewChangeIsRecordedAndBackAndForwardApplyTheViews()
    {
        ViewGroupHistory history = ViewGroupHistory.Instance;
        int raised = 0;
        // Each of the two view center keyins is expected to raise OnSynchronize once.
        history.OnSynchronize += (s, e) => raised++;
        CadHost.DesignKeyins.Run("view center xy=10,20");
        CadHost.DesignKeyins.Run("view center xy=30,40");
        Assert.True(history.HaveEntry(Bentley.MstnPlatform.HistoryList.Back));
        Assert.Equal(2, raised);

        var view = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Views[1];
        // ApplyLast(true, 0) returns to the first centre, 10,20, and puts the later state on the
        // forward list. Applying forward entry 0 restores 30,40 and empties that list.
        history.ApplyLast(true, 0);
        Assert.Equal(10, view.Center.X);
        Assert.True(history.HaveEntry(Bentley.MstnPlatform.HistoryList.Forward));
        history.ApplyFromList(0, Bentley.MstnPlatform.HistoryList.Forward, 0);
        Assert.Equal(40, view.Center.Y);
        Assert.False(history.HaveEntry(Bentley.MstnPlatform.HistoryList.Forward));
    }
}
