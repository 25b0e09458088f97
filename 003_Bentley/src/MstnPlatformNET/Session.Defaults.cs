/*
 * The session's start-up and reset steps the native core asks the newer generation for: the built-in
 * runtime macros (what the managed layer adds is its standard file locations, through which the user
 * folders resolve; the legacy variant adds the same) and restoring the defaults (the user's special
 * folders are made again).
 */
namespace Bentley.MstnPlatformNET
{
    public sealed partial class Session
    {
        internal static unsafe void DefineBuiltinRuntimeMacros(Bentley.DgnPlatform.MacroConfigurationAdmin* macroAdmin)
        {
            InstallMicroStationFileLocationProvider();
        }

        internal static unsafe void DefineLegacyBuiltinRuntimeMacros(Bentley.DgnPlatform.MacroConfigurationAdmin* macroAdmin, char* installDirectory)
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
