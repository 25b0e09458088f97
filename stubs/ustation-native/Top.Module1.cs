// Stand-in for the CAD host's native core: what Module1.OlderDialogs and Module1.StartupAndIndexQueries reach in the native half of
// Module1 (globals of the dialog manager, task navigation and named tools, user preferences, window and
// dialog item functions, string copies) and the native records they handle by pointer.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>A view type's native data: two wide strings (28 bytes each).</summary>
    public unsafe struct ViewTypeDataNative { public fixed byte data[56]; }
}

internal unsafe partial class Module1
{
    /// <summary>Copies a wide string record (28 bytes) onto another.</summary>
    internal static void wString_copyRecord(Bentley.WString* target, Bentley.WString* source)
    {
        Buffer.MemoryCopy(source, target, 28, 28);
    }
}

public struct guitasknavigationglobals { }
public struct namedtoolsglobals { }
public struct rawitemhdr { }
namespace Bentley
{
    /// <summary>A reference to a native object, a 32-bit slot (a query builder's connection: see indexQueryBuilder_getConnection).</summary>
    public struct gx { }
}

internal unsafe partial class Module1
{
    // ---- globals: the user preferences (task navigation mode at +1436, its icon size at +1438, its key
    // scan codes at +1274 and +1314), the dialog globals (flags at +332) and the dialog manager's,
    // task navigation's and named tools' globals (allocated when they start)
    internal static void* userPrefsP = NewUserPrefs();
    internal static void* gdG = guiDialog_mdlCalloc(1, 336);
    internal static guimanagedglobals* managedGlobals;
    internal static guimanagedglobals* guiManagedGlobals { get { return managedGlobals; } set { managedGlobals = value; } }
    internal static guitasknavigationglobals* taskNavigationGlobals;
    internal static namedtoolsglobals* namedToolsGlobals;
    /// <summary>GCHandle (as an int) of the full name of the managed layer's assembly.</summary>
    internal static int cookieHandle;

    static void* NewUserPrefs()
    {
        void* prefs = guiDialog_mdlCalloc(1, 1440);
        *(ushort*)((byte*)prefs + 1438) = 24;
        return prefs;
    }

    internal static void* guiDialog_mdlCalloc(int count, int size)
    {
        int bytes = count * size;
        byte* p = (byte*)Marshal.AllocHGlobal(bytes);
        for (int i = 0; i < bytes; i++)
            p[i] = 0;
        return p;
    }

    // PC keyboard scan codes (set 1) of the keys task navigation uses: digits and letters
    const string ScanCodeKeys = "\0\0" + "1234567890" + "\0\0\0\0" + "QWERTYUIOP" + "\0\0\0\0" + "ASDFGHJKL" + "\0\0\0\0\0" + "ZXCVBNM";

    /// <summary>The key of a scan code (0 when it is none of them); the shifted key of a letter is the letter.</summary>
    internal static int mdlDialog_getKeystrokeFromScanCode(sbyte scanCode, int shifted)
    {
        return scanCode > 0 && scanCode < ScanCodeKeys.Length && (0 == shifted || char.IsLetter(ScanCodeKeys[scanCode])) ? ScanCodeKeys[scanCode] : 0;
    }

    internal static int mdlDialog_rectWidth(_bsiRect* rect) { return ((int*)rect)[2] - ((int*)rect)[0] + 1; }
    internal static int mdlDialog_rectHeight(_bsiRect* rect) { return ((int*)rect)[3] - ((int*)rect)[1] + 1; }

    // ---- native dialogs, windows and dialog items: the host shows none (its windows are managed forms)
    internal static guidialog* mdlDialog_find(int dialogId, int ownerMD) { return null; }
    internal static int mdlWindow_isVisible(mswindow* window) { return 0; }
    internal static mswindow* mdlWindow_getFirst() { return null; }
    internal static mswindow* mdlWindow_getNext(mswindow* window) { return null; }
    internal static DItem_WinFormsControl* wf_GetHost(object control) { return null; }
    internal static void wf_InvalidateControl(int eraseFirst, DItem_WinFormsControl* item, int drawNow) { }
    internal static void wf_HandleMessage(dialogitemmessage* message) { }
    internal static void* mdlDialog_rItemRootGet(int rawItem) { return null; }
    internal static int mdlDialog_rItemChildFocusSetWType(void* root, rawitemhdr* child, int which, int type) { return 1; }
    internal static void VADEditingContext_InitializeFromNative(Bentley.Ustn.VADEditingContext* editingContext, bool fromNative) { }

    internal static void mdlSheetDef_free(sheetDef** sheetDef)
    {
        if (null == *sheetDef)
            return;
        Marshal.FreeHGlobal((IntPtr)(*sheetDef));
        *sheetDef = null;
    }

    // ---- the customize settings of the active settings (the host keeps none to load or save)
    internal static void* GetCustomizeSettings(ActiveSettings* settings) { return settings; }
    internal static void LoadSaveCustomizeSettings(void* customizeSettings) { }

    // ---- the general settings (their "hide duplicate names" flag)
    static int* s_generalSettings = (int*)guiDialog_mdlCalloc(1, 4);
    internal static void* generalSettings_get() { return s_generalSettings; }
    internal static void generalSettings_setHideDuplicateNames(void* generalSettings, bool hide) { *(int*)generalSettings = hide ? 1 : 0; }

    /// <summary>Lets the app domain find the managed layer's assembly (the name in cookieHandle) by its simple name.</summary>
    internal static void InitializeDllLoadHandler()
    {
        ResolveManagedLayerBy(() => cookieHandle);
    }

    /// <summary>Lets the app domain find the managed layer's assembly, whose full name the GCHandle in nameHandle holds, by its simple name.</summary>
    internal static void ResolveManagedLayerBy(Func<long> nameHandle)
    {
        AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
        {
            string full = (string)GCHandle.FromIntPtr((IntPtr)nameHandle()).Target;
            if (null == full || new System.Reflection.AssemblyName(e.Name).Name != new System.Reflection.AssemblyName(full).Name)
                return null;
            return typeof(Module1).Assembly;
        };
    }
}
