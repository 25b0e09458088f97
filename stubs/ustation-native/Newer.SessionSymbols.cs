// Stand-in for the CAD host's native core: the functions the newer generation's session, view, clipboard, workspace and
// design history symbols (the Session.X, ActiveView.X... symbols of named expressions) read, and the licence client. The licence client stands in for the
// licence server: it always refuses, so no product counts as licensed.
using System;

/// <summary>What the licence client reports for a product.</summary>
public enum LICENSE_STATUS
{
    LICENSE_STATUS_LICENSE_FULL_ENABLED = 0,
    LICENSE_STATUS_IN_GRACE_PERIOD = 1,
    LICENSE_STATUS_NOT_LICENSED = 2,
    // the older generation's names of the first two
    LICENSE_VALID = LICENSE_STATUS_LICENSE_FULL_ENABLED,
    LICENSE_EXPIRING = LICENSE_STATUS_IN_GRACE_PERIOD,
}

internal static class LicenseClient
{
    /// <summary>The licence server stand-in refuses every product.</summary>
    internal static LICENSE_STATUS LicenseClient_GetStatus(int productId, int version) { return LICENSE_STATUS.LICENSE_STATUS_NOT_LICENSED; }
}

/// <summary>Whether the user turned AccuSnap on.</summary>
public enum AccuSnapEnableFlag { None = 0, On = 1 }

public enum DgnModelType { Normal = 0, Sheet = 1, Drawing = 3 }
public enum eDGN_MODELMASK { eDGN_MODELMASK_InfoMarkup = 0x40 }
public enum DisplayControlType { DisplaySets = 0 }
public enum MsdLibraryCapabilities : uint { CAPPROPERTY_LEVENABLED = 1 }

internal static unsafe class Mdlaccusnap
{
    /// <summary>AccuSnap is on when the snap lock (tcb flag 0x10) is on.</summary>
    internal static AccuSnapEnableFlag mdlAccuSnap_isUserEnabled() { return 0 != (*(ushort*)((byte*)Module1.tcb + 14) & 0x10) ? AccuSnapEnableFlag.On : AccuSnapEnableFlag.None; }
    internal static bool mdlAccuSnap_isValidSnapMode(Bentley.DgnPlatformNET.SnapMode snapMode) { return Enum.IsDefined(typeof(Bentley.DgnPlatformNET.SnapMode), snapMode); }
}

internal static unsafe class MstnApi
{
    internal static Bentley.Ustn.DgnModelRef* ActiveModelRefP { get { return Module1.mdlModelRef_getActive(); } }
}

internal static unsafe class Mdlmodelref
{
    internal static DgnModelType mdlModelRef_getModelType(Bentley.Ustn.DgnModelRef* modelRef) { return (DgnModelType)Module1.mdlModelRef_getModelType(modelRef); }
    internal static bool mdlModelRef_isReference(Bentley.Ustn.DgnModelRef* modelRef) { return 0 != Module1.mdlModelRef_isReference(modelRef); }
    internal static Bentley.DgnPlatform.DgnModel* mdlModelRef_getDgnModel(Bentley.Ustn.DgnModelRef* modelRef) { return (Bentley.DgnPlatform.DgnModel*)Module1.mdlModelRef_getCache(modelRef); }
}

internal static unsafe class Dgnmodel
{
    /// <summary>The bits of the mask set among the flags the host keeps for its one model.</summary>
    internal static int dgnModel_testMask(Bentley.DgnPlatform.DgnModel* model, int mask)
    {
        int set = 0;
        for (int bit = 0; bit < 31; bit++)
            set |= mask & (Module1.mdlModelRef_getModelFlag(null, bit) << bit);
        return set;
    }
}

internal static class Mdlactivemodel
{
    internal static unsafe bool mdlActiveModel_is3d() { return 0 != Module1.mdlModelRef_is3D(Module1.mdlModelRef_getActive()); }
}

internal static class Mdlcapability
{
    internal static bool mdlCapability_isEnabled(uint capability) { return 0 != Module1.mdlCapability_isEnabled(capability); }
}

