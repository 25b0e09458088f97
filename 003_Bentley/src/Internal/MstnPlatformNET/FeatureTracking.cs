/*
 * Feature tracking: the native core reports each feature used (its name and GUID) to the managed
 * listener attached here.
 */
using System;

namespace Bentley.Internal.MstnPlatformNET
{
    public static class FeatureTracking
    {
        /// <summary>Told of each feature used: its name, then its GUID.</summary>
        public static event Action<string, string> Listener;

        public static void NotifyToListener (string featureString, string featureGuid)
        {
            Action<string, string> listener = Listener;
            if (null != listener)
                listener (featureString, featureGuid);
        }
    }
}
