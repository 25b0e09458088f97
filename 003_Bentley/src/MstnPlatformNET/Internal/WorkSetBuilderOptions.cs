/*
 * Managed wrapper for native workset building options. GetNative returns the inherited m_native
 * pointer. Dispose always calls FreeNative and then, through finally, the base Dispose, taking the
 * same steps whether it runs from Dispose or from a finalizer.
 */
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET.Internal
{
    /// <summary>
    /// Options for building a workset
    /// </summary>
    public class WorkSetBuilderOptions : IWorkSetBuilderOptions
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
                    // If FreeNative throws, the finally still runs the base Dispose, and the
                    // exception then propagates.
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
    }
}
