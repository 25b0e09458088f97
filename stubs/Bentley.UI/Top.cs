// Stand-in for the CAD host maker's managed library Bentley.UI: where the WinForms group panels keep
// their settings (the members the top-level files of 003 call).
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public partial class PersistentSettingsManager
    {
        static string s_settingsFile;

        /// <summary>Sets the file the group panels' settings are kept in (null: the default one).</summary>
        public static void ConfigureInstance(string settingsFile) { s_settingsFile = settingsFile; }
    }
}
