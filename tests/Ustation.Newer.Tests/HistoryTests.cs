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
    public void InputJournalFollowsTheConfigurationAndResetStartsANewFile()
    {
        Environment.SetEnvironmentVariable("InputJournalRecord", "0");
        Assert.False(InputJournalManager.IsRecordingActive);
        Environment.SetEnvironmentVariable("InputJournalRecord", "1");
        Assert.True(InputJournalManager.IsRecordingActive);
        int file = Module1.InputJournalFileNumber;
        InputJournalManager.RecordReset();
        Assert.Equal(file + 1, Module1.InputJournalFileNumber);
    }

    [Fact]
    public void ViewGroupHistoryGoesBackAndForwardAndSynchronizes()
    {
        ViewGroupHistory history = ViewGroupHistory.Instance;
        Assert.False(history.HaveEntry(Bentley.MstnPlatform.HistoryList.Back));
        Module1.AppliedViewGroupState = 2;
        Module1.ViewGroupHistoryLists[0].Add(1);

        history.ApplyLast(true, 0);
        Assert.Equal(1, Module1.AppliedViewGroupState);
        Assert.True(history.HaveEntry(Bentley.MstnPlatform.HistoryList.Forward));
        history.ApplyFromList(0, Bentley.MstnPlatform.HistoryList.Forward, 0);
        Assert.Equal(2, Module1.AppliedViewGroupState);

        int raised = 0;
        history.OnSynchronize += (s, e) => raised++;
        history.RaiseSynchronizeEvent();
        Assert.Equal(1, raised);
    }
}
