// Stand-in for the CAD host maker's managed library Bentley.ECObjects.UI: the property pane's extended property
// types and categories, which the older generation's pane attribute names (nested in the pane, as 003's newer
// generation has the pane as a class).
namespace Bentley.ECObjects.UI
{
    public partial class ECPropertyPane
    {
        public enum PropertyExtendedType
        {
            Automatic,
        }

        public partial struct PropertyCategory { }
    }
}
