/*
 * Models one issue item. It fetches the item's comments and attachments from the markup service on
 * demand, keeps comments the user adds in a separate local list, and stores the item's bounding
 * box read from a JSON record. The Get methods return a list they already hold without sending a
 * request, and the Clear methods drop those lists so the next Get queries the service again.
 * InstanceID must be set before fetching, because it is placed in the service filter. Adding a
 * comment marks the item as changed, which callers read through InstanceChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Bentley.DgnPlatformNET;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Bentley.Connect.Client.API.V1;


namespace Bentley.MstnPlatformNET.Internal
{    
    public partial class PunchItem:IDisposable
    {
        /// <summary>
        /// Identifier of the item on the service. It is substituted, inside single quotes, into
        /// both the comment and the attachment filter queries.
        /// </summary>
        public string InstanceID
        {
            get
            {
                return m_instanceId;
            }
            set
            {
                m_instanceId = value;
            }
        }
        /// <summary>
        /// AddPunchItemComments sets this to true when it stores a local comment. No shown code
        /// resets it.
        /// </summary>
        public bool InstanceChanged
        {
            get
            {
                return m_instanceChanged;
            }
            set
            {
                m_instanceChanged = value;
            }
        }
        public bool Closed
        {
            get
            {
                return m_closed;
            }
            set
            {
                m_closed = value;
            }
        }

        public PunchItem()
        {
            m_instanceChanged = false;
            m_closed = false;
        }
        /// <summary>
        /// Holds the document moniker of one attachment file of the item.
        /// </summary>
        public class PunchItemAttachment
        {
            private DgnDocumentMoniker m_fileMoniker;
            public DgnDocumentMoniker FileName
            {
                get
                { return m_fileMoniker; }
                set
                {
                    m_fileMoniker = value;                   
                }
            }
            public PunchItemAttachment() { }
        }
       /// <summary>
       /// One comment on the item, either fetched from the service or created locally by
       /// AddPunchItemComments.
       /// </summary>
       public class PunchItemComment
       {
           private string m_comment;
           private bool m_commentChanged;
           private ValueType m_modifiedDate;
           private string m_author;
           public string Comment
           {
               get 
               {
                   return m_comment;
               
               }                  
               set 
               {
                   m_comment = value;                   
               }
           }
           public bool CommentChanged
           {
               get
               {
                   return m_commentChanged;

               }
               set
               {
                   m_commentChanged = value;
               }
           }
           /// <summary>
           /// Typed as ValueType, so callers must unbox it. AddPunchItemComments stores a boxed
           /// DateTime taken from local time.
           /// </summary>
           public ValueType DateModified
           {
               get
               {
                   return m_modifiedDate;

               }
               set
               {
                   m_modifiedDate = value;
               }
           }
           public string Author
           {
               get
               {
                   return m_author;

               }
               set
               {
                   m_author = value;
               }
           }
           public PunchItemComment() { }
       }
        #region IDisposable members

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            return;
        }
        #endregion

        /// <summary>
        /// Returns the held server list when one exists. Otherwise it requests the comments whose
        /// issue relation matches m_instanceId and passes the response to PreparePunchItemComments.
        /// Locally added comments are never part of this result.
        /// </summary>
        public List<PunchItemComment> GetPunchItemComments()
        {
            if (m_punchItemComments != null)
                return m_punchItemComments;
            // For example, an id of abc gives IssueCommentRel-backward-Issue.$id in ['abc']. The
            // whole string is then escaped with Uri.EscapeDataString for the URL.
            string query = string.Format("IssueCommentRel-backward-Issue.$id in ['{0}']", m_instanceId);
            
            IssueResolutionCacheManager.GetManager();
           
          var resultResponse = IssueResolutionCacheManager.GetManager().SendRequest("MarkupServiceV2.0--default", "GET", "/Markup/Comment?" + "$filter=" + Uri.EscapeDataString(query), null);
          return PreparePunchItemComments(resultResponse);
           
        }

        /// <summary>
        /// Works like GetPunchItemComments, but queries the attachment relation and passes the
        /// response to PreparePunchItemAttachments.
        /// </summary>
        public List<PunchItemAttachment> GetPunchItemAttachments()
        {
           
            if (m_punchItemAttachments != null)
                return m_punchItemAttachments;
            string query = string.Format("IssueAttachmentRel-backward-Issue.$id in ['{0}']", m_instanceId);
            IssueResolutionCacheManager.GetManager();

            var resultResponse = IssueResolutionCacheManager.GetManager().SendRequest("MarkupServiceV2.0--default", "GET", "/Markup/Attachment?" + "$filter=" + Uri.EscapeDataString(query), null);
            return PreparePunchItemAttachments(resultResponse);
        }

        /// <summary>
        /// Setting the list to null makes the next GetPunchItemComments call query the service
        /// again.
        /// </summary>
        public void ClearPunchComments()
        {
            if (m_punchItemComments != null)
            {
                (m_punchItemComments) = null;
            }

        }
        public void ClearPunchAttachments()
        {
            if (m_punchItemAttachments != null)
            {
                (m_punchItemAttachments) = null;
            }
        }
        /// <summary>
        /// Reads the six corner coordinates from properties.BBoxHighElement and
        /// properties.BBoxLowElement of the given JSON. For example, {"x":10} under BBoxHighElement
        /// sets m_bboxHighX to 10.
        /// </summary>
        public void PrepareBoundingBox(JToken child)
        {
            m_bboxHighX = (double)child.SelectToken("properties.BBoxHighElement.x");
            m_bboxHighY = (double)child.SelectToken("properties.BBoxHighElement.y");
            m_bboxHighZ = (double)child.SelectToken("properties.BBoxHighElement.z");
            m_bboxLowX = (double)child.SelectToken("properties.BBoxLowElement.x");
            m_bboxLowY = (double)child.SelectToken("properties.BBoxLowElement.y");
            m_bboxLowZ = (double)child.SelectToken("properties.BBoxLowElement.z");
        }

        /// <summary>
        /// Stores a comment in the local list with the current user's full name and the current
        /// time. The list is created first either way, but if the client API is unavailable the
        /// comment is dropped and InstanceChanged keeps its value.
        /// </summary>
        public void AddPunchItemComments(string comment)
        {
            if (m_punchItemLocalCacheComments == null)
            {
                m_punchItemLocalCacheComments = new List<PunchItemComment>();
            }
            var clientAPI = IssueResolutionCacheManager.GetManager().GetConnectClientAPi();
            if (clientAPI != null)
            {
                var userInfo = clientAPI.GetUserInformation();

                PunchItemComment oPunchComment = new PunchItemComment();
                oPunchComment.Comment = comment;
                oPunchComment.DateModified = DateTime.Now;
                oPunchComment.Author = userInfo.UserFullName;

                m_punchItemLocalCacheComments.Add(oPunchComment);
                m_instanceChanged = true;
            }

        }
        /// <summary>
        /// Returns null until the first comment is stored. The caller gets the held list itself, so
        /// changing it changes the cache.
        /// </summary>
        public List <PunchItemComment> GetLocalCacheComments()
        {
            return m_punchItemLocalCacheComments;
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (!isDisposing)
                return;
        }
        private string m_instanceId;
        private bool m_instanceChanged;
        private bool m_closed;
        /// <summary>
        /// Null means the list has not been fetched yet or has been cleared, which triggers a new
        /// request on the next Get.
        /// </summary>
        private List<PunchItemAttachment> m_punchItemAttachments;
        private List<PunchItemComment> m_punchItemComments;
        private List<PunchItemComment> m_punchItemLocalCacheComments;
        /// <summary>
        /// Corners of the item's bounding box. Only PrepareBoundingBox sets them.
        /// </summary>
        private double m_bboxHighX;
        private double m_bboxHighY;
        private double m_bboxHighZ;
        private double m_bboxLowX;
        private double m_bboxLowY;
        private double m_bboxLowZ;

    }
}
