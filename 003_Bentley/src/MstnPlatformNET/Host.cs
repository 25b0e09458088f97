/*
 * Wraps the native platform host for managed code. The constructor gets a native host pointer from
 * Module1.ConstructManagedHost and stores it. ThreadClose sends the thread-close notification and
 * then destructs the managed host, in that order, so it belongs at the end of the host's use.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// Encapsulation managed side of Microstation's main application manager
    /// </summary>
    public sealed class Host
    {
        unsafe DgnPlatform.DgnPlatformLib.Host* m_dgnPlatformHost;

        /// <summary>
        /// Default constructor
        /// </summary>
        public unsafe Host()
        {
            m_dgnPlatformHost = (DgnPlatform.DgnPlatformLib.Host*)Module1.ConstructManagedHost();
            // Keeps the object reachable until the native host pointer has been stored.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Callback in response to the ThreadClose event.
        /// </summary>
        public void ThreadClose()
        {
            // The notification runs while the host still exists; destruction follows.
            Module1.NotifyThreadClose();
            Module1.DestructManagedHost();
            GC.KeepAlive(this);

        }
    }  
}
