/*
 * Enumerates the available colour books by walking the rows of a native list model. Initialize
 * allocates the native ColorBookList and leaves the row pointer and the current book empty, so
 * Current is null until a row is selected. CurrentIndex and Count query the list model obtained
 * through Module1.colorBookList_getListModel, and Reset clears only the row pointer.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Bentley.MstnPlatform;
using Bentley.DgnPlatform;
using Bentley.DgnPlatformNET;
using System.Linq;

namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Enumerator class used for iterating over the available ColorBooks.
    /// </summary>
    public partial class ColorBookEnumerator : IEnumerator, IDisposable
        {
        unsafe private void Initialize ()
            {
            // The allocation size 8 must match the delete in the failure path; a null allocation
            // leaves m_colorBookList null.
            Bentley.DgnPlatform.ColorBookList* allocated = (Bentley.DgnPlatform.ColorBookList*)Module1.@new (8ul);
            bool constructed = false;
            Bentley.DgnPlatform.ColorBookList* colorBookList;
            try
                {
                colorBookList = (null != allocated) ? Module1.colorBookList_construct (allocated) : null;
                constructed = true;
                }
            finally
                {
                // If Module1.colorBookList_construct throws, the raw block is released before the exception
                // propagates, so no half-built list leaks.
                if (!constructed)
                    Module1.delete ((void*)allocated, 8ul);
                }
            this.m_colorBookList = colorBookList;
            this.m_currentListRow = null;
            this.m_currentColorBook = null;
            this.m_isDisposed = true;
            }

        /// <summary>Constructor for ColorBookEnumerator.</summary>
        public ColorBookEnumerator ()
            { Initialize (); }

        /// <summary></summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] Boolean A_0/*disposing*/)
            {
            Boolean disposing = A_0;
            if (disposing)
                {
                // An explicit Dispose frees the native resources with true and marks the
                // enumerator disposed; a false call frees them but leaves the flag untouched.
                FreeNativeResources (true);
                this.m_isDisposed = true;
                }
            else
                {
                FreeNativeResources (false);
                }
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }

        /**
         * Resets this enumerator.
         */
        unsafe public virtual void Reset ()
            {
            // Only the row pointer is cleared; m_currentColorBook keeps the last book until
            // another row is selected.
            this.m_currentListRow = null;
            }

        object System.Collections.IEnumerator.Current
            {
            get { return this.m_currentColorBook; }
            }

        ///<summary>Gets the current ColorBook</summary>
        public Bentley.DgnPlatformNET.ColorBook Current
            {
            get { return this.m_currentColorBook; }
            }
        /// <summary>
        /// Get the current (0 based) index into the ListModel rows being enumerated by this enumerator.
        /// </summary>
        unsafe public int CurrentIndex
            {
            get
                {
                // Uses the list model reached through Module1.colorBookList_getListModel, the same model that Count
                // reads, and asks it for the index of m_currentListRow.
                int returnValue = Module1.mdlListModel_getRowIndex (Module1.colorBookList_getListModel (this.m_colorBookList), this.m_currentListRow);
                System.GC.KeepAlive (this);
                return returnValue;
                }
            }
        /// <summary>
        /// Get the count of rows in the ListModel being enumerated by this enumerator.
        /// </summary>
        unsafe public int Count
            {
            get
                {
                int returnValue =Module1.mdlListModel_getRowCount (Module1.colorBookList_getListModel (this.m_colorBookList));
                System.GC.KeepAlive (this);
                return returnValue;
                }
            }

        /// <summary>
        /// Native list created in Initialize; every list-model query in this class goes through it.
        /// </summary>
        unsafe private Bentley.DgnPlatform.ColorBookList* m_colorBookList; 

        /// <summary>
        /// Null before the first row is selected and again after Reset.
        /// </summary>
        unsafe private Bentley.MstnPlatform.ListRow* m_currentListRow;
        private Bentley.DgnPlatformNET.ColorBook m_currentColorBook;
        private Boolean m_isDisposed;
        };
    }
