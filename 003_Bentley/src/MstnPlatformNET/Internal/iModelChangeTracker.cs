/*
 * Passes the native tracker singleton, fetched again on every call, to its HasAnySubscription
 * query and returns that result.
 */
using System.Runtime.InteropServices;
using Bentley.MstnPlatformNET.Internal;

namespace Bentley.MstnPlatformNET.Internal
    {
    public class iModelChangeTracker
        {
        [return: MarshalAsAttribute (UnmanagedType.U1)]
        public static unsafe bool HasAnySubscription()
            {
            return Bentley.MstnPlatform.iModelChangeTracker.HasAnySubscription(Bentley.MstnPlatform.iModelChangeTracker.GetInstance());
            }
        }
    }
