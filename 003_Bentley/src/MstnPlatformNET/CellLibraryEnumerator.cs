/*
 * Enumerates cell library entries as CellLibraryInfo values backed by a native CellDialogInfo
 * buffer. The native memory is released through FreeNative whenever Dispose(bool) runs, with
 * either flag, so the enumerator must be disposed when enumeration ends. Reset moves the position
 * back to before the first entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Bentley.Exceptions;
using Bentley.MstnPlatformNET.Internal;
using Bentley.DgnPlatformNET.Elements;

namespace Bentley.MstnPlatformNET
    {
    //=======================================================================================
    // @bsiclass
    //=======================================================================================
    public partial class CellLibraryEnumerator : IEnumerator<CellLibraryInfo>
        {
        #region Private_Members

        int                         m_numAllocatedCells;
        int                         m_numCells;
        int                         m_curIndex;
        /// <summary>
        /// Native buffer holding the cell entries. FreeNative releases it.
        /// </summary>
        unsafe CellDialogInfo*      m_native;

    #endregion
        /// <summary>
        /// Resets the iterator.
        /// </summary>
        public virtual void Reset()
        {
            // -1 marks the position before the first entry. Under the IEnumerator contract,
            // MoveNext must run before Current is read.
            m_curIndex = -1;
        }

        /// <summary>
        /// The non-generic path returns the same value as the typed Current.
        /// </summary>
        object IEnumerator.Current
            {
            get  { return Current; }
            }

        /// <summary>
        /// Releases the native cell information.
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            // Both branches free the native buffer, so it is released whatever the flag.
            if (disposing)
                FreeNative();
            else
                {
                FreeNative();
                }
            }
        /// <summary>
        /// Dispose IDisposable
        /// </summary>
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        }
    }
