/*
 * Exposes design libraries and cell libraries as enumerable sequences for foreach. DgnLibIterator
 * hands out the enumerator of its internal DgnFile list. CellLibraryInfo is a plain data record
 * for one cell library. CellLibraryCollection stores a CellLibraryOptions value and builds a new
 * CellLibraryEnumerator from it on every enumeration. Each enumerator owns a natively allocated
 * buffer of cell records and a cursor. That buffer is released through FreeNative, either when
 * Dispose is called (as foreach does at the end of a loop) or, failing that, from the finalizer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Bentley.Internal;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;


namespace Bentley.MstnPlatformNET
{
	using DgnFile = Bentley.DgnPlatformNET.DgnFile;
	/// <summary>
	/// Enumeration of all accessible DgnLibs (including retired).
	/// </summary>
	public partial class DgnLibIterator: IEnumerable<DgnFile>
	{
		#region IEnumerable<DgnLib> Members
		/// <summary>
		/// Gets the enumerator for the DgnLib collection. This function is rarely used.
        /// In general, any direct use of an IEnumerator is awkward because you don't have random access to the collection, only the Current item. For the most part, you always want the Current item, so that's OK. In general, the C# foreach construct should be used instead of using IEnumerable directly.
		/// </summary>
		/// <returns>The enumarator for the collection. Never returns null.</returns>
		public virtual System.Collections.IEnumerator RawGetEnumerator()
		{
			// Returns the generic enumerator through its non-generic interface, so both views walk
			// the same sequence.
			return GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Forwards to the virtual RawGetEnumerator, so a derived class that overrides it also
			// changes non-generic enumeration.
			return (IEnumerator) RawGetEnumerator();
		}

		/// <summary>
		/// Gets the dgnLib IEnumerator.
		/// </summary>
		/// <returns>The enumerator.</returns>
		public virtual System.Collections.Generic.IEnumerator<DgnFile> GetEnumerator()
		{
			// The cast boxes the List<DgnFile>.Enumerator struct into a single object whose
			// position advances correctly when the caller keeps it. Adding to or removing from the
			// list while it is being enumerated makes the next MoveNext throw
			// InvalidOperationException.
			var res = (IEnumerator<DgnFile>)m_libs.GetEnumerator();
			// Keeps this iterator reachable until the enumerator has been obtained, so the garbage
			// collector cannot treat it as dead earlier in the call.
			GC.KeepAlive(this);
			return res;
		}
		#endregion
		/// <summary>
		/// Backing store that enumeration reads directly; it must be non-null before GetEnumerator
		/// is called, or that call throws NullReferenceException.
		/// </summary>
		private List<DgnFile> m_libs;
	};

    /// <summary>
    /// Encapsulates information about a cell library.
    /// </summary>
    public class CellLibraryInfo
    {
        private string m_name;
        private CellLibraryGroup m_group;
        private CellLibraryType m_type;
        private string m_description;
        private bool m_is3d;
        private DgnFile m_file;
        private bool m_isAnnotation;

        /// <summary>Gets or sets the library name.</summary>
        /// <value>The library name.</value>
        public string Name
        {
            get
            {
                return m_name;
            }

            set
            {
                m_name = value;
            }
        }

        /// <summary>Gets or sets the library group.  When creating new cells, the group is always Project.</summary>
        /// <value>The library group.</value>
        public CellLibraryGroup Group
        {
            get
            {
                return m_group;
            }

            set
            {
                m_group = value;
            }
        }

        /// <summary>Gets the library type.  When creating new cells, the type is always Cell.</summary>
        /// <value>The library type.</value>
        public CellLibraryType Type
        {
            get
            {
                return m_type;
            }
        }

        /// <summary>Gets or sets the cell library description. When creating new cells, the description is always the same as the cell name. Limited to 64 characters.</summary>
        /// <value>The library description.</value>
        public string Description
        {
            get
            {
                return m_description;
            }

            set
            {
                m_description = value;
            }
        }

        /// <summary>Gets or sets a value indicating whether the cell library is 3d..</summary>
        /// <value><b>true</b> if this instance is 3d; otherwise, <b>false</b>.</value>
        public bool Is3d
        {
            // The U1 marshalling attributes make the bool cross an interop boundary as one byte
            // instead of the default four-byte Win32 BOOL. The same holds for IsAnnotation.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_is3d;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_is3d = value;
            }
        }

        /// <summary>Gets the file associated with this group of cells.</summary>
        /// <value>The DgnFile associated with this group of cells. It will be nil in the rare cases where this cell came from a retired file.</value>
        public DgnFile File
        {
            get
            {
                return m_file;
            }

            set
            {
                m_file = value;
            }
        }

        /// <summary>Gets or sets a value indicating whether this instance is annotation.</summary>
        /// <value><b>true</b> if this instance is annotation; otherwise, <b>false</b>.</value>
        public bool IsAnnotation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_isAnnotation;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_isAnnotation = value;
            }
        }
    }

    /// <summary>
    /// List object that implements IEnumerator to return names and types of all cell and shared cell libraries.
    /// </summary>
    public partial class CellLibraryEnumerator : IEnumerator<CellLibraryInfo>
    {
        /// <summary>
        /// Natively allocated array of cell records, released only by FreeNative, which both
        /// Dispose and the finalizer call.
        /// </summary>
        unsafe CellDialogInfo* m_native;
        int m_numCells;  // number of cells found
        int m_numAllocatedCells; // the number of cells that could fit in the allocated space
        /// <summary>
        /// -1 is the position before the first record, the same value Reset restores.
        /// </summary>
        int m_curIndex = -1;  // index of the current element

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization; it
        /// releases the native buffer as a fallback.
        /// </summary>
        ~CellLibraryEnumerator ()
        {
            FreeNative();
        }

        /// <summary>Set this enumerator back to the very start, so it will return the first item on the next call to MoveNext.</summary>
        public virtual void Reset ()
        {
                // Only the cursor moves back. The native buffer and the counts are left alone, so
                // a restart walks the same results again.
                m_curIndex = -1;
        }

		object IEnumerator.Current {
			get {
				// Forwards to the typed Current, so both views always return the same record.
				return Current;
			}
		}

        /// <summary>
        /// Performs object cleanup.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Both branches release the native buffer because it is unmanaged memory; it must be
			// freed whether cleanup comes from Dispose or from the finalizer.
			if (disposing) {
				FreeNative ();
			} else {
				FreeNative ();
			}
        }
		/// <summary>
		/// Performs object cleanup.
		/// </summary>
		public void Dispose() {
			// Dispose(true) frees the buffer first. SuppressFinalize then stops the finalizer from
			// freeing it a second time, and KeepAlive keeps the object reachable until both calls
			// have finished.
			Dispose (true);
			GC.SuppressFinalize (this);
            GC.KeepAlive(this);
		}
    }

    /// <summary>Collection object that implements IEnumerable and ICollection to return names and types all cell and shared cell libraries.</summary>
    public class CellLibraryCollection : IEnumerable<CellLibraryInfo>
    {
        /// <summary>
        /// Passed unchanged to every enumerator this collection creates, so all enumerations see
        /// the same filter.
        /// </summary>
        private CellLibraryOptions m_options;

        /// <summary>
        /// Constructs a collection with the specified options.
        /// </summary>
        /// <param name="options">Indicates the contents contained in the collection.</param>
        public CellLibraryCollection (CellLibraryOptions options)
        {
            m_options = options;
        }
        #region IEnumerable Members
        /// <summary>
        /// Gets the enumerator for the CellLibraryCollection. This function is rarely used.
        /// In general, any direct use of an IEnumerator is awkward because you don't have random access to the collection, only the Current item. For the most part, you always want the Current item, so that's OK. In general, the C# foreach construct should be used instead of using IEnumerable directly.
        /// </summary>
        /// <returns>The enumarator for the collection. Never returns null.</returns>
		 public virtual IEnumerator RawGetEnumerator()
        {
            // Returns the generic enumerator through the non-generic interface.
            return GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the virtual RawGetEnumerator so overrides are honoured.
            return (IEnumerator)RawGetEnumerator();
        }
		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>IEnumerator&lt;MicroStation.CellLibraryInfo&gt;.</returns>
		public virtual IEnumerator<CellLibraryInfo> GetEnumerator()
        {
            // Each call allocates a new enumerator with its own native buffer, so nested or
            // parallel loops over one collection never share a cursor. The caller must dispose it;
            // foreach does this automatically.
            return new CellLibraryEnumerator(m_options);
        }
        #endregion
    }
}
