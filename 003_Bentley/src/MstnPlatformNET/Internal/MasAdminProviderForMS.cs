/*
 * Holds a static managed instance and a static native MASAdminSetupProvider pointer. Constructing
 * an instance resets both to null, and disposal frees native state through FreeNative whatever the
 * disposing flag.
 */
using Bentley.MstnPlatform;
using System;
using static System.Net.WebRequestMethods;

namespace Bentley.MstnPlatformNET.Internal
{
	public partial class MASAdminProviderForMS : IDisposable
	{
		private static MASAdminProviderForMS s_adminProviderForMS;
		unsafe private static MASAdminSetupProvider* s_masAdminProvider;

		unsafe private MASAdminProviderForMS()
		{
			s_adminProviderForMS = null;
			s_masAdminProvider = null;
		}

		protected virtual void Dispose(bool disposing)
		{
			FreeNative();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
