/*
 * Downloads and applies roaming workset settings keyed by a Guid, reporting results as
 * DownloadMASStatus values. The base downloader owns a Connect client, a MAS logger and a lazily
 * created progress meter. It builds and removes temporary folders named from configuration
 * variables plus the Guid. Public ApplySetting and GetDownloadStatus forward to overridable
 * underscore-prefixed methods. UnAssociatedProjectSettingDownloader overrides _CopySetting with a
 * recursive folder copy that records IO failures in a flag.
 */
using Bentley.Connect.Client.API.V1;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.Internal;
using Bentley.General;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;


namespace Bentley.MstnPlatformNET.Internal
{
	/// <summary>
	/// Outcome codes shared by the download, extract, copy and apply steps.
	/// </summary>
	public enum DownloadMASStatus
	{
		Success = 0,
		Error = 1,
		DownLoadFailed = 2,
		ExtractFailed = 3,
		CopyFileFailed = 4,
		UpToDate = 5,
		InProgress = 6,
		RefreshNeeded = 7,
		NotAvailable = 8
	}


	public partial class ManagedWorkSetSettingsDownloader : IDisposable
	{
		protected ConnectClientAPI m_connectApi;
		protected ProgressMeter m_progressMeter;
		protected MASLogger m_downloadLogger;
		protected Guid m_guid;

		/// <summary>
		/// Creates the Connect client and logger up front; the progress meter stays null until
		/// SetProgressMeterTask first needs it.
		/// </summary>
		protected ManagedWorkSetSettingsDownloader(Guid guid)
		{
			m_connectApi = new ConnectClientAPI();
			m_downloadLogger = new MASLogger();
			m_guid = guid;
		}

		/// <summary>
		/// Sets the current task name for the progress meter, and verifies that the progress meter exists.
		/// If the progress meter does not already exist, it will be initialized by calling SetUpProgressMeter
		/// </summary>
		/// <param name="taskName">Name of the progress meter task taskName</param>
		protected void SetProgressMeterTask(string taskName)
		{
			if (null == m_progressMeter)
				SetUpProgressMeter();

			m_progressMeter.SetCurrentTaskName(taskName);
		}

		protected void HideProgressMeter()
		{
			// Hiding the meter also closes the download logger, and each step is skipped when its
			// field is null.
			ProgressMeter progressMeter = m_progressMeter;
			if (progressMeter != null)
			{
				progressMeter.Hide();
			}

			MASLogger logger = m_downloadLogger;
			if (logger != null)
				logger.Close();
		}

		/// <summary>
		/// Gets the Product ID from module1.
		/// </summary>
		protected int GetProductID()
		{
			return (int)Module1.GetMyAppProductId();
		}

		protected void CreateDirectoriesForDownload()
		{
			m_downloadLogger.WriteLog(string.Format("  Done creating directories for Download.."));


			string officalSettingStoreLocation ;
			string directoryWhereSettingsAreExtracted ;
			string tempLocationForDownload;


			// Three locations come from configuration: the settings store, the zip staging folder
			// and a per-Guid extraction folder; each is created only if it does not exist yet.
			officalSettingStoreLocation = ConfigurationManager.GetVariable("_USTN_MASTEMP");

			tempLocationForDownload = ConfigurationManager.GetVariable("_USTN_MASTEMP_ZIP");

			directoryWhereSettingsAreExtracted = ConfigurationManager.GetVariable("_USTN_MASTEMP_EXTRACT") + "\\" + m_guid;
			if (!System.IO.Directory.Exists(officalSettingStoreLocation))
				System.IO.Directory.CreateDirectory(officalSettingStoreLocation);

			if (!Directory.Exists(directoryWhereSettingsAreExtracted))
				Directory.CreateDirectory(directoryWhereSettingsAreExtracted);

			if (!Directory.Exists(tempLocationForDownload))
				Directory.CreateDirectory(tempLocationForDownload);
		}

		protected void CleanDirectories()
		{
			string extractDirPath;
			// The Guid is appended directly to the _USTN_MASTEMP_EXTRACT value, and nothing is
			// deleted when that folder is absent.
			extractDirPath = ConfigurationManager.GetVariable("_USTN_MASTEMP_EXTRACT") + m_guid;

			if (Directory.Exists(extractDirPath))
				FileUtilities.DeleteFolder(extractDirPath, true, 1, 10);
		}

		protected virtual DownloadMASStatus _ApplySetting(string destinationPath)
		{
			// The base version only reports Error, so a subclass must override it for ApplySetting
			// to succeed.
			return DownloadMASStatus.Error;
		}

