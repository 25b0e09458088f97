// Stand-in for the CAD host maker's managed library Bentley.ECObjects (instances, property values, schema
// classes and properties): the members the top-level files of 003 call.
using System;
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public partial interface IECProperty
    {
        string Name { get; }
    }

    public partial interface IECClass
    {
        IECProperty this[string propertyName] { get; }
    }
}

namespace Bentley.ECObjects.Instance
{
    public partial interface IECPropertyValue
    {
        bool IsNull { get; }
        int IntValue { get; set; }
        string StringValue { get; set; }
    }

    public partial interface IECValueContainer
    {
        IECPropertyValue this[string accessString] { get; }
    }

    public partial interface IECInstance : IECValueContainer
    {
    }
}

namespace Bentley.ECObjects.Instance
{
    public partial class ECInstanceListSet
    {
    }
}
