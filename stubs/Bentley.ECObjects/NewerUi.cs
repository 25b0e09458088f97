// Stand-in for the CAD host maker's managed library Bentley.ECObjects: an instance of the maker's
// object schema system, as far as 003's issue-resolution code reads it (its id).
using System;

namespace Bentley.ECObjects.Instance
{
    public partial interface IECInstance
    {
        string InstanceId { get; }
    }
}

// Also the members 003's element template code reads: a property value's instance, an instance's
// reference object, a struct value's class and its member values, a class's name.
namespace Bentley.ECObjects.Schema
{
    public partial interface IECClass
    {
    }
}

namespace Bentley.ECObjects.Instance
{
    public partial interface IECPropertyValue
    {
        IECInstance Instance { get; }
    }

    public partial interface IECInstance
    {
        object ReferenceObject { get; set; }
    }

    /// <summary>A struct-valued property: its struct class, its member values by access string.</summary>
    public partial interface IECStructValue : IECPropertyValue, IECValueContainer
    {
        Bentley.ECObjects.Schema.IECClass ClassDefinition { get; }
    }
}

// Also what 003's data grids use: an instance's class and schema, its read-only state, its extended
// data, the event it raises when a property value changes, and lists and sets of instances.
namespace Bentley.ECObjects.Schema
{
    public partial interface IECSchema
    {
        IECClass GetClass(string className);
    }

    public partial interface IECClass
    {
        IECSchema Schema { get; }
    }
}

namespace Bentley.ECObjects.Instance
{
    public partial interface IECInstance
    {
        Bentley.ECObjects.Schema.IECClass ClassDefinition { get; }
        bool IsReadOnly { get; set; }
        System.Collections.Generic.IDictionary<string, object> ExtendedData { get; }
        event ECPropertyValueChangedHandler ECPropertyValueChanged;
        /// <summary>Drops every handler of ECPropertyValueChanged.</summary>
        void ClearInstanceChangedEvents();
    }

    public delegate void ECPropertyValueChangedHandler(object sender, ECPropertyValueChangedEventArgs args);

    /// <summary>The property value that changed.</summary>
    public partial class ECPropertyValueChangedEventArgs : EventArgs
    {
        public ECPropertyValueChangedEventArgs(IECPropertyValue propertyValue) { PropertyValue = propertyValue; }
        public IECPropertyValue PropertyValue { get; private set; }
    }

    public partial class ECInstanceList : System.Collections.Generic.List<IECInstance> { }

    public partial class ECInstanceListSet : System.Collections.Generic.List<ECInstanceList> { }
}

namespace Bentley.Collections
{
    public static partial class DictionaryValues
    {
        /// <summary>The value under the key when there is one of that type.</summary>
        public static bool TryGetValueAs<T>(this System.Collections.Generic.IDictionary<string, object> values, string key, out T value)
        {
            object found;
            if (values.TryGetValue(key, out found) && found is T)
            {
                value = (T)found;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
