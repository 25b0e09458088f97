/*
 * Builds per-installation folder paths under the user's roaming, local, temporary and common data
 * folders. Each class hashes an install path into a suffix and joins it under a partial
 * preferences path. Every result is cached in a field on first access, so later reads return the
 * same string. MicroStationFileLocations hashes the location of the executing assembly;
 * LegacyFileLocations hashes the dll path passed to its constructor. The common data path is
 * cached in a static field, so the first instance to compute it fixes the value for all instances
 * of that class.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using Bentley.MstnPlatformNET.Exceptions;
using Bentley.General;
using Bentley.General.Win32;
using Bentley.DgnPlatform;

using FileLocations_IFileLocations = Bentley.FileLocations.IFileLocations;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// This class provides access to the application won application data and log file paths.
    /// </summary>
    public partial class MicroStationFileLocations : Bentley.FileLocations.IFileLocations
        {
        private string m_fileSystemSafeProductInstallPathHash;
        private string m_productPartialPrefsPath;
        private string m_localUserTempPath;
        private string m_localUserAppDataPath;
        private string m_userAppDataPath;
        internal bool m_createPathInPathGetters;

        internal MicroStationFileLocations ()
            {
            this.m_fileSystemSafeProductInstallPathHash = null;
            this.m_productPartialPrefsPath = null;
            this.m_localUserTempPath = null;
            this.m_localUserAppDataPath = null;
            this.m_userAppDataPath = null;
            m_createPathInPathGetters = true;
            }

        /// <summary>
        /// Product file specific suffix appended to append to most of the file locations.
        /// </summary>
        string FileSystemSafeProductInstallPathHash
            {
            get
                {
                if (null != this.m_fileSystemSafeProductInstallPathHash)
                    {
                    GC.KeepAlive (this);
                    return m_fileSystemSafeProductInstallPathHash;
                    }

            // GetLongPathName expands any short 8.3 form of the assembly location, so the short
            // and long spellings of one folder hash alike.
            string longPath = Kernel32.GetLongPathName (Assembly.GetExecutingAssembly().Location);

                // Upper-casing with the invariant culture keeps the hash independent of letter
                // case, so C:\Apps and c:\apps give the same value.
                this.m_fileSystemSafeProductInstallPathHash = Hash.FileSystemSafeMD5String (longPath.ToUpper (CultureInfo.InvariantCulture));
                GC.KeepAlive (this);
                return m_fileSystemSafeProductInstallPathHash;
                }
            }

        /// <summary>
        /// Use the InstallPath to generate the name of the file that holds the file system signature of the installation directory.
        /// </summary>
        /// <returns>The name of the <see cref="ProductInstallSpecificPartialPrefsPath"/> file.</returns>
        string GetDirectorySignatureFileName ()
            {
            // The hash is computed and cached on the first call, so every later file name uses the
            // same suffix.
            string hash = this.FileSystemSafeProductInstallPathHash;
            string name = "dirsig_" + hash + ".txt";
            GC.KeepAlive (this);
            return name;
            }

        /// <summary>
        /// Returns the path to the product's application data folders.  This folder might be either a roaming or a local folder.
        /// </summary>
        public virtual string UserApplicationDataPath
            {
            get 
                {
                if (null == this.m_userAppDataPath)
                    {
                    // GetDirectoryName drops the last segment, so this folder sits one level above
                    // the one LocalUserApplicationDataPath uses. Example: a partial path "a\b\c"
                    // gives baseDir "a\b".
                    string baseDir = Path.GetDirectoryName (this.ProductInstallSpecificPartialPrefsPath);
                    // Unlike LocalUserApplicationDataPath and CommonApplicationDataPath, this
                    // getter passes false as the third argument of GetFolderPath.
                    this.m_userAppDataPath = this.GetFolderPath (System.Environment.SpecialFolder.ApplicationData, baseDir, false);
                    }
                return this.m_userAppDataPath;
                }
            }
        
        /// <summary>
        /// Returns the path to the product's application data folders.  This folder might be either a roaming or a local folder.
        /// </summary>
        public virtual string LocalUserApplicationDataPath
            {
            get 
                {
                if (null == this.m_localUserAppDataPath)
                    {
                    this.m_localUserAppDataPath = this.GetFolderPath (System.Environment.SpecialFolder.LocalApplicationData, this.ProductInstallSpecificPartialPrefsPath, true);
                    }
                return this.m_localUserAppDataPath;
                }
            }

        /// <summary>
        /// Returns the path to the product's preference folders.  This folder might be either a roaming or a local folder.
        /// </summary>
        public virtual string LocalUserPreferencesDataPath
            {
            get 
                {
                // This value is not cached itself, but it reuses the cached
                // LocalUserApplicationDataPath, so every call returns the same string plus a
                // "prefs" segment.
                string return1 = Path.Combine (this.LocalUserApplicationDataPath, "prefs");
                GC.KeepAlive (this);
                return return1;
                }
            }

        /// <summary>
        /// The field is static, so one value is shared by every MicroStationFileLocations instance,
        /// and a fallback value stays for the life of the process.
        /// </summary>
        private static string m_commonAppDataPath = null;

        /// <summary>
        /// This section contains a collection of Environment/GetSpecialFolder wrappers that resolve the System.UnaauthorizedAccessException failing situations
        /// by falling back to the local user application data path.
        ///
        /// This first exception was found to occur when program files was locked down and a custom program building on top of a product was then run.
        /// One of the Bentley products then failed to start because it was referencing the CommonApplicationDataFolder.
        /// </summary>
        public virtual string CommonApplicationDataPath
            {
            get 
                {
                // Once set, whether from the common folder or from the fallback, the value is
                // returned without another attempt.
                if (null != m_commonAppDataPath)
                    {
                    GC.KeepAlive (this);
                    return m_commonAppDataPath;
                    }
                try 
                    {
                    m_commonAppDataPath = this.GetFolderPath (System.Environment.SpecialFolder.CommonApplicationData, this.ProductInstallSpecificPartialPrefsPath, true);
                    return m_commonAppDataPath;
                    }
                catch (System.UnauthorizedAccessException)
                    {
                    // On UnauthorizedAccessException the path falls back to
                    // LocalUserApplicationDataPath and caches that value, so the common folder is
                    // never tried again.
                    m_commonAppDataPath = this.LocalUserApplicationDataPath;
                    return m_commonAppDataPath;
                    }
                }
            }
        
    } // MicroStationFileLocations

/// <summary>
    /// This class provides access to the application won application data and log file paths.
    /// </summary>
public partial class LegacyFileLocations
    {
    private unsafe MacroConfigurationAdmin* m_macroCfgAdmin;
    private string m_ustationDll;
    /// <summary>
    /// ustationDll must not be null, because FileSystemSafeProductInstallPathHash calls Contains on
    /// it.
    /// </summary>
    internal unsafe LegacyFileLocations (string ustationDll, MacroConfigurationAdmin* macroCfgAdmin)
    {
        this.m_macroCfgAdmin = macroCfgAdmin;
        this.m_ustationDll = ustationDll;
    }
    
    /// <summary>
    /// Product file specific suffix appended to append to most of the file locations.
    /// </summary>
    string FileSystemSafeProductInstallPathHash
        {
        get
            {
            if (null == this.m_fileSystemSafeProductInstallPathHash)
                {
                string toHash = this.m_ustationDll;
                
                // Only a path containing "~", the marker of a short 8.3 name, is expanded with
                // GetLongPathName; other paths are hashed as given.
                if (this.m_ustationDll.Contains ("~"))
                    toHash = Kernel32.GetLongPathName (this.m_ustationDll);

                // The path is upper-cased with the invariant culture, so case differences in the
                // dll path do not change the hash.
                this.m_fileSystemSafeProductInstallPathHash = Hash.FileSystemSafeMD5String (toHash.ToUpper (CultureInfo.InvariantCulture));
                }
            GC.KeepAlive (this);
            return m_fileSystemSafeProductInstallPathHash;
            }
        }

    internal string ProductInstallSpecificPartialPrefsPathUnexpanded
        {
        get
            {
            // Built once as Bentley\$(_ENGINENAME)\8.11\<hash>. The $(_ENGINENAME) text is kept
            // literally and is not replaced here.
            if (null == this.m_productPartialPrefsPathUnexpanded)
                this.m_productPartialPrefsPathUnexpanded = Path.Combine (Path.Combine (Path.Combine ("Bentley", @"$(_ENGINENAME)"), "8.11"), this.FileSystemSafeProductInstallPathHash);
            GC.KeepAlive (this);
            return m_productPartialPrefsPathUnexpanded;
            }
        }

    /// <summary>
    /// Each path field is null until its getter first computes it; after that the getter returns
    /// the cached string.
    /// </summary>
    private string m_fileSystemSafeProductInstallPathHash;
    private string m_productPartialPrefsPathUnexpanded;
    private string m_productPartialPrefsPath;
    private string m_localUserTempPath;
    private string m_localUserAppDataPath;
    private string m_userAppDataPath;
    
    /// <summary>
        /// Returns a temporary path that this application can use for this installation.
        /// </summary>
        public virtual string LocalUserTemporaryPath
            {
            get 
                {
                if (null == this.m_localUserTempPath)
                    {
                    // Despite the variable name, Path.GetTempPath gives the user's temporary
                    // folder, and the partial preferences path is joined beneath it.
                    string localAppData = Path.GetTempPath();
                    this.m_localUserTempPath = Path.Combine (localAppData, this.ProductInstallSpecificPartialPrefsPath);
                    }
                GC.KeepAlive (this);
                return m_localUserTempPath;
                }
            }

#region Path getters

    private string GetFolderPath (Environment.SpecialFolder folderID, string partialPrefsPath)
        {
        // Path.Combine returns partialPrefsPath alone if it is rooted; otherwise it joins it under
        // the special folder.
        string return1 = Path.Combine (Environment.GetFolderPath (folderID), partialPrefsPath);
        GC.KeepAlive (this);
        return return1;
        }
    
    /// <summary>
    /// Returns the path to the product's application data folders.  This folder might be either a roaming or a local folder.
    /// </summary>
    public virtual string UserApplicationDataPath
        {
        get 
            {
            if (null == this.m_userAppDataPath)
                {
                // As in MicroStationFileLocations, the last segment of the partial path is
                // dropped, so the roaming folder is one level above the one
                // LocalUserApplicationDataPath uses.
                string baseDir = Path.GetDirectoryName (this.ProductInstallSpecificPartialPrefsPath);
                string return1 = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), baseDir);
                GC.KeepAlive (this);
                this.m_userAppDataPath = return1;
                }
            return this.m_userAppDataPath;
            }
        }

    /// <summary>
    /// Returns the path to the product's application data folders.  This folder might be either a roaming or a local folder.
    /// </summary>
    public virtual string LocalUserApplicationDataPath
        {
        get 
            {
            if (null == this.m_localUserAppDataPath)
                {
                string path = this.ProductInstallSpecificPartialPrefsPath;
                string return1 = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), path);
                GC.KeepAlive (this);
                this.m_localUserAppDataPath = return1;
                }
            return this.m_localUserAppDataPath;
            }
        }

    /// <summary>
    /// This is a separate static cache from the one in MicroStationFileLocations, shared by all
    /// LegacyFileLocations instances.
    /// </summary>
    private static string m_commonAppDataPath = null;

/// <summary>
    /// This section contains a collection of Environment/GetSpecialFolder wrappers that resolve the System.UnaauthorizedAccessException failing situations
    /// by falling back to the local user application data path.
    ///
    /// This first exception was found to occur when program files was locked down and a custom program building on top of a product was then run.
    /// One of the Bentley products then failed to start because it was referencing the CommonApplicationDataFolder.
    /// </summary>
    public virtual string CommonApplicationDataPath
        {
        get 
            {
            if (null != m_commonAppDataPath)
                {
                GC.KeepAlive (this);
                return m_commonAppDataPath;
                }
            try 
                {
                m_commonAppDataPath = this.GetFolderPath (Environment.SpecialFolder.CommonApplicationData, this.ProductInstallSpecificPartialPrefsPath);
                return m_commonAppDataPath;
                }
            catch (System.UnauthorizedAccessException)
                {
                // The fallback matches MicroStationFileLocations: an UnauthorizedAccessException
                // switches to LocalUserApplicationDataPath, and that value is cached for later
                // calls.
                m_commonAppDataPath = this.LocalUserApplicationDataPath;
                return m_commonAppDataPath;
                }
            }
        }

#endregion 
    } // LegacyFileLocations

    
    }
