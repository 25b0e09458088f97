/*
 * Builds and caches folder paths for a product install: per-user temp, roaming, local and
 * machine-wide. Each getter joins a Windows special folder with a relative preferences path, and
 * every path is tied to the install through a hash of the product DLL's full path. Each value is
 * worked out on first read and then reused. The instance values live in per-instance fields, but
 * the machine-wide path is held in a static field that every instance shares.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using Bentley.General;
using Bentley.General.Win32;
using Bentley.UI;
using Bentley.DgnPlatform;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// Class to get known paths from .NET using older algorithms that ensured that
    /// legacy applications will look in the same locations as they had in Visual Studio 2005.
    /// </summary>
    public partial class LegacyFileLocations
        {
        /// <summary>
        /// Null until first read, then set once from m_ustationDll.
        /// </summary>
        string m_fileSystemSafeProductInstallPathHash;
        /// <summary>
        /// Static, so the first instance to fill it fixes the value for all instances, even those
        /// built with another DLL path.
        /// </summary>
        private static string m_commonAppDataPath = null;
        string m_productPartialPrefsPathUnexpanded;
        string m_productPartialPrefsPath;
        string m_localUserTempPath;
        string m_localUserAppDataPath;
        string m_userAppDataPath;
        string m_ustationDll = null;

        unsafe Bentley.DgnPlatform.MacroConfigurationAdmin*  m_macroCfgAdmin = null;

        /// <summary>
        /// Stores both arguments without checks, so a null DLL path fails only when the hash is
        /// first read.
        /// </summary>
        internal unsafe LegacyFileLocations (string ustationDll, Bentley.DgnPlatform.MacroConfigurationAdmin* macroCfgAdmin)
            {
            m_macroCfgAdmin = macroCfgAdmin;
            m_ustationDll = ustationDll;
            }

        private string FileSystemSafeProductInstallPathHash
            {
            get
                {
                if (null == m_fileSystemSafeProductInstallPathHash)
                    {
                    //Path to the product dll can contain short path names; need to ensure hash is from a long name
                    string longPath = m_ustationDll.Contains("~") ? Kernel32.GetLongPathName(m_ustationDll) : m_ustationDll;
                    // Upper-casing with the invariant culture gives the same hash for paths that
                    // differ only in letter case, such as c:\prog\x.dll and C:\PROG\X.DLL.
                    m_fileSystemSafeProductInstallPathHash = Bentley.General.Hash.FileSystemSafeMD5String(longPath.ToUpper(CultureInfo.InvariantCulture));
                    }
                return m_fileSystemSafeProductInstallPathHash;                
                }
            }

        internal string ProductInstallSpecificPartialPrefsPathUnexpanded
            {
            get
                {
                // With hash H this gives Bentley\$(_ENGINENAME)\8.11\H, and the macro is left
                // unexpanded.
                if (null == m_productPartialPrefsPathUnexpanded)
                    m_productPartialPrefsPathUnexpanded = Path.Combine("Bentley", "$(_ENGINENAME)", "8.11", FileSystemSafeProductInstallPathHash);
                return m_productPartialPrefsPathUnexpanded;
                }
            }


        /// <summary>
        /// Gets path for local temp files.  Can be used for both current and older products.
        /// </summary>
        public virtual string LocalUserTemporaryPath
            {
            get
                {
                if (null == m_localUserTempPath)
                    {
                    // The temp folder is per user, so each user gets a separate copy of the
                    // product folder below it.
                    string localTempFolderPath = Path.GetTempPath();                    
                    m_localUserTempPath = Path.Combine(localTempFolderPath, ProductInstallSpecificPartialPrefsPath);
                    }
                return m_localUserTempPath;
                }
            }

        /// <summary>
        /// A relative partialPrefsPath is appended below the special folder, while a rooted one
        /// would replace it.
        /// </summary>
        private string GetFolderPath(Environment.SpecialFolder folderID, string partialPrefsPath)
            { 
            return Path.Combine(Environment.GetFolderPath(folderID), partialPrefsPath);
            }

        /// <summary>
        /// Gets folder path for current user's application data file store.  Can be used for current and older versions.
        /// </summary>
        public virtual string UserApplicationDataPath
            {
            get
                {
                if (null == m_userAppDataPath)
                    {
                    // GetDirectoryName drops the last segment of the partial path, so the roaming
                    // folder sits one level above the per-install folders that the other getters
                    // return.
                    string directoryPath = Path.GetDirectoryName(ProductInstallSpecificPartialPrefsPath);
                    m_userAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), directoryPath);
                    }
                return m_userAppDataPath;
                }
            }

        /// <summary>
        /// Gets folder path for local user application data file store for the current product.
        /// </summary>
        public virtual string LocalUserApplicationDataPath
            {
            get
                {
                if (null == m_localUserAppDataPath)
                    m_localUserAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductInstallSpecificPartialPrefsPath);
                return m_localUserAppDataPath;
                }
            }

        /// <summary>
        /// Gets folder path for shared application data file store.  Can be used for the current product and its
        /// older versions.
        /// </summary>
        public virtual string CommonApplicationDataPath
            {
            get
                {
                // Once cached, whether the machine-wide path or the fallback, the folder lookup is
                // not run again.
                if (null != m_commonAppDataPath)
                    return m_commonAppDataPath;
                                
                // Only UnauthorizedAccessException is caught. Any other exception propagates with
                // the cache still null, so the next read tries again.
                try
                    {
                    //Try to get CommonApplicationData and if access is denied, use LocalUserApplicationDataPath
                    m_commonAppDataPath = GetFolderPath(Environment.SpecialFolder.CommonApplicationData, ProductInstallSpecificPartialPrefsPath);
                    return m_commonAppDataPath;
                    }
                catch (UnauthorizedAccessException)
                    {
                    // The fallback is stored in the static field too, so later instances get this
                    // instance's local path rather than their own.
                    m_commonAppDataPath = LocalUserApplicationDataPath;
                    return m_commonAppDataPath;
                    }
                }
            }
        }
    }
