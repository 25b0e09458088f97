/*
 * FakeInstance is an EC instance that is also its own class definition. It has no schema and no
 * properties, and every property lookup gives null. Its Change method raises
 * ECPropertyValueChanged on demand, so tests can drive a grid's change handling by hand. FakeValue
 * is the property value carried by that event, with fixed answers for the members the tests do not
 * use.
 */
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

// An add-in's own EC instance (its class is itself) and property value, for the tests.
class FakeInstance : IECInstance, IECClass
{
    /// <summary>
    /// ExtendedData starts as an empty dictionary, so callers can add keys such as a grid's ignore
    /// flag without a null check.
    /// </summary>
    public FakeInstance(string className) { Name = className; ExtendedData = new Dictionary<string, object>(); }
    public string Name { get; private set; }
    public IECClass ClassDefinition { get { return this; } }
    public IECSchema Schema { get { return null; } }
    /// <summary>
    /// The class indexer gives null for any property name. The instance indexer is virtual, so a
    /// subclass can answer chosen access strings.
    /// </summary>
    IECProperty IECClass.this[string propertyName] { get { return null; } }
    public virtual IECPropertyValue this[string accessString] { get { return null; } }
    public string InstanceId { get { return ""; } }
    public object ReferenceObject { get; set; }
    public bool IsReadOnly { get; set; }
    public IDictionary<string, object> ExtendedData { get; private set; }
    public event ECPropertyValueChangedHandler ECPropertyValueChanged;
    /// <summary>
    /// Drops every handler, so a later Change raises nothing.
    /// </summary>
    public void ClearInstanceChangedEvents() { ECPropertyValueChanged = null; }
    public IEnumerator<IECPropertyValue> GetEnumerator() { yield break; }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

    /// <summary>A property value of the instance changes.</summary>
    public void Change()
    {
        // With no subscriber, Change does nothing. Otherwise the event carries a FakeValue whose
        // Instance points back here, which tests use to check which instance changed.
        if (null != ECPropertyValueChanged)
            ECPropertyValueChanged(this, new ECPropertyValueChangedEventArgs(new FakeValue { Instance = this }));
    }
}

class FakeValue : IECPropertyValue
{
    public bool IsNull { get { return false; } }
    public int IntValue { get; set; }
    public string StringValue { get; set; }
    public IECInstance Instance { get; set; }
    public object NativeValue { get; set; }
    public double DoubleValue { get; set; }
    public bool IsPrimitive { get { return true; } }
    public bool IsArray { get { return false; } }
    public int ArrayIndex { get { return -1; } }
    /// <summary>
    /// Container is the owning instance, so a value taken from the event leads back to it.
    /// </summary>
    public IECValueContainer Container { get { return Instance; } }
    public string AccessString { get { return null; } }
    public Bentley.ECObjects.Schema.IECProperty Property { get { return null; } }
    public bool RemovePropertyValue() { return false; }
}
