/*
 * Wraps a native store of root task nodes so that managed code can count them and walk them with
 * foreach. The collection owns the pointer in m_rootNodes. Count and the enumerator read the node
 * count from it through NativeMethods, and Dispose tears the store down and frees it. Calls to
 * GC.KeepAlive keep the object from being collected while a native call is still using its
 * pointer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.Bstdcxx;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Represents a collection of root tasks, present inside the Tasks View box.
    /// </summary>
    public partial class RootTaskNodesCollection : IEnumerable<XDataTreeNode>, IDisposable
    {
        #region Private members and methods

        /// <summary>
        /// Raw pointer to the native store, owned by this collection. It becomes null after
        /// ReleaseRootNodes, which is how a repeated Dispose is recognized.
        /// </summary>
        internal unsafe RootNodeStore* m_rootNodes;

        internal partial class RootTaskNodesEnumerator : IEnumerator<XDataTreeNode>
        {

            /// <summary>
            /// Counts the steps taken rather than holding an index: it starts at 0 and rises by one
            /// on each successful MoveNext.
            /// </summary>
            private ulong m_currentPos;

            public RootTaskNodesEnumerator(RootTaskNodesCollection collection)
            {
                m_currentPos = 0;
                m_collection = collection;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public unsafe virtual bool MoveNext()
            {
                // With two root nodes, position 0 returns true and moves to 1, position 1 returns
                // true and moves to 2, and position 2 returns false. The count is re-read from
                // native code on every call.
                if (m_currentPos < NativeMethods.GetRootNodeCount(m_collection.m_rootNodes))
                {
                    ++m_currentPos;
                    return true;
                }

                return false;
            }

            private RootTaskNodesCollection m_collection;

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get { return this.Current; }
            }

            /// <summary>
            /// Returns to the start, so the next MoveNext behaves like the first.
            /// </summary>
            public virtual void Reset()
            {
                m_currentPos = 0;
            }

            #endregion

            #region IDisposable Members
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            }

            /// <summary>
            /// Dispose(true) does nothing for the enumerator, because the native store belongs to
            /// the collection rather than to the enumerator.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }
            #endregion
        }

        /// <summary>
        /// Only an explicit Dispose passes true; when false is passed, nothing is released.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseRootNodes();
            }
        }

        private unsafe void ReleaseRootNodes()
        {
            RootNodeStore* rootNodes = this.m_rootNodes;
            if (rootNodes != null)
            {
                NativeMethods.DestroyRootNodes(rootNodes);
                // The contents are torn down by DestroyRootNodes first, and only then is the block
                // at the pointer freed with NativeMethods.Delete.
                NativeMethods.Delete((void*)rootNodes, 24uL);
                // Clearing the pointer makes a second Dispose skip both native calls.
                this.m_rootNodes = null;
            }
            System.GC.KeepAlive(this);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        #endregion

        #region IEnumerable<XDataTreeNode> Members

        /// <summary>
        /// Each call returns a fresh enumerator at position 0, so several loops can run over the
        /// same collection independently.
        /// </summary>
        public virtual IEnumerator<XDataTreeNode> GetEnumerator()
        {
            return new RootTaskNodesEnumerator(this);
        }

        public virtual IEnumerator GetEnumerator2()
        {
            return new RootTaskNodesEnumerator(this);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic path goes through GetEnumerator2, which builds the same enumerator type.
        /// </summary>
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator2();
        }

        #endregion

        #region Public methods
        /// <summary>
        /// The number of root tasks present in the Tasks View box.
        /// </summary>
        public unsafe int Count
        {
            get
            {
                // The native count is narrowed to int, so a count above int.MaxValue would not
                // survive the cast.
                int result = (int)NativeMethods.GetRootNodeCount(m_rootNodes);

                System.GC.KeepAlive(this);
                return result;
            }
        }
        #endregion

    }
}

internal class XDataTreeEventHandler
{
    public XDataTreeEventHandler()
    {
    }
}
