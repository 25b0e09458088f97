using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Class to wrap a single name, stored with full path.
    /// </summary>
    public class FileName
    {
        private string m_fileName;
        private object m_tag;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">The name to be stored.</param>
        public FileName(string fileName)
        {
            m_tag = null;
            m_fileName = fileName;
        }
        /// <summary>
        /// Fully-qualified-path name of the file.
        /// </summary>
        public String FullName
        {
            get
            {
                return Path.GetFullPath(this.m_fileName);
            }
        }
        /// <summary>
        /// A way to tag the name with some info.
        /// </summary>
        public Object Tag
        {
            get
            {
                return this.m_tag;
            }
            set
            {
                this.m_tag = value;
            }
        }
        /// <summary>
        /// The name of the file without a path in the name.
        /// </summary>
        public String Name
        {
            get
            {
                return Path.GetFileName(this.m_fileName);
            }
        }
        /// <summary>
        /// The name as it is stored in the class.
        /// </summary>
        public String StoredName
        {
            get
            {
                return this.m_fileName;
            }
        }
        /// <summary>
        /// The name of the file without a file extension.
        /// </summary>
        public String NameWithoutExtension
        {
            get
            {
                return Path.GetFileNameWithoutExtension(this.m_fileName);
            }
        }
        /// <summary>
        /// Just the extension part of the name.
        /// </summary>
        public String Extension
        {
            get
            {
                return System.IO.Path.GetExtension(this.m_fileName);
            }
        }
        /// <summary>
        /// Just the directory part of the name.
        /// </summary>
        public String Directory
        {
            get
            {
                return System.IO.Path.GetDirectoryName(this.m_fileName);
            }
        }
        /// <summary>
        /// Does the named file exist on the computer.
        /// </summary>
        public bool Exists
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return System.IO.File.Exists(this.m_fileName);
            }
        }
        /// <summary>
        /// Is the file Read-Only?
        /// </summary>
        public bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ((System.IO.File.GetAttributes(this.m_fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly ? (bool)true : (bool)false);
            }
        }
        /// <summary>
        /// Is it a directory?
        /// </summary>
        public bool IsDirectory
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ((System.IO.File.GetAttributes(this.m_fileName) & FileAttributes.Directory) == FileAttributes.Directory ? (bool)true : (bool)false);
            }
        }
        /// <summary>
        /// Change the extension of the current name store and return the changed one.
        /// </summary>
        /// <param name="newExtension">The new extension for the file name.</param>
        /// <returns>The name changed to include the new extension</returns>
        public String ChangeExtension(String newExtension)
        {
            return Path.ChangeExtension(this.m_fileName, newExtension);
        }
        /// <summary>
        /// Copy the file to a new name.
        /// </summary>
        /// <param name="destFileName">The new name to be copied to.</param>
        /// <param name="allowOverwrite">Whether to allow overwriting an existing file by the destFileName.</param>
        public void Copy(String destFileName, [MarshalAs(UnmanagedType.U1)] bool allowOverwrite)
        {
            File.Copy(this.m_fileName, destFileName, allowOverwrite);
        }
        /// <summary>
        /// Delete the file.
        /// </summary>
        public void Delete()
        {
            File.Delete(this.m_fileName);
        }
    }
}
