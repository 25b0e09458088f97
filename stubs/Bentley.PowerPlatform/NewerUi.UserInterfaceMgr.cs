// Stand-in for the CAD host maker's managed library Bentley.PowerPlatform: the product name among its
// resource strings (the stand-in names the product generically).
namespace Bentley.PowerPlatform
{
    public static partial class Resx
    {
        public static string ProductNames_ProductName { get { return "CAD host"; } }
    }
}
