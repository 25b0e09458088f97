// Stand-in for the CAD host's native core: the native structs that the top-level files of 003 reach
// through pointers (opaque window handles; the input queue element the command filter reads; the file rights
// provider that publishing asks the native core for).
public struct HWND__ { }

/// <summary>An element of the host's input queue: a typed command (its source, then its text).</summary>
public unsafe struct inputq_element
{
    public fixed byte header[48];
    public int source;
    public fixed sbyte cmdstr[256];
}

/// <summary>The host's file rights provider for publishing (opaque).</summary>
public struct SupplyRightsProvider { }

namespace Bentley.MstnPlatformNET.InteropServices
{
    internal static unsafe partial class MstnPlatformNativeMethods
    {
        internal static SupplyRightsProvider* NewSupplyRightsProvider()
        {
            return (SupplyRightsProvider*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(SupplyRightsProvider));
        }
    }
}
