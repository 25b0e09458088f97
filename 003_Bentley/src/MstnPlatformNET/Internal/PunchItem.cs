/*
 * Holds one punch-list issue: its instance id, changed and closed flags, bounding-box coordinates,
 * and lists of comments and attachments. Comments and attachments are loaded on demand. Each Get
 * method builds a filter on the instance id, sends a GET to the markup service through
 * IssueResolutionCacheManager, and converts the response with a Prepare method. A list that is
 * already cached is returned without a request. The Clear methods drop a cached list, so the next
 * Get fetches it again. Comments added locally go into a separate list and mark the item as
 * changed.
 */
using System;
using Bentley.Internal.MicroStation;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET.Internal
    {
    /// <summary>
    /// PunchItem class contains all the Punch Item data.
    /// Get methods for comments and attachments will make a call to service and fetch the required data corresponding to this Issue.
    /// Prepare methods will fill in the required data in appropriate format.
    /// </summary>
    public partial class PunchItem : System.IDisposable 
        {
        /// <summary>
        /// Used as the filter value in service queries; null is sent as an empty string.
        /// </summary>
        private string m_instanceId;
        private bool m_instanceChanged;
        private bool m_closed;
        /// <summary>
        /// Null means not loaded. GetPunchItemAttachments returns a non-null value as-is, and
        /// ClearPunchAttachments sets it back to null.
        /// </summary>
        private List<PunchItemAttachment> m_punchItemAttachments;
        /// <summary>
        /// Null means not loaded. GetPunchItemComments returns a non-null value as-is, and
        /// ClearPunchComments sets it back to null.
        /// </summary>
        private List<PunchItemComment> m_punchItemComments;
        /// <summary>
        /// Comments added locally through AddPunchItemComments, kept apart from the ones fetched
        /// from the service; null until the first add.
        /// </summary>
        private List<PunchItemComment> m_punchItemLocalCacheComments;
        /// <summary>
        /// The six bounding-box coordinates are set only by PrepareBoundingBox.
        /// </summary>
        private double m_bboxHighX;
        private double m_bboxHighY;
        private double m_bboxHighZ;
        private double m_bboxLowX;
        private double m_bboxLowY;
        private double m_bboxLowZ;

        /// <summary>
        /// PunchItemAttachment class represents an Attachment belonging to an Punch Item.
        /// </summary>
        public class PunchItemAttachment 
            {
            private DgnDocumentMoniker m_fileMoniker;

            /// <summary>Gets or sets the file name.</summary>
            /// <value>The file name.</value>
            public  DgnDocumentMoniker  FileName
                {
                set { m_fileMoniker = value; }
                get { return                m_fileMoniker; }
                }
            }

        /// <summary>
        /// PunchItemComment class represents an Comment belonging to an Punch Item.
        /// </summary>
        public class PunchItemComment 
            {
            private string      m_comment;
            private bool        m_commentChanged;
            /// <summary>
            /// Typed as System.ValueType, so any value type fits. AddPunchItemComments stores a
            /// boxed DateTime here, and readers must cast it back.
            /// </summary>
            private System.ValueType     m_modifiedDate;
            private string      m_author;

            /// <summary>Gets or sets the comment.</summary>
            /// <value>The comment.</value>
            public  string      Comment
                {
                set { m_comment = value; }
                get { return        m_comment; }
                }

            /// <summary>Gets or sets a value indicating whether [comment changed].</summary>
            /// <value><c>true</c> if [comment changed]; otherwise, <c>false</c>.</value>
            public bool         CommentChanged
                {
				[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                set { m_commentChanged = value; }
				[return: MarshalAs(UnmanagedType.U1)]
                get { return m_commentChanged; }
                }

            /// <summary>Gets or sets the date modified.</summary>
            /// <value>The date modified.</value>
            public  System.ValueType   DateModified
                {
                set { m_modifiedDate = value; }
                get { return    m_modifiedDate; }
                }

            /// <summary>Gets or sets the author.</summary>
            /// <value>The author.</value>
            public  string      Author
                {
                set { m_author = value; }
                get { return    m_author; }
                }
            }

        /// <summary>Gets or sets the instance ID.</summary>
        /// <value>The instance ID.</value>
        public string InstanceID
            {
            set { m_instanceId = value; }
            get { return m_instanceId; }
            }

        /// <summary>Gets or sets a value indicating whether [instance changed].</summary>
        /// <value><c>true</c> if [instance changed]; otherwise, <c>false</c>.</value>
        public bool InstanceChanged
            {
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_instanceChanged = value; }
			[return: MarshalAs(UnmanagedType.U1)]
            get { return m_instanceChanged; }
            }

        /// <summary>Gets or sets a value indicating whether this <see cref="PunchItem" /> is closed.</summary>
        /// <value><c>true</c> if closed; otherwise, <c>false</c>.</value>
        public bool Closed
            {
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_closed = value; }
			[return: MarshalAs(UnmanagedType.U1)]
            get { return m_closed; }
            }

        /// <summary>Initializes a new instance of the <see cref="PunchItem" /> class.</summary>
        public PunchItem()
            {
            m_instanceChanged   = false;
            m_closed            = false;
            }

        /// <summary>
        /// Gets the punch item comments.
        /// </summary>
        /// <returns>List&lt;PunchItemComment&gt;.</returns>
        public List<PunchItemComment> GetPunchItemComments()
            {
            // Returns the cached list without contacting the service.
            if (m_punchItemComments != null)
                return m_punchItemComments;

            // The do/while(false) body runs once; because it always returns, the loop only forms a
            // block.
            do 
                {
                string instanceId = this.m_instanceId;
                IssueResolutionCacheManager manager = IssueResolutionCacheManager.GetManager();

                string repositoryLocation = "MarkupServiceV2.0--default";
                IssueResolutionCacheManager cacheManager = IssueResolutionCacheManager.GetManager();
                // Doubles each single quote in the id so it cannot close the quoted literal, then
                // percent-encodes the whole expression for the query string. Example: an id of
                // ab'c gives in ['ab''c'] before encoding.
                string filterString = System.Uri.EscapeDataString (string.Format ("IssueCommentRel-backward-Issue.$id in ['{0}']", (instanceId ?? string.Empty).Replace ("'", "''")));

                string relativeUrl = string.Format ("/Markup/Comment?$filter={0}", filterString);
                string method = "GET";
                // A GET request, so no body is sent (null).
                var result = cacheManager.SendRequest (repositoryLocation, method, relativeUrl, null);
                
                // The raw service response is turned into the returned list by
                // PreparePunchItemComments.
                return PreparePunchItemComments (result);
                }
            while (false);
            }

        /// <summary>
        /// Gets the punch item attachments.
        /// </summary>
        /// <returns>List&lt;PunchItemAttachment&gt;.</returns>
        public List<PunchItemAttachment> GetPunchItemAttachments()
            {
            if (m_punchItemAttachments != null)
                return m_punchItemAttachments;

            do
                {
                string instanceId = this.m_instanceId;
                IssueResolutionCacheManager manager = IssueResolutionCacheManager.GetManager();

                var repositoryLocation = "MarkupServiceV2.0--default";

                IssueResolutionCacheManager cacheManager = IssueResolutionCacheManager.GetManager();
                // Same quote doubling and percent-encoding as for comments, filtering attachments
                // on the issue id.
                string filterString = System.Uri.EscapeDataString (string.Format ("IssueAttachmentRel-backward-Issue.$id in ['{0}']", (instanceId ?? string.Empty).Replace ("'", "''")));
                string relativeUrl = string.Format ("/Markup/Attachment?$filter={0}", filterString);
                string method = "GET";
                var result = cacheManager.SendRequest (repositoryLocation, method, relativeUrl, null);
                
                // The raw service response is turned into the returned list by
                // PreparePunchItemAttachments.
                return PreparePunchItemAttachments (result);
                }
            while (false);
            }
        /// <summary>
        /// Method to clear the punch item comments. When there are a lot of punch items, There is not good enough to have them all in memory.
        /// This method is called to free those comments from memory.
        /// </summary>
        public void ClearPunchComments()
            {
            if (m_punchItemComments != null)
                {
                IDisposable disposable = m_punchItemComments as IDisposable;
                if(disposable != null)
                    {
                    disposable.Dispose();
                    }
                // Resetting the field makes the next GetPunchItemComments call fetch from the
                // service again.
                m_punchItemComments = null;
                }
            }

        /// <summary>
        /// Method to clear the punch item attachments. When there are a lot of punch items, There is not good enough to have them all in memory.
        /// This method is called to free those attachments from memory.
        /// </summary>
        public void ClearPunchAttachments()
            {
            if (m_punchItemAttachments != null)
                {
                IDisposable disposable = m_punchItemAttachments as IDisposable;
                if (disposable != null)
                    {
                    disposable.Dispose();
                    }
                // Resetting the field makes the next GetPunchItemAttachments call fetch from the
                // service again.
                m_punchItemAttachments = null;
                }
            }

        /// <summary>
        /// Method that will collects the Bounding Box High and Low Element Json object and fills up the
        /// High and Low X, Y and Z values. From the JSON of the response from the service. 
        /// </summary>
        /// <param name="child">Data object that is part of the response from the service. </param>
        public void PrepareBoundingBox(JToken child)
            {
            // Each path reads a coordinate under properties. The explicit double cast throws when
            // a token is missing or not numeric, and any coordinates assigned before the failure
            // keep their new values.
            m_bboxHighX  = (double)child.SelectToken ("properties.BBoxHighElement.x");
            m_bboxHighY  = (double) child.SelectToken ("properties.BBoxHighElement.y");
            m_bboxHighZ  = (double) child.SelectToken ("properties.BBoxHighElement.z");
            m_bboxLowX   = (double) child.SelectToken ("properties.BBoxLowElement.x");
            m_bboxLowY   = (double) child.SelectToken ("properties.BBoxLowElement.y");
            m_bboxLowZ   = (double) child.SelectToken ("properties.BBoxLowElement.z");
            }

        /// <summary>
        /// Method to add punch item comments and set the flag to remember that a change to the punch item has occured.
        /// This locally added comment will be recorded in the Design file so that the comments can be uploaded
        /// to server when the file is synchronized.
        /// </summary>
        /// <param name="comment">String format for the comment. </param>
        public void AddPunchItemComments(string comment)
            {
            // The list is created on entry even if no comment is added afterwards, so
            // GetLocalCacheComments returns null only until this method has been called once.
            if(m_punchItemLocalCacheComments == null)
                {
                m_punchItemLocalCacheComments = new List<PunchItemComment>();
                }
            do
                {
                PunchItemComment punchItemComment;

                // Without a client API object the loop breaks out early: no comment is stored and
                // InstanceChanged keeps its previous value.
                var connectClientPortServer = IssueResolutionCacheManager.GetManager().GetConnectClientAPi();
                if(null == connectClientPortServer)
                    {
                    break;
                    }
                
                var userInfo = connectClientPortServer.GetUserInformation();
                punchItemComment = new PunchItemComment();
                punchItemComment.Comment = comment;
                // Local time, stored boxed in DateModified.
                var now = System.DateTime.Now;
                punchItemComment.DateModified = now;

                
                // The author is the full name of the current user, taken from the client's user
                // information.
                punchItemComment.Author = userInfo.UserFullName;
                m_punchItemLocalCacheComments.Add(punchItemComment);

                // Set only after a comment has actually been added.
                m_instanceChanged = true;
                } while (false);
            }

        /// <summary>
        /// This method can be called to get a list of punch item comments that has been added locally.
        /// This information will still not be updated in the data base yet, but will be recorded in the
        /// Design model file.
        /// </summary>
        /// <returns>List&lt;PunchItemComment&gt;.</returns>
        public List<PunchItemComment> GetLocalCacheComments()
            {
            // Returns the live list, not a copy, so changes callers make to it alter this item's
            // local comments.
            return m_punchItemLocalCacheComments;
            }

        /// <summary>
        /// Performs object cleanup.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            }

        /// <summary>
        /// Performs object cleanup.
        /// </summary>
        public void Dispose()
            {
            // Dispose(true) runs the overridable cleanup hook, which does nothing here unless a
            // derived class overrides it.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
            }
        }
}
