// Stand-in for the third-party Windows Forms controls library (Telerik.WinControls): the element, theme
// and style-sheet types whose objects the native side keeps in GCHandle slots (no members are called).
namespace Telerik.WinControls
{
    public partial class RadObject { }
    public partial class PropertySetting { }
    public partial class PropertySettingGroup { }
    public partial class StyleGroup { }
    public partial class StyleSheet { }
    public partial class Theme { }
}

namespace Telerik.WinControls.UI
{
    public partial class RadLabelElement : RadObject { }
}
