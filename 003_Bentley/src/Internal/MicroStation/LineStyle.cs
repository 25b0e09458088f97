/*
 * Describes a line style that is identified by exactly one source: a native list row, a name, or a
 * style ID given directly or read from a level's ElementStyle. Each constructor fills its own
 * source and leaves the others null or InvalidStyle. IsCustom classifies the style from the number
 * GetNumber returns, with IDs below MaximumLineStyles counted as standard.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.MicroStation.Exceptions;

namespace Bentley.Internal.MicroStation
{
    public partial class LineStyle
    {
        /// <summary>
        /// Used by LineStyleEnumerator.Current to wrap its current row; the ID stays InvalidStyle.
        /// </summary>
        internal unsafe LineStyle( DgnModelRef* modelRef, listRow * listRow )
        {
            m_modelRef = modelRef;
            m_lineStyleID = LineStyleID.InvalidStyle;
            m_listRow = listRow;
            m_sourceLevel = null;
            m_name = null;
        }

        public unsafe LineStyle( ModelReference modelReference, String sname )
        {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_lineStyleID = LineStyleID.InvalidStyle;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = sname;
        }

        /// <summary>
        /// The level's style is read once here, so later changes to the level do not change
        /// m_lineStyleID; the level itself is kept in m_sourceLevel.
        /// </summary>
        public unsafe LineStyle( IntPtr modelRef, Level level )
        {
            m_modelRef = (DgnModelRef*)modelRef.ToPointer();
            m_lineStyleID = (LineStyleID)level.ElementStyle;
            m_listRow = null;

            m_sourceLevel = level;
            m_name = null;
        }

        public unsafe LineStyle( ModelReference modelReference, Level level )
        {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_lineStyleID = (LineStyleID)level.ElementStyle;
            m_listRow = null;
            m_sourceLevel = level;
            m_name = null;
        }

        internal unsafe LineStyle( DgnModelRef* modelRef, LineStyleID sid )
        {
            m_modelRef = modelRef;
            m_lineStyleID = sid;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = null;
        }

        public unsafe LineStyle( IntPtr modelRef, LineStyleID sid )
        {
            m_modelRef = (DgnModelRef*)modelRef.ToPointer();
            m_lineStyleID = sid;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = null;
        }

        public unsafe LineStyle( ModelReference modelReference, LineStyleID sid )
        {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_lineStyleID = sid;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = null;
        }

        /// <summary>
        /// Style numbers 0 to 7 are the standard range used by IsCustom.
        /// </summary>
        public static readonly int MaximumLineStyles = 8; /* MicroStation hard-coded limitation */

        public bool IsCustom
        {
            [return: MarshalAs( UnmanagedType.U1 )]
            get
            {
                // Example: number 3 gives false; 8, any negative number and InvalidStyle give
                // true.
                Int32 nStyleID = (Int32)GetNumber( false );

                if ( (Int32)LineStyleID.InvalidStyle == nStyleID )
                    return true;

                if ( nStyleID >= 0 && nStyleID < MaximumLineStyles )
                    return false;

                return true;
            }
        }

        /*** Private and Internal Implementation ***/

        private unsafe listRow * m_listRow;
        private LineStyleID m_lineStyleID;
        private unsafe DgnModelRef* m_modelRef;

        private Level m_sourceLevel;
        private String m_name;
    }
}
