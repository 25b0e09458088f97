/*
 * Wraps a pointer to a native list of root nodes and exposes it as a managed collection. Count and
 * every enumerator read that same pointer and ask a native helper for the list's size. Each
 * enumerator keeps only a position counter, which MoveNext advances up to that size and Reset sets
 * back to zero. Explicit Dispose clears the pointer, so enumerate before disposing the collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    /// <summary>
    /// Collection object that allows querying count of the elements, and provides enumerator for root nodes of a given tree context
    /// </summary>
    public partial class XDataTreeRootNodesCollection : IEnumerable<DgnPlatformNET.XDataTree.XDataTreeNode>, IDisposable
        {
        /// <summary>
        /// Raw pointer shared by Count and by every enumerator, which reads it through m_collection
        /// on each MoveNext.
        /// </summary>
        internal unsafe Bentley.Bstdcxx.RootNodeList* m_rootNodes;

        internal unsafe XDataTreeRootNodesCollection (IntPtr rootNodes) 
            {
            // The IntPtr is cast, not copied, so the native list must stay alive while this object
            // uses it.
            m_rootNodes = (Bentley.Bstdcxx.RootNodeList*) rootNodes.ToPointer ();
            }
        
        /// <summary>
        /// The finalizer passes false, so the pointer is left untouched on this path.
        /// </summary>
        ~XDataTreeRootNodesCollection () {Dispose (false);}

        /// <summary>
        /// Collection Count property
        /// </summary>
        public unsafe int Count 
            {
            get 
                {
                int _retval = (int)Module1.XDataTreeNodeCollectionCount (this.m_rootNodes);
                // Keeps this object reachable until the native count call returns, so the
                // finalizer cannot run while m_rootNodes is still in use.
                GC.KeepAlive (this);
                return _retval; 
                }
            }

        /// <summary>
        /// Returns an enumerator that iterates through root nodes of a given tree context
        /// </summary>
        /// <returns>Root nodes enumerator</returns>
        public virtual IEnumerator<DgnPlatformNET.XDataTree.XDataTreeNode> GetEnumerator ()
            {
            return new RootNodesEnumerator (this);
            }

        /// <summary>
        /// IEnumerable system function
        /// </summary>
        /// <returns>enumerator object</returns>
        public virtual System.Collections.IEnumerator GetEnumerator2 ()
            {
            return new RootNodesEnumerator (this);
            }

        /// <summary>
        /// IEnumerable system function
        /// </summary>
        /// <returns>enumerator object</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
            {
            // Both the generic and non-generic paths hand out a fresh enumerator that starts at
            // position zero.
            return this.GetEnumerator2 ();
            }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing)
            {
            if (disposing) 
                {
                // Only the managed pointer is cleared here; nothing in this method releases native
                // memory.
                m_rootNodes = null;
                }
            }

        public void Dispose ()
            {
            Dispose (true);
            GC.SuppressFinalize (this);
            }

        internal partial class RootNodesEnumerator : IEnumerator<DgnPlatformNET.XDataTree.XDataTreeNode>, IDisposable
            {
            private XDataTreeRootNodesCollection m_collection;
            /// <summary>
            /// Number of successful MoveNext calls, where 0 means before the first node. With 3
            /// nodes, three calls return true and leave it at 1, 2 and 3; a fourth returns false
            /// and it stays at 3.
            /// </summary>
            private ulong m_currentPos;

            public RootNodesEnumerator (XDataTreeRootNodesCollection collection)
                {
                m_currentPos = 0ul;
                m_collection = collection;
                }

            [return: MarshalAs (UnmanagedType.U1)]
            public virtual unsafe bool MoveNext ()
                {
                ulong position = m_currentPos;
                // The count is read again on every call, so a change in the native list's size
                // shows up during enumeration.
                if (position < Module1.XDataTreeNodeCollectionCount (m_collection.m_rootNodes))
                    {
                    m_currentPos = position + 1ul;
                    GC.KeepAlive (this);
                    return true;
                    }
                GC.KeepAlive (this);
                return false;
                }

            object System.Collections.IEnumerator.Current
                {
                get
                    {
                    return Current;
                    }
                }

            /// <summary>
            /// Moves back to before the first node, so the same enumerator can walk the list again.
            /// </summary>
            public virtual void Reset ()
                {
                m_currentPos = 0ul;
                }

            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing)
                {
                }

            public void Dispose ()
                {
                // The enumerator holds no resources of its own, so disposing it leaves the
                // collection usable.
                Dispose (true);
                GC.SuppressFinalize (this);
                }
            }
        }

    }
