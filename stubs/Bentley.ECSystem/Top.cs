// Stand-in for the CAD host maker's managed library Bentley.ECSystem: the paged container that query
// results are delivered in (the members the top-level files of 003 call).
using System.Collections.Generic;

namespace Bentley.ECSystem
{
    public partial class PageableContainer<T>
    {
        protected readonly List<T> m_items = new List<T>();

        public int Count { get { return m_items.Count; } }

        public IEnumerable<T> ElementsInAllPages { get { return m_items; } }
    }
}
