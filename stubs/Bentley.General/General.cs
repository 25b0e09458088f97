// Stand-in for the CAD host maker's general managed library: the process-wide singleton map shared by
// app domains, standard file locations, and hashing helpers.
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Bentley.General
{
    public interface ISingletonMap
    {
        object GetData(object key);
        void SetData(object key, object value);
    }

    public static class Switchboard
    {
        class LocalMap : ISingletonMap
        {
            readonly Hashtable m_table = new Hashtable();
            public object GetData(object key) { return m_table[key]; }
            public void SetData(object key, object value) { m_table[key] = value; }
        }

        static ISingletonMap s_map;
        static FileLocations.IFileLocations s_locations;

        public static ISingletonMap SingletonMap
        {
            get { return s_map ?? (s_map = new LocalMap()); }
        }

        public static void RecordProcessSingletonMapInCurrentAppDomain(ISingletonMap map)
        {
            s_map = map;
        }

        public static void SetStandardFileLocations(FileLocations.IFileLocations locations, bool replace, bool createFolders)
        {
            if (replace || null == s_locations)
                s_locations = locations;
        }

        public static FileLocations.IFileLocations StandardFileLocations
        {
            get { return s_locations ?? (s_locations = new TempLocations()); }
        }

        class TempLocations : FileLocations.IFileLocations
        {
            static string Under(string name)
            {
                string path = Path.Combine(Path.GetTempPath(), name);
                Directory.CreateDirectory(path);
                return path;
            }
            public string UserApplicationDataPath { get { return Under("cadhost-user"); } }
            public string LocalUserApplicationDataPath { get { return Under("cadhost-localuser"); } }
            public string CommonApplicationDataPath { get { return Under("cadhost-common"); } }
            public string LocalUserTemporaryPath { get { return Under("cadhost-temp"); } }
        }
    }

    public static class Hash
    {
        static byte[] MD5Of(string text)
        {
            using (MD5 md5 = MD5.Create())
                return md5.ComputeHash(Encoding.Unicode.GetBytes(text));
        }

        public static string FileSystemSafeMD5String(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5Of(text))
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public static int HighOrderIntFromMD5(string text)
        {
            byte[] h = MD5Of(text);
            return (h[0] << 24) | (h[1] << 16) | (h[2] << 8) | h[3];
        }
    }
}

namespace Bentley.General.Win32
{
    public static class Kernel32
    {
        /// <summary>
        /// Unlike the Win32 GetLongPathName, this stub only makes the path absolute against the
        /// current directory: it does not expand short 8.3 names and does not require the path to
        /// exist.
        /// </summary>
        public static string GetLongPathName(string path) { return Path.GetFullPath(path); }
    }
}

namespace Bentley.FileLocations
{
    public interface IFileLocations
    {
        string UserApplicationDataPath { get; }
        string LocalUserApplicationDataPath { get; }
        string CommonApplicationDataPath { get; }
        string LocalUserTemporaryPath { get; }
    }
}
