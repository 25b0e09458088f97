/*
 * Managed wrapper for a native workset builder strategy. GetNative returns the inherited m_native
 * pointer unchanged. Dispose releases that native object through FreeNative and then passes
 * control to the base class, taking the same steps whether it is called from Dispose or from a
 * finalizer.
 */
using Bentley.MstnPlatformNET.Internal;
using Bentley.Windowing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET.Internal
    {
    /// <summary>
    /// Strategy to build a workset
    /// </summary>
    public class MSWorkSetBuilderStrategy : MSWorkSetBuilderStrategyBase
    {
        internal override unsafe Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase* GetNative ()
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
                    // If freeing the native object throws, the finally block below still runs the
                    // base cleanup, and the exception then propagates.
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
