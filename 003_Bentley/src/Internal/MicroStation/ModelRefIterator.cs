using Bentley.Interop.MicroStationDGN;
using System;
using System.Runtime.InteropServices;
using Bentley.Ustn;

namespace Bentley.Internal.MicroStation
{
    public partial class ModelRefIterator : IDisposable
    {
        #region Members
        unsafe private modelRefIterator* m_modelRefIterator;
        #endregion
        /// <summary>
        /// Non-public constructor initializes our internal m_modelRefIterator from the native native modelRefIterator*.
        /// </summary>
        unsafe internal ModelRefIterator(modelRefIterator** iterator)
        {
            m_modelRefIterator = *iterator; 
        }
       
        /// <summary>
        /// Skip to the next model and return it.
        /// </summary>
        unsafe public ReferenceAttachment GetNext()
        {
            DgnModelRef* itemItem = NativeMethods.mdlModelRefIterator_getNext(m_modelRefIterator);
            if (IntPtr.Zero == (IntPtr)itemItem)
                return null;

            return new ReferenceAttachment(itemItem);
        }
        /// <summary>
        /// Return the pointer to the current DgnModel.
        /// </summary>
        unsafe public ReferenceAttachment GetCurrent()
        {
            DgnModelRef* itemItem = NativeMethods.mdlModelRefIterator_getCurrent(m_modelRefIterator);
            if (IntPtr.Zero == (IntPtr)itemItem)
                return null;

            return new ReferenceAttachment(itemItem);
        }
        #region IDisposable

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
        public enum IteratorType
        {
            Root = 1 << 0,
            IncludeRedundant = 1 << 5,
            ExtendedChildRefs = 1 << 2,
            PrimaryChildRefs = 1 << 1
        }
    }
}
