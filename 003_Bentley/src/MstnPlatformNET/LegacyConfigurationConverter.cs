/*
 * Wraps one native legacy configuration converter pointer. ReadConversionDirectives passes the
 * pointer to legacyConfigConverter_readConversionDirectives, and disposal hands it to legacyConfigConverter_destroy and then frees it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET
{
  public class LegacyConfigurationConverter : IDisposable
  {
    private unsafe global::Bentley.MstnPlatform.BaseLegacyConfigurationConverter* m_native;

    private unsafe void FreeNative()
    {
      global::Bentley.MstnPlatform.BaseLegacyConfigurationConverter* native = this.m_native;
      // A zero pointer means there is nothing to free, so a repeated Dispose returns here.
      if ((IntPtr) native == IntPtr.Zero)
        return;
      global::Bentley.MstnPlatform.BaseLegacyConfigurationConverter* baseConverterPtr = native;
      global::Module1.legacyConfigConverter_destroy(baseConverterPtr);
      global::Module1.delete((void*) baseConverterPtr, 136UL);
      // Zeroing the pointer after delete is what lets the check above stop a second free.
      this.m_native = (global::Bentley.MstnPlatform.BaseLegacyConfigurationConverter*) IntPtr.Zero;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      this.FreeNative();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }

    /// <summary>
    /// Reads ustation conversion directives from a config file in the old format
    /// </summary>
    public unsafe void ReadConversionDirectives()
    {
      global::Module1.legacyConfigConverter_readConversionDirectives(this.m_native);
      GC.KeepAlive((object) this);
    }
  }
}
