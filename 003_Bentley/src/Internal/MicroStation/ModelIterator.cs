using System;
using Bentley.Interop.MicroStationDGN;
using System.Runtime.InteropServices;
namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Managed wrapper around the native DgnIndexIterator* pointer.
    /// </summary>
    public partial class ModelIterator : IDisposable
    {
        #region Members
        /// <summary>
        /// The native DgnIndexIterator* pointer.
        /// </summary>
        unsafe private DgnIndexIterator* m_modelIterator;
        #endregion
        /// <summary>
        /// Non-public constructor initializes our internal m_modelIterator from the native DgnIndexIterator*.
        /// </summary>
        unsafe internal ModelIterator(DgnIndexIterator* iterator)
        {
            m_modelIterator = iterator;
        }
        /// <summary>
        /// Free the native iterator.
        /// </summary>
        unsafe private void freeIterator()
        {
            DgnIndexIterator* iterator = m_modelIterator;
            if (IntPtr.Zero != (IntPtr)iterator)
            {
                NativeMethods.mdlModelIterator_free(iterator);
                this.m_modelIterator = null;
            }
        }
        /// <summary>
        /// Defines whether model that are not cells are to be skipped.
        /// </summary>
        unsafe public bool AcceptCellsOnly
        {
            set
            {
                NativeMethods.mdlModelIterator_setAcceptCellsOnly(m_modelIterator, value ? (byte)1 : (byte)0);
            }
        }
        /// <summary>
        /// Initialize the DgnModelIterator with the first model, and return that item.
        /// </summary>
        unsafe public ModelItem GetFirst()
        {
            DgnIndexItem* itemItem = NativeMethods.mdlModelIterator_getFirst(m_modelIterator);
            if (IntPtr.Zero == (IntPtr)itemItem)
                return null;

            return new ModelItem(itemItem);
        }
        /// <summary>
        /// Skip to the next model and return it.
        /// </summary>
        unsafe public ModelItem GetNext()
        {
            DgnIndexItem* itemItem = NativeMethods.mdlModelIterator_getNext(m_modelIterator);
            if (IntPtr.Zero == (IntPtr)itemItem)
                return null;

            return new ModelItem(itemItem);
        }
        /// <summary>
        /// Return the pointer to the current DgnModel.
        /// </summary>
        unsafe public ModelItem GetCurrent()
        {
            DgnIndexItem* itemItem = NativeMethods.mdlModelIterator_getCurrent(m_modelIterator);
            if (IntPtr.Zero == (IntPtr)itemItem)
                return null;

            return new ModelItem(itemItem);
        }
        #region IDisposable

        /// <summary>
        /// Allow the ModelIterator to release its native dependencies when being explicitly disposed.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            if (b)
            {
                this.freeIterator();
            }
            else
            {
                this.freeIteratorGC();
            }
        }
        /// <summary>
        /// Implement the Dispose() function to support IDisposable pattern.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable
    }
}
