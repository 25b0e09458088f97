/*
 * Keeps one client manager per process for cloud-hosted model files. The first read of the
 * instance property runs the constructor, which reads the project region and project GUID and then
 * starts native file I/O. Every later read returns that same object. Disposing it tears down the
 * native client manager.
 */
using System;
using Bentley.MstnPlatformNET.Internal;
using Bentley.Exceptions;
using Bentley.DgnPlatformNET;
using System.Windows.Forms;

namespace Bentley.MstnPlatformNET.Internal
{
    public partial class iModel02ClientManager:IDisposable
    {       
        static iModel02ClientManager _iModel02ClientManagerInstance = null;

        unsafe DgnPlatform.DgnFileType* m_Handler;

        string m_region;
        string m_projectGUID;
        string m_iModelGUID;

        iModel02ClientManager()
        {
            m_region = GetProjectRegion();
            m_projectGUID = GetProjectGUID();
            InitializeIModel02FileIO();
        }

        public static iModel02ClientManager iModel02ClientManagerInstance
        {
            get
            {

                if (_iModel02ClientManagerInstance == null)
                {
                    _iModel02ClientManagerInstance = new iModel02ClientManager();
                }

                return _iModel02ClientManagerInstance;
            }
        }

        public bool IsLocalSyncEnabled()
        {
            // True only when local sync is available and the active LOCAL_SYNC_ENABLE parameter is
            // set. Because of the &&, the parameter is not queried when the first check is false.
            return IsLocalSync_Enabled() && mdlParams_getActive(MSParamsID.LOCAL_SYNC_ENABLE);
        }

        //Implement Dispose

        protected virtual void Dispose (bool disposing)
        {
            if (disposing)
            {
                DestroyiModelClientManager();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
