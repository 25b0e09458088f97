/*
 * Keeps one static IViewAttributesDialog provider for this AppDomain: registering sets it,
 * unregistering sets it to null.
 */
namespace Bentley.Internal.MicroStation
{
	public class ViewAttributesDialogManager
	{		
		private static IViewAttributesDialog s_provider;
        public static void RegisterProvider(IViewAttributesDialog provider) {s_provider = provider;}
		public static void UnregisterProvider() {s_provider = null;}
		internal static IViewAttributesDialog Provider {get {return s_provider;}}
		private ViewAttributesDialogManager() {}
	}
}
