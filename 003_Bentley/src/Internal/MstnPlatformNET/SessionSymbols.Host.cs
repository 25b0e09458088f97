namespace Bentley.Internal.MstnPlatformNET
{
    using System;
    using System.Runtime.InteropServices;
    using Bentley.DgnPlatformNET;
    using Bentley.MstnPlatformNET;

    public partial class SessionSymbols
    {
        /// <summary>The value of a C expression evaluated in the context of the MDL application taskId (0 when it can't be evaluated).</summary>
        public static int EvalCExprAsInt(string expression, string taskId)
        {
            int value;
            return 0 == Module1.mdlCExpression_getIntValue(out value, expression, taskId) ? value : 0;
        }

        /// <summary>Whether the active model is treated as 3D.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool TreatActiveModelAs3D()
        {
            return 0 != Module1.mdlModelRef_treatAs3D(Module1.mdlModelRef_getActive());
        }

        /// <summary>The annotation scale of the active model.</summary>
        public static unsafe double ActiveModelAnnotationScale
        {
            get { return Module1.mdlModelRef_getAnnotationScale(Module1.mdlModelRef_getActive()); }
        }

        /// <summary>A model that is no reference attachment, or the attachment activated for editing (the active model).</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool IsDgnAttchmentActivated(DgnModelRef dgnModelRef)
        {
            return null == dgnModelRef.AsDgnAttachment() || dgnModelRef == Session.Instance.GetActiveDgnModelRef();
        }
    }
}
