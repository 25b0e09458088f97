namespace Bentley.Internal.MstnPlatformNET
{
    using System;
    using System.Runtime.InteropServices;
    using Older = Bentley.Internal.MicroStation;

    /// <summary>
    /// The published session symbols whose methods stand in the older generation's SessionSymbols, or over the
    /// native calls beside them.
    /// </summary>
    public partial class SessionSymbols
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsActiveFileV8Dgn() { return Older.SessionSymbols.IsActiveFileV8Dgn(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsActiveFileV7Dgn() { return Older.SessionSymbols.IsActiveFileV7Dgn(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsActiveFileDwg() { return Older.SessionSymbols.IsActiveFileDwg(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsActiveFileDxf() { return Older.SessionSymbols.IsActiveFileDxf(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsReadOnlyFile() { return Older.SessionSymbols.IsReadOnlyFile(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsActiveFileInCfgVarList(string cfgvar) { return Older.SessionSymbols.IsActiveFileInCfgVarList(cfgvar); }

        public static int ActiveSnapMode() { return Older.SessionSymbols.ActiveSnapMode(); }

        public static int DefaultSnapMode() { return Older.SessionSymbols.DefaultSnapMode(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsTaskNavigationInRibbon() { return Bentley.MstnPlatformNET.Session.IsTaskNavigationInRibbon; }

        /// <summary>The annotation scale of the active model.</summary>
        public static double ActiveAnnotationScale() { return ActiveModelAnnotationScale; }

        /// <summary>The active text node justification (what SetTextElementJustification set).</summary>
        public static int GetTextElementJustification() { return (int)ActiveSettings.GetTextNodeJustification(); }

        /// <summary>Whether the MDL application of that task id is loaded.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsMdlLoaded(string taskId) { return null != Module1.mdlSystem_findMdlDesc(taskId); }

        /// <summary>The value of a C expression evaluated in the context of the MDL application taskId (0 when it can't be evaluated).</summary>
        public static double EvalCExprAsDouble(string expression, string taskId)
        {
            double value;
            return 0 == Module1.mdlCExpression_getDoubleValue(out value, expression, taskId) ? value : 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool EvalCExprAsBool(string expression, string taskId) { return 0 != EvalCExprAsInt(expression, taskId); }

        /// <summary>The value of a C expression as a string (empty when it can't be evaluated).</summary>
        public static string EvalCExprAsString(string expression, string taskId)
        {
            string value;
            return 0 == Module1.mdlCExpression_getStringValue(out value, expression, taskId) ? value : string.Empty;
        }
    }
}
