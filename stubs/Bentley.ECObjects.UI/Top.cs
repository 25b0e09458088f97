// Stand-in for the CAD host maker's managed library Bentley.ECObjects.UI: the presentation filter that
// property panes and grids ask how to show each property (the members the top-level files of 003 call).
// The filter's answers go by two sets of names in 003 (both are given, one value each).
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public enum PresentationFilterReturnValue
    {
        PROPERTY_STANDARD = 0,
        PROPERTY_READ_ONLY = 1,
        PROPERTY_NOT_VISIBLE = 2,
        ShowProperty = PROPERTY_STANDARD,
        ReadOnlyProperty = PROPERTY_READ_ONLY,
        IgnoreProperty = PROPERTY_NOT_VISIBLE,
    }

    public partial interface IECPresentationFilter
    {
        PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler,
            string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet);
    }
}
