using System;
using System.Collections;

namespace Bentley.Internal.MstnPlatformNET
{
// Sorts a FileNameList by the full file name.
internal class FileNameListSorter : IComparer
{
    /// <summary>
    /// Fixed at construction. It flips the sign of every result, including the placement of null
    /// entries.
    /// </summary>
    private bool m_ascending;
    
    public FileNameListSorter (bool sortAscending) { m_ascending = sortAscending; }

    /// <summary>
    /// Items that are null or are not FileName (the as casts give null) sort after real entries
    /// when ascending and before them when descending, and two such items compare equal. Otherwise
    /// the two FullName strings are compared with culture-sensitive CompareTo. For example, with
    /// current directory C:\z, b.dgn and C:\a.dgn compare as C:\z\b.dgn against C:\a.dgn.
    /// </summary>
    public virtual int Compare (Object x, Object y)
    {
    FileName fileName1 = x as FileName;
    FileName fileName2 = y as FileName;
    string str1;
    string str2;
    
    if (null == fileName1)
        {
        if (null == fileName2)
            return 0;

        // A positive result places x after y.
        int retVal = 1;
        if (!m_ascending) { retVal = -retVal; }
        return retVal;
        }

    if (null == fileName2)
        {
        int retVal = -1;
        if (!m_ascending) { retVal = -retVal; }
        return retVal;
        }

    str2 = fileName1.FullName;
    str1 = fileName2.FullName;
    
    if (m_ascending)
        { int result = str2.CompareTo (str1); GC.KeepAlive (this);  return result; }
    else
        { int result = str1.CompareTo (str2); GC.KeepAlive (this);  return result; }
    }
}
}
