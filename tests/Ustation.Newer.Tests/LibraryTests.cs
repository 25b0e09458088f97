/*
 * Points MS_CELLLIST and MS_DGNLIBLIST at files written into a fresh temporary folder, then checks
 * what the cell library collection and the DGN library iterator find there. The cell list is a
 * wildcard, so both .cel files are found. They are named without extension and in ascending order,
 * even though b.cel is written first. The DGN library list names one present and one missing file,
 * and only the present one comes back.
 */
using System;
using System.IO;
using System.Linq;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Xunit;

// Cell libraries and DGN libraries of the newer generation, found through the host's configuration.
public class LibraryTests
{
    public LibraryTests()
    {
        CadHost.Host.Start();
        CadHost.Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void CellAndDgnLibrariesComeFromTheConfiguredLists()
    {
        // A GUID in the folder name keeps separate runs apart.
        string dir = Path.Combine(Path.GetTempPath(), "newer-libs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string name in new[] { "b.cel", "a.cel", "styles.dgnlib" })
            File.WriteAllText(Path.Combine(dir, name), "");
        Environment.SetEnvironmentVariable("MS_CELLLIST", Path.Combine(dir, "*.cel"));
        Environment.SetEnvironmentVariable("MS_DGNLIBLIST", Path.Combine(dir, "styles.dgnlib") + ";" + Path.Combine(dir, "missing.dgnlib"));

        var cells = new CellLibraryCollection(CellLibraryOptions.Default).ToList();
        Assert.Equal(new[] { "a", "b" }, cells.Select(c => c.Name));
        Assert.Equal(Path.Combine(dir, "b.cel"), cells[1].File.GetFileName());

        var libs = new DgnLibIterator(DgnLibSelector.ElementStyles).ToList();
        Assert.Equal(new[] { Path.Combine(dir, "styles.dgnlib") }, libs.Select(l => l.GetFileName()));
        Directory.Delete(dir, true);
    }
}
