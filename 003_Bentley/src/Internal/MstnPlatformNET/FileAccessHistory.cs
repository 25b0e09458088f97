/*
 * Keeps recent-use lists of design file monikers, folder paths, file open filters and logical
 * names. Every constructor passes a file type resource id and optional workset and workspace names
 * to InitializeByWorkSet; null names select the defaults. The four nested list classes wrap plain
 * arrays, and their Add and Remove calls go to the static Util helpers. Those helpers pass the
 * array by ref, so they can swap in the resized array. Add keeps each list unique, puts the newest
 * entry first and caps the list at ten entries.
 */
using System;
using System.Runtime.CompilerServices;
using Bentley.DgnPlatformNET;
using Bentley.Internal;
using Bentley.GeometryNET.Internal;
using Bentley.ECObjects.Instance;
using Bentley.GeometryNET;
using System.Collections.Generic;

namespace Bentley.Internal.MstnPlatformNET
{ 
    /// <summary>
    /// A FileAccessHistory object provides access to the most recently used files, folders, filenames and logical names for a given workspace and workset. Where the file type is implied by the type of the value desired.
    /// </summary>
    /// <remarks>
    ///  <para>
    ///   This class provides information from your most recently used file lists and any
    ///   customized versions of these lists you have made. By default, the program
    ///   contains one set of history lists. You can also create multiple history lists associated with
    ///   a specific WorkSpace and WorkSet.
    ///  </para>
    ///  <para>
    ///   Every entry in these lists includes an indication of the file type it is associated with.
    ///   When working with individual entries this type field is implied by the qualifiers used
    ///   in the call to the property.
    ///  </para>
    ///  <para>
    ///   If you want details on a specific folder or file type such as Recent DesignFiles, or
    ///   Current Data Folder, you must use an instance of this class that has been constructed
    ///   using the default workspace and workset. Since you need an instance to make the
    ///   correct calls you must create a default instance of this class to access this information.
    ///  </para>
    ///  <para>
    ///   If you plan to programmatically manage a file history list other than the default user's list
    ///   you must first initialize it using one of the initialization calls available (see constructors).
    ///   Once it has been initialized you may then use the methods and properties of this class to
    ///   manage your list.
    ///  </para>
    /// </remarks>
    /// <example>
    /// Instantiation:
    /// <code language="C#">
    /// var accessHistory = new FileAccessHistory();
    /// var designFileMonikers = accessHistory.Files;
    /// for (int iDesignFiles = 0, numDesignFiles = designFileMonikers.Count; iDesignFiles != numDesignFiles; ++iDesignFiles)
    /// {
    ///     var moniker = designFileMonikers[iDesignFiles];
    ///     // Do whatever work you need to do with the recently mruDesignfiles list.
    /// }
    /// </code>
    /// </example>

	public partial class FileAccessHistory
	{   
		/// <summary>
		/// Construct an designfile access object using the given workspace and workset.
		/// </summary>
		/// <param name="workSetName"> Name of the workset to use. </param>
		/// <param name="workSpaceName"> Name of the workspace to use. </param>
		public FileAccessHistory(string workSetName, string workSpaceName)
		{
			// Uses the same resource id as the parameterless constructor, so the two differ only
			// in the workset and workspace names they pass.
			const uint designFileResourceId = 4294967195;    //  0xffffff9b
            // The names are passed workset first, then workspace, in the order of this
            // constructor's parameters.
            InitializeByWorkSet(designFileResourceId, workSetName, workSpaceName);
		}

		/// <summary>
		/// Construct an designfile access object using the file type specified and the
		/// default workspace and workset.
		/// </summary>
		/// <param name="fileTypeResourceId">Initialize FileAccessHistory with specified file type.</param>
		public FileAccessHistory (uint fileTypeResourceId)
		{
            // Null names select the default workspace and workset.
            InitializeByWorkSet(fileTypeResourceId, null, null);
		}

        /// <summary>
        /// Construct an designfile access object using the default workspace and workset.
        /// </summary>
        public FileAccessHistory()
        {
            // Same resource id as the two-name constructor, here paired with the default names.
            const uint designFileResourceId = 4294967195;    //  0xffffff9b
            InitializeByWorkSet(designFileResourceId,  null, null);
        }

		/// <summary>
		/// Same effect as the uint constructor, but callable on an existing instance.
		/// </summary>
		private void Initialize (uint fileTypeResourceId)
		{
            InitializeByWorkSet(fileTypeResourceId, null, null);
		}


		/// <summary>Gets the recent defined files list.</summary>
		/// <value>The Files.</value>
		public RecentFiles Files { get { return  m_recentFiles; } }

		/// <summary>Gets the recent defined folders list.</summary>
		/// <value>The Folders.</value>
		public RecentFolders Folders { get { return m_recentFolders; } }

		/// <summary>Gets the recent defined Filters list.</summary>
		/// <value>The Filters.</value>
		public RecentFilters Filters { get { return m_recentFilters; } }

