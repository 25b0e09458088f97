namespace Bentley.Internal.MstnPlatformNET
{
    using System;
    using Bentley.DgnPlatformNET;

    /// <summary>
    /// Definition provides access to the attributes 
    /// defining how linestyles should be displayed. 
    /// </summary>
    public partial class LineStyle
    {
        internal unsafe LineStyle(Bentley.DgnPlatform.DgnModelRef* modelRef, Bentley.MstnPlatform.ListRow *listRow) 
        { 
            m_modelRef = modelRef; 
            m_lineStyleID = 0x7FFFFF00;
            m_listRow = listRow;
            m_sourceLevel = null;
            m_name = null;

            return;
        }

        public unsafe LineStyle(DgnModelRef modelReference, string sname)
        {
            IntPtr myHandle = modelReference.GetNative();
            m_modelRef = (Bentley.DgnPlatform.DgnModelRef*)myHandle.ToPointer();
            m_lineStyleID = 0x7FFFFF00;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = sname;
        }

        /// <summary>
        /// LineStyle level constructor 
        /// </summary>
        /// <param name="modelRef">The modelReference from which to read the lineStyle settings. </param>
        /// <param name="level">The level from which to obtain the LineStyle</param>
        public unsafe LineStyle(IntPtr modelRef, LevelHandle level)
        {
            m_modelRef = (Bentley.DgnPlatform.DgnModelRef*) modelRef.ToPointer();
            LevelDefinitionLineStyle def = level.GetByLevelLineStyle();

            m_lineStyleID = def.Style;
            m_listRow = null;
            m_sourceLevel = level;
            m_name = null;
        }

        /// <summary>
        /// LineStyle level constructor
        /// </summary>
        /// <param name="modelReference">The model reference.</param>
        /// <param name="level">The level handle.</param>
        public unsafe LineStyle(DgnModelRef modelReference, LevelHandle level)
        {
            IntPtr myref = modelReference.GetNative();
            m_modelRef = (Bentley.DgnPlatform.DgnModelRef*) myref.ToPointer();
            
            LevelDefinitionLineStyle def = level.GetByLevelLineStyle();

            m_lineStyleID = def.Style;
            m_listRow = null;
            m_sourceLevel = level;
            m_name = null;
        }

        internal unsafe LineStyle(Bentley.DgnPlatform.DgnModelRef* modelRef, int sid) 
        { 
            m_modelRef = modelRef; 
            m_lineStyleID = sid;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = null;

            return;
        }
        /// <summary>
        /// Definition with lineStyle ID
        /// </summary>
        /// <param name="modelRef">The modelReference from which to read the lineStyle settings. </param>
        /// <param name="sid">The lineStyle ID</param>
        public unsafe LineStyle(IntPtr modelRef, int sid)
        {
            m_modelRef = (Bentley.DgnPlatform.DgnModelRef*) modelRef.ToPointer();
            m_lineStyleID = sid;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = null;
        }

        /// <summary>
        ///definition with lineStyle ID
        /// </summary>
        /// <param name="modelReference">The model reference.</param>
        /// <param name="sid">The lineStyle ID</param>
        public unsafe LineStyle(DgnModelRef modelReference, int sid)
        {
            IntPtr myref = modelReference.GetNative();
            m_modelRef = (Bentley.DgnPlatform.DgnModelRef*) myref.ToPointer();
            m_lineStyleID = sid;
            m_listRow = null;
            m_sourceLevel = null;
            m_name = null;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        /// <summary>
        /// Returns true if the specified lineStyleID is a line code lineStyleID.
        /// </summary>
        /// <param name="lineStyleID">The line style ID.</param>
        /// <returns>returns true if a line code lineStyleID, false if not </returns>
        public static bool IsLineCode(int lineStyleID) 
        { 
            return 0 <= lineStyleID && lineStyleID <= 7 ? true : false; 
        }

        public bool IsCustom
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                int lineStyleID = GetNumber(false);
                if (0x7FFFFF00 == lineStyleID)
                    return true;
                return 0 <= lineStyleID && lineStyleID <= 7 ? false : true;
            }
        }

        private unsafe Bentley.MstnPlatform.ListRow *m_listRow;
        private int m_lineStyleID;
        private unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;
        private LevelHandle m_sourceLevel;
        private string m_name;
    }
}