internal static class Featureaspect
{
    /// <summary>Feature aspects are the licence's answer: the platform's stand-in allows none.</summary>
    internal static bool featureAspect_isAllowed(int aspect) { return Bentley.PowerPlatform.FeatureAspects.IsAllowed((Bentley.PowerPlatform.AspectID)aspect); }
}

internal static class Mdlview
{
    internal static bool mdlView_isActive(int viewIndex) { return viewIndex >= 0 && viewIndex < Module1.MAX_VIEWS && Module1.s_viewOn[viewIndex]; }
    internal static int mdlView_isVisible(int viewIndex) { return mdlView_isActive(viewIndex) ? 1 : 0; }
    /// <summary>The host's views show no display sets.</summary>
    internal static int mdlView_getDisplayControl(int control, int viewIndex) { return 0; }
}

internal static class Mdlwindow
{
    internal static int mdlWindow_getSelectedViewIndex() { return Module1.s_selectedView; }
}

internal static unsafe class Mdlcadwsp
{
    /// <summary>The active work set: named by the configuration variable _USTN_WORKSETNAME (its name in native memory); null when none.</summary>
    internal static Bentley.DgnPlatform.DgnWorkSet* mdlDgnLib_getActiveWorkSetInAppContext()
    {
        string name = Environment.GetEnvironmentVariable("_USTN_WORKSETNAME");
        return String.IsNullOrEmpty(name) ? null : (Bentley.DgnPlatform.DgnWorkSet*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(name);
    }
    internal static bool mdlDgnLib_isActiveWorkSetNoWorkSet(Bentley.DgnPlatform.DgnWorkSet* workSet)
    {
        return null == workSet || new string((char*)workSet) == new string(Module1.workSpaceManager_getNoWorkSetName());
    }
    internal static bool mdlDgnLib_isWorkSetAssociatedWithCONNECTProject(Bentley.DgnPlatform.DgnWorkSet* workSet)
    {
        return !mdlDgnLib_isActiveWorkSetNoWorkSet(workSet) && null != Module1.s_connectedProjectGuid;
    }
    /// <summary>The work set's name; empty for none.</summary>
    internal static string mdlDgnLib_getWorkSetName(Bentley.DgnPlatform.DgnWorkSet* workSet) { return null == workSet ? string.Empty : new string((char*)workSet); }
    internal static bool mdlDgnLib_isActiveWorkSetAssociatedWithCONNECTProject(Bentley.DgnPlatform.DgnWorkSet* workSet) { return mdlDgnLib_isWorkSetAssociatedWithCONNECTProject(workSet); }
}

/// <summary>Host features the stand-in host does not have: no sync service or studio, no drive of a document service,
/// no custom tasks, no modal ribbon.</summary>
internal static class MstnPlatformNETAPI
{
    internal static bool IsSyncFeatureEnabledAndStudioInstalled() { return false; }
    internal static bool Checks4PwDriveIModelContext() { return false; }
    internal static bool AreCustomTasksAvailable() { return false; }
    internal static bool IsModalRibbonEnabled() { return false; }
}

internal unsafe partial class Module1
{
    /// <summary>The host stand-in has no C expression interpreter: no expression is evaluated (ERROR).</summary>
    internal static int mdlCExpression_getIntValue(out int value, string expression, string taskId)
    {
        value = 0;
        return (int)Bentley.BentleyStatus.ERROR;
    }
    internal static int mdlCExpression_getDoubleValue(out double value, string expression, string taskId)
    {
        value = 0;
        return (int)Bentley.BentleyStatus.ERROR;
    }
    internal static int mdlCExpression_getStringValue(out string value, string expression, string taskId)
    {
        value = null;
        return (int)Bentley.BentleyStatus.ERROR;
    }

    /// <summary>The loaded MDL application of that task id, or null.</summary>
    internal static mdlDesc* mdlSystem_findMdlDesc(string taskId) { return FindTask(taskId); }

