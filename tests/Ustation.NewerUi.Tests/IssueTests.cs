using Bentley.MstnPlatformNET.Internal;
using CadHost;
using Xunit;

// iModel change tracking and issue resolution as a loaded add-in reaches them while the host stand-in runs.
public class IssueTests
{
    public IssueTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void NoChangeSubscriptionWithoutAModelHub()
    {
        Assert.False(iModelChangeTracker.HasAnySubscription());
    }
}
