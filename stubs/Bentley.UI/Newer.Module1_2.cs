// Stand-in for the CAD host maker's managed library Bentley.UI: the defaults its WinForms controls are
// created with (the screen scale the docking system start pushes).
namespace Bentley.UI.Controls.WinForms
{
    public static partial class ControlDefaults
    {
        /// <summary>The scale of the screen (its height in dots per inch over 96) controls are sized by.</summary>
        public static double DpiScaleFactor { get; set; } = 1.0;
    }
}
