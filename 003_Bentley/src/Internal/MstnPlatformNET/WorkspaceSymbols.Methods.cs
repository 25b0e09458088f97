using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class WorkspaceSymbols
    {
        /// <summary>The name of the active work set (empty when none).</summary>
        public static unsafe string GetWorkSetName()
            {
            return Mdlcadwsp.mdlDgnLib_getWorkSetName(Mdlcadwsp.mdlDgnLib_getActiveWorkSetInAppContext());
            }

        /// <summary>Whether the active work set is associated with a CONNECT project.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsWorkSetConnected()
            {
            return SessionSymbols.IsActiveWorkSetAssociatedToCONNECTProject();
            }
    }
}
