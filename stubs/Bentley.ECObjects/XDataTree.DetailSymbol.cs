// Stand-in for the CAD host maker's managed library Bentley.ECObjects: what 003's detailing symbol style editor
// uses of EC instances — creating an instance of a class, a struct's members ("Struct.Member" access strings of
// the stand-in instance), double values, reading a value out, setting a value to null, and the kind of a value
// (primitive, struct or array member; the stand-in instance holds no arrays).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.ECObjects.Instance
{
    public partial interface IECPropertyValue
    {
        double DoubleValue { get; set; }
        bool IsPrimitive { get; }
        bool IsArray { get; }
        /// <summary>The index of the value in its array; -1 when it is no array member.</summary>
        int ArrayIndex { get; }
        IECValueContainer Container { get; }
    }

    /// <summary>A container's member values.</summary>
    public partial interface IECValueContainer : IEnumerable<IECPropertyValue> { }

    public partial interface IECArrayValue : IECPropertyValue
    {
        int Count { get; }
        void RemoveAt(int index);
    }

    public static partial class ECInstanceExtensions
    {
        /// <summary>A new instance of the class, every value null.</summary>
        public static IECInstance CreateInstance(this Bentley.ECObjects.Schema.IECClass ecClass)
        {
            return new ECInstance { ClassDefinition = ecClass };
        }

        /// <summary>Reads the value out; false when it is null.</summary>
        public static bool TryGetNativeValue(this IECPropertyValue propertyValue, out object value)
        {
            value = propertyValue.NativeValue;
            return null != value;
        }

        public static void SetToNull(this IECPropertyValue propertyValue)
        {
            propertyValue.NativeValue = null;
        }
    }

    public partial class ECInstance
    {
        /// <summary>The members under a struct's access string (the instance's own members when null), each once.</summary>
        IEnumerable<IECPropertyValue> Members(string structName)
        {
            string prefix = null == structName ? "" : structName + ".";
            return m_values.Keys.Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(k => prefix + k.Substring(prefix.Length).Split('.')[0])
                .Distinct(StringComparer.OrdinalIgnoreCase).Select(name => (IECPropertyValue)new Value(this, name)).ToList();
        }

        public IEnumerator<IECPropertyValue> GetEnumerator() { return Members(null).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        sealed partial class Value : IECValueContainer
        {
            public double DoubleValue { get { return Convert.ToDouble(NativeValue); } set { NativeValue = value; } }
            public bool IsPrimitive { get { return !m_instance.Members(m_name).Any(); } }
            public bool IsArray { get { return false; } }
            public int ArrayIndex { get { return -1; } }

            public IECValueContainer Container
            {
                get
                {
                    int dot = m_name.LastIndexOf('.');
                    return dot < 0 ? (IECValueContainer)m_instance : new Value(m_instance, m_name.Substring(0, dot));
                }
            }

            public IECPropertyValue this[string accessString] { get { return new Value(m_instance, m_name + "." + accessString); } }
            public IEnumerator<IECPropertyValue> GetEnumerator() { return m_instance.Members(m_name).GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }
    }
}
