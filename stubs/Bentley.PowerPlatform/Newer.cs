// Stand-in for the CAD host maker's platform library (Bentley.PowerPlatform): the product feature aspects.
// Which features a licence enables is the licensing service's answer; the stand-in grants none, so
// every feature-aspect check refuses.
namespace Bentley.PowerPlatform
{
    /// <summary>A product feature aspect.</summary>
    public enum AspectID { GenericDgnDb = 1, JMdlComputationCellEditor, CloneItems, TableElement_IsSelected }

    public static partial class FeatureAspects
    {
        /// <summary>Whether the licence allows the feature aspect (never, in the stand-in).</summary>
        public static bool IsAllowed(AspectID aspect) { return false; }
    }
}

namespace Bentley.PowerPlatform.UI
{
    /// <summary>The library's user-interface helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class UIHelpers { }
}
