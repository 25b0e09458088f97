/*
 * Checks how work sets are found and cleaned up. DynamicExamples finds the examples work set
 * folder from configuration variables that point at a temporary configuration tree. A project
 * settings downloader with no signed-in user reports no settings, gives Error when applying them,
 * and removes its project folder on dispose. Each test builds its folders under the temp path and
 * deletes them at the end.
 */
using System;
using System.IO;
using Bentley.MstnPlatformNET.Internal;
using CadHost;
using Xunit;

// Work sets and work spaces as a loaded add-in reads them while the host stand-in runs.
public class WorkSetTests
{
    public WorkSetTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void ExamplesFolderIsTheRootOfTheConfiguredExamplesWorkSet()
    {
        string config = Path.Combine(Path.GetTempPath(), "newerui-config-" + Guid.NewGuid().ToString("N"));
        // The expected layout is WorkSpaces/Examples.cfg beside WorkSpaces/Examples/WorkSets,
        // which will hold MetroStation.cfg and a MetroStation folder.
        string sets = Path.Combine(config, "WorkSpaces", "Examples", "WorkSets");
        Directory.CreateDirectory(sets);
        File.WriteAllText(Path.Combine(config, "WorkSpaces", "Examples.cfg"), "");
        Environment.SetEnvironmentVariable("_USTN_INSTALLED_CONFIGURATION", config);
        // The work space name is given in capitals while the folder is named Examples, and the
        // lookup below is still expected to succeed.
        Environment.SetEnvironmentVariable("_USTN_EXAMPLEWORKSPACENAME", "EXAMPLES");
        Environment.SetEnvironmentVariable("_USTN_EXAMPLEWORKSETNAME", "MetroStation");

        // No such work set yet: nothing is found and nothing is cached.
        Assert.Null(DynamicExamples.ExamplesDir);

        File.WriteAllText(Path.Combine(sets, "MetroStation.cfg"), "");
        Directory.CreateDirectory(Path.Combine(sets, "MetroStation"));
        // Clears the work space collection, so it is built again and includes the work set written
        // just now.
        WorkSpaceManager.ClearWorkspaceCollection();
        // The returned folder path ends with a directory separator.
        Assert.Equal(Path.Combine(sets, "MetroStation") + Path.DirectorySeparatorChar, DynamicExamples.ExamplesDir);
        Assert.True(DynamicExamples.IsExamplesInstalled);
        Assert.False(WorkSpaceManager.IsNoWorkSetAllowed());
        Assert.Equal("(none)", WorkSpaceManager.NoWorkSetName);
        Directory.Delete(config, true);
    }

    [Fact]
    public void WorkSetSettingsNeedASignedInUserAndTheirFolderGoesOnDispose()
    {
        string temp = Path.Combine(Path.GetTempPath(), "newerui-mas-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Environment.SetEnvironmentVariable("_USTN_MASTEMP_EXTRACT", temp);
        Guid project = Guid.NewGuid();
        // The project's folder is named after its Guid inside the extract folder, and it must be
        // gone once the downloader is disposed.
        Directory.CreateDirectory(temp + project);
        using (var downloader = new UnAssociatedProjectSettingDownloader(project))
        {
            Assert.False(downloader.AreSettingsAvailable());
            Assert.Equal(DownloadMASStatus.Error, downloader.ApplySetting(temp));
        }
        Assert.False(Directory.Exists(temp + project));
        Directory.Delete(temp, true);
    }
}
