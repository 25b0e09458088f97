/*
 * Walks the rows of a native color-book list model that this enumerator creates and owns, keeping
 * a pointer to the current row. The list is allocated with Module1.@new and constructed in place,
 * and its memory is freed here only if construction throws. Reset clears the current row, and each
 * MoveNext hands the current row to mdlListModel_getNextRow, stopping when that returns null.
 * Current wraps the row in a new ColorBook on every read, and CurrentIndex and Count query the
 * list model on every call. Dispose destroys the list through colorBookList_destroy, while
 * finalization goes through FinalizeColorBookList.
 */
namespace Bentley.Internal.MicroStation
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class ColorBookEnumerator : IDisposable, IEnumerator
    {
        private unsafe ColorBookList* m_colorBookList;
        private unsafe listRow* m_currentListRow;

        private unsafe void Initialize()
        {
            // Allocates 4 bytes for the native list and builds it in place, the same steps the
            // constructor performs.
            ColorBookList* memory = (ColorBookList*) Module1.@new(4);
            ColorBookList* list = null;
            bool constructed = false;
            try
            {
                // If the allocation returns null, list stays null but constructed is still set, so
                // the enumerator ends up holding a null list pointer.
                if (memory != null)
                {
                    list = Module1.colorBookList_construct(memory);
                }
                // This flag is set only after colorBookList_construct returns. If construction
                // throws, the flag stays false and the finally block deletes the raw memory.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
            this.m_colorBookList = list;
            // A null row marks the position before the first row.
            this.m_currentListRow = null;
        }

        public unsafe ColorBookEnumerator()
        {
            ColorBookList* memory = (ColorBookList*) Module1.@new(4);
            ColorBookList* list = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    list = Module1.colorBookList_construct(memory);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
            this.m_colorBookList = list;
            this.m_currentListRow = null;
        }

        private unsafe void DestroyColorBookList()
        {
            ColorBookList* listPtr = this.m_colorBookList;
            if (null != listPtr)
            {
                Module1.colorBookList_destroy(listPtr, 1);
                this.m_colorBookList = null;
            }
        }

        public unsafe virtual void Reset()
        {
            // Rewinding only clears the row; the list itself is kept.
            this.m_currentListRow = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe virtual bool MoveNext()
        {
            this.m_currentListRow = Module1.mdlListModel_getNextRow(Module1.colorBookList_getListModel(this.m_colorBookList), this.m_currentListRow);
            // Returns false once the list model yields no next row, which leaves m_currentListRow
            // null.
            return (null != this.m_currentListRow);
        }

        unsafe object IEnumerator.Current =>
            new ColorBook(this.m_currentListRow);
        /// <summary>
        /// Each read allocates a new ColorBook wrapper over the same row.
        /// </summary>
        public unsafe ColorBook Current =>
            new ColorBook(this.m_currentListRow);
        public unsafe int CurrentIndex =>
            Module1.mdlListModel_getRowIndex(Module1.colorBookList_getListModel(this.m_colorBookList), this.m_currentListRow);

        public unsafe int Count =>
            Module1.mdlListModel_getRowCount(Module1.colorBookList_getListModel(this.m_colorBookList));

        protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fromDispose)
        {
            if (fromDispose)
            {
                ColorBookList* listPtr = this.m_colorBookList;
                if (null != listPtr)
                {
                    Module1.colorBookList_destroy(listPtr, 1);
                    // The pointer is cleared after destruction, so a second Dispose does nothing.
                    this.m_colorBookList = null;
                }
            }
            else
            {
                this.FinalizeColorBookList();
            }
        }

        ~ColorBookEnumerator()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
