/*
 * Members the reference iterator and named group wrappers call that their files do not hold:
 * each goes to the host (Module1 / NativeMethods) or to the wrapper's own fields.
 */
using System;

namespace Bentley.Internal.MicroStation
{
    public partial class ModelRefIterator
    {
        private unsafe void freeIterator()
        {
            if (null != m_modelRefIterator)
            {
                modelRefIterator* iterator = m_modelRefIterator;
                NativeMethods.mdlModelRefIterator_free(&iterator);
                m_modelRefIterator = null;
            }
        }

        private void freeIteratorGC()
        {
            freeIterator();
        }
    }
}
