/*
 * Holds the platform host pointer fetched from Module1 at construction; ThreadClose closes the
 * host thread, then deletes that host.
 */
using System;

namespace Bentley.MstnPlatformNET
    {
    public sealed class Host
        {
        unsafe private DgnPlatform.DgnPlatformLib.Host* m_dgnPlatformHost;

        public unsafe Host()
            {
            m_dgnPlatformHost = Module1.GetHostDgnPlatformP();
            // Keeps this object reachable until the native call above has returned.
            System.GC.KeepAlive(this);
            }

        public void ThreadClose()
            {
            Module1.HostThreadClose();
            Module1.DeleteHostDgnPlatformP();
            System.GC.KeepAlive(this);
            }

        }
    }
