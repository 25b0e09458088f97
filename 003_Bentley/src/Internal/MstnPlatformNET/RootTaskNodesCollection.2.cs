/*
 * Wraps a native vector of root task node pointers as an enumerable collection of XDataTreeNode.
 * Count and the enumerator both read the vector's size through NativeInterop on every call. Each
 * enumerator keeps a reference to its owning collection and a position counter, so it always reads
 * the collection's current vector instead of holding its own. Disposing the collection clears and
 * deletes that vector and nulls the pointer, while enumerators own no native memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.Internal.MstnPlatformNET
{
	public partial class RootTaskNodesCollection : IEnumerable<XDataTreeNode>, IDisposable
	{
		/// <summary>
		/// Owned by this collection and set to null once released, so releasing twice does nothing
		/// the second time.
		/// </summary>
		internal unsafe Bentley.Bstdcxx.IntPtrVector* m_rootNodes;

		public unsafe int Count
		{
			get
			{
				// The native size is unsigned and is narrowed to int here.
				int result = (int)global::NativeInterop.VectorSize(m_rootNodes);
				return result;
			}
		}

		private unsafe void ReleaseNativeNodes()
		{
			Bentley.Bstdcxx.IntPtrVector* rootNodes = m_rootNodes;
			if (rootNodes != null)
			{
				global::NativeInterop.VectorClear(rootNodes);
				global::NativeInterop.Delete((void*)rootNodes, 24ul);
				// Clearing the field makes any later call skip both the clear and the delete.
				m_rootNodes = null;
			}
		}

		/// <summary>
		/// Create the enumerator to be used for ForEach loop. 
		/// </summary>
		/// <returns></returns>
		public virtual IEnumerator<XDataTreeNode> GetEnumerator()
		{
			return new RootTaskNodesEnumerator(this);
		}

		public virtual IEnumerator GetEnumerator2()
		{
			return new RootTaskNodesEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator2();
		}

		protected virtual void Dispose(bool disposing)
		{
			// Native memory is freed only when disposing is true; a call with false releases
			// nothing.
			if (disposing)
			{
				ReleaseNativeNodes();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		internal partial class RootTaskNodesEnumerator : IEnumerator<XDataTreeNode>, IDisposable
		{
			private RootTaskNodesCollection m_collection;
			private ulong m_currentPos;

			public RootTaskNodesEnumerator(RootTaskNodesCollection collection)
			{
				m_currentPos = 0ul;
				m_collection = collection;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection. 
			/// </summary>
			/// <returns>
			/// true if the enumerator was successfully advanced to the next element; false 
			/// if the enumerator has passed the end of the collection.
			/// </returns>
			public virtual unsafe bool MoveNext()
			{
				// The position counts elements already passed. With two nodes, the first two calls
				// move it to 1 and 2 and return true, and every later call returns false without
				// moving it.
				ulong position = m_currentPos;
				if (position < global::NativeInterop.VectorSize(m_collection.m_rootNodes))
				{
					m_currentPos = position + 1ul;
					return true;
				}
				return false;
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection. 
			/// </summary>
			public virtual void Reset()
			{
				// Resetting to zero lets the next MoveNext start over from the first node.
				m_currentPos = 0ul;
			}

			protected virtual void Dispose(bool disposing)
			{
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}
} // namespace Bentley.Internal.MstnPlatformNET
