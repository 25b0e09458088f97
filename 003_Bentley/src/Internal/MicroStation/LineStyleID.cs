using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// LinestyleID: either by level/cell/fromwhere/chained (value) or last styleID (styleByLevel, styleByCell, invalidStyle)
    /// Matching structure in msstyle.cs
    /// </summary>
    public struct LineStyleID
    {
        /// <summary>
        /// Linestyle ID: either by level/cell/fromwhere/chained (value) >= 0 or last styleID ( styleByLevel, styleByCell, invalidStyle)
        /// </summary>
        internal int m_id;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">LinestyleID</param>
        public LineStyleID(ref int value) 
        {
            m_id = value;
        }

        /// <summary>
        /// LineStyleID explicit int operator
        /// </summary>
        /// <param name="value">LinestyleID value</param>
        /// <returns>Integer LinestyleID</returns>
        public static explicit operator int(LineStyleID value)
        {
            return value.m_id;
        } 
 
        /// <summary>
        /// LineStyleID explicit int conversion
        /// </summary>
        /// <param name="value">LinestyleID integer</param>
        /// <returns>LinestyleID</returns>
        public static explicit operator LineStyleID(int value)
        {
            LineStyleID style = new LineStyleID();
            style.m_id = value;
            return style;
        }
         
        /// <summary>
        /// LineStyleID equality operator int/LineStyleID 
        /// </summary>
        /// <param name="l1">left int</param>
        /// <param name="l2">right LineStyleID</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (int l1, LineStyleID l2)
        {
            return (l1 == l2.m_id);
        }

        /// <summary>
        /// LineStyleID equality operator LineStyleID/int 
        /// </summary>
        /// <param name="l1">left LineStyleID</param>
        /// <param name="l2">right int</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(LineStyleID l1, int l2)
        {
            return (l1.m_id == l2);
        }

        /// <summary>
        /// LineStyleID equality operator
        /// </summary>
        /// <param name="l1">left LineStyleID</param>
        /// <param name="l2">right LineStyleID</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(LineStyleID l1, LineStyleID l2)
        {
            return (l1.m_id == l2.m_id);
        }
          
        /// <summary>
        /// LineStyleID inequality operator. int/LineStyleID
        /// </summary>
        /// <param name="l1">left int</param>
        /// <param name="l2">right LineStyleID</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (int l1, LineStyleID l2)
        {
            return (l1 == l2.m_id) ? (false):(true);
        }

        /// <summary>
        /// LineStyleID inequality operator. LineStyleID/int
        /// </summary>
        /// <param name="l1">left LineStyleID</param>
        /// <param name="l2">right int</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(LineStyleID l1, int l2)
        {
            return (l1.m_id == l2) ? (false):(true);
        }

        /// <summary>
        /// LineStyleID inequality operator,  LineStyleID/LineStyleID
        /// </summary>
        /// <param name="l1">left LineStyleID</param>
        /// <param name="l2">right LineStyleID</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(LineStyleID l1, LineStyleID l2)
        {
            return (l1.m_id == l2.m_id) ? (false):(true);
        }

        /// <summary>
        ///  LineStyleID hashcode override
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return m_id;
        }

        /// <summary>
        ///  LineStyleID ToString override
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_id.ToString();
        }

        /// <summary>
        /// Line style taken from level
        /// </summary>
        public static readonly LineStyleID StyleByLevel = new LineStyleID() { m_id = int.MaxValue};

        /// <summary>
        /// Line style taken from cell
        /// </summary>
        public static readonly LineStyleID StyleByCell = new LineStyleID() { m_id = int.MaxValue - 1 };

        /// <summary>
        /// Invalid LinestyleID
        /// </summary>
        public static readonly LineStyleID InvalidStyle = new LineStyleID() { m_id = int.MaxValue - 255 };
    }
}
