namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Helper for working with the menu bar
    /// </summary>
    public class MenuBarHelper
    {
        #region Constructor
        public MenuBarHelper()
        {
        }
        #endregion
    }
}
