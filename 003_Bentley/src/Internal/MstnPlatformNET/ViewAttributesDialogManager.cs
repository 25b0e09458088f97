namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    ///  Holds the provider of the View Attributes dialog
    /// </summary>
    public class ViewAttributesDialogManager
    {
        static IViewAttributesDialog s_provider = null;

        /// <summary>
        ///  Private constructor
        /// </summary>
        private ViewAttributesDialogManager()
        {
        }

        /// <summary>
        ///  Register the View Attributes dialog interface
        /// </summary>
        /// <param name="provider">Dialog provider</param>
        public static void RegisterProvider(IViewAttributesDialog provider)
        {
            s_provider = provider;
        }

        /// <summary>
        ///  The registered dialog provider, null when none
        /// </summary>
        internal static IViewAttributesDialog Provider
        {
            get { return s_provider; }
        }

        /// <summary>
        ///  UnRegister the dialog provider interface
        /// </summary>
        public static void UnregisterProvider()
        {
            s_provider = null;
        }
    }
}
