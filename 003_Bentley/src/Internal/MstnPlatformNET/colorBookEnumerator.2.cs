/*
 * Walks the color books the application knows about through a native list model. Construction
 * fetches the native color book list once. Current hands out the book at the current row, while
 * CurrentIndex and Count ask the list model of that same list. Reset returns to the position
 * before the first row, and Dispose releases the native resources.
 */
using System;
using System.Collections;
using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Enumeration over the color books available to MicroStation.
    /// </summary>
    public partial class ColorBookEnumerator : IEnumerator, IDisposable
        {
        unsafe DgnPlatform.ColorBookList*   m_colorBookList;
        unsafe MstnPlatform.ListRow*        m_currentListRow;
        ColorBook                           m_currentColorBook;
        bool                                m_isDisposed;

        #region private methods
        unsafe void    Initialize()
            {
            // The native block is filled by getColorBookList only when allocation returned
            // non-null; if allocation fails, m_colorBookList stays null.
            DgnPlatform.ColorBookList* colorBookList = (DgnPlatform.ColorBookList*)AllocNative (8);
            m_colorBookList     = (null != colorBookList) ? (DgnPlatform.ColorBookList*)getColorBookList (colorBookList) : null;
            m_currentListRow    = null;
            m_currentColorBook  = null;
            m_isDisposed        = true;

            // Keeps this object reachable until the native calls above have returned, so the
            // garbage collector cannot reclaim it mid-call.
            GC.KeepAlive (this);
            }
        #endregion

        /// <summary>
        /// Custructor
        /// </summary>
        public ColorBookEnumerator()
            {
            Initialize();
            }

        /// <summary>
        /// Reset the current position for enumeration to be before the first item.
        /// </summary>
        public unsafe virtual void  Reset()
            {
            // A null row marks the position before the first item, the same position the
            // constructor starts from.
            m_currentListRow = null;
            }

        object IEnumerator.Current
            {
            get {return m_currentColorBook;}
            }

        /// <summary>
        /// Returns the current item being enumerated.
        /// </summary>
        public ColorBook    Current
            {
            get {return m_currentColorBook;}
            }

        /// <summary>
        /// Returns the current item index being enumerated.
        /// </summary>
        public unsafe int CurrentIndex
            {
            get
                {
                // The index and the count both read the list model that belongs to
                // m_colorBookList, and the native row values are narrowed to int.
                int i =  (int) mdlListModel_getRowIndex ((DgnPlatform.ListModel*)getListModel(m_colorBookList), m_currentListRow);
                GC.KeepAlive (this);
                return i;
                }
            }

        /// <summary>
        /// Returns the total number of items in the enumeration.
        /// </summary>
        public unsafe int Count
            {
            get
                {
                int i = (int)mdlListModel_getRowCount((DgnPlatform.ListModel*)getListModel(m_colorBookList));
                GC.KeepAlive (this);
                return i;
                }
            }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Explicit disposal passes true and marks the object disposed; the finalizer path
            // passes false and leaves the flag as it is.
            if (disposing)
            {
                this.FreeNativeResources(true);
                this.m_isDisposed = true;
            }
            else
            {
                this.FreeNativeResources(false);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
