/*
 * Keeps most-recently-used lists of document monikers, folder paths, filters and logical names,
 * each newest first and capped at ten entries. Every constructor routes through
 * InitializeByWorkSet, and the four properties hand out the list objects themselves, so a caller's
 * Add and Remove calls change this history directly. Each list class holds a private array and
 * delegates to the shared Util helpers, which replace that array through a ref parameter whenever
 * it grows or shrinks. Adding an entry that is already present moves it to the front instead of
 * duplicating it.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
    {
    public partial class FileAccessHistory
        {
        #region constants
        /// <summary>
        /// Default resource id that the constructors pass to InitializeByWorkSet when the caller
        /// gives none.
        /// </summary>
        const uint APPL_ID = 4294967195u;
        /// <summary>
        /// Upper bound on entries in every recent list; Util.Add truncates to this length after
        /// inserting, which drops the oldest entry.
        /// </summary>
        const int MAX_LIST_SIZE = 10;
        #endregion

        #region fileds
        private RecentFiles m_recentFiles;
        private RecentFolders m_recentFolders;
        private RecentFilters m_recentFilters;
        private RecentLogicals m_recentLogicals;

        uint m_fileTypeResourceId;
        string m_workSetName;
        string m_workSpaceName;
        #endregion

        #region ctors
        /// <summary>
        /// Uses the default resource id and passes the given work set and workspace names on.
        /// </summary>
        public FileAccessHistory(string workSetName, string workSpaceName)
            {
            this.InitializeByWorkSet(APPL_ID, workSetName, workSpaceName);
            }

        /// <summary>
        /// Uses the caller's resource id with null work set and workspace names.
        /// </summary>
        public FileAccessHistory(uint fileTypeResourceId)
            {
            this.InitializeByWorkSet(fileTypeResourceId, null, null);
            }

        public FileAccessHistory()
            {
            this.InitializeByWorkSet(APPL_ID, null, null);
            }
        #endregion

        void Initialize(uint fileTypeResourceId)
            {
            this.InitializeByWorkSet(fileTypeResourceId, null, null);
            }

        #region properties
        /// <summary>
        /// Returns the held list object rather than a copy, so edits made through it persist in
        /// this history.
        /// </summary>
        public RecentFiles Files
            {
            get { return m_recentFiles; }
            }

        public RecentFolders Folders
            {
            get { return m_recentFolders; }
            }

        public RecentFilters Filters
            {
            get { return m_recentFilters; }
            }

        public RecentLogicals Logicals
            {
            get { return m_recentLogicals; }
            }
        #endregion

        #region helpers

        /// <summary>
        /// Shared array helpers for the list classes; each takes the array by ref because
        /// Array.Resize allocates a new array, and only a ref parameter lets the caller's field see
        /// it.
        /// </summary>
        class Util
            {
            /// <summary>
            /// Deletes the first moniker that Compare reports as equal, shifting later entries down
            /// one slot, and does nothing when none matches. Example: removing A from [A,B,C]
            /// shifts it to [B,C,C], then the resize trims it to [B,C].
            /// </summary>
            public static void Remove(ref DgnDocumentMoniker[] monikers, DgnDocumentMoniker monikerToRemove)
                {
                int index = Util.FindIndexOf(ref monikers, monikerToRemove);
                if (index >= 0)
                    {
                    for (Int32 iCopyIndex = index; iCopyIndex < monikers.Length - 1; ++iCopyIndex)
                        {
                        monikers[iCopyIndex] = monikers[iCopyIndex + 1];
                        }

                    // remove the last one after it has been copied forward
                    Array.Resize<DgnDocumentMoniker>(ref monikers, monikers.Length - 1);
                    }
                }

            /// <summary>
            /// String version of the moniker Remove; matching uses Array.IndexOf, so equality is
            /// ordinal and case-sensitive, and paths that differ only in case count as different
            /// entries.
            /// </summary>
            public static void Remove(ref string[] strings, string name)
                {
                int index = System.Array.IndexOf(strings, name);
                if (index >= 0)
                    {
                    for (Int32 iCopyIndex = index; iCopyIndex < strings.Length - 1; ++iCopyIndex)
                        {
                        strings[iCopyIndex] = strings[iCopyIndex + 1];
                        }

                    // remove the last one after it has been copied forward
                    Array.Resize<string>(ref strings, strings.Length - 1);
                    }
                }

            /// <summary>
            /// Inserts a moniker at the head, first removing any equal entry so the list never
            /// holds duplicates. Example: adding B to [A,B,C] removes it to give [A,C], grows that
            /// to [A,C,null], shifts it to [A,A,C], then sets the head, giving [B,A,C].
            /// </summary>
            public static void Add(ref DgnDocumentMoniker[] monikers, DgnDocumentMoniker monikerToAdd)
                {
                // whether it was there or not we want it to go to the head of the list
                Util.Remove(ref monikers, monikerToAdd);

                // now we know it isn't in the array, enlarge the array
                Array.Resize<DgnDocumentMoniker>(ref monikers, monikers.Length + 1);

                // copy the array elements up since they are all sorted with most recent on top
                for (Int32 iCopyIndex = monikers.Length - 1; iCopyIndex > 0; --iCopyIndex)
                    {
                    // The loop walks down from the end so that each slot is read before it is
                    // overwritten; walking upward would copy the first entry into every slot.
                    monikers[iCopyIndex] = monikers[iCopyIndex - 1];
                    }

                // add our new moniker at the top.
                monikers[0] = monikerToAdd;

                // With ten entries and a new item the array reaches eleven here, and truncating
                // drops the last, oldest entry.
                if (monikers.Length > MAX_LIST_SIZE)
                    {
                    Array.Resize<DgnDocumentMoniker>(ref monikers, MAX_LIST_SIZE);
                    }
                }

            /// <summary>
            /// String version of the moniker Add, with the same move-to-front, no-duplicate and
            /// ten-entry rules.
            /// </summary>
            public static void Add(ref string[] strings, string name)
                {
                // whether it was there or not we want it to go to the head of the list
                Util.Remove(ref strings, name);

                // now we know it isn't in the array, enlarge the array
                Array.Resize<string>(ref strings, strings.Length + 1);

                // copy the array elements up since they are all sorted with most recent on top
                for (Int32 iCopyIndex = strings.Length - 1; iCopyIndex > 0; --iCopyIndex)
                    {
                    strings[iCopyIndex] = strings[iCopyIndex - 1];
                    }

                // add our new string at the top.
                strings[0] = name;

                if (strings.Length > MAX_LIST_SIZE)
                    {
                    Array.Resize<string>(ref strings, MAX_LIST_SIZE);
                    }
                }

            /// <summary>
            /// Linear search that returns the position of the first moniker whose Compare result is
            /// zero, or -1 when none matches; Remove relies on -1 to skip the removal.
            /// </summary>
            public static int FindIndexOf(ref DgnDocumentMoniker[] monikers, DgnDocumentMoniker monikerToRemove)
                {
                Int32 i = 0;
                foreach (DgnDocumentMoniker currentMoniker in monikers)
                    {
                    if (0 == currentMoniker.Compare(monikerToRemove))
                        {
                        return i;
                        }

                    i++;
                    }

                return (-1);
                }
            }
        #endregion

        #region classes
        /// <summary>
        /// Recent documents as monikers, newest first; the list starts empty and changes only
        /// through Add and Remove.
        /// </summary>
        public class RecentFiles
            {
            // private members
            DgnDocumentMoniker[] m_monikers = new DgnDocumentMoniker[0];

            // public interface
            public int Count { get { return m_monikers.Length; } }
            public DgnDocumentMoniker this[int index]
                {
                get
                    {
                    // An index outside the list, including a negative one, returns null instead of
                    // throwing.
                    if (index >= 0 && index < m_monikers.Length)
                        {
                        return m_monikers[index];
                        }

                    return null;
                    }
                }

            /// <summary>
            /// Removing a moniker that is not in the list leaves the list unchanged.
            /// </summary>
            public void Remove(DgnDocumentMoniker moniker)
                {
                Util.Remove(ref m_monikers, moniker);
                }

            public void Add(DgnDocumentMoniker moniker)
                {
                Util.Add(ref m_monikers, moniker);
                }
            }

        /// <summary>
        /// Recent folder paths, newest first, kept by the string helpers; the indexer returns
        /// string.Empty rather than throwing for an index outside 0..Count-1.
        /// </summary>
        public class RecentFolders
            {
            // private members
            string[] m_folderPaths = new string[0];

            // public interface
            public int Count { get { return m_folderPaths.Length; } }
            public string this[int index]
                {
                get
                    {
                    if (index >= 0 && index < m_folderPaths.Length)
                        {
                        return m_folderPaths[index];
                        }

                    return string.Empty;
                    }
                }

            public void Remove(string name)
                {
                Util.Remove(ref m_folderPaths, name);
                }

            public void Add(string name)
                {
                Util.Add(ref m_folderPaths, name);
                }
            }

        /// <summary>
        /// Recent logical names, kept under the same string rules as RecentFolders.
        /// </summary>
        public class RecentLogicals
            {
            // private members
            string[] m_logicalNames = new string[0];

            // public interface
            public int Count { get { return m_logicalNames.Length; } }
            public string this[int index]
                {
                get
                    {
                    if (index >= 0 && index < m_logicalNames.Length)
                        {
                        return m_logicalNames[index];
                        }

                    return string.Empty;
                    }
                }

            public void Remove(string name)
                {
                Util.Remove(ref m_logicalNames, name);
                }

            public void Add(string name)
                {
                Util.Add(ref m_logicalNames, name);
                }
            }

        /// <summary>
        /// Recent filter strings, kept under the same string rules as RecentFolders.
        /// </summary>
        public class RecentFilters
            {
            // private members
            string[] m_filters = new string[0];

            // public interface
            public int Count { get { return m_filters.Length; } }
            public string this[int index]
                {
                get
                    {
                    if (index >= 0 && index < m_filters.Length)
                        {
                        return m_filters[index];
                        }

                    return string.Empty;
                    }
                }

            public void Remove(string name)
                {
                Util.Remove(ref m_filters, name);
                }

            public void Add(string name)
                {
                Util.Add(ref m_filters, name);
                }
            }
        #endregion
        }
    }
