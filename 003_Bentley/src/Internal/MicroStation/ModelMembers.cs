/*
 * Members the reference iterator and named group wrappers call that their files do not hold:
 * each goes to the host (Module1 / NativeMethods) or to the wrapper's own fields. A named group wraps a
 * group element; an element that is no named group has no members.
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

    public partial class NamedGroup
    {
        /// <summary>The native group of the group element (null when the element is no named group).</summary>
        private unsafe global::NamedGroup* Native
        {
            get
            {
                if (null == m_namedGroup)
                    m_namedGroup = Module1.mdlNamedGroup_createFromElementRef(m_groupElemRef, m_modelRef);
                return m_namedGroup;
            }
        }

        /// <summary>Fills a list with the members, visited as the traversal type says.</summary>
        public unsafe Internal.MicroStation.Elements.List GetMembers(TraverseType traverseType)
        {
            m_memberList = new Internal.MicroStation.Elements.List();
            if (null != Native)
                Module1.mdlNamedGroup_traverse(Native, AddMemberToList, (int)traverseType, null);
            return m_memberList;
        }

        private unsafe void CountMembers()
        {
            if (m_membersCounted || null == Native)
                return;
            Module1.mdlNamedGroup_countMembers(Native, out m_memberCount, out m_groupCount);
            m_membersCounted = true;
        }

        /// <summary>The propagation value held in the member's flags under the mask.</summary>
        private unsafe int GetPropagationFlag(Elements.Element element, uint mask, int shift)
        {
            uint flags = 0;
            if (null != Native)
                Module1.mdlNamedGroup_getMemberFlags(Native, element.ElemRef, out flags);
            return (int)((flags & mask) >> shift);
        }

        private unsafe void SetPropagationFlag(Elements.Element element, Propagation value, uint mask, int shift)
        {
            uint flags;
            if (null == Native || 0 != Module1.mdlNamedGroup_getMemberFlags(Native, element.ElemRef, out flags))
                return;
            Module1.mdlNamedGroup_setMemberFlags(Native, element.ElemRef, (flags & ~mask) | (((uint)value << shift) & mask));
        }

        private unsafe void FreeNativeResources()
        {
            if (null != m_namedGroup)
            {
                Module1.mdlNamedGroup_free(m_namedGroup);
                m_namedGroup = null;
            }
        }

        private void OnFinalize()
        {
            FreeNativeResources();
        }
    }
}
