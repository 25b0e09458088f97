/*
 * Feature tracking: the native core reports each feature used (its name and GUID) and the managed layer
 * passes it on to the listener registered for it, if any.
 */
using System;

namespace Bentley.Internal.MstnPlatformNET
{
    internal static class FeatureTracking
    {
        internal static event Action<string, string> Listener;

        internal static void NotifyToListener(string featureString, string featureGUID)
        {
            Action<string, string> listener = Listener;
            if (null != listener)
                listener(featureString, featureGUID);
        }
    }
}