		/// <summary>Gets the recent defined Logicals list.</summary>
		/// <value>The Logicals.</value>
		public RecentLogicals Logicals { get { return m_recentLogicals; } }

        #region Utility

        /// <summary>Utility to add and remove items in the recent lists.</summary>
		private static class Util
        {
            /// <summary>Removes a filepath string from an input array.</summary>
            /// <param name="monikers">The input list.</param>
            /// <param name="monikerToRemove">The item to remove.</param>
            public static void Remove(ref DgnDocumentMoniker[] monikers, DgnDocumentMoniker monikerToRemove)
            {
                // Matching uses the moniker's Compare method, not reference equality, so a
                // different moniker object naming the same document is found.
                int index = FindIndexOf(ref monikers, monikerToRemove);
                if (index >= 0)
                {
                    // Shifts each later entry one slot left over the removed one and then drops
                    // the last slot, so the remaining entries keep their order. Example: removing
                    // b from [a,b,c] gives [a,c,c] and then [a,c].
                    for (int i = index; i < monikers.Length - 1; ++i)
                        monikers[i] = monikers[i + 1];
                    // Array.Resize allocates a new array and copies into it; because the parameter
                    // is passed by ref, the caller's field now points at the shorter array.
                    Array.Resize(ref monikers, monikers.Length - 1);
                }
            }

            /// <summary>Removes a string from an array of strings.</summary>
            /// <param name="strings">The input list.</param>
            /// <param name="name">The item to remove.</param>
            public static void Remove(ref string[] strings, string name)
            {
                // Array.IndexOf uses default string equality, which is ordinal and case-sensitive,
                // so folders differing only in case count as separate entries. Only the first
                // match is removed.
                int index = Array.IndexOf(strings, name);
                if (index >= 0)
                {
                    for (int i = index; i < strings.Length - 1; ++i)
                        strings[i] = strings[i + 1];
                    Array.Resize(ref strings, strings.Length - 1);
                }
            }

            /// <summary>Adds an item to an input array, as the first element. The item is first removed if in the list and a maximum of 10 items are allowed.</summary>
            /// <param name="monikers">The input and resulting list.</param>
            /// <param name="monikerToAdd">The item to add.</param>
            public static void Add(ref DgnDocumentMoniker[] monikers, DgnDocumentMoniker monikerToAdd)
            {
                // Removing first keeps entries unique: an existing entry moves to the front
                // instead of appearing twice.
                Remove(ref monikers, monikerToAdd);
                // Grows the array by one and shifts every entry one slot right, which frees index
                // 0 for the newest item.
                Array.Resize(ref monikers, monikers.Length + 1);
                for (int i = monikers.Length - 1; i > 0; --i)
                    monikers[i] = monikers[i - 1];
                monikers[0] = monikerToAdd;
                // Caps the list at ten by dropping the oldest entry. Example: adding a new moniker
                // to a full list of ten grows it to eleven, then cuts it back to ten, losing the
                // entry that was last.
                if (monikers.Length > 10)
                    Array.Resize(ref monikers, 10);
            }


            /// <summary>Adds a string to the list as the first element.</summary>
            /// <param name="strings">The input list.</param>
            /// <param name="name">The string to add.</param>
            public static void Add(ref string[] strings, string name)
            {
                // Same move-to-front steps as the moniker overload, using ordinal string matching
                // for the duplicate check.
                Remove(ref strings, name);
                Array.Resize(ref strings, strings.Length + 1);
                for (int i = strings.Length - 1; i > 0; --i)
                    strings[i] = strings[i - 1];
                strings[0] = name;
                // Ten-entry cap, the same as for monikers.
                if (strings.Length > 10)
                    Array.Resize(ref strings, 10);
            }

            /// <summary>Does a linear search for an item in a list.</summary>
            /// <param name="monikers">The list to search</param>
            /// <param name="monikerToRemove">The item to find.</param>
            /// <returns>Index. </returns>
            public static int FindIndexOf(ref DgnDocumentMoniker[] monikers, DgnDocumentMoniker monikerToRemove)
            {
                // Returns the index of the first entry whose Compare result is 0, or -1 when
                // nothing matches or the array is empty. Every entry must be non-null because
                // Compare is called on each one.
                int i = 0;
                foreach (DgnDocumentMoniker m in monikers)
                {
                    if (0 == m.Compare(monikerToRemove))
                        return i;
                    ++i;
                }
                return -1;
            }
        }

        #endregion Utility

        #region RecentFiles
        /// <summary>
        /// Defines a list of designfiles.  
        /// </summary>
        public partial class RecentFiles
        {
            /// <summary>
            /// Most recent first when built through Add. It must be non-null, since Count and the
            /// indexer read it directly.
            /// </summary>
            private DgnDocumentMoniker[] m_monikers;

            /// <summary>
            /// Count of the MostRecent DesignFiles in this instance.
            /// </summary>
            public int Count
            {
                get { return m_monikers.Length; }
            }

