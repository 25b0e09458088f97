/*
 * Managed wrapper for native workset cloning options, built on the builder options base. It shares
 * the free-native-then-base Dispose pattern and adds one write-only setting that is pushed
 * directly to the native object.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET.Internal
    {
    /// <summary>
    /// Options for cloning a workset
    /// </summary>
    public class WorkSetClonerOptions : IWorkSetBuilderOptions
        {
        internal override unsafe Bentley.MstnPlatform.IWorkSetBuilderOptions* GetNative ()
            {
            return m_native;
            }

        /// <summary>
        /// Disposes of the objects resources and releases the native object.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                {
                try
                    {
                    FreeNative ();
                    }
                finally
                    {
                    base.Dispose(A_0);
                    }
                }
            else
                {
                try
                    {
                    FreeNative ();
                    }
                finally
                    {
                    base.Dispose(A_0);
                    }
                }
        }
        public unsafe bool CopyDirectoryOnly
            {
            [param: MarshalAsAttribute (UnmanagedType.U1)]
            set
                {
                // The inherited m_native is cast to the native cloner options type for this call.
                Bentley.MstnPlatform.WorkSetClonerOptions.SetCopyDirectoryOnly ((Bentley.MstnPlatform.WorkSetClonerOptions*)m_native, value);
                // Keeps this wrapper reachable until the native call returns, so a finalizer
                // cannot free m_native while it is still in use.
                GC.KeepAlive (this);
                }
            }
        }
    }
