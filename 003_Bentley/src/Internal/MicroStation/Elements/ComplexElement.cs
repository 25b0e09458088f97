/*
 * Base for elements that own child elements in m_children, providing an iterator, a count, an ID
 * lookup and an assignment count. A null m_children is treated as having no children: the iterator
 * is null, ChildCount is 0, and the ID search checks only the element itself. The recycle map
 * flattens the element and all its descendants into a Hashtable keyed by ElementKey, recursing
 * into complex children, so every element in the tree is stored under its ID.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Bentley.Ustn.Element;

    [CLSCompliant(false), ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    public partial class ComplexElement : Element
    {
        internal List m_children;
        internal ArrayList m_assignmentsList;

        internal unsafe ComplexElement(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        protected ComplexElement()
        {
        }

        public IIterator GetChildrenIterator()
        {
            if (null == this.m_children)
            {
                return null;
            }
            return this.m_children.GetIterator();
        }

        /// <summary>
        /// May return null when there are no children, whereas ChildCount returns 0 in that case.
        /// </summary>
        public List Components
        {
            get
            {
                return this.m_children;
            }
        }

        /// <summary>
        /// Looks up a map of the kind GetRecycleMap builds, with the ulong ID cast to long to match
        /// the keys. The Hashtable indexer gives null for a missing key, so an unknown ID returns
        /// null.
        /// </summary>
        private Element FindChildElementByID(Hashtable recycleMap, ulong elementID)
        {
            ElementKey key = new ElementKey((long) elementID);
            return (Element) recycleMap[key];
        }

        public virtual Element FindChildElementByID(ulong elementID)
        {
            // The element's own ID is checked first, so a match returns this before any child is
            // searched.
            if (base.ElementID == ((long) elementID))
            {
                return this;
            }
            if (null == this.m_children)
            {
                return null;
            }
            return this.m_children.FindElementByID(elementID);
        }

        public int ChildCount
        {
            get
            {
                int num;
                if (null == this.m_children)
                {
                    num = 0;
                }
                else
                {
                    num = this.m_children.Count;
                }
                return num;
            }
        }

        private void PopulateRecycleMap(Hashtable recycleMap)
        {
            // Entries are assigned rather than added, so a duplicate ID overwrites the earlier
            // element instead of throwing.
            ElementKey key = new ElementKey(base.ElementID);
            recycleMap[key] = this;
            for (int i = 0; i < this.ChildCount; i++)
            {
                Element element = this.m_children[i];
                ComplexElement element2 = element as ComplexElement;
                if (null == element2)
                {
                    ElementKey key2 = new ElementKey(element.ElementID);
                    recycleMap[key2] = element;
                }
                else
                {
                    // Each complex child adds itself and its own children through this recursion.
                    element2.PopulateRecycleMap(recycleMap);
                }
            }
        }

        private Hashtable GetRecycleMap()
        {
            // The capacity of 100 is only a starting size, and the table grows as needed.
            Hashtable recycleMap = new Hashtable(100);
            this.PopulateRecycleMap(recycleMap);
            return recycleMap;
        }

        public override int GetAssignmentsCount()
        {
            // Returns 0 if AssignmentsList is still null after CreateAssignmentsTable has run.
            ArrayList assignmentsList = this.AssignmentsList;
            if (null != assignmentsList)
            {
                return assignmentsList.Count;
            }
            return 0;
        }

        protected virtual ArrayList AssignmentsList
        {
            get
            {
                if (null == this.m_assignmentsList)
                {
                    this.CreateAssignmentsTable();
                }
                return this.m_assignmentsList;
            }
        }
    }
}
