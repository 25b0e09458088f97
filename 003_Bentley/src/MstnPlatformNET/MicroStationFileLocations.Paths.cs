using System;
using System.IO;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// The folder rule the locations use: a special folder plus the product's partial preferences path
    /// ("the CAD host/&lt;hash of the install path&gt;"), created when asked.
    /// </summary>
    public partial class MicroStationFileLocations
    {
        internal string ProductInstallSpecificPartialPrefsPath
        {
            get
            {
                if (null == m_productPartialPrefsPath)
                    m_productPartialPrefsPath = Path.Combine("CADHost", FileSystemSafeProductInstallPathHash);
                return m_productPartialPrefsPath;
            }
        }

        private string GetFolderPath(System.Environment.SpecialFolder folder, string partialPath, bool create)
        {
            return Bentley.Internal.MicroStation.MicroStationFileLocations.ProductFolder(System.Environment.GetFolderPath(folder), partialPath,
                                                                                         create && m_createPathInPathGetters);
        }

        /// <summary>Path to the temporary folder of the current user for this product.</summary>
        public virtual string LocalUserTemporaryPath
        {
            get
            {
                if (null == m_localUserTempPath)
                    m_localUserTempPath = Bentley.Internal.MicroStation.MicroStationFileLocations.ProductFolder(Path.GetTempPath(),
                                              ProductInstallSpecificPartialPrefsPath, m_createPathInPathGetters);
                return m_localUserTempPath;
            }
        }
    }

    public partial class LegacyFileLocations
    {
        /// <summary>The partial preferences path with its configuration macros expanded by the host.</summary>
        internal unsafe string ProductInstallSpecificPartialPrefsPath
        {
            get
            {
                if (null == m_productPartialPrefsPath)
                    m_productPartialPrefsPath = global::Module1.ExpandMacros(m_macroCfgAdmin, ProductInstallSpecificPartialPrefsPathUnexpanded);
                return m_productPartialPrefsPath;
            }
        }
    }
}
