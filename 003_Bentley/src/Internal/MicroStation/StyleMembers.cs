/*
 * Members the dimension style and drawing properties collector wrappers call that their files do not hold:
 * freeing what they own in the host.
 */
using System;
using static Module1;

namespace Bentley.Internal.MicroStation
{
    public partial class DimensionStyle
    {
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_owned && null != m_style)
                NativeMethods.mdlDimStyle_free(m_style);
            m_style = null;
        }
    }

    public sealed unsafe partial class DrawingPropertiesCollectorWrapper
    {
        private void DisposeManagedResources()
        {
            FinalizeNativeResources();
        }

        private void FinalizeNativeResources()
        {
            if (null != m_dpCollector)
                freeDrawingPropertiesCollector(m_dpCollector);
            m_dpCollector = null;
        }
    }
}
