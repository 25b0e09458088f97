/*
 * The members of the issue resolution cache manager that its file calls but does not hold: the
 * constructor, the project of the active work set, looking up a cached punch item, and the status
 * values of downloads and uploads.
 */
using System.Collections.Generic;
using Bentley.Connect.Client.API.V1;

namespace Bentley.MstnPlatformNET.Internal
{
    public enum DownloadIRSStatus
    {
        Success = 0,
        Error = 1,
        DownLoadFailed = 2,
    }

    public enum UploadIRSStatus
    {
        Success = 0,
        Error = 1,
        UpLoadFailed = 2,
    }

    public partial class IssueResolutionCacheManager
    {
        private IssueResolutionCacheManager()
        {
            m_connectApi = new ConnectClientAPI();
            m_punchItemsFormProperty = new List<PunchItemFormProperty>();
        }

        /// <summary>
        /// The cloud project the active work set is connected to; null when it is connected to none.
        /// </summary>
        private string ProjectGUID
        {
            get { return global::Module1.s_connectedProjectGuid; }
        }

        private PunchItem GetPunchItem(string instanceId)
        {
            PunchItem punchItem;
            if (m_punchItemMap != null && instanceId != null && m_punchItemMap.TryGetValue(instanceId, out punchItem))
                return punchItem;
            return null;
        }
    }
}
