/*
 * The session's start-up and reset steps the native core asks the older generation for: the built-in
 * runtime macros (what the managed layer adds is its standard file locations, through which the user
 * folders resolve) and restoring the defaults (the user's special folders are made again).
 */
namespace Bentley.Internal.MicroStation
{
    public sealed partial class Session
    {
        internal static void DefineBuiltinRuntimeMacros()
        {
            InstallMicroStationFileLocationProvider();
        }

        internal static int RestoreDefaults(bool verboseOperation)
        {
            CreateSpecialFolders();
            return 0;
        }
    }
}
