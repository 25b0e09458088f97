// Stand-in for the CAD host maker's managed interop services library: the namespace the newer
// generation's add-in attributes import (none of its members is called yet).
namespace Bentley.MstnPlatformNET.InteropServices
{
    public static partial class InteropHelpers { }
}
