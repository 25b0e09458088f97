namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Helper for the menu bar.
    /// </summary>
    public class MenuBarHelper
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public MenuBarHelper()
        {
        }
    }
}
