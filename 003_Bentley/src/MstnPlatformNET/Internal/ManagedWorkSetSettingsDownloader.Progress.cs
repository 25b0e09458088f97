/*
 * The members of the work-set settings downloader that its file calls but does not hold: the
 * download status, the constructor of the associated-project downloader, the progress meter (the task name shows in the host's status field) and the
 * labels it shows.
 */
using System;
using System.Resources;

namespace Bentley.MstnPlatformNET.Internal
{
	public partial class ManagedWorkSetSettingsDownloader
	{
		protected virtual DownloadMASStatus _GetDownloadStatus()
		{
			return DownloadMASStatus.Error;
		}

		protected void SetUpProgressMeter()
		{
			m_progressMeter = new ProgressMeter();
		}
	}

	public partial class AssociatedProjectSettingDownloader
	{
		public AssociatedProjectSettingDownloader(Guid guid, string destinationPath) : base(guid)
		{
			m_guid = guid;
			m_dsetinationPath = destinationPath;
		}
	}

	public partial class ProgressMeter
	{
		public void SetCurrentTaskName(string taskName)
		{
			Module1.WriteMessage(taskName);
		}

		public void Hide()
		{
			Module1.WriteMessage("");
		}
	}

	internal static partial class MASConfigurationUIResources
	{
		internal const string Label_CopyToWorkset_Failed = "Label_CopyToWorkset_Failed";

		/// <summary>The label from the "ustation" resources; the key itself when they hold none.</summary>
		internal static string GetString(string key)
		{
			try
			{
				return new ResourceManager("ustation", typeof(MASConfigurationUIResources).Assembly).GetString(key) ?? key;
			}
			catch (MissingManifestResourceException)
			{
				return key;
			}
		}
	}
}
