/*
 * Calls Module1's native entry points directly, under the unsafe class modifier. Pointers to local
 * longs act as native slots, so each entry point's effect can be read back as a plain number. Slot
 * handles, the lock counter and the module load count are each driven through a whole cycle and
 * checked at every step. Named tools are checked from provider registration to activation by hash.
 * Sheet models and colour books are checked through the module's helpers.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// Module1.HandleSlots' entry points for the native side: the managed runtime's start, GCHandle slots, named tools,
// the C++ runtime's lock and its count of loaded modules; and the newer files brought in with it (sheet
// definition, colour book cache).
public unsafe class Module1HandleSlotsTests
{
    /// <summary>
    /// Only starts the host; the named tool test loads TestAddIn itself.
    /// </summary>
    public Module1HandleSlotsTests() { CadHost.Host.Start(); }

    /// <summary>
    /// Minimal provider registered with NamedTools; it answers every template association change
    /// with 0.
    /// </summary>
    class TemplateManager : IDialogManagerToTemplateManager
    {
        public int TemplateAssociationChanged(bool templateAssociation) { return 0; }
    }

    [Fact]
    public void HostStartKeepsTheManagedLayersAssemblyName()
    {
        // Start stores a GCHandle to the assembly's full name as a number, which the test turns
        // back into a handle to read the target.
        Assert.Equal(typeof(Module1).Assembly.FullName, GCHandle.FromIntPtr((IntPtr)Module1.managedLayerNameHandle).Target);
    }

    [Fact]
    public void SlotGoesAllocSetGetFreeAndRefusesAnotherTypeOrUseAfterFree()
    {
        long slot = 0;
        // Casting the long's address lets the test see exactly what the entry points write into
        // the slot.
        msclr.tz* s = (msclr.tz*)&slot;
        // Alloc returns the slot it was given and fills it with a handle whose target is still
        // null.
        Assert.True(s == Module1.AllocRadObjectHandle(s));
        Assert.Null(Module1.GetRadObjectFromHandle(s));
        long handle = slot;
        var label = new Telerik.WinControls.UI.RadLabelElement();
        // Setting an object reuses the handle already in the slot instead of writing a new one.
        Module1.SetRadObjectInHandle(s, label);
        Assert.Equal(handle, slot);
        Assert.Same(label, Module1.GetRadObjectFromHandle(s));
        // Reading the slot as a style sheet fails with InvalidCastException, since it holds a
        // label.
        Assert.Throws<InvalidCastException>(() => Module1.GetStyleSheetFromHandle((msclr.ui*)s));
        // Free zeroes the slot, and reading it afterwards throws InvalidOperationException rather
        // than returning null.
        Module1.FreeRadObjectHandle(s);
        Assert.Equal(0L, slot);
        Assert.Throws<InvalidOperationException>(() => Module1.GetRadObjectFromHandle(s));
    }

    [Fact]
    public void NamedToolsStartAndAToolStartsByTheHashOfItsKeyin()
    {
        Module1.mdlDialog_initializeNamedToolsNewer();
        var manager = new TemplateManager();
        NamedTools.RegisterProvider(manager);
        Assert.Same(manager, NamedTools.Provider);
        // The template association set here is read back through the Newer query.
        Module1.mdlDialog_setTemplateAssociation(true);
        Assert.True(Module1.mdlDialog_isTemplateAssociationNewer());

        CadHost.Host.Keyin("mdl load TestAddIn");
        Module1.mdlParse_addCommandTableKeyin("TestAddIn", "testaddin echo");
        Assert.Equal(0, Module1.mdlDialog_initializeToolBoxes2D());
        int hash = Module1.NamedToolHash("TestAddIn Echo");
        // An unknown hash returns 32768 and a known one 0. Activation doesn't run the keyin; it
        // queues its text in KeyinQueue.
        Assert.Equal(32768, Module1.mdlDialog_activateToolByHash(hash + 1));
        Assert.Equal(0, Module1.mdlDialog_activateToolByHash(hash));
        string queued;
        // Dequeued under a lock on the queue itself. The text is then run as a host keyin, and
        // TestAddIn logs an echo.
        lock (Module1.KeyinQueue)
            queued = Module1.KeyinQueue.Dequeue();
        Assert.True(CadHost.Host.Keyin(queued));
        Assert.StartsWith("echo", TestAddIn.TestAddIn.Log.Last());
    }

    [Fact]
    public void LockObjectLivesUntilTheLastExit()
    {
        // Two enters make the count 2. The lock object survives the first exit and is gone after
        // the second, after which TryEnterLockIfCreated reports false.
        Module1.EnterLockCounter();
        Module1.EnterLockCounter();
        Assert.True(Module1.TryEnterLockIfCreated());
        Assert.True(Module1.TryExitLockIfCreated());
        Module1.ExitLockCounter();
        Assert.True(Module1.IsLockObjectCreated());
        Module1.ExitLockCounter();
        Assert.False(Module1.IsLockObjectCreated());
        Assert.False(Module1.TryEnterLockIfCreated());
    }

    [Fact]
    public void OnlyTheLastUnloadRunsTheFinalCleanup()
    {
        long slot = 0;
        // The module returned is tied to the local slot and is loaded twice.
        b.LanguageSupport* module = Module1.InitializeNativeModule((b.LanguageSupport*)&slot);
        Module1.LoadNativeModule(module);
        Module1.LoadNativeModule(module);
        Assert.False(Module1.ShouldRunNativeStartup());
        // Two unloads with no reset between them still leave startup not due. After
        // ResetUnloadFlag, one more unload makes it due.
        Module1.OnModuleUnloading(null, null);
        Module1.OnModuleUnloading(null, null);
        Assert.False(Module1.ShouldRunNativeStartup());
        // the unload of the other app domain
        Module1.ResetUnloadFlag();
        Module1.OnModuleUnloading(null, null);
        Assert.True(Module1.ShouldRunNativeStartup());
        // Finalizing clears the slot back to 0.
        Module1.FinalizeNativeModule(module);
        Assert.Equal(0L, slot);
    }

    [Fact]
    public void SheetDefinitionIsEnabledOnlyForASheetModel()
    {
        IntPtr name = Marshal.StringToHGlobalUni("Sheet 1");
        // The name is passed as an unmanaged UTF-16 string and freed at the end. IsEnabled follows
        // the model type set afterwards: true for 1, false for 0.
        var sheet = new SheetDefinition(Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(name).GetDgnModel());
        Module1.mdlModelRef_setModelType(null, 1);
        Assert.True(sheet.IsEnabled);
        Module1.mdlModelRef_setModelType(null, 0);
        Assert.False(sheet.IsEnabled);
        Marshal.FreeHGlobal(name);
    }

    [Fact]
    public void ColorBooksOfAFileAreCachedUntilRegeneratedOrCleared()
    {
        CadHost.Host.NewDesignFile("colorbooks.dgn");
        // The Greys book of the opened file holds Black then White, and White's blue channel is
        // 255.
        var books = ColorBookHelper.GetAvailableColorBookDictionary(null, false);
        var greys = ColorBookHelper.GetAvailableColorBookEntries(null, "Greys", false);
        Assert.Equal(new[] { "Black", "White" }, greys.Select(e => e.Name));
        Assert.Equal(255, greys[1].Color.B);
        // A repeat call with regenerate false returns the cached object, while true builds a new
        // one. The assignment inside the assertion keeps that new one for the next comparison.
        Assert.Same(books, ColorBookHelper.GetAvailableColorBookDictionary(null, false));
        Assert.NotSame(books, books = ColorBookHelper.GetAvailableColorBookDictionary(null, true));
        // After clearing, a non-regenerating call builds afresh. An unknown or blank book name
        // gives null.
        ColorBookHelper.ClearCachedColorBookDictionary(null);
        Assert.NotSame(books, ColorBookHelper.GetAvailableColorBookDictionary(null, false));
        Assert.Null(ColorBookHelper.GetAvailableColorBookEntries(null, "No such book", false));
        Assert.Null(ColorBookHelper.GetAvailableColorBookEntries(null, " ", false));
    }
}
