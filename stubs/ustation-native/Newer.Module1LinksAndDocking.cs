// Stand-in for the CAD host's native core: what Module1.LinksAndDocking.cs and the newer dialog manager reach in the
// native half (the dialog manager's and task navigation's globals, the task navigation path, the screen
// scale, the sync event managers declared per session region, the ribbon's modal state, native button,
// label and handle slots, and the disposal of native records), and the native records they handle by
// pointer. A record that owns storage holds it in its first 8 bytes; disposing it frees that and zeroes it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // ---- the dialog manager's globals (allocated when it starts)
    internal static guimanagedglobals* managedDialogGlobals;

    // ---- the screen: its height scale, as the icon sizes are adjusted (96 dots per inch is 1)
    internal static double mdlWindow_getDPIHeightFactor() { return mdlWindow_getDPIAdjustedIconSize(96) / 96.0; }

    // ---- task navigation: the path of the active task
    static string s_taskNavigationPath = "";
    internal static void taskNavigation_setPathCommand(char* path) { s_taskNavigationPath = null == path ? "" : new string(path); }
    /// <summary>Copies the path, null-terminated, into the caller's buffer.</summary>
    internal static void taskNavigation_getCurrentPath(char* path)
    {
        for (int i = 0; i < s_taskNavigationPath.Length; i++)
            path[i] = s_taskNavigationPath[i];
        path[s_taskNavigationPath.Length] = '\0';
    }

    // ---- view attributes: the host keeps no view attributes to load into an editing context
    internal static void InitEditingContext(Bentley.MstnPlatform.VADEditingContext* editingContext, bool fromNative) { }

    // ---- native buttons and labels: a zeroed block of the element's size
    internal static ButtonElementImpl* ConstructButtonElementImpl(ButtonElementImpl* element) { return (ButtonElementImpl*)Zero(element, 560); }
    internal static LabelElementImpl* ConstructLabelElementImpl(LabelElementImpl* element) { return (LabelElementImpl*)Zero(element, 544); }
    static void* Zero(void* block, int size)
    {
        for (int i = 0; i < size; i++)
            ((byte*)block)[i] = 0;
        return block;
    }

    // ---- disposal of native records, containers and strings: the storage they own is freed
    static void FreeOwned(void* record)
    {
        if (0 != *(long*)record)
            Marshal.FreeHGlobal((IntPtr)(*(long*)record));
        *(long*)record = 0;
    }
    internal static void deleteImpl(NativeRecord68* record) { FreeOwned(record); }
    internal static void deleteImpl(NativeRecord32* record) { FreeOwned(record); }
    internal static void deleteImpl(std.NativeContainerBase1* container) { FreeOwned(container); }
    internal static void deleteImpl(std.NativeContainerBase2* container) { FreeOwned(container); }
    internal static void destroy(Bentley.WString* text) { FreeOwned(text); }
    internal static void destroy(NativeRecord47* record) { FreeOwned(record); }
    internal static void destroy(NativeRecord55* record) { FreeOwned(record); }
    internal static void destroy(NativeRecord57* record) { FreeOwned(record); }
    internal static void destroy(NativeRecord69* record) { FreeOwned(record); }

    // ---- links: the host registers no link files or link adapters, so disposing one has nothing to drop
    internal static void unregisterFile(Bentley.DgnPlatform.FileLinkAdapter* adapter) { }
    internal static void reportInfo(Bentley.DgnPlatform.LinkAdapter* adapter) { }
    /// <summary>Drops one reference (the count is the first 4 bytes); the last one frees the object.</summary>
    internal static int Release(Bentley.RefCountedBase* target)
    {
        int count = --*(int*)target;
        if (0 == count)
            Marshal.FreeHGlobal((IntPtr)target);
        return count;
    }

    /// <summary>Orders two link tree leaves by their names (the first 8 bytes of a leaf point to it), without case.</summary>
    internal static int CompareLeaves(long left, long right)
    {
        return Math.Sign(string.Compare(new string(*(char**)left), new string(*(char**)right), StringComparison.OrdinalIgnoreCase));
    }
    /// <summary>Orders two model leaves as the leaves are ordered.</summary>
    internal static int CompareModelLeaves(long left, long right) { return CompareLeaves(left, right); }
}

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>The native side of the dialog manager: its sync event manager, the sync groups and the ribbon's modal state.</summary>
    internal static unsafe class DialogManagerAccess
    {
        static bool s_ribbonModal;
        static readonly int* s_groupInfo = (int*)Module1.guiDialog_mdlCalloc(1, 4);   // the number of sync groups (the host defines none)

        internal static void* new_1(int size) { return Module1.@new((ulong)size); }
        internal static void delete(void* block, int size) { Module1.delete(block, (ulong)size); }
        internal static ManagedUISyncEventManager* mdl_SyncItemStatus_getUISyncEventManager(ManagedUISyncEventManager* manager)
        {
            *(long*)manager = 0;
            return manager;
        }
        internal static void* mdl_SyncItemStatus_getGroupInfoHolder() { return s_groupInfo; }
        internal static int mdl_SyncItemStatus_getNumSyncGroup(void* groupInfo) { return *(int*)groupInfo; }
        internal static bool win32GUI_isRibbonModal() { return s_ribbonModal; }
        internal static void win32GUI_setRibbonModal(bool isModal) { s_ribbonModal = isModal; }
    }

    /// <summary>The native session: its regions (one here) and the sync event manager declared for each.</summary>
    internal static unsafe class MdlSystemAccess
    {
        internal static readonly Dictionary<int, IntPtr> SyncEventManagers = new Dictionary<int, IntPtr>();

        internal static int mdlSessionRegion_getNamedRegionId() { return 0; }
        internal static void mdlManagedUI_declareManagedUISyncEventManager(int regionId, IManagedUISyncEventManager* manager) { SyncEventManagers[regionId] = (IntPtr)manager; }
    }

    public partial struct IManagedUISyncEventManager { }
}

