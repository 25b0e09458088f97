using System;

namespace Bentley.Internal.MstnPlatformNET
{
/// <summary>
/// Holds the path exactly as given. Every derived property is recomputed from it on each access, so
/// nothing is cached and the file-system properties reflect the disk at the moment of the call.
/// </summary>
public class FileName
{
    /// <summary>
    /// May be relative. FullName resolves it against the current directory at call time, so the
    /// same object can yield different full names if that directory changes.
    /// </summary>
    private string m_fileName;
    /// <summary>
    /// Caller-owned payload that nothing in this class reads. It starts as null.
    /// </summary>
    private object m_tag;

    public FileName (string fileName)
    {
    m_tag = null;
    m_fileName = fileName;
    }

    /// <summary>
    /// Path.GetFullPath throws on a null or malformed stored name. For example, with current
    /// directory C:\work, a stored name of ..\a.dgn yields C:\a.dgn.
    /// </summary>
    public string FullName { get { string result = System.IO.Path.GetFullPath (m_fileName); GC.KeepAlive (this); return result; } }
    public object Tag { get { return m_tag; } set { m_tag = value; } }
    public string Name { get { string result = System.IO.Path.GetFileName (m_fileName); GC.KeepAlive (this); return result; } }
    /// <summary>
    /// Returns the raw string. FindByName compares against this string, while the sorter compares
    /// FullName.
    /// </summary>
    public string StoredName { get { return m_fileName; } }
    public string NameWithoutExtension { get { string result = System.IO.Path.GetFileNameWithoutExtension (m_fileName); GC.KeepAlive (this); return result; } }
    public string Extension { get { string result = System.IO.Path.GetExtension (m_fileName); GC.KeepAlive (this); return result; } }
    /// <summary>
    /// Path.GetDirectoryName gives null for a root such as C:\ and an empty string for a bare file
    /// name.
    /// </summary>
    public string Directory { get { string result = System.IO.Path.GetDirectoryName (m_fileName); GC.KeepAlive (this); return result; } }
    public bool Exists { get { bool result = System.IO.File.Exists (m_fileName); GC.KeepAlive (this); return result; }}
    /// <summary>
    /// File.GetAttributes throws when the path does not exist, whereas Exists simply returns false,
    /// so check Exists first.
    /// </summary>
    public bool IsReadOnly { get { bool result = (0 != (System.IO.File.GetAttributes (m_fileName) & System.IO.FileAttributes.ReadOnly)); GC.KeepAlive (this); return result; }}
    /// <summary>
    /// Uses the same attribute query as IsReadOnly, so it also works when the stored name is a
    /// directory.
    /// </summary>
    public bool IsDirectory { get { bool result = (0 != (System.IO.File.GetAttributes (m_fileName) & System.IO.FileAttributes.Directory)); GC.KeepAlive (this); return result; }}

    /// <summary>
    /// Returns a new string and leaves the stored name unchanged. For example, a.dgn with .bak
    /// gives a.bak.
    /// </summary>
    public string ChangeExtension (string newExtension) { string result = System.IO.Path.ChangeExtension (m_fileName, newExtension);  GC.KeepAlive (this); return result; }
    /// <summary>
    /// The object still refers to the source path after the copy.
    /// </summary>
    public void Copy (string destFileName, bool allowOverwrite) { System.IO.File.Copy (m_fileName, destFileName, allowOverwrite);  GC.KeepAlive (this); }
    /// <summary>
    /// The object stays usable after the delete, but Exists then reports false.
    /// </summary>
    public void Delete () { System.IO.File.Delete (m_fileName);  GC.KeepAlive (this); }
}
}
