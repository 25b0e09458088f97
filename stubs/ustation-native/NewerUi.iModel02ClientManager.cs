// Stand-in for the CAD host's native core: what the newer generation's cloud model client manager
// reaches natively — the cloud project the active work set is connected to, the file I/O for
// cloud-hosted models (the stand-in host connects to no model hub, so there is none to start or end,
// and no local sync), and the active parameters it reads.
using System;

public enum MSParamsID { LOCAL_SYNC_ENABLE }

namespace Bentley.DgnPlatform
{
    public partial struct DgnFileType { }
}

namespace Bentley.MstnPlatformNET.Internal
{
    public partial class iModel02ClientManager
    {
        static string GetProjectGUID() { return global::Module1.s_connectedProjectGuid; }
        static void InitializeIModel02FileIO() { }
        static void DestroyiModelClientManager() { }
        static bool IsLocalSync_Enabled() { return false; }

        static bool mdlParams_getActive(MSParamsID id)
        {
            object value;
            return global::Module1.ActiveParams.TryGetValue(id, out value) && (bool)value;
        }
    }
}