// ---- native records reached only through pointers
public enum DockPosition { NotDocked = 0, Left = 1, Right = 2, Top = 3, Bottom = 4, NotShown = 5, Center = 6 }
public enum IconCmdSelectType { }
public partial struct MSDialog { }
public partial struct MSWindow { }
public partial struct ButtonElement { }
public partial struct ButtonElementImpl { }
public partial struct LabelElement { }
public partial struct LabelElementImpl { }
public partial struct SyncToken { }
public partial struct LeafTreeLeafComparator { }
public partial struct ModelLinkTreeLeafComparator { }
public partial struct WordFileAdapter { }
public partial struct WordHeadingLinkAdapter { }
public partial struct WordHeadingBookmarkAdapter { }
public partial struct WordBookmarkLinkAdapter { }
public partial struct ExcelFileAdapter { }
public partial struct ExcelSheetLinkAdapter { }
public partial struct DgnFileAdapter { }
public partial struct PDFFileAdapter { }
public partial struct PDFRegionBookmarkAdapter { }
public partial struct PDFRegionBookmarkLinkAdapter { }
public partial struct PrintSetFileAdapter { }
public partial struct GenericFileAdapter { }
public partial struct NativeRecord32 { }
public partial struct NativeRecord47 { }
public partial struct NativeRecord55 { }
public partial struct NativeRecord57 { }
public partial struct NativeRecord59 { }
public partial struct NativeRecord61 { }
public partial struct NativeRecord65 { }
public partial struct NativeRecord66 { }
public partial struct NativeRecord68 { }
public partial struct NativeRecord69 { }
public partial struct NativeRecord71 { }
public partial struct NativeRecord72 { }
public partial struct NativeRecord77 { }
public partial struct NativeRecord78 { }
public partial struct NativeRecord81 { }
public partial struct NativeRecord82 { }
namespace std
{
    public partial struct NativeContainer1 { }
    public partial struct NativeContainerBase1 { }
    public partial struct NativeContainer2 { }
    public partial struct NativeContainerBase2 { }
}
namespace msclr { public partial struct ButtonElementRoot { } }
namespace c { public partial struct __clr_placement_new_t { } }
namespace Bentley { public partial struct RefCountedBase { } }
namespace Bentley.MstnPlatform { public partial struct RoamingProfileManager { } }
namespace Bentley.MstnPlatformNET { public partial struct SyncTokenHolder { } }
namespace Bentley.DgnPlatform
{
    public partial struct FileLinkAdapter { }
    public partial struct LinkAdapter { }
    public partial struct LinkBookmarkAdapter { }
    public partial struct DgnLinkTreeLeaf { }
    public partial struct IVariableMonitor { }
}
