/*
 * Reserves eight bytes of opaque storage for an unmanaged C++ type and exposes no members to
 * managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ManagedApplicationSettingsAdminListener
    {
        private long nativeData;
    } ;
} 
