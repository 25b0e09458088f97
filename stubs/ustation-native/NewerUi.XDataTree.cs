// Stand-in for the CAD host's native core: the menu string processing kinds the newer generation's
// XDataTree menu data names (a menu item's icon kind; none until set).
public static partial class StringProcessing
{
    public enum MenuIconType : uint { None = 0 }
}
