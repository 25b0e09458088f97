/*
 * Holds the settings for converting a project configuration to a work set as plain read-write
 * properties, with no validation. The constructor sets every string to "" and FolderMapp to an
 * empty dictionary, so none of them reads as null unless a caller assigns null. CopyFiles starts
 * false.
 */
using System.Collections.Generic;

namespace Bentley.MstnPlatformNET
{
    public class ProjectToWorkSetConvertorModel
    {
        private string m_userCfgFile;
        private string m_userName;
        private string m_pCFFile;
        private string m_projectName;
        private string m_vSiWorkSpaceLocation;
        private bool m_copyFiles;
        /// <summary>
        /// String-to-string folder mapping. Its setter replaces the whole dictionary and does not
        /// merge entries into it.
        /// </summary>
        private Dictionary<string, string> m_folderMapp;

        public ProjectToWorkSetConvertorModel()
        {
            this.m_userName = "";
            this.m_vSiWorkSpaceLocation = "";
            this.m_projectName = "";
            this.m_pCFFile = "";
            this.m_userCfgFile = "";
            this.m_folderMapp = new Dictionary<string, string>();
        }

        public string UserCfgFile
        {
            get
            {
                return this.m_userCfgFile;
            }
            set
            {
                this.m_userCfgFile = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.m_userName;
            }
            set
            {
                this.m_userName = value;
            }
        }

        public string ProjectPCFFile
        {
            get
            {
                return this.m_pCFFile;
            }
            set
            {
                this.m_pCFFile = value;
            }
        }

        public string ProjectName
        {
            get
            {
                return this.m_projectName;
            }
            set
            {
                this.m_projectName = value;
            }
        }

        public string V8iWorkSpaceLocation
        {
            get
            {
                return this.m_vSiWorkSpaceLocation;
            }
            set
            {
                this.m_vSiWorkSpaceLocation = value;
            }
        }

        public bool CopyFiles
        {
            get
            {
                return this.m_copyFiles;
            }
            set
            {
                this.m_copyFiles = value;
            }
        }

        /// <summary>
        /// The getter returns the live dictionary, so entries added through it change this model
        /// directly.
        /// </summary>
        public Dictionary<string, string> FolderMapp
        {
            get
            {
                return this.m_folderMapp;
            }
            set
            {
                this.m_folderMapp = value;
            }
        }
    }
}
