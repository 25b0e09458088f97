/*
 * The project region of the cloud model client manager: the region code the newer core reads for the
 * current user.
 */
namespace Bentley.MstnPlatformNET.Internal
{
    public partial class iModel02ClientManager
    {
        static string GetProjectRegion()
        {
            return Module1.GetBuddiRegionCode();
        }
    }
}
