/*
 * The root task node the enumerator stands on: the node of the collection's native store at the
 * position before the one it counts up to.
 */
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class RootTaskNodesCollection
    {
        internal partial class RootTaskNodesEnumerator
        {
            public virtual unsafe XDataTreeNode Current
            {
                get { return global::Module1.xDataTree_getRootNodeAt(m_collection.m_rootNodes, m_currentPos - 1); }
            }
        }
    }
}
