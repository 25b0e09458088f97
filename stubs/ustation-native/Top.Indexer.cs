// Stand-in for the CAD host's native core: the index query handler the interop query handler connects
// (MstnIndexQueryHandler, 24 bytes) and the host's index EC manager it registers with, which keeps the
// registered query handlers by priority (highest first).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.DgnIndexer
{
    public unsafe partial struct MstnIndexQueryHandler
    {
        public fixed byte data[24];

        public static MstnIndexQueryHandler* OnConnnect()
        {
            MstnIndexQueryHandler* handler = (MstnIndexQueryHandler*)Marshal.AllocHGlobal(sizeof(MstnIndexQueryHandler));
            *handler = new MstnIndexQueryHandler();
            return handler;
        }
    }
}

namespace Bentley.DgnPlatform
{
    public partial struct IECIndexQueryHandler { }

    public unsafe partial class IndexECManager
    {
        readonly List<KeyValuePair<int, IntPtr>> m_handlers = new List<KeyValuePair<int, IntPtr>>();

        public void RegisterQueryHandler(Bentley.ECObjects.XML.SchemaContext schemaContext, IECIndexQueryHandler* handler, int priority)
        {
            int i = 0;
            while (i < m_handlers.Count && m_handlers[i].Key >= priority)
                i++;
            m_handlers.Insert(i, new KeyValuePair<int, IntPtr>(priority, (IntPtr)handler));
        }
    }
}

namespace Bentley.DgnCore
{
    public static partial class DgnHost
    {
        static readonly Bentley.DgnPlatform.IndexECManager s_indexECManager = new Bentley.DgnPlatform.IndexECManager();
        public static Bentley.DgnPlatform.IndexECManager GetIndexECManager() { return s_indexECManager; }
    }
}

namespace Bentley.DgnIndexer
{
    /// <summary>The host's EC manager as the index code sees it: the schema context of the session.</summary>
    public static partial class DgnECManager
    {
        static readonly Bentley.ECObjects.XML.SchemaContext s_schemaContext = new Bentley.ECObjects.XML.SchemaContext();
        public static object SchemaContext { get { return s_schemaContext; } }
    }
}
