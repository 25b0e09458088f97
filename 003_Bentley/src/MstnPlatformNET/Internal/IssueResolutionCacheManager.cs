/*
 * Keeps one shared, process-wide cache of punch-list issues for the open design file and calls the
 * cloud issue service over HTTP. GetResponse builds every request from the service base URL, an
 * optional repository path and a delegated token. SendRequest, GetResponseString and DownloadFile
 * each read that response stream in their own way. Issue lists are keyed by model name and marker
 * pointers by issue instance id, and UpdateMarker needs a marker already registered under the
 * issue's id. ClearPunchItems and UploadPunchItems walk the cached EC instances and act on the
 * punch item mapped to each instance id.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Bentley.Connect.Client;
using System.IO;
using Bentley.DgnPlatform;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatform;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.EC.Persistence.Query;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Operations;

namespace Bentley.MstnPlatformNET.Internal
{
    public partial class IssueResolutionCacheManager : IDisposable
    {
        /// <summary>
        /// Backing field for the lazily created shared instance that GetManager returns.
        /// </summary>
        private static IssueResolutionCacheManager m_issueResolutionCacheManager = null;
        /// <summary>
        /// ReleaseResources removes this listener from the workspace event monitor and then frees
        /// it.
        /// </summary>
        private unsafe IssueResolutionWorkSetEventListener* m_workSetEventHandler = null;
        private unsafe HUDMarkerCategory* m_markupHUDMarkerCategory = null;
        private Dictionary<string, List<DesignModelIssue>> m_CurrentFileIssues; //Storage for current file specific design model issues
        /// <summary>
        /// UpdateMarker reads this map with the indexer, so an instance id that was never added
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, IntPtr> m_CurrentFileMarkers; //Storage for current file specific markers 
        private Connect.Client.API.V1.ConnectClientAPI m_connectApi; //storage for the current issue resolution user connect API.
        private DgnDocumentMoniker m_markupXMLMoniker; // Storage for Markup VanillaECSchema XMLFile
        private DgnDocumentMoniker m_formDefXMLMoniker; // Storage for form definition XMLFile

        /// <summary>
        /// Both IsPropertyVisible and GetPropertyDisplayLabel iterate this list without a null
        /// check.
        /// </summary>
        private List<PunchItemFormProperty> m_punchItemsFormProperty;

        //Map of the PunchItemECInstance with the DesignModelIssue.
        private Dictionary<string, PunchItem> m_punchItemMap;
        /// <summary>
        /// The InstanceId of each cached instance is the key passed to GetPunchItem when clearing
        /// or uploading.
        /// </summary>
        private IEnumerable<IECInstance> m_punchItemECInstances;
        private HttpStatusCode m_lastResponseStatus; // Status of the most recent response returned by GetResponse

        /// <summary>
        /// Returns the response stream, or null when the request can't be created or no response
        /// arrives at all.
        /// </summary>
        private Stream GetResponse(string repository, string method, string url, string data)
        {
            string action = GetBuddyUrl();
            if (!string.IsNullOrEmpty(repository))
            {
                // For example, repository "R" and url "/Issue" give base +
                // "/v2.3/Repositories/R/Issue". An empty repository appends url directly to the
                // base URL.
                action += "/v2.3/Repositories/" + repository + url;
            }
            else
            {
                action += url;
            }

            HttpWebRequest request = null;
            // The token is requested for the same base URL and is sent as "Token <value>" in the
            // Authorization header.
            string token = m_connectApi.GetSerializedDelegateSecurityToken(GetBuddyUrl());
            try
            {
                request = (HttpWebRequest)WebRequest.Create(action);
                request.Method = method;
                request.ContentType = "application/json";
                request.Headers.Add("Authorization", "Token " + token);
                request.Accept = "*/*";
            }
            catch (WebException)
            {
                return null;
            }

            // A body is written only when data is non-null, so downloads pass null. Closing the
            // writer also closes the request stream before the response is requested.
            if (data != null)
            {
                Stream requestStream = request.GetRequestStream();
                if (requestStream != null)
                {
                    StreamWriter sw = new StreamWriter(requestStream);
                    sw.Write(data);
                    sw.Close();
                }
            }

            HttpWebResponse response = null;

            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // HTTP error statuses raise WebException, and taking ex.Response keeps the error
                // body. Callers therefore get a stream for failed requests too, and null only when
                // no response exists.
                response = (HttpWebResponse)ex.Response;
            }

            if (response == null)
            {
                return null;
            }

            m_lastResponseStatus = response.StatusCode;
            return response.GetResponseStream();
        }


        private DgnDocumentMoniker FormDefinitionXMLFile
        {
            get { return m_formDefXMLMoniker; }
            set { m_formDefXMLMoniker = value; }
        }
        /// <summary>
        /// Asks for the selected view among the last updated ones. If the result is negative, it
        /// turns on view zero and asks once more.
        /// </summary>
        public static unsafe int GetSelectedView()
        {
            int selectView = Module1.mdlView_getSelected(Module1.mdlView_getLastUpdated());
            if (selectView < 0)
            {
                Module1.mdlView_turnOn(0); // select view zero
                selectView = Module1.mdlView_getSelected(Module1.mdlView_getLastUpdated());
            }
            return selectView;
        }

        /// <summary>
        /// Always reports true. GC.KeepAlive keeps this instance reachable until the native call
        /// has returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CaptureActiveView(string fileName)
        {
            Module1.mdlView_captureDgnFile(fileName);
            GC.KeepAlive(this);
            return true;
        }
        /// <summary>
        /// Wraps the native active-model and master-file handles as managed objects and returns
        /// their names through the ref parameters.
        /// </summary>
        public unsafe void GetActiveDgnModelInfo(ref string fileName, ref string modelName)
        {
            DgnModel activeDgnModel = DgnModelRef.GetModelRef((IntPtr)(void*)Module1.mdlModelRef_getActive()).GetDgnModel();
            modelName = activeDgnModel.ModelName;
            DgnFile file = DgnFile.GetDgnFile((IntPtr)(void*)Module1.mdlDgnFileObj_getMasterFile());
            fileName = file.GetFileName();
            GC.KeepAlive(this);
        }

        public static IssueResolutionCacheManager GetManager()
        {
            if (null == m_issueResolutionCacheManager)
            {
                m_issueResolutionCacheManager = new IssueResolutionCacheManager();
            }
            return m_issueResolutionCacheManager;
        }

        public Connect.Client.API.V1.ConnectClientAPI GetConnectClientAPi()
        {
            return m_connectApi;
        }

        public string GetMarkupPluginRepository()
        {
            return "MarkupServiceV2.0--default";
        }

        public string GetIssuePluginRepository()
        {
            return "IssuePluginV1.1--default";
        }

        /// <summary>
        /// Parses the body as a JSON object and returns the children of its first property's value.
        /// For example, {"instances":[a,b]} yields a JEnumerable over a and b, which is boxed
        /// because it is a struct. Returns null when there is no stream or no value.
        /// </summary>
        public ValueType SendRequest(string repository, string method, string url, string data)
        {
            Stream stream = GetResponse(repository, method, url, data);
            if (stream == null)
            {
                return null;
            }

            string body;
            using (StreamReader reader = new StreamReader(stream))
            {
                body = reader.ReadToEnd();
            }

            using (var iter1 = ((JContainer)JObject.Parse(body)).Children().GetEnumerator())
            {
                while (iter1.MoveNext())
                {
                    using (var iter2 = ((IEnumerable<JToken>)iter1.Current).GetEnumerator())
                    {
                        while (iter2.MoveNext())
                        {
                            JToken v = iter2.Current;

                            if (v != null)
                            {
                                return v.Children();
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the comment and attachment caches of every mapped item, then drops the map and
        /// the instance list. Nothing happens when the instance list is null.
        /// </summary>
        public void ClearPunchItems()
        {
            if (m_punchItemECInstances != null)
            {
                foreach (IECInstance ecInstance in m_punchItemECInstances)
                {
                    if (ecInstance != null)
                    {
                        // Get punch item
                        PunchItem punchItem = GetPunchItem(ecInstance.InstanceId);
                        if (punchItem != null)
                        {
                            // Clear comments cache
                            punchItem.ClearPunchComments();
                            // Clear attachments cache
                            punchItem.ClearPunchAttachments();
                        }
                    }
                }

                if (m_punchItemMap != null)
                {
                    IDisposable disposableMap = m_punchItemMap as IDisposable;
                    if (disposableMap != null)
                    {
                        disposableMap.Dispose();
                    }
                    m_punchItemMap = null;
                }

                if (m_punchItemECInstances != null)
                {
                    IDisposable disposableInstances = m_punchItemECInstances as IDisposable;
                    if (disposableInstances != null)
                    {
                        disposableInstances.Dispose();
                    }
                    m_punchItemECInstances = null;
                }
            }
        }

        /// <summary>
        /// Deletes any existing file first, so a failed download leaves nothing at fileName. An
        /// error response status is reported as DownLoadFailed and its body is not saved.
        /// </summary>
        public DownloadIRSStatus DownloadFile(string repository, string method, string url, string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            Stream stream = GetResponse(repository, method, url, null);
            if (stream == null)
            {
                return DownloadIRSStatus.DownLoadFailed;
            }
            if ((int)m_lastResponseStatus < 200 || (int)m_lastResponseStatus > 299)
            {
                stream.Close();
                return DownloadIRSStatus.DownLoadFailed;
            }

            // Read the file in small chunks
            var bytes = new byte[4096];
            var memoryStream = new MemoryStream();

            int length;
            // Read returns 0 at the end of the stream. The final zero-length Write does nothing,
            // and then the loop exits.
            using (stream)
            {
                do
                {
                    length = stream.Read(bytes, 0, bytes.Length);
                    memoryStream.Write(bytes, 0, length);
                } while (length != 0);
            }

            // The whole response is buffered in memory and then written in one pass. An
            // IOException while writing also maps to DownLoadFailed.
            try
            {
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    memoryStream.WriteTo(fileStream);
                }
                memoryStream.Close();
            }
            catch (IOException)
            {
                return DownloadIRSStatus.DownLoadFailed;
            }

            return DownloadIRSStatus.Success;
        }

        /// <summary>
        /// Uploads the comments of each cached item found by instance id, and a null cache counts
        /// as success. The first exception stops the loop and returns Error, so later items are not
        /// uploaded.
        /// </summary>
        public UploadIRSStatus UploadPunchItems()
        {
            try
            {
                if (m_punchItemECInstances == null)
                {
                    return UploadIRSStatus.Success;
                }

                foreach (IECInstance ecInstance in m_punchItemECInstances)
                {
                    if (ecInstance != null)
                    {
                        // Get punch item
                        PunchItem punchItem = GetPunchItem(ecInstance.InstanceId);
                        if (punchItem != null)
                        {
                            punchItem.UploadPunchItemComments();
                        }
                    }
                }
            }
            catch (Exception)
            {
                return UploadIRSStatus.Error;
            }
            return UploadIRSStatus.Success;
        }

        public string GetResponseString(string repository, string method, string url, JObject data)
        {
            try
            {
                // Returns "" when there is no project or no stream, and null if anything throws,
                // so callers must handle both.
                if (string.IsNullOrEmpty(ProjectGUID))
                {
                    return "";
                }

                string markupPluginRepository = GetManager().GetMarkupPluginRepository();
                // Always queries the markup repository with an OData filter on ProjectGUID. The
                // filter is escaped, so for example spaces become %20.
                Stream stream = GetResponse(markupPluginRepository, "GET", "/Markup/Issue?$filter=" + Uri.EscapeDataString(string.Format("ProjectId eq '{0}'", ProjectGUID)), null);


                if (stream == null)
                {
                    return "";
                }

                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public List<PunchItemFormProperty> GetPunchItemFormProperties()
        {
            return m_punchItemsFormProperty;
        }

        /// <summary>
        /// Uses string.Compare, which is culture-sensitive and case-sensitive. A key counts as
        /// visible only when it is listed in the form properties.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsPropertyVisible(string propKey)
        {
            foreach (PunchItemFormProperty punchItemFormProperty in m_punchItemsFormProperty)
            {
                if (string.Compare(propKey, punchItemFormProperty.PropertyKey) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the display name of the first form property whose key matches, or "" when none
        /// matches.
        /// </summary>
        public string GetPropertyDisplayLabel(string propKey)
        {
            foreach (PunchItemFormProperty punchItemFormProperty in m_punchItemsFormProperty)
            {
                if (string.Compare(propKey, punchItemFormProperty.PropertyKey) == 0)
                {
                    return punchItemFormProperty.DisplayName;
                }
            }
            return "";
        }

        public IEnumerable<IECInstance> GetCacheECInstances()
        {
            return m_punchItemECInstances;
        }

        /// <summary>
        /// Resolves the service base URL by its registered name. Every request URL and the security
        /// token are derived from it.
        /// </summary>
        public string GetBuddyUrl()
        {
            string value = m_connectApi.GetBuddiUrl("Mobile.PunchListWsg");
            return value;
        }

        /// <summary>
        /// Copies the issue's properties onto its native marker and skips a zero pointer. The
        /// issue's InstanceId must already be in the marker map.
        /// </summary>
        public unsafe void UpdateMarker(DesignModelIssue designModelIssues)
        {
            if (m_CurrentFileMarkers != null)
            {
                IntPtr refParam = m_CurrentFileMarkers[designModelIssues.InstanceId];
                if (!(refParam == IntPtr.Zero))
                {
                    // Get the HUDMarkerRef for the Id.
                    Module1.IssueResolutionHUDMarker_fromECProperties((IssueResolutionHUDMarker*)refParam.ToPointer(), designModelIssues);
                    GC.KeepAlive(this);
                }
            }
        }

        /// <summary>
        /// Creates the dictionary and the per-model list on first use. Null model names are
        /// ignored, and duplicate issues are appended as well.
        /// </summary>
        public void AddDesignModelIssue(string modelName, DesignModelIssue designModelIssues)
        {
            if (modelName != null)
            {
                if (m_CurrentFileIssues == null)
                {
                    m_CurrentFileIssues = new Dictionary<string, List<DesignModelIssue>>();
                }
                if (m_CurrentFileIssues.ContainsKey(modelName))
                {
                    m_CurrentFileIssues[modelName].Add(designModelIssues);
                }
                else
                {
                    List<DesignModelIssue> list = new List<DesignModelIssue>();
                    list.Add(designModelIssues);
                    m_CurrentFileIssues[modelName] = list;
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes alter the cache. Returns null
        /// for a null or unknown model name.
        /// </summary>
        public List<DesignModelIssue> GetDesignModelIssue(string modelName)
        {
            if (modelName == null)
            {
                return null;
            }
            Dictionary<string, List<DesignModelIssue>> currentFileIssues = m_CurrentFileIssues;
            if (currentFileIssues != null && currentFileIssues.ContainsKey(modelName))
            {
                return m_CurrentFileIssues[modelName];
            }
            return null;
        }

        /// <summary>
        /// Empties both maps but keeps the dictionaries. Only the marker pointers are removed from
        /// the map here.
        /// </summary>
        public void ResetCurrentFileIssues()
        {
            Dictionary<string, List<DesignModelIssue>> currentFileIssues = m_CurrentFileIssues;
            if (currentFileIssues != null)
            {
                currentFileIssues.Clear();
            }
            Dictionary<string, IntPtr> currentFileMarkers = m_CurrentFileMarkers;
            if (currentFileMarkers != null)
            {
                currentFileMarkers.Clear();
            }
        }

        public DgnDocumentMoniker SchemaFile
        {
            get { return m_markupXMLMoniker; }
            set { m_markupXMLMoniker = value; }
        }

        /// <summary>
        /// Disposes the client API, then unregisters the listener before deleting it. This order
        /// keeps the monitor from holding a deleted listener.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            Connect.Client.API.V1.ConnectClientAPI connectApi = m_connectApi;
            if (connectApi != null)
            {
                // Dispose ConnectClientAPI
                ((IDisposable)connectApi).Dispose();
            }
            Module1.WorkspaceEventMonitor_removeEventListener(Module1.WorkspaceEventMonitor_getInstance(), (IWorkSpaceEventListener*)m_workSetEventHandler);
            Module1.delete((void*)m_workSetEventHandler, 8uL);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Resources are released only when disposing is true.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
