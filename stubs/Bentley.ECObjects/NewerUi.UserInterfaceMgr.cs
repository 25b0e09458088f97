// Stand-in for the CAD host maker's managed library Bentley.ECObjects: what 003's user-interface manager
// reads of EC instances (a property value by access string, and a member's string or integer value
// with a default when it is absent).
using System;

namespace Bentley.ECObjects.Instance
{
    public static partial class ECInstanceExtensions
    {
        /// <summary>The value at an access string ("Struct.Member" names a struct's member).</summary>
        public static IECPropertyValue GetPropertyValue(this IECInstance instance, string accessString)
        {
            return instance[accessString];
        }
    }

    public static partial class ECInstanceHelper
    {
        /// <summary>The value as a string; the default when the container is null or the value absent or null.</summary>
        public static string GetInstanceStringValue(IECValueContainer container, string accessString, string defaultValue)
        {
            IECPropertyValue value = null == container ? null : container[accessString];
            return null == value || value.IsNull ? defaultValue : value.StringValue;
        }

        /// <summary>The value as an integer; the default when the container is null or the value absent or null.</summary>
        public static int GetInstanceIntValue(IECValueContainer container, string accessString, int defaultValue)
        {
            IECPropertyValue value = null == container ? null : container[accessString];
            return null == value || value.IsNull ? defaultValue : value.IntValue;
        }
    }
}
