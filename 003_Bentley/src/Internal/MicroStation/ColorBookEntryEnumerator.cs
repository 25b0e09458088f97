/*
 * Enumerates the entries of a native color book by index, holding a pointer to the book and a
 * current index. Reset puts the index at -1, so the first MoveNext lands on 0. Each MoveNext
 * advances the index and asks the native book whether the new index is valid. Disposing releases
 * the book through colorBook_destroy and clears the pointer, while the finalizer routes to
 * FinalizeColorBook instead.
 */
namespace Bentley.Internal.MicroStation
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class ColorBookEntryEnumerator : IDisposable, IEnumerator
    {
        /// <summary>
        /// The enumerator owns this native book. It is nulled after destruction, so a repeated
        /// DestroyColorBook or Dispose does nothing.
        /// </summary>
        private unsafe global::ColorBook* m_unmanagedColorBook;
        private int m_currentIndex;

        private unsafe void DestroyColorBook()
        {
            global::ColorBook* bookPtr = this.m_unmanagedColorBook;
            if (null != bookPtr)
            {
                Module1.colorBook_destroy(bookPtr, 1);
                this.m_unmanagedColorBook = null;
            }
        }

        public virtual void Reset()
        {
            this.m_currentIndex = -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe virtual bool MoveNext()
        {
            bool flag = false;
            // The index is incremented before the check and not rolled back when the check fails.
            int currentIndex = this.m_currentIndex + 1;
            this.m_currentIndex = currentIndex;
            // Only a zero result from the native check counts as success.
            if (0 == Module1.colorBook_checkEntryIndex(this.m_unmanagedColorBook, 0, 0, currentIndex))
            {
                flag = true;
            }
            return flag;
        }

        object IEnumerator.Current =>
            this.GetCurrent();
        public ColorBookEntry Current =>
            this.GetCurrent();

        public int CurrentIndex
        {
            get => 
                this.m_currentIndex;
            set
            {
                // Setting the index repositions the enumerator; the next MoveNext tests the set
                // value plus one.
                this.m_currentIndex = value;
            }
        }
        /// <summary>
        /// The count is asked from the native book on each read, not cached.
        /// </summary>
        public unsafe int Count =>
            Module1.colorBook_getEntryCount(this.m_unmanagedColorBook);

        protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fromDispose)
        {
            if (fromDispose)
            {
                global::ColorBook* bookPtr = this.m_unmanagedColorBook;
                if (null != bookPtr)
                {
                    Module1.colorBook_destroy(bookPtr, 1);
                    this.m_unmanagedColorBook = null;
                }
            }
            else
            {
                this.FinalizeColorBook();
            }
        }

        ~ColorBookEntryEnumerator()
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
