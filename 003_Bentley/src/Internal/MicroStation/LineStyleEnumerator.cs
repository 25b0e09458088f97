/*
 * Enumerates line styles by walking the rows of a native list model that Initialize builds from a
 * model ref, a level and the custom-style flag. MoveNext asks for the row after m_currentListRow,
 * and Current wraps that row and the model ref in a new LineStyle on each access. Dispose(true)
 * destroys the list model and leaves the field null, so repeated disposal does nothing more.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.MicroStation.Exceptions;
using static Module1;

namespace Bentley.Internal.MicroStation
{
    public partial class LineStyleEnumerator: IEnumerator, IDisposable
    {
        public unsafe LineStyleEnumerator( DgnModelRef* modelRef, Level level, [MarshalAs(UnmanagedType.U1)] bool allowCustomLineStyle )
        {
            Initialize( modelRef, level, allowCustomLineStyle );
        }

        public unsafe LineStyleEnumerator( IntPtr modelRef, Level level, [MarshalAs(UnmanagedType.U1)] bool allowCustomLineStyle )
        {
            Initialize( (DgnModelRef*)modelRef.ToPointer(), level, allowCustomLineStyle );
        }

        public unsafe LineStyleEnumerator( ModelReference modelReference, Level level, [MarshalAs(UnmanagedType.U1)] bool allowCustomLineStyle )
        {
            Initialize( modelReference.DgnModelRefPtr, level, allowCustomLineStyle );
        }

        private unsafe void DestroyStyleListModel()
        {
            // Clearing the field after destroying the list makes repeated calls harmless.
            listModel * lmp = m_styleListModel;
            if ( null != lmp )
            {
                mdlListModel_destroy( lmp, 1 );
                m_styleListModel = null;
            }
        }

        public virtual unsafe void Reset()
        {
            // With the current row null, the next MoveNext asks for the row after null, the
            // position before the first row.
            m_currentListRow = null;
        }

        [return: MarshalAs( UnmanagedType.U1 )]
        public virtual unsafe bool MoveNext()
        {
            // At the end the current row becomes null as well, so a further MoveNext again asks
            // for the row after null.
            listRow * lrp = mdlListModel_getNextRow( m_styleListModel, m_currentListRow );

            m_currentListRow = lrp;

            return ( null != lrp ) ? true : false;
        }

        unsafe System.Object IEnumerator.Current
        {
            get
            {
                // Creates a new object each time; after MoveNext returned false it wraps a null
                // row.
                return new LineStyle( m_modelRef, m_currentListRow );
            }
        }

        public unsafe LineStyle Current
        {
            get
            {
                return new LineStyle( m_modelRef, m_currentListRow );
            }
        }

        /// <summary>
        /// true is the Dispose() path and destroys the list model; false takes the
        /// FinalizeStyleListModel path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            if (b)
            {
                DestroyStyleListModel();
            }
            else
            {
                FinalizeStyleListModel();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe DgnModelRef* m_modelRef;
        private unsafe listModel* m_styleListModel;
        private unsafe listRow* m_currentListRow;
    }
}
