/*
 * Tests top-level pieces of the managed layer in-process while the host runs. These are the
 * harvest filter expression parser, the category presentation filter, form cleanup in the current
 * domain, the command filter add-in that blocks disallowed key-ins, and the publishing provider's
 * cached providers. TopHost gives every test class one shared host start.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.ECObjects.UI;
using Bentley.MstnGeneral;
using CadHost;
using Xunit;
using Log = TestAddIn.TestAddIn;

// Starts the host stand-in once, configured with key-ins this product does not allow (so it loads its command filter add-in).
static class TopHost
{
    static TopHost()
    {
        // Must be set before Host.Start so the host loads its command filter with this key-in
        // blocked.
        Environment.SetEnvironmentVariable("MS_DISALLOWED_KEYINS", "testaddin echo");
        Host.Start();
    }

    /// <summary>
    /// The method is empty: its first call runs the static constructor, so the host starts once per
    /// process, whichever test runs first.
    /// </summary>
    public static void Start() { }
}

// The top-level jobs of the managed layer, driven while the host stand-in runs in-process.
public class TopTests
{
    public TopTests()
    {
        TopHost.Start();
        // The log and the messages are shared statics, so each test clears them.
        Log.Log.Clear();
        Host.Messages.Clear();
    }

    [Fact]
    public void HarvestFilterExpressionsParse()
    {
        var parsed = HarvestFilterExpressionParser.Parse("View:Plan(Discipline:Arch, Purpose)");
        // First reports success, and Second holds the parsed type, subtype and arguments. An
        // argument without a colon gets an empty value.
        Assert.True(parsed.First);
        Assert.Equal("View", parsed.Second.Type);
        Assert.Equal("Plan", parsed.Second.SubType);
        Assert.Equal("Arch", parsed.Second.Arguments["Discipline"]);
        Assert.Equal("", parsed.Second.Arguments["Purpose"]);
        // A dash in place of a colon makes the parse fail.
        Assert.False(HarvestFilterExpressionParser.Parse("View:Plan(Discipline-Arch)").First);
    }

    [Fact]
    public void CategoryFilterMakesCategoriesReadOnlyOrHidden()
    {
        var filter = new CategoryPropertyFilter();
        filter.AddReadOnlyCategoryName("General");
        filter.AddHiddenCategoryName("General");
        filter.AddHiddenCategoryName("Internal");
        // General is both read-only and hidden, and read-only is the result that comes back.
        Assert.Equal(PresentationFilterReturnValue.PROPERTY_READ_ONLY, filter.FilterProperty("app", "PROPERTY_PANE", "Name", "General", null, null, null));
        Assert.Equal(PresentationFilterReturnValue.PROPERTY_NOT_VISIBLE, filter.FilterProperty("app", "PROPERTY_PANE", "Id", "Internal", null, null, null));
        // A null category gives the standard result.
        Assert.Equal(PresentationFilterReturnValue.PROPERTY_STANDARD, filter.FilterProperty("app", "PROPERTY_PANE", "X", null, null, null, null));
        filter.ClearHiddenCategoryNames();
        Assert.Equal(PresentationFilterReturnValue.PROPERTY_STANDARD, filter.FilterProperty("app", "PROPERTY_PANE", "Id", "Internal", null, null, null));
    }

    [Fact]
    public void WindowCleanupClosesTheDomainsFormsAndReportsOneThatStays()
    {
        var form = new Form { Text = "lingering" };
        form.Show();
        WindowCleanup.CloseFormsInCurrentDomain();
        Assert.True(form.IsDisposed);

        var stubborn = new Form { Text = "stubborn" };
        stubborn.FormClosing += (s, e) => e.Cancel = true;
        stubborn.Show();
        // A form that cancels its close stays open and makes the cleanup throw, so it is disposed
        // by hand afterwards.
        Assert.Throws<WindowCleanupException>(() => WindowCleanup.CloseFormsInCurrentDomain());
        Assert.False(stubborn.IsDisposed);
        stubborn.Dispose();
    }

    [Fact]
    public void CommandFilterAddInBlocksTheKeyinsTheProductDoesNotAllow()
    {
        Assert.NotNull(Bentley.MicroStation.AddIn.FindAddInByTaskId("USTATION"));
        Host.Keyin("mdl load TestAddIn");
        // The key-in is refused even though its case differs from "testaddin echo" in the
        // variable, and the add-in never logs the echo.
        Assert.False(Host.Keyin("TestAddIn Echo hi"));
        Assert.True(Host.Keyin("dotnet gc totalmemory 1"));
        Host.Keyin("mdl unload TestAddIn");
        Assert.Empty(Log.Log.Where(l => l.StartsWith("echo")));
        Assert.Contains("Command not allowed: TestAddIn Echo hi", Host.Messages);
    }

    [Fact]
    public void PublishingProviderMakesEachProviderOnce()
    {
        using (var provider = new Bentley.MstnPlatform.PublishingProviderNET())
        {
            Assert.IsType<Bentley.MstnPlatform.SupplyRightsProviderNET>(provider.GetRightsProvider());
            // Each provider is created once and returned again on later calls.
            Assert.Same(provider.GetRightsProvider(), provider.GetRightsProvider());
            Assert.IsType<Bentley.MstnPlatform.IconlibsProviderNET>(provider.GetIconLibProvider());
            Assert.Same(provider.GetEngineInfoProvider(), provider.GetEngineInfoProvider());
        }
    }
}
