/*
 * Holds one history entry: file path, model name, list index and four icon ids. The internal
 * constructor sets all of them and they are exposed read-only. The only derived value is
 * DisplayFileName, which is computed lazily from the path.
 */
using System;
using System.IO;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// Provides information about a previously accessed file in History.
    /// </summary>
    public class ViewGroupHistoryEntry
    {
        private string m_fileName;
        private string m_displayFileName;
        private string m_modelName;
        private int m_baseIconId;
        private int m_isEncryptedIconId;
        private int m_isSignedIconId;
        private int m_is2dIconId;
        private int m_index;

        /// <summary>
        /// Stores the values as given, without checks; the display name is left unset and filled in
        /// on first read.
        /// </summary>
        internal ViewGroupHistoryEntry(string fileName, string modelName, int index, int baseIconId, int isEncryptedIconId, int isSignedIconId, int is2dIconId)
        {
            m_fileName = fileName;
            m_modelName = modelName;
            m_index = index;

            m_baseIconId = baseIconId;
            m_isEncryptedIconId = isEncryptedIconId;
            m_isSignedIconId = isSignedIconId;
            m_is2dIconId = is2dIconId;
        }

        public string FileName
        {
            get { return m_fileName; }
        }
        public string DisplayFileName
        {
            get
            {
                // A blank display name is derived from the path on read and then cached; for
                // example, C:\work\site.dgn gives site.dgn. If the path is also blank, the unset
                // value, null, is returned, and the next read tries again.
                if (string.IsNullOrWhiteSpace(m_displayFileName))
                {
                    if (!string.IsNullOrWhiteSpace(m_fileName))
                        m_displayFileName = Path.GetFileName(m_fileName);
                }

                return m_displayFileName;
            }
        }
        public string ModelName
        {
            get { return m_modelName; }
        }
        public int Index
        {
            get { return m_index; }
        }
        public int BaseIconId
        {
            get { return m_baseIconId; }
        }
        public int IsEncryptedIconId
        {
            get { return m_isEncryptedIconId; }
        }
        public int IsSignedIconId
        {
            get { return m_isSignedIconId; }
        }
        public int Is2dIconid
        {
            get { return m_is2dIconId; }
        }
    }
}
