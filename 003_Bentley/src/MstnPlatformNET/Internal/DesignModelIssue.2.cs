using System.Collections.Generic;
using System.Security;

namespace Bentley.MstnPlatformNET.Internal
{
    /// <summary>
    /// The class contains properties and element Ids associated with Design Model Issues
    /// </summary>
    public class DesignModelIssue
    {
        private string m_instanceId;
        private string m_displayName;
        private string m_assignedTo;
        private string m_subject;
        private string m_state;
        private string m_classification;
        private System.Collections.Generic.List<ulong> m_eleIds;

        /// <summary>
        /// Gets the Issue InstanceId
        /// </summary>
        public string InstanceId { get { return m_instanceId; } set { m_instanceId = value; } }

        /// <summary>
        /// Gets the DisplayName of the Design Model Issue
        /// </summary>
        public string DisplayName { get { return m_displayName; } set { m_displayName = value; } }
        /// <summary>
        /// Gets the AssignedTo email of the Design Model Issue
        /// </summary>
        public string AssignedTo { get { return m_assignedTo; } set { m_assignedTo = value; } }

        /// <summary>
        /// Gets the Subject of the Design Model Issue
        /// </summary>
        public string Subject { get { return m_subject; } set { m_subject = value; } }

        /// <summary>
        /// Gets the State of the Design Model Issue
        /// </summary>
        public string State { get { return m_state; } set { m_state = value; } }

        /// <summary>
        /// Gets the Classification of the Design Model Issue
        /// </summary>
        public string Classification { get { return m_classification; } set { m_classification = value; } }

        /// <summary>
        /// List of DgnElement Ids present in the Design Model Issue
        /// </summary>
        public System.Collections.Generic.List<ulong> ElementIds { get { return m_eleIds; } set { m_eleIds = value; } }


    }
}
