/*
 * Base for uploading workset settings keyed by a Guid, with its own UploadMASStatus codes. It
 * holds a Connect client, a progress meter and an upload logger. It prepares the store, zip and
 * per-Guid package folders from configuration variables, and deletes only the package folder when
 * cleaning. Unlike the downloader, disposal closes the logger without deleting any folder.
 */
using Bentley.Connect.Client.API.V1;
using Bentley.DgnPlatformNET;
using System;
using System.IO;

namespace Bentley.MstnPlatformNET.Internal
{
	public enum UploadMASStatus
	{
		Success = 0,
		Error = 1,
		UpLoadFailed = 2,
	}
	public class ManagedWorkSetSettingsUploader : IDisposable
	{
		protected ConnectClientAPI m_connectApi;
		protected Guid m_guid;
		protected ProgressMeter m_progressMeter;
		protected MASLogger m_uploadLogger;
		protected void CreateDirectoriesForUpload()
		{
			m_uploadLogger.WriteLog(string.Format("  Done creating directories for Upload.."));
			string extractDirectory, zipDirectory;

			string officalSettingStoreLocation = ConfigurationManager.GetVariable("_USTN_MASTEMP");
			zipDirectory = ConfigurationManager.GetVariable("_USTN_MASTEMP_ZIP");

			// The package folder is the _USTN_MASTEMP_PACKAGE value with the Guid appended, the
			// same path CleanDirectories later deletes.
			extractDirectory = ConfigurationManager.GetVariable("_USTN_MASTEMP_PACKAGE") + m_guid;
			if (!System.IO.Directory.Exists(officalSettingStoreLocation))
				System.IO.Directory.CreateDirectory(officalSettingStoreLocation);

			if (!Directory.Exists(extractDirectory))
				Directory.CreateDirectory(extractDirectory);

			if (!Directory.Exists(zipDirectory))
				Directory.CreateDirectory(zipDirectory);
		}
		protected void CleanDirectories()
		{
			string directoryWhereSettingsAreExtracted;


			directoryWhereSettingsAreExtracted = ConfigurationManager.GetVariable("_USTN_MASTEMP_PACKAGE") + m_guid;
			if (Directory.Exists(directoryWhereSettingsAreExtracted))
				Bentley.General.FileUtilities.DeleteFolder(directoryWhereSettingsAreExtracted, true, 1, 10);
		}

		protected void HideProgressMeter()
		{
			ProgressMeter progressMeter = m_progressMeter;
			if (progressMeter != null)
			{
				progressMeter.Hide();
			}

			MASLogger logger = m_uploadLogger;
			if (logger != null)
				logger.Close();
		}

		public ManagedWorkSetSettingsUploader(Guid guid)
		{
			m_connectApi = new ConnectClientAPI();
			m_guid = guid;
			m_uploadLogger = new MASLogger();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_progressMeter = null;
				if (m_uploadLogger != null)
					m_uploadLogger.Close();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class AssociatedProjectSettingDownloader : UnAssociatedProjectSettingDownloader
	{
		/// <summary>
		/// This private m_guid hides the protected m_guid inherited from
		/// ManagedWorkSetSettingsDownloader. Code in this class that names m_guid uses its own
		/// field, not the one set by the base constructor.
		/// </summary>
		private Guid m_guid;
		private string m_dsetinationPath;
	}
}
