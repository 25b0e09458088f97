// Stand-in for the CAD host's native core: the functions the root task nodes collection calls on its
// native store of root nodes (the store the XDataTree functions hand out).
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    internal static unsafe partial class NativeMethods
    {
        internal static ulong GetRootNodeCount(Bentley.Bstdcxx.RootNodeStore* store) { return store->size(); }
        /// <summary>Tears the store's contents down; the block itself is freed with Delete.</summary>
        internal static void DestroyRootNodes(Bentley.Bstdcxx.RootNodeStore* store) { global::Module1.s_rootNodeStores.Remove(store->id); }
        internal static void Delete(void* block, ulong size) { Marshal.FreeHGlobal((IntPtr)block); }
    }
}
