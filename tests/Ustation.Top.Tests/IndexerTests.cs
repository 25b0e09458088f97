using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Bentley.DgnIndexer;
using Bentley.EC.Persistence.Query;
using Xunit;

// The index client against the index server stand-in on 127.0.0.1, as the host's index queries reach it.
public class IndexerTests : IDisposable
{
    /// <summary>
    /// Starts at 20000 plus the process id modulo 20000, so id 12345 gives 32345.
    /// </summary>
    static int s_nextPort = 20000 + System.Diagnostics.Process.GetCurrentProcess().Id % 20000;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test moves two ports on: 32347 and then
    /// 32349 in that example. m_port + 1 is kept for a second server or for an unused port.
    /// </summary>
    readonly int m_port = s_nextPort += 2;
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "idx" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly DgnIndexerServer.IndexServer m_server;

    public IndexerTests()
    {
        TopHost.Start();
        Directory.CreateDirectory(Path.Combine(m_dir, "sub"));
        File.WriteAllText(Path.Combine(m_dir, "a.dgn"), "");
        File.WriteAllText(Path.Combine(m_dir, "sub", "b.dgn"), "");
        File.WriteAllText(Path.Combine(m_dir, "notes.txt"), "");
        Environment.SetEnvironmentVariable("MS_DGNINDEXER_PORT", m_port.ToString());
        m_server = new DgnIndexerServer.IndexServer(m_port, new Dictionary<string, string> { { m_dir, "share" } }, "dgn");
    }

    public void Dispose()
    {
        // Both host names are dropped because the tests ask for connections under each of them.
        MstnInteropQueryHandler.GetInstance().RemoveConnection("127.0.0.1");
        MstnInteropQueryHandler.GetInstance().RemoveConnection("localhost");
        m_server.Dispose();
        Directory.Delete(m_dir, true);
    }

    [Fact]
    public void HelperQueriesTheIndexAndMapsPathsBetweenServerAndShare()
    {
        ECQueryHelper helper = MstnInteropQueryHandler.GetInstance().GetConnection("127.0.0.1");
        Assert.NotNull(helper);
        Assert.True(helper.IsPathSupported(@"\\127.0.0.1\share\x.dgn", "dgn"));
        // Returns false because the server indexes only dgn.
        Assert.False(helper.IsPathSupported(@"\\127.0.0.1\share\x.dwg", "dwg"));
        // The mapping lowercases the local folder and keeps the % wildcard for the LIKE filter
        // below.
        string local = helper.GetServerLocalPath(@"\\127.0.0.1\share\sub\%");
        Assert.Equal(m_dir.ToLower() + @"\sub\%", local);

        var query = new ECQuery(helper.GetSchema()["FILES"]);
        query.WhereClause.Add(new PropertyExpression(RelationalOperator.LIKE, query.SearchClass["FILEPATH"], local));
        var results = helper.ExecuteQuery(query);
        // Results come back in share form, and a.dgn is left out by the sub pattern.
        Assert.Equal(new[] { @"\\127.0.0.1\share\sub\b.dgn" }, results.ElementsInAllPages.Select(i => i["FILEPATH"].StringValue));
        // Without a filter both dgn files match, because notes.txt is not indexed.
        Assert.Equal(2, helper.ExecuteQuery(new ECQuery(helper.GetSchema()["FILES"])).Count);
        Assert.Same(helper, MstnInteropQueryHandler.GetInstance().GetConnection("127.0.0.1"));
    }

    [Fact]
    public void HarvestServiceGivesConfigStatusAndRescans()
    {
        var factory = new ChannelFactory<IDgnIndexHarvestQueryServiceChannel>(new NetTcpBinding(), "net.tcp://127.0.0.1:" + m_port + "/DgnIndexer");
        IDgnIndexHarvestQueryServiceChannel channel = factory.CreateChannel();
        Assert.Equal(new[] { "dgn" }, channel.GetConfig().ExtensionList);
        // There is one queued entry at the start, and each of the two rescanned folders adds one,
        // giving 3.
        Assert.Equal(1, channel.GetStatus().QueueLength);
        channel.Rescan(new[] { m_dir, Path.Combine(m_dir, "sub") });
        Assert.Equal(3, channel.GetStatus().QueueLength);
        channel.Close();
    }

    [Fact]
    public void AFolderWithoutAShareIsQueriedWithItsServerPaths()
    {
        Environment.SetEnvironmentVariable("MS_DGNINDEXER_PORT", (m_port + 1).ToString());
        // The variable is set before the connection is made, so the helper reaches this second
        // server. Its null share name leaves the results as server paths.
        using (new DgnIndexerServer.IndexServer(m_port + 1, new Dictionary<string, string> { { m_dir, null } }, "dgn"))
        {
            ECQueryHelper helper = MstnInteropQueryHandler.GetInstance().GetConnection("127.0.0.1");
            var results = helper.ExecuteQuery(new ECQuery(helper.GetSchema()["FILES"]));
            Assert.Equal(2, results.Count);
            Assert.All(results.ElementsInAllPages, i => Assert.StartsWith(m_dir, i["FILEPATH"].StringValue));
        }
    }

    [Fact]
    public void PathsOutsideTheMapStayAsTheyAreAndAMissingServerGivesNoConnection()
    {
        ECQueryHelper helper = MstnInteropQueryHandler.GetInstance().GetConnection("127.0.0.1");
        Assert.False(helper.IsPathSupported(@"\\other\share\x.dgn", "dgn"));
        Assert.Equal(@"\\other\share\x.dgn", helper.GetServerLocalPath(@"\\other\share\x.dgn"));

        Environment.SetEnvironmentVariable("MS_DGNINDEXER_PORT", (m_port + 1).ToString());
        // Nothing listens on m_port + 1 here, so no connection is returned.
        Assert.Null(MstnInteropQueryHandler.GetInstance().GetConnection("localhost"));
    }
}
