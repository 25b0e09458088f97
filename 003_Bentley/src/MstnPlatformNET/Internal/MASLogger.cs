/*
 * Wraps a native text-file pointer and its path for logging; disposal closes it through Close.
 */
using Bentley.DgnPlatformNET;
using System;
using Bentley.Connect.Client.API.V1;
using System.Web.Script.Serialization;
using static System.Net.Mime.MediaTypeNames;
using Bentley.General;
using System.Windows;
using Bentley.MstnPlatformNET;
using static Bentley.MstnPlatformNET.Internal.MASAdminProviderForMS;

namespace Bentley.MstnPlatformNET.Internal
{
	public partial class MASLogger : IDisposable
	{
		unsafe BeTextFile* m_logFile;
		string m_fullFilePath;

		public MASLogger()
		{
			unsafe
			{
				m_logFile = null;
			}
		}

		public bool IsValid()
		{
			// Only the path is checked, not m_logFile, so valid means a non-empty path has been
			// stored.
			return !string.IsNullOrEmpty(m_fullFilePath);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

}
