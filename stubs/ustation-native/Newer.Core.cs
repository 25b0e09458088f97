// Stand-in for the CAD host's native core: the functions the newer generation's session wrappers call
// (locks, the platform host, input journal, view group history, legacy configuration converter). The
// host stand-in keeps the state a wrapper reads back or that the host itself acts on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ustation.Newer.Tests")]

internal unsafe partial class Module1
{
    // ---- locks: one lock table for the session (shared with the older generation's wrappers)

    // ---- platform host: the native host a managed Host stands for, until its thread closes
    internal static int PlatformHostCount;
    internal static bool PlatformHostThreadClosed;
    static Bentley.DgnPlatform.DgnPlatformLib.Host* s_platformHost;
    internal static void* ConstructManagedHost()
    {
        s_platformHost = (Bentley.DgnPlatform.DgnPlatformLib.Host*)@new(8);
        PlatformHostCount++;
        PlatformHostThreadClosed = false;
        return s_platformHost;
    }
    internal static void NotifyThreadClose() { if (null != s_platformHost) PlatformHostThreadClosed = true; }
    internal static void DestructManagedHost()
    {
        if (null == s_platformHost)
            return;
        delete(s_platformHost);
        s_platformHost = null;
        PlatformHostCount--;
    }

    // ---- input journal: recording is on when the configuration variable InputJournalRecord is set
    // (and not 0); each reset starts a new output file.
    internal static int InputJournalFileNumber;
    internal static bool inputJournal_isRecording()
    {
        string record = Environment.GetEnvironmentVariable("InputJournalRecord");
        return !string.IsNullOrEmpty(record) && "0" != record;
    }
    internal static void inputJournal_reset() { InputJournalFileNumber++; }

    // ---- view group history of the active view group: views applied earlier (back) and undone (forward).
    // A state is the centre and extents of views 1..8 of the COM design file, recorded when a redrawn view
    // no longer shows the state applied; applying a state sets the views back and redraws those it changes.
    internal static readonly List<int>[] ViewGroupHistoryLists = { new List<int>(), new List<int>() };
    internal static int AppliedViewGroupState;
    static readonly Dictionary<int, Bentley.Interop.MicroStationDGN.Point3d[]> s_viewGroupStates = new Dictionary<int, Bentley.Interop.MicroStationDGN.Point3d[]>();
    static int s_lastViewGroupState;

    /// <summary>Records the views as the state applied, and again each time a view is redrawn.</summary>
    internal static void RecordViewChanges(Bentley.Interop.MicroStationDGN.Application app)
    {
        RecordViewGroupState();
        app.ViewRedrawn += view => RecordViewGroupState();
    }

    static Bentley.Interop.MicroStationDGN.Point3d[] ViewGroupSetup()
    {
        var setup = new Bentley.Interop.MicroStationDGN.Point3d[16];
        Bentley.Interop.MicroStationDGN.Views views = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Views;
        for (int i = 0; i < 8; i++)
        {
            setup[2 * i] = views[i + 1].Center;
            setup[2 * i + 1] = views[i + 1].Extents;
        }
        return setup;
    }

    /// <summary>
    /// When the views differ from the state applied, that state goes on the back list, the forward list
    /// empties, the views become the state applied, and the view group history is told (OnSynchronize).
    /// </summary>
    static void RecordViewGroupState()
    {
        Bentley.Interop.MicroStationDGN.Point3d[] setup = ViewGroupSetup(), applied;
        bool known = s_viewGroupStates.TryGetValue(AppliedViewGroupState, out applied);
        if (known && ((IStructuralEquatable)applied).Equals(setup, EqualityComparer<Bentley.Interop.MicroStationDGN.Point3d>.Default))
            return;
        if (known)
            ViewGroupHistoryLists[0].Add(AppliedViewGroupState);
        ViewGroupHistoryLists[1].Clear();
        AppliedViewGroupState = ++s_lastViewGroupState;
        s_viewGroupStates[AppliedViewGroupState] = setup;
        Bentley.MstnPlatformNET.ViewGroupHistory.Instance.RaiseSynchronizeEvent();
    }

