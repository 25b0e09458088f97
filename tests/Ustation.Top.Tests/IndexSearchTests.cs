using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.DgnIndexer;
using CadHost;
using Xunit;

// The host's index search key-in, through the query builder glue, against the index server stand-in on a folder of drawings.
public class IndexSearchTests
{
    [Fact]
    public void IndexSearchPrintsTheIndexedFilesOnThePaths()
    {
        TopHost.Start();
        string dir = Path.Combine(Path.GetTempPath(), "isx" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(Path.Combine(dir, "plans"));
        File.WriteAllText(Path.Combine(dir, "a.dgn"), "");
        File.WriteAllText(Path.Combine(dir, "plans", "b.dgn"), "");
        // The port varies with the process id: id 12345 gives 40000 + 12345 = 52345, and the
        // result always lies within 40000–59999.
        int port = 40000 + System.Diagnostics.Process.GetCurrentProcess().Id % 20000;
        Environment.SetEnvironmentVariable("MS_DGNINDEXER_PORT", port.ToString());
        var server = new DgnIndexerServer.IndexServer(port, new Dictionary<string, string> { { dir, "projects" } }, "dgn", "dwg");
        try
        {
            Host.Messages.Clear();
            // a.dgn sits above the plans folder, so only b.dgn is printed before the count line.
            Assert.True(Host.Keyin(@"index search file \\127.0.0.1\projects\plans"));
            Assert.Equal(new[] { @"\\127.0.0.1\projects\plans\b.dgn", "Index search: 1 found" }, Host.Messages);

            File.WriteAllText(Path.Combine(dir, "plans", "c.dwg"), "");
            // Rescanning puts c.dwg in the index, and it counts because the server was given dwg
            // as well as dgn.
            server.Rescan(new[] { Path.Combine(dir, "plans") });
            Host.Keyin(@"index search file \\127.0.0.1\projects\plans");
            Assert.Contains(@"\\127.0.0.1\projects\plans\c.dwg", Host.Messages);
            Assert.Equal("Index search: 2 found", Host.Messages.Last());

            Host.Keyin(@"index search file \\127.0.0.1\other\plans");
            Assert.Equal("Index search: 0 found", Host.Messages.Last());
            Host.Keyin(@"index search 123 \\127.0.0.1\projects");
            Assert.Equal("Index search: filter 123 refused (status 32768)", Host.Messages.Last());
        }
        finally
        {
            MstnInteropQueryHandler.GetInstance().RemoveConnection("127.0.0.1");
            server.Dispose();
            Directory.Delete(dir, true);
        }
    }
}
