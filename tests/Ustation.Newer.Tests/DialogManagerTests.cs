/*
 * These tests reach the dialog, start-screen and button-handle entry points through the CadHost
 * stub, which each constructor starts. A WinForm is docked, then closed twice; a start screen is
 * registered and shown; and a button handle is bound, read and freed.
 */
using System;
using System.Windows.Forms;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// The newer generation's dialog entry points (Module1.LinksAndDocking): the managed dialog manager over the host's docking
// system, the start screen an add-in sets and native button handles.
public unsafe class DialogManagerTests
{
    public DialogManagerTests() { CadHost.Host.Start(); }

    [Fact]
    public void DialogManagerStartsWithTheHostAndDocksAWinFormUntilItCloses()
    {
        Assert.True(Module1.guiDialog_isManagedDialogManagerActive_newer());
        var form = new Form();
        // The docking manager wraps the form as an MSDialog pointer, which the native entry points
        // below take.
        var dialog = (MSDialog*)CadHost.DockingDialogManager.Instance.Dialog(form);
        // fixed pins both strings so their char pointers stay valid during the call; the name
        // becomes the form's caption.
        fixed (char* name = "Levels", cache = "levelsDialog")
            Assert.Equal(0, Module1.mdlDialog_loadIntoNETDockingSystem(dialog, DockPosition.Right, name, cache));
        Assert.Equal("Levels", form.Text);
        Assert.True(Module1.mdlDialog_isWinFormVisible(dialog));
        Assert.Equal(0, Module1.mdlDialog_closeWinForm(dialog));
        Assert.False(Module1.mdlDialog_isWinFormVisible(dialog));
        // Closing a form that is already closed returns 32768 instead of 0.
        Assert.Equal(32768, Module1.mdlDialog_closeWinForm(dialog));
    }

    [Fact]
    public void EntriesWithoutTheirProviderReportFailure()
    {
        // These expected values, 1 and false, are what the entries return when nothing provides
        // them.
        Assert.Equal(1, Module1.mdlDialog_setTaskNavigationIconSize_newer(24));
        Assert.False(Module1.ShowViewAttributesDialog(null));
    }

    class StartScreen : IStartScreenApp
    {
        public bool Open;
        public void Show() { Open = true; }
        public bool IsOpen() { return Open; }
    }

    [Fact]
    public void StartScreenAnAddInSetShowsThroughTheHost()
    {
        var app = new StartScreen();
        // The host's answer comes from the registered app's IsOpen, so it is false until
        // ShowStartScreen calls Show.
        StartScreenCore.GetCore().SetStartScreenApp(app);
        Assert.False(Module1.IsStartScreenShown());
        Module1.ShowStartScreen();
        Assert.True(app.Open);
        Assert.True(Module1.IsStartScreenShown());
    }

    [Fact]
    public void ButtonHandleKeepsItsElementUntilFreed()
    {
        long slot;
        // The handle is allocated over a local long used as its slot; freeing the handle zeroes
        // that slot, and any lookup after that throws.
        var handle = Module1.AllocateButtonHandle((msclr.ButtonElementRoot*)&slot);
        var button = new Telerik.WinControls.UI.RadButtonElement();
        Module1.SetButtonHandleTarget(handle, button);
        Assert.Same(button, Module1.GetButtonFromHandle(handle));
        Module1.FreeButtonHandle(handle);
        Assert.Equal(0, slot);
        Assert.Throws<InvalidOperationException>(() => Module1.GetButtonFromHandle(handle));
    }
}
