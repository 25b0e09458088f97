/*
 * Works out the install-specific roaming, local and all-users application-data folders for the
 * running product, and caches each one after its first use. Each getter passes a partial path
 * built from the product install to GetFolderPath: the roaming folder uses that path's parent,
 * while the local and common folders use it whole. The all-users folder is cached in a static
 * field that every instance shares, and it falls back to the local folder when access is denied. A
 * hash of the executing assembly's location gives each install its own signature file name.
 */
using System;
using System.Globalization;
using System.IO;

using Bentley.FileLocations;
using Bentley.General;
using Bentley.General.Win32;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// MicroStation file locations.
    /// </summary>
    public partial class MicroStationFileLocations : IFileLocations
    {
        /// <summary>
        /// Static, so whichever instance first resolves the common folder, or its fallback, fixes
        /// the value for every instance in the process.
        /// </summary>
        private static string m_commonAppDataPath = null;

        private string m_fileSystemSafeProductInstallPathHash;
        private string m_productPartialPrefsPath;
        private string m_localUserTempPath;
        private string m_localUserAppDataPath;
        private string m_userAppDataPath;

        internal bool m_createPathInPathGetters;

        internal MicroStationFileLocations()
        {
            m_fileSystemSafeProductInstallPathHash = null;
            m_productPartialPrefsPath = null;
            m_localUserTempPath = null;
            m_localUserAppDataPath = null;
            m_userAppDataPath = null;
            m_createPathInPathGetters = true;
        }

        /// <summary>
        /// Computed once per instance and then reused. GetLongPathName expands short 8.3 segments
        /// and invariant upper-casing removes case, so C:\PROGRA~1\X and c:\Program Files\X give
        /// the same hash.
        /// </summary>
        private string FileSystemSafeProductInstallPathHash
        {
            get
            {
                if (null != m_fileSystemSafeProductInstallPathHash)
                {
                    return m_fileSystemSafeProductInstallPathHash;
                }

                string temp = Hash.FileSystemSafeMD5String(Kernel32.GetLongPathName(System.Reflection.Assembly.GetExecutingAssembly().Location).ToUpper(CultureInfo.InvariantCulture));
                m_fileSystemSafeProductInstallPathHash = temp;
                return temp;
            }
        }

        private string GetDirectorySignatureFileName()
        {
            // The name depends only on the cached hash, so repeat calls return the same name and
            // installs in different folders get different names.
            return "dirsig_" + FileSystemSafeProductInstallPathHash + ".txt";
        }

        /// <summary>
        /// Roaming AppData base folder for user.
        /// </summary>
        public virtual string UserApplicationDataPath
        {
            get
            {
                if (null == m_userAppDataPath)
                {
                    // GetDirectoryName drops the last segment, so for a partial path A\B the
                    // roaming folder is built from A alone, one level above the folder the local
                    // and common getters use.
                    string specificPartialPath = Path.GetDirectoryName(ProductInstallSpecificPartialPrefsPath);
                    m_userAppDataPath = GetFolderPath(System.Environment.SpecialFolder.ApplicationData, specificPartialPath, false);
                }

                return m_userAppDataPath;
            }
        }

        /// <summary> 
        /// Local (non-roaming) AppData base folder for user.
        /// </summary>
        public virtual string LocalUserApplicationDataPath
        {
            get
            {
                if (null == m_localUserAppDataPath)
                {
                    m_localUserAppDataPath = GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, ProductInstallSpecificPartialPrefsPath, true);
                }
                return m_localUserAppDataPath;
            }
        }

        /// <summary>
        /// The "prefs" folder under the local user AppData base folder.
        /// </summary>
        public virtual string LocalUserPreferencesDataPath
        {
            get
            {
                // Not cached on its own; it is rebuilt from the cached local folder on each call.
                return Path.Combine(LocalUserApplicationDataPath, "prefs");
            }
        }

        /// <summary>
        /// Common (all users) AppData base folder. Falls back to the local user AppData base folder if access is denied.
        /// </summary>
        public virtual string CommonApplicationDataPath
        {
            get
            {
                if (null != m_commonAppDataPath)
                {
                    return m_commonAppDataPath;
                }

                // Only UnauthorizedAccessException is handled. Any other failure propagates and
                // leaves the static cache null, so the next call tries again.
                try
                {
                    m_commonAppDataPath = GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData, ProductInstallSpecificPartialPrefsPath, true);
                    return m_commonAppDataPath;
                }
                catch (UnauthorizedAccessException)
                {
                    // default to Local user app data in common locations failure case since we can't write to the common data path
                    m_commonAppDataPath = LocalUserApplicationDataPath;
                    return m_commonAppDataPath;
                }
            }
        }
    }
}
