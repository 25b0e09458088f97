using System;

namespace Bentley.Internal.MstnPlatformNET
    {
    public partial class ColorBookEnumerator
        {
        /// <summary>Moves to the next row of the list model; Current is the book named in that row.</summary>
        unsafe public bool MoveNext ()
            {
            this.m_currentListRow = Module1.mdlListModel_getNextRow (Module1.colorBookList_getListModel (this.m_colorBookList), this.m_currentListRow);
            this.m_currentColorBook = (null != this.m_currentListRow) ? new Bentley.DgnPlatformNET.ColorBook ((string)Module1.ListCell (this.m_currentListRow, 0)) : null;
            System.GC.KeepAlive (this);
            return null != this.m_currentListRow;
            }

        /// <summary>Releases the native colour book list made in Initialize.</summary>
        unsafe private void FreeNativeResources (Boolean disposing)
            {
            if (null == this.m_colorBookList)
                return;
            Module1.colorBookList_destroy (this.m_colorBookList, 1);
            this.m_colorBookList = null;
            }
        }
    }
