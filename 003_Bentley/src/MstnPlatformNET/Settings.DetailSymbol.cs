/*
 * The active line style's name, which the detailing symbol style editor writes into new styles.
 */
using System;

namespace Bentley.MstnPlatformNET
{
    public partial class Settings
    {
        /// <summary>The name of the active line style.</summary>
        public static unsafe String LineStyleName
        {
            get { return global::Module1.mdlLineStyle_nameFromNumber(global::Module1.mossSettings_getInt32(global::ActiveInt32Params.ACTIVE_STYLE), global::Module1.mdlModelRef_getActive()); }
        }
    }
}