    /// <summary>Makes a state the one applied: the views take its centre and extents, and those changed are redrawn.</summary>
    static void ApplyViewGroupState(int state)
    {
        AppliedViewGroupState = state;
        Bentley.Interop.MicroStationDGN.Point3d[] setup;
        if (!s_viewGroupStates.TryGetValue(state, out setup))
            return;
        Bentley.Interop.MicroStationDGN.Point3d[] before = ViewGroupSetup();
        Bentley.Interop.MicroStationDGN.Views views = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Views;
        for (int i = 0; i < 8; i++)
        {
            views[i + 1].Center = setup[2 * i];
            views[i + 1].Extents = setup[2 * i + 1];
        }
        for (int i = 0; i < 8; i++)
            if (!before[2 * i].Equals(setup[2 * i]) || !before[2 * i + 1].Equals(setup[2 * i + 1]))
                views[i + 1].Redraw();
    }

    internal static void viewGroupHistory_applyLast(Bentley.MstnPlatform.ViewGroupHistory* history, bool back, Bentley.MstnPlatform.ViewSetup viewSetup)
    {
        List<int> from = ViewGroupHistoryLists[back ? 0 : 1];
        if (0 == from.Count)
            return;
        viewGroupHistory_applyFromList(history, (ulong)(from.Count - 1), back ? Bentley.MstnPlatform.HistoryList.Back : Bentley.MstnPlatform.HistoryList.Forward, viewSetup);
    }
    internal static void viewGroupHistory_applyFromList(Bentley.MstnPlatform.ViewGroupHistory* history, ulong index, Bentley.MstnPlatform.HistoryList list, Bentley.MstnPlatform.ViewSetup viewSetup)
    {
        List<int> from = ViewGroupHistoryLists[(int)list];
        if (index >= (ulong)from.Count)
            return;
        int state = from[(int)index];
        from.RemoveAt((int)index);
        ViewGroupHistoryLists[1 - (int)list].Add(AppliedViewGroupState);
        ApplyViewGroupState(state);
    }
    internal static bool viewGroupHistory_hasEntry(Bentley.MstnPlatform.ViewGroupHistory* history, Bentley.MstnPlatform.HistoryList list)
    {
        return 0 != ViewGroupHistoryLists[(int)list].Count;
    }

    // ---- legacy configuration converter (the host holds no legacy configuration to convert)
    internal static void legacyConfigConverter_readConversionDirectives(Bentley.MstnPlatform.BaseLegacyConfigurationConverter* converter) { }
    internal static void legacyConfigConverter_destroy(Bentley.MstnPlatform.BaseLegacyConfigurationConverter* converter) { }
}

namespace Bentley.MstnPlatform
{
    public partial struct ViewGroupHistory { }
    public partial struct VADEditingContext { }
    public enum ViewSetup { }
    public enum HistoryList { Back = 0, Forward = 1 }
}

namespace Bentley.DgnPlatform
{
    public partial struct DgnPlatformLib
    {
        public partial struct Host { }
    }
}

// ---- active parameters the newer generation's Settings writes (numbered as the host's tables)
public enum ActiveInt32Params { ACTIVE_STYLE = 1 }
public enum ActiveUInt32Params
{
    ACTIVE_WEIGHT = 1, GRIDREF, ACTIVE_TAGINCR, ACTIVE_TAB, CLASS, FILL_MODE, FILLCOLOR, SNAPDIVISOR, OVERRIDE_SNAPMODE,
    SNAPMODE, GRID_ORIENTATION, TEXT_JUST, NODE_TEXT_JUST, ACTIVE_LINELENGTH
}
public enum ActiveDoubleParams
{
    ACTIVE_ANGLE = 1, GRIDUNITS, SCALE, TERMSCALE, MIRTOL_ZANGLE, AXIS_ORIGIN, UNITROUNDOFF, STREAMDELTA, STREAMTOL, STREAMAREA,
    PATTERN_ANGLE_TOL, GRIDRATIO_DENOM, STREAM_ANGLE, GRIDANGLE, GRIDRATIO, ACTIVE_LINESPACE
}
public enum ActiveBoolParams { AREAHOLE = 1, DO_CAPS, CLASSOFF_DIM_WHENDIM, CLASSOFF_MULTILINEWHENML }

namespace Bentley.DgnPlatform
{
    /// <summary>The working-unit settings of a model (read through the model's info).</summary>
    public struct ModelInfo { public int linearFormat, linearPrecision, angleMode, anglePrecision; }
}

