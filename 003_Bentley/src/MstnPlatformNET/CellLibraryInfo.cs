using Bentley.DgnPlatformNET;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// Contains properties for a cell library.
    /// </summary>
    public class CellLibraryInfo
        {
        private string m_name;
        private CellLibraryGroup m_cellLibraryGroup;
        private CellLibraryType m_type;
        private string m_description;
        private bool m_is3d;
        private DgnFile m_file;
        private bool m_isAnnotation;

        /// <summary>
        /// Gets or sets the name of the cell library.
        /// </summary>
        public string Name
            {
            get { return m_name; }
            set { m_name = value; }
            }
        /// <summary>
        /// Gets or sets the group that the cell library belongs to.
        /// </summary>
        public CellLibraryGroup Group
            {
            get { return m_cellLibraryGroup; }
            set { m_cellLibraryGroup = value; }
            }
        /// <summary>
        /// Gets the library type.
        /// </summary>
        public CellLibraryType Type
            {
            get { return m_type; }
            }
        /// <summary>
        /// Gets or sets the description of the cell library.
        /// </summary>
        public string Description
            {
            get { return m_description; }
            set { m_description = value; }
            }
        /// <summary>
        /// Gets or sets whether the cell library is 3d.
        /// </summary>
        public bool Is3d
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_is3d; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_is3d = value; }
            }
        /// <summary>
        /// Gets or sets the file associated with the cell library.
        /// </summary>
        public DgnFile File
            {
            get { return m_file; }
            set { m_file = value; }
            }
        /// <summary>
        /// Gets or sets whether the cell library contains annotations.
        /// </summary>
        public bool IsAnnotation
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isAnnotation; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isAnnotation = value; }
            }
        }
    }
