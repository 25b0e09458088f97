// Stand-in for the CAD host's native core: the session, lock and settings functions that the older
// generation's Locks and SessionSymbols call. Locks share the settings store that Settings reads back.
using System;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static void mossSettings_setLock(int value, int lockId) { Utilities.mdlParams_setLock(value, lockId); }

    // ---- the session queries of the symbol sets
    internal static Bentley.DgnFile* GetActiveDgnFile() { return null == mdlDesign_getActiveFile() ? null : dgnFileObj_getActive(); }
    internal static Bentley.Ustn.DgnModelRef* GetActiveDgnModelRef() { return mdlModelRef_getActive(); }
    internal static bool IsModelRefReadOnly(void* modelRef) { return 0 != mdlModelRef_isReadOnly(modelRef); }
    internal static bool IsModelRefReference(void* modelRef) { return 0 != mdlModelRef_isReference(modelRef); }
    internal static int dgnCache_getModelFlag(void* cache, int flag) { return mdlModelRef_getModelFlag(null, flag); }
    internal static int mdlActiveModel_is3d() { return mdlModelRef_is3D(mdlModelRef_getActive()); }
    /// <summary>The format the active file is written in, by its extension: 2 V8 (every .dgn), 3 DWG, 4 DXF.</summary>
    internal static int dgnFileObj_getTargetFormat(void* file)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file);
        string extension = null == s_activeFile ? "" : Path.GetExtension(s_activeFile).ToLowerInvariant();
        return ".dwg" == extension ? 3 : ".dxf" == extension ? 4 : 2;
    }
    internal static int mdlAccuSnap_isValidSnapMode(int snapMode) { return Enum.IsDefined(typeof(Bentley.DgnPlatformNET.SnapMode), snapMode) ? 1 : 0; }
    /// <summary>The type of the current task: no task is active in the host stand-in.</summary>
    internal static int mdlNamedTool_getCurrentTaskTypeValue() { return 0; }
    internal static int featureAspect_isAllowed(int aspectId) { return Bentley.PowerPlatform.FeatureAspects.IsAllowed((Bentley.PowerPlatform.AspectID)aspectId) ? 1 : 0; }
    /// <summary>A display control of a view (53: display sets): none is set in the host stand-in.</summary>
    internal static int mdlView_getDisplayControl(int control, int viewIndex) { return 0; }
    /// <summary>The licence client (Newer.SessionSymbols.cs): it licenses no product.</summary>
    internal static LICENSE_STATUS LicenseClient_GetStatus(int productId, int flags) { return LicenseClient.LicenseClient_GetStatus(productId, flags); }
}

/// <summary>The extended model types the native functions return (as ints, the way the native enum compares).</summary>
internal static class dgnModelTypeExtended { internal const int Drawing = 3; }
