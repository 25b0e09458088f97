/*
 * Owns a native legacy-configuration converter, forwards ReadConversionDirectives to it and frees
 * it on disposal. ReadConversionDirectives must run before Dispose, because freeing sets the
 * pointer to null.
 */
using System;
using Bentley.GeometryNET;
using Bentley.MstnPlatform;
using System.Runtime.ExceptionServices;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;
using Bentley.ECObjects.Schema;
using Bentley.GeometryNET.Units;
using System.Runtime.InteropServices;
using Bentley.UI.Components;
using Bentley.UI.Controls.SchemaCompare;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.EC.Persistence.Operations;
using Bentley.ECObjects.Instance;
using Bentley.DgnPlatformNET.Elements;

namespace Bentley.MstnPlatformNET
{
    public class LegacyConfigurationConverter : IDisposable
    {
        //! Pointer to BaseLegacyConfigurationConverter
        private unsafe BaseLegacyConfigurationConverter* m_native = null;


        /// Free the memory used by this object
        private unsafe void FreeNative()
        {
            // Runs the native free routine before deleting the object's memory, then sets the
            // field to null so a repeated call does nothing.
            BaseLegacyConfigurationConverter* native;
            if (null != (native = m_native))
            {
                {
                    BaseLegacyConfigurationConverter* pBase = (BaseLegacyConfigurationConverter*)native;
                    Module1.BaseLegacyConfigurationConverter_free(pBase);
                }

                Module1.delete((void*)native, 136uL);
                m_native = null;
            }
            GC.KeepAlive(this);
        }

        private void ReleaseManaged()
        {
            FreeNative();
        }

        private void ReleaseUnmanaged()
        {
            FreeNative();
        }

        public unsafe void ReadConversionDirectives()
        {
            Module1.LegacyConfigurationConverter_readConversionDirectives(m_native);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Both branches free the native object, so the same release runs whether or not disposing
        /// is true. The attribute lets corrupted-state exceptions thrown there reach handlers in
        /// this method.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                FreeNative();
            }
            else
            {
                FreeNative();
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
