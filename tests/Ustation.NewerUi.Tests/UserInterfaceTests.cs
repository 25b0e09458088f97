/*
 * Checks the datatree key-ins. "datatree list" prints the task and tool box nodes of the DGN
 * library named in MS_DGNLIBLIST. "datatree activate" activates a task or tool by its path and
 * reports the result in Host.Messages. ListLibrary writes such a library as a temporary text file
 * and is also used by other test classes.
 */
using System;
using System.IO;
using System.Linq;
using Host = CadHost.Host;
using Xunit;

// Tasks and tools of a listed DGN library's data trees, listed and activated by path through the host's key-ins.
public class UserInterfaceTests
{
    /// <summary>Lists a DGN library (the host's text form: TREE | PATH | KIND [| ACCESS=VALUE]...) of those lines.</summary>
    internal static void ListLibrary(params string[] lines)
    {
        // Each call writes a new file, so the libraries of different tests never mix, and the
        // variable then points the host at that one file.
        string library = Path.Combine(Path.GetTempPath(), "ui" + Guid.NewGuid().ToString("N") + ".dgnlib");
        File.WriteAllLines(library, lines);
        Environment.SetEnvironmentVariable("MS_DGNLIBLIST", library);
    }

    [Fact]
    public void ALibrarysTasksAndToolsAreListedAndActivatedUnlessTheToolNeedsAnotherDimension()
    {
        Host.Start();
        Host.NewDesignFile("ui.dgn");
        // The line starting with # is skipped. The orphan tool's parent Missing is not listed, so
        // the expected output leaves that tool out, and Place Slab asks for dimension 2.
        ListLibrary("# a task and a tool box", "Task | Drawing | ToolContainer", "ToolBox | Main | ToolContainer",
            @"ToolBox | Main\Place Line | NamedTool | NamedTool.Dimension=1", @"ToolBox | Main\Place Slab | NamedTool | NamedTool.Dimension=2",
            @"ToolBox | Missing\Orphan | NamedTool");
        try
        {
            Host.Messages.Clear();
            Host.Keyin("datatree list");
            // Tool box nodes are listed by path without a leading slash and task nodes with one,
            // and the tool boxes come first.
            Assert.Equal(new[] { "ToolBox: Main (ToolContainer)", @"ToolBox: Main\Place Line (NamedTool)", @"ToolBox: Main\Place Slab (NamedTool)",
                "Task: /Drawing (ToolContainer)" }, Host.Messages);
            Host.Keyin("datatree activate /Drawing");
            Host.Keyin(@"datatree activate Main\Place Line");
            Host.Keyin(@"datatree activate Main\Place Slab");
            // Place Slab needs dimension 2 and is reported as not activated. Only messages
            // containing "activated" are compared, so any other output is ignored.
            Assert.Equal(new[] { "Task activated: /Drawing", @"Tool activated: Main\Place Line", @"No task or tool activated: Main\Place Slab" },
                Host.Messages.Where(m => m.Contains("activated")));
        }
        finally
        {
            // Cleared in finally, so a failed assertion does not leave the library listed for
            // later tests.
            Environment.SetEnvironmentVariable("MS_DGNLIBLIST", null);
        }
    }

    [Fact]
    public void ToolsStillActivateAfterAnActivationFailed()
    {
        Host.Start();
        Host.NewDesignFile("ui.dgn");
        // Dimension=Two is not a number, so activating Place Arc is expected to throw
        // FormatException out of the key-in.
        ListLibrary("ToolBox | Main | ToolContainer", @"ToolBox | Main\Place Line | NamedTool", @"ToolBox | Main\Place Arc | NamedTool | NamedTool.Dimension=Two");
        try
        {
            Assert.Throws<FormatException>(() => Host.Keyin(@"datatree activate Main\Place Arc"));
            // The messages are cleared after the failure, so only the next activation's message is
            // compared, and that activation must still succeed.
            Host.Messages.Clear();
            Host.Keyin(@"datatree activate Main\Place Line");
            Assert.Equal(new[] { @"Tool activated: Main\Place Line" }, Host.Messages);
        }
        finally
        {
            Environment.SetEnvironmentVariable("MS_DGNLIBLIST", null);
        }
    }
}