            /// <summary>
            /// Moniker indexer.
            /// </summary>
            /// <param name="index">Index.</param>
            /// <returns>DgnDocumentMoniker at index.</returns>
            public DgnDocumentMoniker this[int index]
            {
                // An index out of range gives null instead of throwing, so callers must check for
                // null.
                get { return (index >= 0 && index < m_monikers.Length) ? m_monikers[index] : null; }
            }

            /// <summary>Removes a file moniker from the list.</summary>
            /// <param name="moniker">The moniker to remove</param>
            public void Remove(DgnDocumentMoniker moniker)
            {
                Util.Remove(ref m_monikers, moniker);
            }
            /// <summary>Adds a design file moniker.</summary>
            /// <param name="moniker"> The moniker to add</param>
            public void Add(DgnDocumentMoniker moniker)
            {
                Util.Add(ref m_monikers, moniker);
            }
        }


        #endregion RecentFiles

        #region RecentFolders
        /// <summary>
        /// Defines a list of folders.  
        /// </summary>
        public partial class RecentFolders
        {
            private string[] m_folderPaths;

            /// <summary>
            /// Count of the MostRecent folders in this instance.
            /// </summary>
            public int Count
            {
                get { return m_folderPaths.Length; }
            }

            /// <summary>
            /// Folder path indexer.  
            /// </summary>
            /// <param name="index">Index.</param>
            /// <returns>The Folder pathat index, or empty string..</returns>
            public string this[int index]
            {
                // An index out of range gives string.Empty instead of throwing, so an empty result
                // can mean there is no entry.
                get { return (index >= 0 && index < m_folderPaths.Length) ? m_folderPaths[index] : string.Empty; }
            }

            /// <summary>Removes a folder.</summary>
            /// <param name="name">The name to remove.</param>
            public void Remove(string name)
            {
                // Matching is ordinal and case-sensitive.
                Util.Remove(ref m_folderPaths, name);
            }

            /// <summary>Adds a folder path.</summary>
            /// <param name="name">The name.</param>
            public void Add(string name)
            {
                Util.Add(ref m_folderPaths, name);//each entry is a string no path object
            }
        }


        #endregion RecentFolders


        #region RecentLogicals
        /// <summary>
        /// Defines a list of  file logicals.  
        /// </summary>
        public partial class RecentLogicals
        {
            /// <summary>
            /// Plain strings, matched exactly by Remove and by Add's duplicate check.
            /// </summary>
            private string[] m_logicalNames; //each entry is a string no path object

            /// <summary>
            /// Count of the Logicals in this instance.
            /// </summary>
            public int Count
            {
                get { return m_logicalNames.Length; }
            }

            /// <summary>
            /// Logical indexer.
            /// </summary>
            /// <param name="index">Index.</param>
            /// <returns>logical at index, or empty string.</returns>
            public string this[int index]
            {
                // An index out of range gives string.Empty, as for folders.
                get { return (index >= 0 && index < m_logicalNames.Length) ? m_logicalNames[index] : string.Empty; }
            }

            /// <summary>Removes the specified logical name.</summary>
            /// <param name="name">The logical to remove.</param>
            public void Remove(string name)
            {
                Util.Remove(ref m_logicalNames, name);
            }

            /// <summary>Adds the specified logical name.</summary>
            /// <param name="name">The logical to add.</param>
            public void Add(string name)
            {
                Util.Add(ref m_logicalNames, name);
            }
        }


        #endregion RecentLogicals

        #region RecentFilters
        /// <summary>
        /// Defines a list of file open filterss.  
        /// </summary>
        public partial class RecentFilters
        {
            /// <summary>
            /// Filter strings, most recent first when built through Add.
            /// </summary>
            private string[] m_filters;

            /// <summary>
            /// Count of Filters in this instance.
            /// </summary>
            public int Count
            {
                get { return m_filters.Length; }
            }

            /// <summary>
            /// Filter indexer.
            /// </summary>
            /// <param name="index">Index.</param>
            /// <returns>filter at index, or empty string.</returns>
            public string this[int index]
            {
                // An index out of range gives string.Empty instead of throwing.
                get { return (index >= 0 && index < m_filters.Length) ? m_filters[index] : string.Empty; }
            }

            /// <summary>Removes the specified file open filter.</summary>
            /// <param name="name">The name.</param>
            public void Remove(string name)
            {
                Util.Remove(ref m_filters, name);
            }

            /// <summary>Adds the specified file open filter.</summary>
            /// <param name="name">The name.</param>
            public void Add(string name)
            {
                // An existing equal filter moves to the front; the list never grows past ten.
                Util.Add(ref m_filters, name);
            }
        }



        #endregion RecentFilters
    
		/// <summary>
		/// The properties expose these lists directly, with no copy made.
		/// </summary>
		private RecentFiles			m_recentFiles;
		private RecentFolders		m_recentFolders;
		private RecentFilters		m_recentFilters;
		private RecentLogicals		m_recentLogicals;

		private uint m_fileTypeResourceId;
		private string  m_workSetName;
		private string  m_workSpaceName;
        }
}
