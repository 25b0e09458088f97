// Stand-in for the CAD host maker's managed library Bentley.ECObjects: what 003's customization menus use of
// EC instances. A value's access string names where it sits ("Struct.Member", "Array[2].Member"), so a value is
// also the struct or the array of the values under it: null while none of them holds anything, removing it
// removes them all, an array counts up to its highest member index held. Also a named item's name, a value's
// string by access string, and whether a primitive value is held.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.ECObjects
{
    public partial interface IECNamed
    {
        string Name { get; }
    }
}

namespace Bentley.ECObjects.Schema
{
    public partial interface IECProperty : IECNamed { }
}

namespace Bentley.ECObjects.Instance
{
    public partial interface IECPropertyValue
    {
        string AccessString { get; }
        /// <summary>The property (for an array member, the array's property).</summary>
        Bentley.ECObjects.Schema.IECProperty Property { get; }
        /// <summary>Removes the value and all under it; false when there was nothing.</summary>
        bool RemovePropertyValue();
    }

    public partial interface IECArrayValue
    {
        IECPropertyValue this[int index] { get; }
    }

    public partial class ECInstance
    {
        sealed partial class Value : IECStructValue, IECArrayValue
        {
            public string AccessString { get { return m_name; } }

            public Bentley.ECObjects.Schema.IECProperty Property
            {
                get
                {
                    string name = m_name.Substring(m_name.LastIndexOf('.') + 1);
                    int index = name.IndexOf('[');
                    return new Bentley.ECObjects.Schema.ECProperty(index < 0 ? name : name.Substring(0, index));
                }
            }

            public Bentley.ECObjects.Schema.IECClass ClassDefinition { get { return null; } }

            public IECPropertyValue this[int index] { get { return new Value(m_instance, m_name + "[" + index + "]"); } }

            public int Count { get { return Indexed().Select(key => 1 + Index(key)).DefaultIfEmpty(0).Max(); } }

            /// <summary>Removes the member at the index; the members after it move down by one.</summary>
            public void RemoveAt(int index)
            {
                this[index].RemovePropertyValue();
                foreach (string key in Indexed().Where(key => Index(key) > index).OrderBy(Index).ToList())
                {
                    object value = m_instance.m_values[key];
                    m_instance.m_values.Remove(key);
                    m_instance.m_values[m_name + "[" + (Index(key) - 1) + key.Substring(key.IndexOf(']', m_name.Length))] = value;
                }
            }

            public bool RemovePropertyValue()
            {
                List<string> keys = Keys().Where(key => string.Equals(key, m_name, StringComparison.OrdinalIgnoreCase) || Under(key)).ToList();
                foreach (string key in keys)
                    m_instance.m_values.Remove(key);
                return 0 != keys.Count;
            }

            bool HasMembers() { return Keys().Any(key => Under(key) && null != m_instance.m_values[key]); }

            bool Under(string key)
            {
                return key.Length > m_name.Length && key.StartsWith(m_name, StringComparison.OrdinalIgnoreCase) && ('.' == key[m_name.Length] || '[' == key[m_name.Length]);
            }

            IEnumerable<string> Indexed() { return Keys().Where(key => Under(key) && '[' == key[m_name.Length]); }

            int Index(string key) { return int.Parse(key.Substring(m_name.Length + 1, key.IndexOf(']', m_name.Length) - m_name.Length - 1)); }

            IEnumerable<string> Keys() { return m_instance.m_values.Keys.ToList(); }
        }
    }

    public static partial class ECInstanceExtensions
    {
        public static IECPropertyValue GetPropertyValue(this IECValueContainer container, string accessString)
        {
            return container[accessString];
        }

        public static string GetInstanceStringValue(this IECInstance instance, string accessString)
        {
            return ECInstanceHelper.GetInstanceStringValue(instance, accessString, null);
        }
    }

    public static partial class ECInstanceHelper
    {
        /// <summary>Whether the container holds a value (not a struct or array) at the access string.</summary>
        public static bool ContainsPrimitiveValue(IECValueContainer container, string accessString)
        {
            IECPropertyValue value = null == container ? null : container[accessString];
            return null != value && null != value.NativeValue;
        }
    }
}
