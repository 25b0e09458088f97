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
        string Name { get; }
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
