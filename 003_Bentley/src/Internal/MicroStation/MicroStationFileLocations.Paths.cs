using System;
using System.IO;

namespace Bentley.Internal.MicroStation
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
                {
                    m_productPartialPrefsPathUnexpanded = Path.Combine("CADHost", FileSystemSafeProductInstallPathHash);
                    m_productPartialPrefsPath = m_productPartialPrefsPathUnexpanded;
                }
                return m_productPartialPrefsPath;
            }
        }

        private string GetFolderPath(System.Environment.SpecialFolder folder, string partialPath, bool create)
        {
            return ProductFolder(System.Environment.GetFolderPath(folder), partialPath, create && m_createPathInPathGetters);
        }

        /// <summary>The folder partialPath below root, created when asked (both generations' locations use it).</summary>
        internal static string ProductFolder(string root, string partialPath, bool create)
        {
            string path = Path.Combine(root, partialPath);
            if (create && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Path to the temporary folder of the current user for this product.</summary>
        public virtual string LocalUserTemporaryPath
        {
            get
            {
                if (null == m_localUserTempPath)
                    m_localUserTempPath = ProductFolder(Path.GetTempPath(), ProductInstallSpecificPartialPrefsPath, m_createPathInPathGetters);
                return m_localUserTempPath;
            }
        }
    }
}
