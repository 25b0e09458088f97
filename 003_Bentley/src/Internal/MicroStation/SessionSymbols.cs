/*
 * Answers session-state questions for expressions and callers: which file and model are active,
 * their format, type and read-only state, snap modes, licensing, feature aspects, dialog
 * visibility, and the results of named expressions. Each method is static and keeps no state of
 * its own, reading native session state on every call, mostly by forwarding to a native query and
 * turning its integer result into a bool by comparing it with a fixed value. The EvalNE methods
 * share one path: look up a named expression, evaluate it, and accept the result only when its
 * runtime type matches the requested one, otherwise falling back to the caller's default.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{

public class SessionSymbols
{
    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsActiveFileInCfgVarList (string cfgvar)
    {
        FileNameList    fileList    = new FileNameList();
        char []         seperators  = new char[1];
        seperators[0] = ',';

        // Splits a comma-separated list of configuration variable names and drops empty pieces, so
        // "A,,B," yields A and B. Each name then adds its files to fileList.
        string [] cfgVarData = cfgvar.Split (seperators, StringSplitOptions.RemoveEmptyEntries);
        int count = 0;
        for (; count < cfgVarData.Length; count++)
            fileList.LoadUsingCfgVariable (cfgVarData [count], false);

        // With no files loaded, the active file is never queried and the answer is false.
        if (0 >= fileList.Count)
            return false;

        unsafe
        {
            // Compares the active file's name with the loaded entries through FindByName; a
            // non-null match means the file is listed.
            string fileName = new string (Module1.dgnFileObj_wGetName ((Bentley.DgnFile *) Module1.GetActiveDgnFile ()));
            return (null != fileList.FindByName (fileName));
        }
        
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsSnapModeValid (int snapMode)
    {
        return (0 != Module1.mdlAccuSnap_isValidSnapMode (snapMode));
    }

    public static unsafe int ActiveSnapMode ()
    {
        // Reads the snap mode as a 32-bit value at a fixed byte offset into the native tcb block,
        // then reports 0 unless bit 0x10 of the 16-bit word at offset 14 is set. A word of 0x0012
        // keeps the mode, while 0x0002 gives 0.
        int mode = *(int *)((byte *)Module1.tcb + 11688);
        if (0 == (*(ushort*)((byte *)Module1.tcb + 14) & 0x10))
        {
            mode = 0;
        }
        return mode;
    }

    public static unsafe int DefaultSnapMode ()
    {
        // Reads a 16-bit unsigned value from a fixed offset in tcb and widens it to int, so
        // results range from 0 to 65535.
        return *(ushort *) ((byte *)Module1.tcb + 574);
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsActiveModelReadOnly()
    {
        return Module1.IsModelRefReadOnly (Module1.GetActiveDgnModelRef ());
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool ActiveModelTypeIsDesign ()
    {
        return (0 == Module1.mdlModelRef_getModelType (Module1.GetActiveDgnModelRef ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool ActiveModelTypeIsDrawing ()
    {
        return (dgnModelTypeExtended.Drawing == Module1.mdlModelRef_getExtendedModelType (Module1.GetActiveDgnModelRef ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool ActiveModelTypeIsSheet ()
    {
        return (1 == Module1.mdlModelRef_getModelType (Module1.GetActiveDgnModelRef ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsActiveFileDwg()
    {
        // The four IsActiveFile format tests each compare the same native target-format result
        // with a different constant, so at most one of them is true for a given file.
        return (3 == Module1.dgnFileObj_getTargetFormat ((Bentley.DgnFile *) Module1.GetActiveDgnFile ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsActiveFileDxf()
    {
        return (4 == Module1.dgnFileObj_getTargetFormat ((Bentley.DgnFile *) Module1.GetActiveDgnFile ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsActiveFileV8Dgn()
    {
        return (2 == Module1.dgnFileObj_getTargetFormat ((Bentley.DgnFile *) Module1.GetActiveDgnFile ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsActiveFileV7Dgn()
    {
        return (1 == Module1.dgnFileObj_getTargetFormat ((Bentley.DgnFile *) Module1.GetActiveDgnFile ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsReadOnlyFile()
    {
        return Module1.IsModelRefReadOnly (Module1.GetActiveDgnModelRef ());
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool TreatActiveModelAs3D ()
    {
        int treatAs3D = Module1.mdlModelRef_treatAs3D (Module1.mdlModelRef_getActive ());

        bool bTreatAs3D = (0 == treatAs3D) ? false : true;

        return bTreatAs3D;
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool ActiveModelIsMarkup ()
    {
        Bentley.DgnCache * pCache = Module1.mdlModelRef_getCache (Module1.GetActiveDgnModelRef ());
        // Any nonzero value of model flag 9 in the active model's cache counts as markup.
        return (0 != Module1.dgnCache_getModelFlag (pCache, 9) ? true : false);
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool ActiveModelIsReference()
    {
        return Module1.IsModelRefReference (Module1.GetActiveDgnModelRef ());
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool ActiveModelIs3D ()
    {
        return (0 != Module1.mdlActiveModel_is3d () ? true : false);
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool ItemBrowserInBentleyView ()
    {
        return true;
    }

    public static int ActiveTaskType ()
    {
        return Module1.mdlNamedTool_getCurrentTaskTypeValue ();
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsDockableDialogOpen (string dialogIdName)
    {
        // Looks up the window by its identifier in the window manager. A null lookup result gives
        // false; otherwise the window's Visible state decides.
        Bentley.Windowing.WindowContent dialog = 
            (Bentley.Windowing.WindowContent) Bentley.Windowing.WindowManager.GetForMicroStation ().Windows[dialogIdName];
        if (null == dialog)
            return false;

        return (dialog.Visible ? true : false);
    }

    public static int GetFeatureAspectId (string enumEntryName)
    {
        int aspectId;
        try
        {
            // Parsing ignores case, so "abc" and "ABC" match the same entry. A null, empty or
            // unknown name raises an ArgumentException (ArgumentNullException derives from it) and
            // yields 0, while numeric text is parsed as that number.
            aspectId = (int) Enum.Parse (typeof(Bentley.PowerPlatform.AspectID), enumEntryName, true); 
        }
        catch (System.ArgumentException)
        {
            // enumEntryName doesn't match one of known entries
            return 0;
        }

        return aspectId;
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsFeatureAspectAllowed (int featureAspectId)
    {
        return (0 != Module1.featureAspect_isAllowed (featureAspectId) ? true : false);
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsDisplaySetActive ()
    {
        return (1 == Module1.mdlView_getDisplayControl (53, Module1.mdlWindow_getSelectedViewIndex ()));
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool IsProductLicensed (int productId, System.String version)
    {
        // A valid or expiring license status counts as licensed; any other status returns false.
        global::LICENSE_STATUS lcseStatus = Module1.LicenseClient_GetStatus (productId, 0);

        if ((global::LICENSE_STATUS.LICENSE_VALID != lcseStatus &&
             global::LICENSE_STATUS.LICENSE_EXPIRING != lcseStatus))
            return false;

        return true;
    }

    public static double EvalNEAsDouble (string expression, double defaultVal)
    {
        if (String.IsNullOrEmpty (expression))
            return defaultVal;

        NamedExpression namedExpr = NamedExpressionManager.GetExpressionByName (expression);
        if (null == namedExpr)
            return defaultVal;

        // The result must be exactly a double. An int result of 3, for example, is not converted,
        // and the default is returned.
        object obj = NamedExpressionManager.EvaluateExpression (namedExpr.Expression, null, namedExpr.RequiredSymbolSets);
        if (obj.GetType() == typeof(double))
            return (double)obj;

        return defaultVal;
    }

    public static int EvalNEAsInt (string expression, int defaultVal)
    {
        const bool one = true;

        if (String.IsNullOrEmpty (expression))
            return defaultVal;

        NamedExpression namedExpr = NamedExpressionManager.GetExpressionByName (expression);
        if (null == namedExpr)
            return defaultVal;

        object obj = NamedExpressionManager.EvaluateExpression (namedExpr.Expression, null, namedExpr.RequiredSymbolSets);
        // An int is returned as is, and a bool maps true to 1 and false to 0. Any other type, such
        // as a double, gives the default.
        if (obj.GetType() == typeof(int))
            return (int)obj;
        else if (obj.GetType() == typeof(bool))
            return (one == (bool)obj) ? 1 : 0;
        
        return defaultVal;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    public static bool EvalNEAsBool (string expression, [MarshalAs (UnmanagedType.U1)]bool defaultVal)
    {
        if (String.IsNullOrEmpty (expression))
            return defaultVal;

        NamedExpression namedExpr = NamedExpressionManager.GetExpressionByName (expression);
        if (null == namedExpr)
            return defaultVal;

        object obj = NamedExpressionManager.EvaluateExpression (namedExpr.Expression, null, namedExpr.RequiredSymbolSets);
        // Only an exact bool result is accepted; other types, including ints, fall back to the
        // default.
        if (obj.GetType() == typeof(bool))
            return (bool)obj;

        return defaultVal;
    }

    public static string EvalNEAsString (string expression, string defaultVal)
    {
        if (String.IsNullOrEmpty (expression))
            return defaultVal;

        NamedExpression namedExpr = NamedExpressionManager.GetExpressionByName (expression);
        if (null == namedExpr)
            return defaultVal;

        object obj = NamedExpressionManager.EvaluateExpression (namedExpr.Expression, null, namedExpr.RequiredSymbolSets);
        if (obj.GetType() == typeof(String))
            return (String)obj;

        // Non-string results are converted with ToString, so an int 7 becomes "7". An
        // ArgumentException from that conversion falls back to the default.
        try
        {
            return obj.ToString ();
        }
        catch (ArgumentException)
        {
        }

        return defaultVal;
    }
}
}
