using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Bentley.Internal.MicroStation
{
    internal class FileNameListSorter : IComparer
    {
        private bool m_ascending;
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileNameListSorter([MarshalAs(UnmanagedType.U1)] bool sortAscending)
        {
            this.m_ascending = sortAscending;
        }
        /// <summary>
        /// Compare two objects (FileNames).
        /// </summary>
        /// <param name="x">One FileName.</param>
        /// <param name="y">Another FileName.</param>
        public virtual int Compare(Object x, Object y)
        {
            FileName fName = x as FileName;
            FileName fName1 = y as FileName;
            if (null == fName)
            {
                if (null == fName1)
                    return 0;
                else
                        return ((m_ascending) ? 1 : -1);
            }
            if (null == fName1)
            {
                    return ((m_ascending) ? -1 : 1);
            }
            string xName = fName.FullName;
            string yName = fName1.FullName;
            if (m_ascending)
                return xName.CompareTo(yName);
            else
                return yName.CompareTo(xName); ;
            
        }
    }
    /// <summary>
    /// Class wrapping an array list that holds FileName objects.
    /// </summary>
    [DefaultMember("Item")]
    public class FileNameList : ArrayList
    {
        /// <summary>
        /// Add a FileName to the end of the list.
        /// </summary>
        /// <param name="fileName">The file name to add.</param>
        /// <returns>The index of the inserted value.</returns>
        public int Add(FileName fileName)
        {
            return base.Add(fileName);
        }
        /// <summary>
        /// Find the file name in the list and return it.
        /// </summary>
        /// <param name="fileName">The file name to find.</param>
        /// <returns>The FileName matched, or null if there is no match.</returns>
        public FileName FindByName(string fileName)
        {
            if (Count < 1)
               return null;
           FileInfo currentFile = null;
           bool fNetwork = fileName.StartsWith(@"\\");
           foreach (FileName fName in this)
           {
               // Network drives are tricky to compare by name. So often there are multiple names that point to
               // the same network file. First try to see if its a simple, local file.
               if (fName.StoredName.StartsWith(@"\\") != fNetwork)
                {
                    try
                    {
                        // Lazy-create
                        if (null == currentFile)
                        {
                            currentFile = new FileInfo(fileName);
                        }
                        FileInfo afile = new FileInfo(fName.StoredName); 
                        if (null != currentFile && currentFile.Exists)
                        {
                            // Check lots of properties that give evidence this is the same file
                            if (null != afile && afile.Exists)
                            {
                                if (afile.Length == currentFile.Length)
                                {
                                    if (afile.IsReadOnly == currentFile.IsReadOnly)
                                    {
                                        DateTime creationTime = currentFile.CreationTime;
                                        DateTime equalTime = afile.CreationTime;
                                        if (equalTime == creationTime)
                                        {
                                            DateTime lastWriteTime = currentFile.LastWriteTime;
                                            DateTime eqTime1 = afile.LastWriteTime;
                                            if (eqTime1 == lastWriteTime)
                                            {
                                                if (afile.Attributes == currentFile.Attributes)
                                                {
                                                    // They all pass; assume its the same file
                                                    if (0 == string.Compare(afile.Name, currentFile.Name, StringComparison.InvariantCultureIgnoreCase))
                                                        return fName;
                                                }
                                               
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // sometimes you just can't get to a FileInfo, skip it.
                    }
                }
                if (0 == string.Compare(fName.StoredName, fileName, StringComparison.InvariantCultureIgnoreCase))
                    return fName;
            }
            return null;
        }
        /// <summary>
        /// Insert a FileName at a given index.
        /// </summary>
        /// <param name="index">The index at which to place the value.</param>
        /// <param name="fileName">The file name to insert.</param>
        [SuppressMessage("Microsoft.Usage", "CA2226:OperatorOverloadsHaveNamedAlternates")]
        public void Insert(int index, FileName fileName)
        {
            base.Insert(index, fileName);
        }
        /// <summary>
        /// Remove a FileName from the list.
        /// </summary>
        /// <param name="fileName">The file name to remove.</param>
        public void Remove(FileName fileName)
        {
            base.Remove(fileName);
        }
        /// <summary>
        /// Sort the list.
        /// </summary>
        public override void Sort()
        {
            if (Count > 1)
                this.Sort(true);
        }
        /// <summary>
        /// Sort the list.
        /// </summary>
        /// <param name="sortAscending">Whether to sort ascending (A-Z or 0-9) else will sort descending (Z-A or 9-0).</param>
        public void Sort([MarshalAs(UnmanagedType.U1)] bool sortAscending)
        {
            if (this.Count > 1)
            {
                IComparer comparer = new FileNameListSorter(sortAscending);
                base.Sort(comparer);
            }
        }
    }
}
