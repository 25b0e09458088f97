/*
 * Keeps the add-in's single cache of design-review issues, their on-screen markers and punch-list
 * items, and talks to the cloud service over HTTP. GetResponse builds every request: it takes the
 * service base URL, appends a repository path, attaches a delegate token and returns the raw
 * response stream. SendRequest parses that stream as JSON, GetResponseString reads it as text and
 * DownloadFile copies it to disk. Issues are grouped by model name and markers are keyed by issue
 * instance id, and ResetCurrentFileIssues empties both together. Punch items are reached through
 * their EC instances, so clearing and uploading act only while that collection is loaded.
 */
using Bentley.Connect.Client.API;
using Bentley.Connect.Client.API.V1;
using Bentley.DgnPlatformNET;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.MstnPlatformNET.Internal
{
    public partial class IssueResolutionCacheManager : IDisposable
    {
        /// <summary>
        /// Created lazily by GetManager and shared by every caller after that.
        /// </summary>
        private static IssueResolutionCacheManager m_issueResolutionCacheManager;
        private unsafe IssueResolutionWorkSetEventListener* m_workSetEventHandler;
        private unsafe Bentley.DgnPlatform.HUDMarkerCategory* m_markupHUDMarkerCategory;
        /// <summary>
        /// Issues grouped by model name; the dictionary is created by the first
        /// AddDesignModelIssue, so it can be null before that.
        /// </summary>
        private Dictionary<string, List<DesignModelIssue>> m_CurrentFileIssues;
        /// <summary>
        /// Native marker pointers keyed by issue InstanceId; UpdateMarker treats each value as an
        /// IssueResolutionHUDMarker pointer and skips IntPtr.Zero entries.
        /// </summary>
        private Dictionary<string, IntPtr> m_CurrentFileMarkers;
        private ConnectClientAPI m_connectApi;
        private DgnDocumentMoniker m_markupXMLMoniker;
        private DgnDocumentMoniker m_formDefXMLMoniker;
        private List<PunchItemFormProperty> m_punchItemsFormProperty;
        /// <summary>
        /// Punch items keyed by id; ClearPunchItems sets this to null.
        /// </summary>
        private Dictionary<string, PunchItem> m_punchItemMap;
        /// <summary>
        /// EC instances whose InstanceId selects a punch item; null means nothing is loaded and
        /// makes the clear and upload loops do nothing.
        /// </summary>
        private IEnumerable<Bentley.ECObjects.Instance.IECInstance> m_punchItemECInstances;
        private HttpStatusCode m_lastResponseStatus; // Status of the most recent response returned by GetResponse

        /// <summary>
        /// Returns the response body stream, or null when the request can't be built or no response
        /// arrives. An HTTP error status still yields a stream, because the WebException's Response
        /// is used, so a non-null result does not mean success. The caller owns the returned
        /// stream.
        /// </summary>
        private Stream GetResponse(string repository, string method, string url, string data)
        {
            Stream str;
            string buddyUrl = this.GetBuddyUrl();
            // Example: repository IssuePluginV1.1--default with url /Issue gives base +
            // /v2.3/Repositories/IssuePluginV1.1--default/Issue; with no repository the url is
            // appended as is and must carry its own path.
            if (!string.IsNullOrEmpty(repository))
            {
                buddyUrl = buddyUrl + "/v2.3/Repositories/" + repository + url;
            }
            else
            {
                buddyUrl = buddyUrl + url;
            }
            HttpWebRequest webRequest = null;
            // The token is requested for the base URL alone, not the full request URL, and it is
            // fetched before the request object exists.
            string serializedDelegateSecurityToken = this.m_connectApi.GetSerializedDelegateSecurityToken(this.GetBuddyUrl());
            try
            {
                webRequest = (HttpWebRequest)WebRequest.Create(buddyUrl);
                webRequest.Method = method;
                webRequest.ContentType = "application/json";
                webRequest.Headers.Add("Authorization", "Token " + serializedDelegateSecurityToken);
                webRequest.Accept = "*/*";
            }
            catch (WebException webException1)
            {
                GC.KeepAlive(this);
                str = null;
                return str;
            }
            // A body is written only when data is non-null; GET calls pass null, so no request
            // stream is opened, and HttpWebRequest would reject one for GET.
            if (data != null)
            {
                Stream requestStream = webRequest.GetRequestStream();
                if (requestStream != null)
                {
                    StreamWriter streamWriter = new StreamWriter(requestStream);
                    streamWriter.Write(data);
                    // Closing the writer flushes the body and closes the request stream, which has
                    // to happen before GetResponse sends the request.
                    streamWriter.Close();
                }
            }
            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)webRequest.GetResponse();
            }
            catch (WebException webException2)
            {
                // On a protocol error the server's response is still available here; when there is
                // no response at all, such as a name-resolution failure, this is null and the
                // method returns null.
                response = (HttpWebResponse)webException2.Response;
            }
            if (response == null)
            {
                GC.KeepAlive(this);
                return null;
            }
            m_lastResponseStatus = response.StatusCode;
            Stream responseStream = response.GetResponseStream();
            // GC.KeepAlive(this), used throughout this class, keeps the instance reachable up to
            // this point so it can't be collected while the call is still working.
            GC.KeepAlive(this);
            return responseStream;
        }

        private DgnDocumentMoniker FormDefinitionXMLFile
        {
            get
            {
                return this.m_formDefXMLMoniker;
            }
            set
            {
                this.m_formDefXMLMoniker = value;
            }
        }

        /// <summary>
        /// Returns the index from viewManager_getSelectedViewIndex(viewManager_getInstance()); if it is negative, view 0 is turned on and the lookup
        /// runs once more, and that second result is returned even if it is still negative.
        /// </summary>
        public static unsafe int GetSelectedView()
        {
            int viewIndex = global::Module1.viewManager_getSelectedViewIndex(global::Module1.viewManager_getInstance());
            if (viewIndex < 0)
            {
                global::Module1.mdlView_turnOn(0);
                viewIndex = global::Module1.viewManager_getSelectedViewIndex(global::Module1.viewManager_getInstance());
            }
            return viewIndex;
        }

        /// <summary>
        /// Passes fileName to selectedView_saveImage and returns true whatever selectedView_saveImage did.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CaptureActiveView(string fileName)
        {
            global::Module1.selectedView_saveImage(fileName);
            GC.KeepAlive(this);
            return true;
        }

        /// <summary>
        /// Overwrites both ref arguments and ignores their incoming values. The model comes from
        /// the pointer that activeDesign_getModel returns and the file from the pointer that activeDesign_getFile returns.
        /// </summary>
        public unsafe void GetActiveDgnModelInfo(ref string fileName, ref string modelName)
        {
            DgnModel model = DgnModelRef.GetModelRef((IntPtr)global::Module1.activeDesign_getModel()).GetDgnModel();
            modelName = model.ModelName;
            Bentley.DgnPlatformNET.DgnFile file = Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)global::Module1.activeDesign_getFile());
            fileName = file.GetFileName();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance afterwards,
        /// so all cache state lives in one object.
        /// </summary>
        public static IssueResolutionCacheManager GetManager()
        {
            if (null == m_issueResolutionCacheManager)
            {
                m_issueResolutionCacheManager = new IssueResolutionCacheManager();
            }
            return m_issueResolutionCacheManager;
        }

        public ConnectClientAPI GetConnectClientAPi()
        {
            return this.m_connectApi;
        }

        /// <summary>
        /// Fixed repository id that GetResponse inserts after /v2.3/Repositories/.
        /// </summary>
        public string GetMarkupPluginRepository()
        {
            return "MarkupServiceV2.0--default";
        }

        /// <summary>
        /// Issue counterpart of GetMarkupPluginRepository, used the same way as a path segment.
        /// </summary>
        public string GetIssuePluginRepository()
        {
            return "IssuePluginV1.1--default";
        }

        /// <summary>
        /// Parses the body as a JSON object and returns the children of its first property's value,
        /// boxed because JEnumerable is a struct. Example: for {"instances":[{...},{...}]} the
        /// value is the array, so its two objects come back. Returns null when there is no response
        /// or the object has no properties. A body that isn't a JSON object makes JObject.Parse
        /// throw.
        /// </summary>
        public ValueType SendRequest(string repository, string method, string url, string data)
        {
            Stream responseStream = this.GetResponse(repository, method, url, data);
            if ((object)responseStream == null)
                return null;
            string body;
            using (StreamReader reader = new StreamReader(responseStream))
                body = reader.ReadToEnd();
            JEnumerable<JToken> jenumerable = JObject.Parse(body).Children();
            using (IEnumerator<JToken> enumerator1 = jenumerable.GetEnumerator())
            {
                while (enumerator1.MoveNext())
                {
                    using (IEnumerator<JToken> enumerator2 = ((IEnumerable<JToken>)enumerator1.Current).GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            JToken current = enumerator2.Current;
                            if ((object)current != null)
                            {
                                ValueType valueType = (ValueType)current.Children();
                                GC.KeepAlive((object)this);
                                return valueType;
                            }
                        }
                        continue;
                    }
                }
            }
            GC.KeepAlive((object)this);
            return null;
        }

        /// <summary>
        /// Clears comments and attachments on every punch item reachable from the loaded EC
        /// instances, then sets both caches to null. After that GetCacheECInstances returns null
        /// and UploadPunchItems does nothing until the caches are filled again.
        /// </summary>
        public void ClearPunchItems()
        {
            if (this.m_punchItemECInstances == null)
                return;
            foreach (Bentley.ECObjects.Instance.IECInstance instance in this.m_punchItemECInstances)
            {
                if (instance != null)
                {
                    // Instances with no matching punch item are skipped, not treated as errors.
                    PunchItem punchItem = this.GetPunchItem(instance.InstanceId);
                    if (punchItem != null)
                    {
                        punchItem.ClearPunchComments();
                        punchItem.ClearPunchAttachments();
                    }
                }
            }
            if (this.m_punchItemMap != null)
            {
                (this.m_punchItemMap as IDisposable)?.Dispose();
                this.m_punchItemMap = (Dictionary<string, PunchItem>)null;
            }
            if (this.m_punchItemECInstances != null)
            {
                (this.m_punchItemECInstances as IDisposable)?.Dispose();
                this.m_punchItemECInstances = (IEnumerable<Bentley.ECObjects.Instance.IECInstance>)null;
            }
        }

        /// <summary>
        /// Deletes any existing file first, so a failed request leaves no stale copy.
        /// DownLoadFailed is returned when GetResponse yields null or an error status, or the write
        /// fails. The whole body is buffered in memory before the file is written.
        /// </summary>
        public DownloadIRSStatus DownloadFile(string repository, string method, string url, string fileName)
        {
            if (File.Exists(fileName))
                File.Delete(fileName);
            Stream responseStream = this.GetResponse(repository, method, url, (string)null);
            if (responseStream == null)
                return DownloadIRSStatus.DownLoadFailed;
            if ((int)m_lastResponseStatus < 200 || (int)m_lastResponseStatus > 299)
            {
                responseStream.Close();
                return DownloadIRSStatus.DownLoadFailed;
            }
            byte[] buffer = new byte[4096];
            MemoryStream memoryStream = new MemoryStream();
            int count;
            do
            {
                // Read returns 0 only at end of stream, which ends the loop after a harmless
                // zero-length Write. Example: a 10,000-byte body can arrive as reads of 4096, 4096
                // and 1808 bytes, then 0.
                count = responseStream.Read(buffer, 0, buffer.Length);
                memoryStream.Write(buffer, 0, count);
            }
            while (count != 0);
            responseStream.Close();
            try
            {
                // FileMode.Create creates the file or truncates an existing one, so the file holds
                // only this download.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    memoryStream.WriteTo((Stream)fileStream);
                    fileStream.Close();
                }
                memoryStream.Close();
            }
            catch (IOException)
            {
                return DownloadIRSStatus.DownLoadFailed;
            }
            GC.KeepAlive((object)this);
            return DownloadIRSStatus.Success;
        }

        /// <summary>
        /// Uploads comments for each punch item found through the loaded EC instances, and a null
        /// collection counts as Success. Any exception stops the loop and returns Error, so items
        /// earlier in the collection may already have been uploaded.
        /// </summary>
        public UploadIRSStatus UploadPunchItems()
        {
            
            try
            {
                if (this.m_punchItemECInstances == null)
                    return UploadIRSStatus.Success;
                foreach (Bentley.ECObjects.Instance.IECInstance instance in this.m_punchItemECInstances)
                {
                    if (instance != null)
                    {
                        PunchItem punchItem = this.GetPunchItem(instance.InstanceId);
                        if (punchItem != null)
                            punchItem.UploadPunchItemComments();
                    }
                }
            }
            catch (Exception ex)
            {
                return UploadIRSStatus.Error;
            }
            GC.KeepAlive((object)this);
            return UploadIRSStatus.Success;
        }

        /// <summary>
        /// Fetches the markup issues for the current project as raw JSON text. Returns "" when
        /// ProjectGUID is empty or no response arrives, null if anything throws, and the body
        /// otherwise.
        /// </summary>
        public string GetResponseString(string repository, string method, string url, JObject data)
        {
            string str;
            try
            {
                if (string.IsNullOrEmpty(this.ProjectGUID))
                {
                    str = "";
                    return str;
                }
                // The OData filter clause is escaped as one data string. For ProjectGUID abc the
                // clause ProjectId eq 'abc' is sent with its spaces percent-encoded.
                string url1 = "/Markup/Issue?$filter=" + Uri.EscapeDataString(string.Format("ProjectId eq '{0}'", (object)this.ProjectGUID));
                Stream responseStream = this.GetResponse(GetManager().GetMarkupPluginRepository(), "GET", url1, (string)null);
                if (responseStream == null)
                {
                    str = "";
                    return str;
                }
                using (StreamReader reader = new StreamReader(responseStream))
                    str = reader.ReadToEnd();
                GC.KeepAlive((object)this);
            }
            catch (Exception ex)
            {
                str = (string)null;
                return str;
            }
            return str;
        }

        public List<PunchItemFormProperty> GetPunchItemFormProperties()
        {
            return this.m_punchItemsFormProperty;
        }

        /// <summary>
        /// True when some loaded form property has exactly this key. string.Compare is
        /// case-sensitive here, so Status and status differ. The form property list must be loaded
        /// before this is called.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsPropertyVisible(string propKey)
        {
            foreach (PunchItemFormProperty itemsFormProperty in this.m_punchItemsFormProperty)
            {
                if (string.Compare(propKey, itemsFormProperty.PropertyKey) == 0)
                {
                    GC.KeepAlive((object)this);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the DisplayName of the first property whose key matches, or "" when none does;
        /// with duplicate keys the first one wins.
        /// </summary>
        public string GetPropertyDisplayLabel(string propKey)
        {
            foreach (PunchItemFormProperty itemsFormProperty in this.m_punchItemsFormProperty)
            {
                if (string.Compare(propKey, itemsFormProperty.PropertyKey) == 0)
                {
                    string displayName = itemsFormProperty.DisplayName;
                    GC.KeepAlive((object)this);
                    return displayName;
                }
            }
            GC.KeepAlive((object)this);
            return "";
        }

        public IEnumerable<Bentley.ECObjects.Instance.IECInstance> GetCacheECInstances()
        {
            return this.m_punchItemECInstances;
        }

        /// <summary>
        /// Resolves the service base URL for the Mobile.PunchListWsg key through the connect API.
        /// GetResponse uses it both as the URL prefix and to request the token.
        /// </summary>
        public string GetBuddyUrl()
        {
            string buddyUrl = this.m_connectApi.GetBuddiUrl("Mobile.PunchListWsg");
            GC.KeepAlive((object)this);
            return buddyUrl;
        }

        /// <summary>
        /// Refreshes the native marker for one issue by handing the marker pointer and the issue to
        /// issueMarker_update. Nothing happens when there is no marker map or the stored pointer is zero. The
        /// InstanceId must already be a key, because otherwise the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public unsafe void UpdateMarker(DesignModelIssue designModelIssues)
        {
            Dictionary<string, IntPtr> currentFileMarkers = this.m_CurrentFileMarkers;
            if (currentFileMarkers == null)
                return;
            string instanceId = designModelIssues.InstanceId;
            IntPtr ptr = currentFileMarkers[instanceId];
            if (ptr == IntPtr.Zero)
            {
                GC.KeepAlive((object)this);
            }
            else
            {
                global::Module1.issueMarker_update((IssueResolutionHUDMarker*)ptr.ToPointer(), (DesignModelIssue)designModelIssues);
                GC.KeepAlive((object)this);
            }
        }

        /// <summary>
        /// Appends the issue to its model's list and creates the dictionary and the list on first
        /// use. A null model name is ignored, and adding the same issue twice stores it twice.
        /// </summary>
        public void AddDesignModelIssue(string modelName, DesignModelIssue designModelIssues)
        {
            if (modelName == null)
            {
                GC.KeepAlive((object)this);
            }
            else
            {
                if (this.m_CurrentFileIssues == null)
                    this.m_CurrentFileIssues = new Dictionary<string, List<DesignModelIssue>>();
                List<DesignModelIssue> modelIssueList;
                if (this.m_CurrentFileIssues.ContainsKey(modelName))
                {
                    modelIssueList = this.m_CurrentFileIssues[modelName];
                    modelIssueList.Add(designModelIssues);
                }
                else
                {
                    modelIssueList = new List<DesignModelIssue>();
                    modelIssueList.Add(designModelIssues);
                    this.m_CurrentFileIssues[modelName] = modelIssueList;
                }
                GC.KeepAlive((object)this);
            }
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, so changes the caller makes alter the cache.
        /// Returns null for a null name, an empty cache or an unknown model.
        /// </summary>
        public List<DesignModelIssue> GetDesignModelIssue(string modelName)
        {
            if (modelName == null)
            {
                GC.KeepAlive((object)this);
                return (List<DesignModelIssue>)null;
            }
            Dictionary<string, List<DesignModelIssue>> currentFileIssues = this.m_CurrentFileIssues;
            if (currentFileIssues == null)
                return (List<DesignModelIssue>)null;
            if (currentFileIssues.ContainsKey(modelName))
            {
                List<DesignModelIssue> designModelIssue = this.m_CurrentFileIssues[modelName];
                GC.KeepAlive((object)this);
                return designModelIssue;
            }
            GC.KeepAlive((object)this);
            return (List<DesignModelIssue>)null;
        }

        /// <summary>
        /// Empties the issue groups and the marker map but keeps both dictionaries, so later adds
        /// reuse them. The native markers that the map pointed at are not touched here.
        /// </summary>
        public void ResetCurrentFileIssues()
        {
            Dictionary<string, IntPtr> currentFileMarkers;
            Dictionary<string, List<DesignModelIssue>> currentFileIssues = this.m_CurrentFileIssues;
            if (currentFileIssues != null)
                currentFileIssues.Clear();
            currentFileMarkers = this.m_CurrentFileMarkers;
            if (currentFileMarkers != null)
                currentFileMarkers.Clear();
            GC.KeepAlive((object)this);
        }

        public DgnDocumentMoniker SchemaFile
        {
            get
            {
                return this.m_markupXMLMoniker;
            }
            set
            {
                this.m_markupXMLMoniker = value;
            }
        }

        /// <summary>
        /// The listener pointer has to be valid when it is passed to workSpaceManager_removeListener, which is why delete comes
        /// after that call.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            if (m_connectApi != null)
                ((IDisposable)m_connectApi).Dispose();
            global::Module1.workSpaceManager_removeListener(global::Module1.workSpaceManager_getInstance(), (Bentley.MstnPlatform.IWorkSpaceEventListener*)m_workSetEventHandler);
            global::Module1.delete((void*)m_workSetEventHandler, 8ul);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Only the disposing path releases anything; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize((object)this);
            GC.KeepAlive((object)this);
        }
    }

    /// <summary>
    /// Identifies the instance a comment points to by id, class and schema. Newtonsoft.Json writes
    /// public fields under their declared names, so renaming a field here would change its key in
    /// any JSON produced from it.
    /// </summary>
    internal class RelatedInstanceOfComment
    {
        public string instanceId;
        public string className;
        public string schemaName;

        public RelatedInstanceOfComment(string instanceId, string className, string schemaName)
        {
            this.instanceId = instanceId;
            this.className = className;
            this.schemaName = schemaName;
        }
    }

    /// <summary>
    /// Describes one relationship of a comment; relatedInstance stays null until it is assigned
    /// after construction.
    /// </summary>
    internal class RelationshipInstanceOfComment
    {
        public string className;
        public string schemaName;
        public string direction;
        public RelatedInstanceOfComment relatedInstance;

        public RelationshipInstanceOfComment(string className, string schemaName, string direction)
        {
            this.className = className;
            this.schemaName = schemaName;
            this.direction = direction;
        }
    }

    /// <summary>
    /// Holds the modified time and the text as plain strings; this class imposes no format on
    /// either.
    /// </summary>
    internal class PropertiesOfComment
    {
        public string DateModified;
        public string Text;

        public PropertiesOfComment(string dateModified, string text)
        {
            this.DateModified = dateModified;
            this.Text = text;
        }
    }

    /// <summary>
    /// The constructor starts relationshipInstances as an empty list but leaves properties null
    /// until it is set.
    /// </summary>
    internal class Comment
    {
        public string className;
        public string schemaName;
        public PropertiesOfComment properties;
        public List<RelationshipInstanceOfComment> relationshipInstances;

        public Comment(string className, string schemaName)
        {
            this.className = className;
            this.schemaName = schemaName;
            this.relationshipInstances = new List<RelationshipInstanceOfComment>();
        }
    }

    /// <summary>
    /// Wrapper whose single field, instance, is null until it is assigned.
    /// </summary>
    internal class Instance
    {
        public Comment instance;

        public Instance()
        {
        }
    }
}