		protected virtual DownloadMASStatus _CopySetting(string sourcePath, string destinationPath)
		{
			return DownloadMASStatus.Error;
		}

		public DownloadMASStatus ApplySetting(string destinationPath)
		{
			return _ApplySetting(destinationPath);
		}

		public DownloadMASStatus GetDownloadStatus()
		{
			return _GetDownloadStatus();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The meter reference is dropped without hiding it, the extraction folder is
				// deleted, and the logger is closed last.
				m_progressMeter = null;
				CleanDirectories();
				if (m_downloadLogger != null)
					m_downloadLogger.Close();
			}
		}

		public bool AreSettingsAvailable()
		{
			int productId = 0;
			bool availability = false;
			if (m_connectApi.IsUserSessionActive())
			{
				// Check if settings are available
				productId = Module1.GetMyAppProductId();
				availability = m_connectApi.AreRoamingProjectSettingsAvailable(productId, "1.0.0.0", m_guid);
			}
			return availability;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public class UnAssociatedProjectSettingDownloader : ManagedWorkSetSettingsDownloader
	{
		/// <summary>
		/// Set when an IOException is caught at any depth of the recursive copy, and reset at the
		/// start of each _CopySetting call.
		/// </summary>
		private bool m_copyFailed;

		public UnAssociatedProjectSettingDownloader(Guid guid) : base(guid)
		{

		}

		/// <summary>
		/// Copies every file of srcPath into destPath, overwriting existing ones. It then recurses
		/// into each subdirectory, creating the destination tree as it goes.
		/// </summary>
		protected void CopyStandardsToDestination(string srcPath, string destPath)
		{
			// This is typically used to handle the config copy..
			DirectoryInfo sourceDirectory = null, destinationDirectory = null;
			string fileBeingCopied = null;
			FileInfo[] files;
			DirectoryInfo[] subDirectories;
			try
			{
				sourceDirectory = new DirectoryInfo(srcPath);
				destinationDirectory = new DirectoryInfo(destPath);

				if (!destinationDirectory.Exists)
				{
					destinationDirectory.Create();
				}

				// Get the file contents of the directory to copy.
				files = sourceDirectory.GetFiles();

				foreach (FileInfo fileInfo in files)
				{
					fileBeingCopied = fileInfo.Name;
					m_downloadLogger.WriteLog($"  Copying File : {fileBeingCopied}");
					fileInfo.CopyTo(Path.Combine(destinationDirectory.FullName, fileInfo.Name), true);
				}

				// Copying subdirectories and their contents to new location.
				subDirectories = sourceDirectory.GetDirectories();
				foreach (DirectoryInfo currentSubDirectoryInfo in subDirectories)
				{
					if (!currentSubDirectoryInfo.Exists)
					{
						currentSubDirectoryInfo.Create();
					}
					// Each recursion level has its own try block, so a failure stops only that
					// level. For a tree A with subfolders B and C, a locked file in B skips B's
					// remaining files, yet C is still copied.
					CopyStandardsToDestination(currentSubDirectoryInfo.FullName, Path.Combine(destinationDirectory.FullName, currentSubDirectoryInfo.Name));
				}
			}
			catch (IOException ioE)
			{
				m_copyFailed = true;
				var errorType = ioE.GetType().Name;
				Console.WriteLine("{0}: The WriteToLog" +
					"operation could not be performed because the specified " +
					"part of the file is locked.",
					errorType);
				m_downloadLogger.WriteLog($"  Something went wrong while copying this file : {fileBeingCopied} ");
				m_downloadLogger.WriteLog("  File is either in use or you don't have permission to acess/modify it..");
				// After logging, the meter is hidden and the extraction folder removed.
				// SetProgressMeterTask then sets the copy-failed label on the existing meter.
				HideProgressMeter();
				CleanDirectories();
				SetProgressMeterTask(MASConfigurationUIResources.GetString(MASConfigurationUIResources.Label_CopyToWorkset_Failed));
			}
		}

		protected override DownloadMASStatus _CopySetting(string sourcePath, string destinationPath)
		{

			m_copyFailed = false;
			m_downloadLogger.WriteLog($"  Copying of files to {destinationPath}started ");
			CopyStandardsToDestination(sourcePath, destinationPath);
			m_downloadLogger.WriteLog($"  Copying of files to{destinationPath}completed ");
			// The flag is read only after the whole recursive copy returns, so a caught failure
			// anywhere yields CopyFileFailed.
			return m_copyFailed ? DownloadMASStatus.CopyFileFailed : DownloadMASStatus.Success;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
