// Stand-in for the installer bootstrapper application's setup model (WixInstallBA.SetupModel and the layout/bundle data
// it carries): engine, display level, planned action and the setup variables, kept in a dictionary.
using System.Collections.Generic;
using WixToolset.BootstrapperApplicationApi;

namespace WixInstallBA
{
    public class SetupModel
    {
        public SetupModel(IEngine engine, Display display)
        {
            Engine = engine;
            Display = display;
        }

        public IEngine Engine { get; }
        public Display Display { get; }
        public LaunchAction PlannedAction { get; set; }
        public bool IsMaintenanceMode { get; set; }
        public LayoutSettings LayoutSettings { get; } = new LayoutSettings();
        public BootstrapperApplicationData BootstrapperApplicationData { get; set; }

        /// <summary>The bundle's string variables.</summary>
        public Dictionary<string, string> Variables { get; } = new Dictionary<string, string>();

        /// <summary>Options a previous install of the bundle saved (folders etc.).</summary>
        public Dictionary<string, string> InstallerOptionsCache { get; } = new Dictionary<string, string>();

        public void SetStringVariable(string name, string value)
        {
            Variables[name] = value;
        }

        /// <summary>The variable's value, or "" when it is unset; never throws.</summary>
        public string SafeStringVariable(string name)
        {
            string value;
            return name != null && Variables.TryGetValue(name, out value) && value != null ? value : "";
        }

        public string GetValueFromInstallerOptionsCachex64(string name)
        {
            string value;
            return InstallerOptionsCache.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>A localizable bundle string; the bundle's strings are its variables here.</summary>
        public string GetLocalizableString(string name)
        {
            return SafeStringVariable(name);
        }
    }

    public class LayoutSettings
    {
        public List<UISequence> UISequences { get; } = new List<UISequence>();
        public List<SecondarySequence> SecondarySequences { get; } = new List<SecondarySequence>();
    }

    public class UISequence
    {
        public string Action { get; set; }
    }

    public class SecondarySequence
    {
        public string Action { get; set; }
    }

    public class BootstrapperApplicationData
    {
        public IEnumerable<BootstrapperApplicationDataWixPackageProperties> WixPackageProperties { get; set; }
    }

    public class BootstrapperApplicationDataWixPackageProperties
    {
        public string Package { get; set; }
        public string Permanent { get; set; }
        public string Compressed { get; set; }
    }
}
