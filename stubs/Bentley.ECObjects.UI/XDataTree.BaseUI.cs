// Stand-in for the CAD host maker's managed library Bentley.ECObjects.UI: what 003's customization editor uses of
// the property pane's menu requests: the property values (one an instance) of the property a menu is opened on.
using System.Collections;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    /// <summary>The property values a property (or category) of the pane shows, one for each instance.</summary>
    public partial class ECEnumerablePropertyDescriptor : IEnumerable
    {
        readonly List<IECPropertyValue> m_values = new List<IECPropertyValue>();

        public ECEnumerablePropertyDescriptor(params IECPropertyValue[] values) { m_values.AddRange(values); }

        public IEnumerator GetEnumerator() { return m_values.GetEnumerator(); }
    }
}
