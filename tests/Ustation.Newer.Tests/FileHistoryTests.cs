/*
 * Checks the file access history, the file dialog filter strings and the file name list. The
 * constructor starts the host and loads TestAddIn, and xUnit builds a new instance for each test,
 * so both steps run before every test. The history test opens its two design files before it
 * builds FileAccessHistory and then expects them at the head of the list.
 */
using System;
using System.IO;
using Bentley.DgnPlatformNET;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// File access history and file dialog filters of the newer generation, over the host's opened files.
public class FileHistoryTests
{
    public FileHistoryTests()
    {
        CadHost.Host.Start();
        CadHost.Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void HistoryListsTheHostsOpenedFilesNewestFirstAndKeepsAddsUniqueAndCapped()
    {
        string folder = Path.Combine(Path.GetTempPath(), "newer-history");
        CadHost.Host.NewDesignFile(Path.Combine(folder, "a.dgn"));
        CadHost.Host.NewDesignFile(Path.Combine(folder, "b.dgn"));

        // Built after both files are opened. b.dgn was opened last and is expected first, and the
        // folder list is expected to hold the full path of their folder.
        FileAccessHistory history = new FileAccessHistory();
        Assert.EndsWith("b.dgn", history.Files[0].FileName);
        Assert.EndsWith("a.dgn", history.Files[1].FileName);
        Assert.Contains(Path.GetFullPath(folder), new[] { history.Folders[0] });
        // The history's file count equals a fresh MRUQueue's count, so both are expected to read
        // the same recent-file list.
        Assert.Equal(history.Files.Count, new MRUQueue().Count());

        int count = history.Files.Count;
        // Adding the same path in other case doesn't grow the list. The count stays the same and
        // the new spelling moves to the front.
        history.Files.Add(DgnDocumentMoniker.CreateFromFileName(Path.Combine(folder, "A.DGN")));
        Assert.Equal(count, history.Files.Count);
        Assert.EndsWith("A.DGN", history.Files[0].FileName);
        // Removing by the lower-case name drops the A.DGN entry, so removal also matches without
        // case.
        history.Files.Remove(DgnDocumentMoniker.CreateFromFileName(Path.Combine(folder, "a.dgn")));
        Assert.Equal(count - 1, history.Files.Count);

        // Twelve adds against a cap of ten drop the two oldest, and folder11, added last, heads
        // the list.
        for (int i = 0; i < 12; i++)
            history.Folders.Add("folder" + i);
        Assert.Equal(10, history.Folders.Count);
        Assert.Equal("folder11", history.Folders[0]);
    }

    [Fact]
    public void SeedFileFilterLeavesOutV7AndTheOpenFilterListsEveryFormat()
    {
        FileDialogFilter filter = new FileDialogFilter();
        // Each label is paired with its pattern, separated by '|'. The seed filter keeps only the
        // first pair and leaves out the V7 entry.
        Assert.Equal("Design Files (*.dgn)|*.dgn|V7 Design Files (*.dgn)|*.dgn", filter.Filter);
        Assert.Equal("Design Files (*.dgn)|*.dgn", filter.SeedFilter);
    }

    [Fact]
    public void FileNameListFindsNamesWithoutCaseAndSortsBothWays()
    {
        FileNameList list = new FileNameList();
        list.Add(new FileName(Path.Combine(Path.GetTempPath(), "b.dgn")));
        list.Add(new FileName(Path.Combine(Path.GetTempPath(), "a.dgn")));
        // FindByName compares without case and returns the stored instance itself. a.dgn sits at
        // index 1 because it was added second.
        Assert.Same(list[1], list.FindByName(Path.Combine(Path.GetTempPath(), "A.DGN")));
        Assert.Null(list.FindByName(Path.Combine(Path.GetTempPath(), "c.dgn")));

        // Sort() orders ascending by name and Sort(false) descending, as seen through the first
        // element.
        list.Sort();
        Assert.Equal("a.dgn", ((FileName)list[0]).Name);
        list.Sort(false);
        Assert.Equal("b.dgn", ((FileName)list[0]).Name);
    }
}
