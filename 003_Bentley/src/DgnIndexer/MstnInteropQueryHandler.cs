/*
 * Keeps one process-wide handler that registers a native index query handler with the host's index
 * EC manager and caches query-helper connections per host name. GetInstance creates the handler on
 * first call. InitIndexManager must run before GetConnection or RemoveConnection, because it
 * creates the dictionary they use. GetConnection attaches on the first request for a host and
 * caches the result, including null when attaching failed, until RemoveConnection drops that
 * entry.
 */
namespace Bentley.DgnIndexer
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using DgnIndexECQueryHelper = ECQueryHelper;

    public partial class MstnInteropQueryHandler
    {
        /// <summary>
        /// Returns a helper only when construction and CreateSession both succeed; a false session
        /// result or any exception yields null.
        /// </summary>
        private DgnIndexECQueryHelper AttachToHostName (string hostName, int port)
        {
            DgnIndexECQueryHelper helper;

            try {
            helper = new DgnIndexECQueryHelper(hostName, port);
            if (helper.CreateSession())
                return helper; }
            catch {}
            return null;
        }

        private MstnInteropQueryHandler ()
        {
            m_initDone = false;
        }

        internal DgnIndexECQueryHelper GetConnection (string hostName)
        {
            DgnIndexECQueryHelper value = null;

            if (!m_helpers.TryGetValue (hostName, out value))
            {
                value = AttachToHostName (hostName, GetConnectionPort());
                m_helpers.Add (hostName, value);
            }
            return value;
        }

        internal void RemoveConnection(string hostName)
        {
            m_helpers.Remove (hostName);
        }

        public static MstnInteropQueryHandler GetInstance()
        {
            if (null != s_instance)
                return s_instance;

            s_instance = new MstnInteropQueryHandler();
            return s_instance;
        }

        public void InitIndexManager()
        {
            // The flag makes registration and dictionary creation happen at most once, so repeated
            // calls keep existing cached connections.
            if (m_initDone)
                return;

            m_initDone = true;
            m_helpers = new Dictionary<string, DgnIndexECQueryHelper>();
            unsafe
            {
                MstnIndexQueryHandler* pStdECIndexQueryHandler = MstnIndexQueryHandler.OnConnnect();
                DgnCore.DgnHost.GetIndexECManager().RegisterQueryHandler ((Bentley.ECObjects.XML.SchemaContext)DgnECManager.SchemaContext, (Bentley.DgnPlatform.IECIndexQueryHandler*)pStdECIndexQueryHandler, 1000);
            }
            // Keeps this instance reachable until the native registration call has returned.
            GC.KeepAlive (this);
        }

        private Dictionary<string, DgnIndexECQueryHelper> m_helpers;
        private static MstnInteropQueryHandler s_instance;
        private bool m_initDone;
    };
}