    /// <summary>The host's one model is annotated at full scale.</summary>
    internal static double mdlModelRef_getAnnotationScale(void* modelRef) { return 1.0; }
}

public partial struct ActiveSettings
{
    /// <summary>Sets the active text node justification.</summary>
    internal static void SetTextNodeJustification(uint justification) { Module1.mossSettings_setUInt32(justification, ActiveUInt32Params.NODE_TEXT_JUST); }
    internal static uint GetTextNodeJustification() { return Module1.mossSettings_getUInt32(ActiveUInt32Params.NODE_TEXT_JUST); }
}

namespace Bentley.Windowing
{
    /// <summary>Stand-in for the window manager's visibility of a placed window: its form is visible.</summary>
    internal static class WindowContentVisibility
    {
        extension(WindowContent window)
        {
            internal bool Visible { get { return window.Content.Visible; } }
        }
    }
}

namespace Bentley.DgnPlatform
{
    /// <summary>The display flags of a view, one for each ActiveView symbol (the host's key-in "set NAME on|off" sets them).</summary>
    public partial struct ViewFlags
    {
        public bool camera, fill, acs, background, boundary, clipBack, clipFront, clipVolume, constructions, dimensions,
                    dataFields, fastCells, fastCurves, grid, levelOverrides, lineStyles, lineWeights, patterns,
                    defaultLighting, tags, text, textNodes, transparency, clipVolumeElement;
    }
}

internal unsafe partial class Module1
{
    internal static int mdlWindow_getSelectedViewIndex() { return s_selectedView; }

    /// <summary>Each view's display flags: a new view shows fill, text, tags, dimensions, constructions, patterns, line
    /// styles, line weights, data fields and the grid.</summary>
    static readonly Bentley.DgnPlatform.ViewFlags[] s_viewFlags = NewViewFlags();
    static Bentley.DgnPlatform.ViewFlags[] NewViewFlags()
    {
        Bentley.DgnPlatform.ViewFlags[] flags = new Bentley.DgnPlatform.ViewFlags[MAX_VIEWS];
        for (int i = 0; i < flags.Length; i++)
            flags[i] = new Bentley.DgnPlatform.ViewFlags { fill = true, text = true, tags = true, dimensions = true, constructions = true,
                                                           patterns = true, lineStyles = true, lineWeights = true, dataFields = true, grid = true };
        return flags;
    }

    /// <summary>The flags of a view that is on (SUCCESS); ERROR for a view that is off.</summary>
    internal static int mdlView_getFlags(Bentley.DgnPlatform.ViewFlags* viewFlags, int viewIndex)
    {
        if (!Mdlview.mdlView_isActive(viewIndex))
            return (int)Bentley.BentleyStatus.ERROR;
        *viewFlags = s_viewFlags[viewIndex];
        return 0;
    }

    /// <summary>Turns the named display flag of the selected view on or off; false for an unknown name or no view on.</summary>
    internal static bool SetSelectedViewFlag(string name, bool on)
    {
        System.Reflection.FieldInfo field = typeof(Bentley.DgnPlatform.ViewFlags).GetField(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
        if (null == field || !Mdlview.mdlView_isActive(s_selectedView))
            return false;
        object flags = s_viewFlags[s_selectedView];
        field.SetValue(flags, on);
        s_viewFlags[s_selectedView] = (Bentley.DgnPlatform.ViewFlags)flags;
        return true;
    }

    /// <summary>Copy and cut act on the selected elements.</summary>
    internal static int mdlClipboard_makeNewCopyMenu() { return mdlSelect_isActive(); }
    internal static int mdlClipboard_makeNewCutMenu() { return mdlSelect_isActive(); }
    /// <summary>The host stand-in copies no elements to the clipboard, so there is nothing of its formats to paste.</summary>
    internal static bool mdlClipboard_checkForWantedPasteFormats() { return false; }
}

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class DesignHistorySymbols
    {
        /// <summary>Whether the design history menu item is enabled, with a design file open: creating a history (item 1)
        /// always; every other item when the file has a history (key-in "history commit NOTE").</summary>
        static unsafe bool maintainDesignHistoryUtilitiesOnPulldownMenu(int item)
        {
            return null != global::Module1.mdlDesign_getActiveFile() && (1 == item || global::Module1.designHistory_exists(global::Module1.dgnFileObj_getActive()));
        }
    }
}

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class ActiveLockSymbols
    {
        /// <summary>The host stand-in has no element templates, so no element template association is locked.</summary>
        static bool MdlSystem_isElementTemplateAssocLocked() { return false; }
    }
}
