/*
 * Data holder for one iModel change set. The constructor assigns its five arguments to the public
 * fields in the same order, and the fields stay writable after construction.
 */
namespace Bentley.MstnPlatformNET.Internal
    {
    public class iModelChangeManaged
        {
        public string m_iModelid;
        public string m_changeSetid;
        public string m_filename;
        public string m_changesetDescr;
        public string m_author;
        
        public iModelChangeManaged (string iModelid, string changeSetid, string filename, string changesetDescr, string author)
            {
            m_iModelid = iModelid;
            m_changeSetid = changeSetid;
            m_filename = filename;
            m_changesetDescr = changesetDescr;
            m_author = author;
            }
        }
    }
