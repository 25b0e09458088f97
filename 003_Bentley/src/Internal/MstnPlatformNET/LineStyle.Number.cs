namespace Bentley.Internal.MstnPlatformNET
{
    using System;

    public partial class LineStyle
    {
        /// <summary>
        /// The style number: the source level's by-level style when asked for, else from the list row, else the
        /// number of the style of that name, else the number it was made with.
        /// </summary>
        public unsafe int GetNumber(bool fromSourceLevel)
        {
            if (fromSourceLevel && null != m_sourceLevel)
                return m_sourceLevel.GetByLevelLineStyle().Style;
            if (null != m_listRow)
                return (int)Module1.ListCell(m_listRow, 1);
            if (null != m_name)
            {
                foreach (object[] style in Module1.LineStyles)
                    if ((string)style[0] == m_name)
                        return (int)style[1];
                return 0x7FFFFF00;  // the invalid style: no style of that name
            }
            return m_lineStyleID;
        }
    }
}
