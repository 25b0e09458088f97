/*
 * The members of PunchItem that its file calls but does not hold: turning the markup service's
 * answer into comments and attachments, and sending the comments added locally to the service.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Bentley.MstnPlatformNET.Internal
    {
    public partial class PunchItem
        {
        /// <summary>
        /// The comment instances of a service answer (null when there was none, and nothing is cached).
        /// </summary>
        private List<PunchItemComment> PreparePunchItemComments (ValueType result)
            {
            if (result == null)
                return null;
            m_punchItemComments = new List<PunchItemComment> ();
            foreach (JToken child in (JEnumerable<JToken>)result)
                {
                PunchItemComment punchItemComment = new PunchItemComment ();
                punchItemComment.Comment = (string)child.SelectToken ("properties.Text");
                punchItemComment.DateModified = (DateTime?)child.SelectToken ("properties.DateModified");
                m_punchItemComments.Add (punchItemComment);
                }
            return m_punchItemComments;
            }

        private List<PunchItemAttachment> PreparePunchItemAttachments (ValueType result)
            {
            if (result == null)
                return null;
            m_punchItemAttachments = new List<PunchItemAttachment> ();
            foreach (JToken child in (JEnumerable<JToken>)result)
                {
                PunchItemAttachment punchItemAttachment = new PunchItemAttachment ();
                punchItemAttachment.FileName = DgnDocumentMoniker.CreateFromFileName ((string)child.SelectToken ("properties.FileName"));
                m_punchItemAttachments.Add (punchItemAttachment);
                }
            return m_punchItemAttachments;
            }

        /// <summary>
        /// Posts each locally added comment as a Comment related to this issue; the service's comments
        /// are fetched again on the next read.
        /// </summary>
        public void UploadPunchItemComments ()
            {
            if (m_punchItemLocalCacheComments == null)
                return;
            IssueResolutionCacheManager cacheManager = IssueResolutionCacheManager.GetManager ();
            foreach (PunchItemComment punchItemComment in m_punchItemLocalCacheComments)
                {
                Comment comment = new Comment ("Comment", "Markup");
                comment.properties = new PropertiesOfComment (((DateTime)punchItemComment.DateModified).ToUniversalTime ().ToString ("o"), punchItemComment.Comment);
                RelationshipInstanceOfComment relationship = new RelationshipInstanceOfComment ("IssueCommentRel", "Markup", "backward");
                relationship.relatedInstance = new RelatedInstanceOfComment (m_instanceId, "Issue", "Markup");
                comment.relationshipInstances.Add (relationship);
                Instance instance = new Instance ();
                instance.instance = comment;
                cacheManager.SendRequest (cacheManager.GetMarkupPluginRepository (), "POST", "/Markup/Comment", JsonConvert.SerializeObject (instance));
                }
            m_punchItemLocalCacheComments = null;
            m_punchItemComments = null;
            m_instanceChanged = false;
            }
        }
    }
