/*
 * Members the colour book, line style, font and scale enumerators call that their files do not hold:
 * each reads the host's list rows (Module1 / NativeMethods).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Bentley.Ustn;
using static Module1;

namespace Bentley.Internal.MicroStation
{
    public partial struct Color
    {
        /// <summary>The brightness (0-255): scales the components so that the largest becomes the value.</summary>
        private int Value
        {
            set
            {
                int max = Math.Max(R, Math.Max(G, B));
                if (0 == max)
                    m_drawingColor = System.Drawing.Color.FromArgb(value, value, value);
                else
                    m_drawingColor = System.Drawing.Color.FromArgb(R * value / max, G * value / max, B * value / max);
            }
        }
    }

    public partial class Level
    {
        /// <summary>The level's default line style.</summary>
        public unsafe Int32 ElementStyle
        {
            get { return mdlLevel_getElementStyle(m_modelRef, m_levelID.m_id); }
        }
    }

    public partial class ColorBook
    {
        internal unsafe ColorBook(listRow* row)
        {
            m_bookName = (string)ListCell(row, 0);
        }
    }

    public partial class ColorBookEnumerator
    {
        private void FinalizeColorBookList()
        {
            DestroyColorBookList();
        }
    }

    public partial class ColorBookEntryEnumerator
    {
        private unsafe ColorBookEntry GetCurrent()
        {
            object[] entry = ColorBook_entry(m_unmanagedColorBook, m_currentIndex);
            return new ColorBookEntry((string)entry[0], System.Drawing.Color.FromArgb((int)entry[1], (int)entry[2], (int)entry[3]));
        }

        private void FinalizeColorBook()
        {
            DestroyColorBook();
        }
    }

    /// <summary>The font types, as the host numbers them.</summary>
    public enum MstnFontType
    {
        Rsc = 0,
        TrueType = 1,
        ShxBig = 2,
        Shx = 3,
    }

    public partial class MstnFonts
    {
        /// <summary>Fills the list with the fonts of the file whose type bit (1 &lt;&lt; type) is in the filter.</summary>
        public static unsafe void GetFontList(List<MstnFont> fontList, IntPtr dgnFileIntPtr, UInt32 typeFilter)
        {
            List<IntPtr> fonts = new List<IntPtr>();
            font_getFontList(fonts, (MSDgnFile*)dgnFileIntPtr.ToPointer(), typeFilter);
            foreach (IntPtr font in fonts)
                fontList.Add(new MstnFont((Bentley.Ustn.Text.Font*)font.ToPointer()));
        }
    }

    public partial class LineStyle
    {
        /// <summary>The style number: from the list row, the level's style or the name, else the number it was made with.</summary>
        public unsafe Int32 GetNumber(bool fromSourceLevel)
        {
            if (null != m_listRow)
                return (Int32)ListCell(m_listRow, 1);
            if (null != m_name)
            {
                foreach (object[] style in LineStyles)
                    if ((string)style[0] == m_name)
                        return (Int32)style[1];
                return (Int32)LineStyleID.InvalidStyle;
            }
            return (Int32)m_lineStyleID;
        }
    }

    public partial class LineStyleEnumerator
    {
        private unsafe void Initialize(DgnModelRef* modelRef, Level level, bool allowCustomLineStyle)
        {
            m_modelRef = modelRef;
            m_styleListModel = mdlLineStyle_getStyleListModel(modelRef, allowCustomLineStyle ? 1 : 0);
            m_currentListRow = null;
        }

        ~LineStyleEnumerator()
        {
            Dispose(false);
        }

        private void FinalizeStyleListModel()
        {
            DestroyStyleListModel();
        }
    }

    public sealed partial class ScaleEnumerator
    {
        public unsafe bool MoveNext()
        {
            int index = NativeMethods.mdlScaleIterator_getNext(m_scaleIteratorP);
            if (index < 0)
            {
                m_current = null;
                return false;
            }
            double scale = NativeMethods.ScaleValues[index];
            m_current = new Scale(NativeMethods.ScaleNames[index], ref scale);
            return true;
        }

        private unsafe void Perform_Dispose()
        {
            if (null != m_scaleIteratorP)
            {
                NativeMethods.mdlScaleIterator_free(m_scaleIteratorP);
                m_scaleIteratorP = null;
            }
        }

        private void Perform_Finalize()
        {
            Perform_Dispose();
        }
    }
}
