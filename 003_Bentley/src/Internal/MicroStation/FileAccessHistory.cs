/*
 * Exposes lists of recently used files, folders, filters and logical names taken from a native
 * defaultfileinfo record. Each of the four nested list classes copies its strings into a managed
 * array when constructed, so later changes to the native record are not seen. Their indexers
 * return string.Empty instead of throwing for an index out of range. The parameterless constructor
 * passes a fixed resource id to Initialize, and the other passes the caller's id.
 */
namespace Bentley.Internal.MicroStation
{
    using System.Runtime.CompilerServices;

    public partial class FileAccessHistory
    {
        /// <summary>
        /// Files, Folders, Filters and Logicals return these objects as they are; no property
        /// replaces them.
        /// </summary>
        private FileAccessHistory.RecentFiles m_recentFiles;
        private FileAccessHistory.RecentFolders m_recentFolders;
        private FileAccessHistory.RecentFilters m_recentFilters;
        private FileAccessHistory.RecentLogicals m_recentLogicals;

        public FileAccessHistory(uint fileTypeResourceId)
        {
            this.Initialize(fileTypeResourceId);
        }

        public FileAccessHistory()
        {
            this.Initialize(0xffffff9b);
        }

        public FileAccessHistory.RecentFiles Files =>
            this.m_recentFiles;

        public FileAccessHistory.RecentFolders Folders =>
            this.m_recentFolders;

        public FileAccessHistory.RecentFilters Filters =>
            this.m_recentFilters;

        public FileAccessHistory.RecentLogicals Logicals =>
            this.m_recentLogicals;

        public class RecentFiles
        {
            private string[] m_filePaths;

            public unsafe RecentFiles(defaultfileinfo* pDefaultFileInfo)
            {
                // The native count sizes the array. A count of 0 gives an empty list whose indexer
                // returns string.Empty for every index.
                int length = pDefaultFileInfo->numFileEntries;
                this.m_filePaths = new string[length];
                for (int i = 0; i < length; i++)
                {
                    // Each native string is copied into a new managed string.
                    this.m_filePaths[i] = new string(pDefaultFileInfo->filenames[i]);
                }
            }

            public int Count =>
                this.m_filePaths.Length;

            /// <summary>
            /// Out-of-range access returns string.Empty, for example index 5 on a two-item list, so
            /// the value alone does not tell a missing entry from a stored empty string.
            /// </summary>
            public string this[int index] =>
                (((index >= 0) && (index < this.m_filePaths.Length)) ? this.m_filePaths[index] : string.Empty);
        }

        public class RecentFolders
        {
            private string[] m_folderPaths;

            public unsafe RecentFolders(defaultfileinfo* pDefaultFileInfo)
            {
                // Sized by the folder count and filled from the folders array, one copied string
                // per entry.
                int length = pDefaultFileInfo->numFolderEntries;
                this.m_folderPaths = new string[length];
                for (int i = 0; i < length; i++)
                {
                    this.m_folderPaths[i] = new string(pDefaultFileInfo->folders[i]);
                }
            }

            public int Count =>
                this.m_folderPaths.Length;

            /// <summary>
            /// Out-of-range indexes return string.Empty, the same as in RecentFiles.
            /// </summary>
            public string this[int index] =>
                (((index >= 0) && (index < this.m_folderPaths.Length)) ? this.m_folderPaths[index] : string.Empty);
        }

        public class RecentLogicals
        {
            private string[] m_logicalNames;

            public unsafe RecentLogicals(defaultfileinfo* pDefaultFileInfo)
            {
                // Sized by the logical count and filled from the logicals array.
                int length = pDefaultFileInfo->numLogicalEntries;
                this.m_logicalNames = new string[length];
                for (int i = 0; i < length; i++)
                {
                    this.m_logicalNames[i] = new string(pDefaultFileInfo->logicals[i]);
                }
            }

            public int Count =>
                this.m_logicalNames.Length;

            public string this[int index] =>
                (((index >= 0) && (index < this.m_logicalNames.Length)) ? this.m_logicalNames[index] : string.Empty);
        }

        public class RecentFilters
        {
            private string[] m_filters;

            public unsafe RecentFilters(defaultfileinfo* pDefaultFileInfo)
            {
                int length = pDefaultFileInfo->numLogicalEntries;
                this.m_filters = new string[length];
                for (int i = 0; i < length; i++)
                {
                    // Each filter string is copied out of the native filters array.
                    this.m_filters[i] = new string(pDefaultFileInfo->filters[i]);
                }
            }

            public int Count =>
                this.m_filters.Length;

            /// <summary>
            /// Out-of-range indexes return string.Empty rather than throwing.
            /// </summary>
            public string this[int index] =>
                (((index >= 0) && (index < this.m_filters.Length)) ? this.m_filters[index] : string.Empty);
        }
    }
}
