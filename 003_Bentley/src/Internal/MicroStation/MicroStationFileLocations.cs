using System;
using System.Globalization;
using System.IO;
using System.Reflection;

using Bentley.FileLocations;
using Bentley.General;
using Bentley.General.Win32;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Locations for MicroStation files and folders
    /// </summary>
    public partial class MicroStationFileLocations : IFileLocations
    {
        private string m_fileSystemSafeProductInstallPathHash;
        private string m_productPartialPrefsPathUnexpanded;
        private string m_productPartialPrefsPath;
        private string m_localUserTempPath;
        private string m_localUserAppDataPath;
        private string m_userAppDataPath;
        internal bool m_createPathInPathGetters;

        internal MicroStationFileLocations()
        {
            m_fileSystemSafeProductInstallPathHash = null;
            m_productPartialPrefsPathUnexpanded = null;
            m_productPartialPrefsPath = null;
            m_localUserTempPath = null;
            m_localUserAppDataPath = null;
            m_userAppDataPath = null;

            m_createPathInPathGetters = true;
        }

        private string FileSystemSafeProductInstallPathHash
        {
            get
            {
                if (null != m_fileSystemSafeProductInstallPathHash)
                    return m_fileSystemSafeProductInstallPathHash;

                // The computed hash can vary depending on whether we use short or long path names, and in what culture we use to capitalize the name. 
                string hash = Hash.FileSystemSafeMD5String(Kernel32.GetLongPathName(System.Reflection.Assembly.GetExecutingAssembly
                    ().Location).ToUpper(CultureInfo.InvariantCulture));
                m_fileSystemSafeProductInstallPathHash = hash;
                return hash;
            }
        }

        /// <summary>
        /// Path to folder in which to store preference files specific to current user 
        /// </summary>
        public virtual string UserApplicationDataPath
        {
            get
            {
                if (null == m_userAppDataPath)
                {
                    string hashDir = Path.GetDirectoryName(ProductInstallSpecificPartialPrefsPath);

                    m_userAppDataPath = GetFolderPath(System.Environment.SpecialFolder.ApplicationData, hashDir, false);
                }

                return m_userAppDataPath;
            }
        }

        /// <summary>
        /// Path to folder in which to store workspace files specific to current user
        /// </summary>
        public virtual string LocalUserApplicationDataPath
        {
            get
            {
                if (null == m_localUserAppDataPath)
                {
                    m_localUserAppDataPath = GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, 
                        ProductInstallSpecificPartialPrefsPath, true);
                }
                return m_localUserAppDataPath;
            }
        }

        private static string m_commonAppDataPath = null;
        /// <summary>
        /// Path to Common Application Data folder.
        /// </summary>
        public virtual string CommonApplicationDataPath
        {
            get
            {
                if (null != m_commonAppDataPath)
                    return m_commonAppDataPath;

                try
                {
                    m_commonAppDataPath = GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData, 
                        ProductInstallSpecificPartialPrefsPath, true);
                    return m_commonAppDataPath;
                } 
                catch (UnauthorizedAccessException)
                {
                    m_commonAppDataPath = LocalUserApplicationDataPath;
                }
                return m_commonAppDataPath;
            }
        }
    }
}
