/*
 * The members of the work-set settings logger and admin provider that their files call but do not
 * hold: writing a line to the open log file, closing it, and freeing the native provider.
 */
using System;

namespace Bentley.MstnPlatformNET.Internal
{
	public partial class MASLogger
	{
		public void WriteLog(string message)
		{
			unsafe
			{
				if (null != m_logFile)
					Module1.BeTextFile_putLine(m_logFile, message);
			}
		}

		public void Close()
		{
			unsafe
			{
				if (null != m_logFile)
				{
					Module1.BeTextFile_close(m_logFile);
					m_logFile = null;
				}
			}
		}
	}

	public partial class MASAdminProviderForMS
	{
		unsafe private static void FreeNative()
		{
			if (null != s_masAdminProvider)
			{
				Module1.delete((void*)s_masAdminProvider);
				s_masAdminProvider = null;
			}
		}
	}
}
