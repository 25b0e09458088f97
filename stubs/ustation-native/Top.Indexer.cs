// Stand-in for the CAD host's native core: the index query handler the interop query handler connects
// (MstnIndexQueryHandler, 24 bytes) and the host's index EC manager it registers with, which keeps the
// registered query handlers by priority (highest first); the index search's connections and query builders.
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

internal unsafe partial class Module1
{
    // ---- the index search's native records, in the code's 32-bit slots. A connection (12 bytes) holds its
    // server's query helper in a GCHandle at +8. A query builder (20 bytes) holds its connection at +8 as a
    // number in s_indexConnections (from 1), the query paths (a list) at +12 and the filter at +16 in GCHandles.
    static readonly List<IntPtr> s_indexConnections = new List<IntPtr>();

    /// <summary>The connection a query builder's connection slot names.</summary>
    internal static Bentley.Ustn.MSIndexConnection* indexQueryBuilder_getConnection(Bentley.gx* root)
    {
        lock (s_indexConnections)
            return (Bentley.Ustn.MSIndexConnection*)s_indexConnections[*(int*)root - 1];
    }

    /// <summary>A query builder on a new connection to the server of the query helper, with no paths and no filter.</summary>
    internal static Bentley.Ustn.MSIndexQueryBuilder* NewIndexQueryBuilder(Bentley.DgnIndexer.ECQueryHelper helper)
    {
        byte* connection = (byte*)Marshal.AllocHGlobal(12);
        *(int*)(connection + 8) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(helper));
        byte* builder = (byte*)Marshal.AllocHGlobal(20);
        *(long*)builder = 0;
        lock (s_indexConnections)
        {
            int slot = s_indexConnections.IndexOf(IntPtr.Zero);
            if (slot < 0)
            {
                slot = s_indexConnections.Count;
                s_indexConnections.Add(IntPtr.Zero);
            }
            s_indexConnections[slot] = (IntPtr)connection;
            *(int*)(builder + 8) = slot + 1;
        }
        *(int*)(builder + 12) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new List<string>()));
        *(int*)(builder + 16) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return (Bentley.Ustn.MSIndexQueryBuilder*)builder;
    }

    /// <summary>Frees a query builder and its connection.</summary>
    internal static void FreeIndexQueryBuilder(Bentley.Ustn.MSIndexQueryBuilder* builder)
    {
        byte* connection = (byte*)indexQueryBuilder_getConnection((Bentley.gx*)((byte*)builder + 8));
        lock (s_indexConnections)
            s_indexConnections[*(int*)((byte*)builder + 8) - 1] = IntPtr.Zero;
        foreach (byte* slot in new[] { connection + 8, (byte*)builder + 12, (byte*)builder + 16 })
            GCHandle.FromIntPtr((IntPtr)(*(int*)slot)).Free();
        Marshal.FreeHGlobal((IntPtr)connection);
        Marshal.FreeHGlobal((IntPtr)builder);
    }
}
