using System;
using System.Collections;

namespace Bentley.Internal.MstnPlatformNET {
    #region FileNameList
    /// <summary>
    /// FileNameList class to hold a list of FileNames
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class FileNameList : System.Collections.ArrayList {
        /// <summary>
        /// Add a FileName to the list
        /// </summary>
        /// <param name="fileName">the FileName</param>
        public int Add(FileName fileName) {
            return base.Add(fileName);
        }
        /// <summary>
        /// Search for a FileName in the list
        /// </summary>
        /// <param name="fileName">the filename to look for</param>
        /// <returns>found name or null</returns>
        public FileName FindByName(string fileName) {
            //  nothing to search results found
            if (this.Count < 1) {
                return null;
            }

            bool bUNCstyleSpecifiedName = fileName.StartsWith(@"\\");

            // lazy init
            System.IO.FileInfo specInfo = null;

            // search for the name in our list
            foreach (FileName listFileName in this) {
                bool bUNCstyleListName = listFileName.StoredName.StartsWith (@"\\");
                if (bUNCstyleListName != bUNCstyleSpecifiedName) {
                    // handle comparison of network drive names and UNC fully specified names AKA unresolvedName
                    try {
                        if (null == specInfo)
                            specInfo = new System.IO.FileInfo (fileName);
                        System.IO.FileInfo listNameInfo = new System.IO.FileInfo (listFileName.StoredName);
                        if (specInfo != null && specInfo.Exists) {
                            if (listNameInfo != null  &&
                                listNameInfo.Exists   &&
                                listNameInfo.Length == specInfo.Length &&
                                listNameInfo.IsReadOnly == specInfo.IsReadOnly &&
                                listNameInfo.CreationTime == specInfo.CreationTime &&
                                listNameInfo.LastWriteTime == specInfo.LastWriteTime &&
                                listNameInfo.Attributes == specInfo.Attributes &&
                                0 == string.Compare (listNameInfo.Name, specInfo.Name, StringComparison.InvariantCultureIgnoreCase)) {
                                // it"s the same file
                                    return listFileName;
                                }
                            }
                        }                                  
                    catch  (System.Exception) {}
                    continue;
                    }

                // the original remains the default
                if (0 == string.Compare (listFileName.StoredName, fileName, StringComparison.InvariantCultureIgnoreCase))
                    return listFileName;
                }
            return null;
            }

        /// <summary>
        /// Insert a FileName into the list at the given index
        /// </summary>
        /// <param name="index">index to add FileName</param>
        /// <param name="fileName">FileName to add</param>
        public void Insert(int index, FileName fileName) {
            base.Insert(index, fileName);
        }
        /// <summary>
        /// Remove the given FileName from the list
        /// </summary>
        /// <param name="fileName">the FileName to remove</param>
        public void Remove(FileName fileName) {
            base.Remove(fileName);
        }
        /// <summary>
        /// Sort the list using FileNameListSorter
        /// </summary>
        public override void Sort() {
            if (this.Count > 1)
                this.Sort(true);
        }
        /// <summary>
        /// Sort the list using FileNameListSorter with the option of sorting ascending or descending
        /// </summary>
        /// <param name="sortAscending">sort ascending if true</param>
        public void Sort([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool sortAscending) {
            if (this.Count > 1) {
                IComparer fns = new FileNameListSorter(sortAscending);
                base.Sort(fns);
            }
        }
    }
    #endregion
}