internal unsafe partial class Module1
{
    /// <summary>The active parameters written through the newer generation's settings, by parameter.</summary>
    internal static readonly Dictionary<Enum, object> ActiveParams = new Dictionary<Enum, object>();
    internal static void mossSettings_setInt32(int value, ActiveInt32Params id) { ActiveParams[id] = value; }
    internal static void mossSettings_setUInt32(uint value, ActiveUInt32Params id) { ActiveParams[id] = value; }
    internal static void mossSettings_setDouble(double value, ActiveDoubleParams id) { ActiveParams[id] = value; }
    internal static void mossSettings_setBool(bool value, ActiveBoolParams id) { ActiveParams[id] = value; }
    // set an active parameter and tell the dialogs showing it
    internal static void activeParams_setAndNotify(double value, ActiveDoubleParams id) { mossSettings_setDouble(value, id); }
    internal static void activeParams_setAndNotify(uint value, ActiveUInt32Params id) { mossSettings_setUInt32(value, id); }
    internal static void activeParams_setAndNotify(bool value, ActiveBoolParams id) { mossSettings_setBool(value, id); }
    internal static void mossSettings_setCGGroup(int value) { Utilities.mossSettings_setCGGroup(value); }
    internal static int mossSettings_getLocateTolerance() { return Utilities.mossSettings_getLocateTolerance(); }
    internal static void mossSettings_setLocateTolerance(int value) { Utilities.mossSettings_setLocateTolerance(value); }
    internal static int mdlParams_getLock(int id) { return Utilities.mdlParams_getLock(id); }
    internal static void mdlParams_setLock(int value, int id) { Utilities.mdlParams_setLock(value, id); }
    internal static int mdlLevel_setActive(uint levelId) { return RefUtil.mdlLevel_setActive(levelId); }
    internal static void mdlDialog_synonymsSynch(uint filter, int dialogId, long arg) { }

    // the active model and its working units
    static Bentley.DgnPlatform.ModelInfo* s_modelInfo = NewModelInfo();
    static Bentley.DgnPlatform.ModelInfo* NewModelInfo()
    {
        var info = (Bentley.DgnPlatform.ModelInfo*)@new((ulong)sizeof(Bentley.DgnPlatform.ModelInfo));
        *info = new Bentley.DgnPlatform.ModelInfo { linearPrecision = 104 };
        return info;
    }
    // the active model (handed over as a pointer to its name, null when no design file is open)
    internal static Bentley.Ustn.DgnModelRef* activeModel_getModelRef() { return (Bentley.Ustn.DgnModelRef*)activeDesign_getModel(); }
    internal static Bentley.DgnPlatform.ModelInfo* modelRef_getModelInfo(void* modelRef) { return s_modelInfo; }
    internal static int modelInfo_getLinearFormat(Bentley.DgnPlatform.ModelInfo* info) { return info->linearFormat; }
    internal static int modelInfo_getLinearPrecision(Bentley.DgnPlatform.ModelInfo* info) { return info->linearPrecision; }
    internal static int modelInfo_getAngleMode(Bentley.DgnPlatform.ModelInfo* info) { return info->angleMode; }
    internal static int modelInfo_getAnglePrecision(Bentley.DgnPlatform.ModelInfo* info) { return info->anglePrecision; }

    // the active element transparency and priority (kept with the older generation's settings)
    internal static ActiveSettings* activeSettings_getCurrent() { return RefUtil.g_currSettings; }
    internal static void* activeSettings_getElementTransparencyCache(ActiveSettings* settings) { return RefUtil.getElementTransparencyCache(settings); }
    internal static void* activeSettings_getElementPriorityCache(ActiveSettings* settings) { return RefUtil.getElementPriorityCache(settings); }
    internal static void elementTransparencyCache_setActive(void* cache, double value) { RefUtil.mdlPScanCacheP_setActiveElemTransparency(cache, value); }
    internal static double elementTransparencyCache_getActive(void* cache) { return RefUtil.mdlPScanCacheP_getActiveElemTransparency(cache); }
    internal static void elementPriorityCache_setActive(void* cache, int value) { RefUtil.mdlPScanCacheP_setActiveElemPriority(cache, value); }
    internal static int elementPriorityCache_getActive(void* cache) { return RefUtil.mdlPScanCacheP_getActiveElemPriority(cache); }
}

namespace Bentley.DgnPlatform
{
    public partial struct MacroConfigurationAdmin { }
}

internal unsafe partial class Module1
{
    /// <summary>Expands the $(NAME) configuration macros of a text (the host's configuration is its environment).</summary>
    internal static string ExpandMacros(Bentley.DgnPlatform.MacroConfigurationAdmin* admin, string text)
    {
        return System.Text.RegularExpressions.Regex.Replace(text, @"\$\(([^)]+)\)", m => Environment.GetEnvironmentVariable(m.Groups[1].Value) ?? "");
    }
}
