/*
 * Holds an issue's summary fields as read from a design file: instance id, display name, assignee,
 * subject, state and classification. It also keeps the design-file element ids the issue refers
 * to. All members are plain get/set pairs with no checks and no defaults, so every field is null
 * until a caller assigns it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Bentley.Internal.MicroStation;
using Telerik.Windows.Controls;
using Bentley.Connect.Client;
using Bentley.DgnPlatformNET;
using System.Collections.Generic;

namespace Bentley.MstnPlatformNET.Internal
{
	/// <summary>
	/// Class to maintain an in memory list of punch items that can be updated in a background task
	/// after the design file has been synchronized with the service. 
	/// This class maintains the contents of the punch items and adds a reference to the element id
	/// in the design file that the reference was derived from.
	/// </summary>
	public class DesignModelIssue
	{
		private string m_instanceId;
		private string m_displayName;
		private string m_assignedTo;
		private string m_subject;
		private string m_state;
		private string m_classification;
		/// <summary>
		/// Design-file element ids stored as 64-bit unsigned values. The property hands out this
		/// list itself rather than a copy, so a caller that changes it changes this object's data.
		/// </summary>
		private List<ulong> m_eleIds;

		/// <summary>
		/// Instance Id of the punch item that was read from the design file.
		/// </summary>
		public string InstanceId
		{
			get { return m_instanceId; }
			set { m_instanceId = value; }
		}

		/// <summary>
		/// Display name of the punch item that was read from the design file.
		/// </summary>
		public string DisplayName
		{
			get { return m_displayName; }
			set { m_displayName = value; }
		}

		/// <summary>
		/// Assignee of the punch item that was read from the design file.
		/// </summary>
		public string AssignedTo
		{
			get { return m_assignedTo; }
			set { m_assignedTo = value; }
		}

		/// <summary>
		/// Subject of the punch item that was read from the design file.
		/// </summary>
		public string Subject
		{
			get { return m_subject; }
			set { m_subject = value; }
		}

		/// <summary>
		/// State of the punch item that was read from the design file.
		/// </summary>
		public string State
		{
			get { return m_state; }
			set { m_state = value; }
		}

		/// <summary>
		/// Classification of the punch item that was read from the design file.
		/// </summary>
		public string Classification
		{
			get { return m_classification; }
			set { m_classification = value; }
		}

		/// <summary>
		/// List of punch items that was read from the design file. 
		/// These element ids are element ids from the DesignFile.
		/// </summary>
		public List<ulong> ElementIds
		{
			get { return m_eleIds; }
			set { m_eleIds = value; }
		}
	}
}
