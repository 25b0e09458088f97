// Stand-in for the CAD host maker's managed library Bentley.ECObjects (schemas, classes, properties,
// instances and their property values, locating a schema in a schema context): the members the
// top-level files of 003 call.
using System;
using System.Collections.Generic;

namespace Bentley.ECObjects
{
    public static partial class ECObjects
    {
        /// <summary>The schema of that name in the context: Latest takes the highest version not below the one asked for, Exact only that one.</summary>
        public static Schema.IECSchema LocateSchema(string name, int versionMajor, int versionMinor, Schema.SchemaMatchType matchType, object locaters, object schemaContext)
        {
            XML.SchemaContext context = schemaContext as XML.SchemaContext;
            if (null == context)
                return null;
            Schema.IECSchema found = null;
            foreach (Schema.IECSchema schema in context.Schemas)
            {
                if (schema.Name != name)
                    continue;
                int asked = versionMajor * 1000 + versionMinor, has = schema.VersionMajor * 1000 + schema.VersionMinor;
                if (Schema.SchemaMatchType.Exact == matchType ? has == asked : has >= asked && (null == found || has > found.VersionMajor * 1000 + found.VersionMinor))
                    found = schema;
            }
            return found;
        }
    }
}

namespace Bentley.ECObjects.XML
{
    /// <summary>The schemas known to a session.</summary>
    public partial class SchemaContext
    {
        public readonly List<Schema.IECSchema> Schemas = new List<Schema.IECSchema>();
    }
}

namespace Bentley.ECObjects.Schema
{
    public enum SchemaMatchType { Exact = 0, Latest = 1 }

    public partial interface IECProperty
    {
        string Name { get; }
    }

    public partial interface IECClass
    {
        string Name { get; }
        IECProperty this[string propertyName] { get; }
    }

    public partial interface IECSchema
    {
        string Name { get; }
        int VersionMajor { get; }
        int VersionMinor { get; }
        IECClass this[string className] { get; }
    }

    public partial class ECProperty : IECProperty
    {
        public ECProperty(string name) { Name = name; }
        public string Name { get; }
    }

    public partial class ECClass : IECClass
    {
        readonly Dictionary<string, IECProperty> m_properties = new Dictionary<string, IECProperty>(StringComparer.OrdinalIgnoreCase);
        public ECClass(string name, IEnumerable<string> properties)
        {
            Name = name;
            foreach (string p in properties)
                m_properties[p] = new ECProperty(p);
        }
        public string Name { get; }
        public IECSchema Schema { get; internal set; }
        public IECProperty this[string propertyName] { get { IECProperty p; m_properties.TryGetValue(propertyName, out p); return p; } }
    }

    public partial class ECSchema : IECSchema
    {
        readonly Dictionary<string, IECClass> m_classes = new Dictionary<string, IECClass>(StringComparer.OrdinalIgnoreCase);
        public ECSchema(string name, int versionMajor, int versionMinor, IEnumerable<IECClass> classes)
        {
            Name = name;
            VersionMajor = versionMajor;
            VersionMinor = versionMinor;
            foreach (IECClass c in classes)
            {
                m_classes[c.Name] = c;
                if (c is ECClass ecClass)
                    ecClass.Schema = this;
            }
        }
        public IECClass GetClass(string className) { return this[className]; }
        public string Name { get; }
        public int VersionMajor { get; }
        public int VersionMinor { get; }
        public IECClass this[string className] { get { IECClass c; m_classes.TryGetValue(className, out c); return c; } }
    }
}

namespace Bentley.ECObjects.Instance
{
    public partial interface IECPropertyValue
    {
        bool IsNull { get; }
        int IntValue { get; set; }
        string StringValue { get; set; }
        object NativeValue { get; set; }
    }

    public partial interface IECValueContainer
    {
        IECPropertyValue this[string accessString] { get; }
    }

    public partial interface IECInstance : IECValueContainer
    {
    }

    public partial class ECInstanceListSet
    {
    }

    /// <summary>An instance: one value a property (null until set).</summary>
    public partial class ECInstance : IECInstance
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ECInstance() { InstanceId = Guid.NewGuid().ToString(); }

        public string InstanceId { get; }
        public object ReferenceObject { get; set; }
        public Bentley.ECObjects.Schema.IECClass ClassDefinition { get; set; }
        public bool IsReadOnly { get; set; }
        public IDictionary<string, object> ExtendedData { get; } = new Dictionary<string, object>();
        public event ECPropertyValueChangedHandler ECPropertyValueChanged;
        public void ClearInstanceChangedEvents() { ECPropertyValueChanged = null; }

        public IECPropertyValue this[string accessString] { get { return new Value(this, accessString); } }

        sealed partial class Value : IECPropertyValue
        {
            readonly ECInstance m_instance;
            readonly string m_name;
            public Value(ECInstance instance, string name) { m_instance = instance; m_name = name; }
            public IECInstance Instance { get { return m_instance; } }
            public object NativeValue
            {
                get { object v; m_instance.m_values.TryGetValue(m_name, out v); return v; }
                set
                {
                    m_instance.m_values[m_name] = value;
                    m_instance.ECPropertyValueChanged?.Invoke(m_instance, new ECPropertyValueChangedEventArgs(this));
                }
            }
            public bool IsNull { get { return null == NativeValue && !HasMembers(); } }
            public int IntValue { get { return Convert.ToInt32(NativeValue); } set { NativeValue = value; } }
            public string StringValue { get { return null == NativeValue ? null : Convert.ToString(NativeValue); } set { NativeValue = value; } }
        }
    }
}
