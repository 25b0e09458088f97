/*
 * Logs the bundle's display level during registration and, when setup runs with no UI, stores a
 * bundle string variable for that case; all state is read from the shared WixInstallBA setup
 * model.
 */
using WixInstallBA;
using WixToolset.BootstrapperApplicationApi;

namespace PPInstallerExtension
{
    /// <summary>
    /// This extension's entry function is the Register() method.
    /// A BE WiX extension should implement WixInstallBA.IBeBootstrapperApplication
    /// </summary>
    public class CheckBundleUILevel : IBeBootstrapperApplication
    {
        public void Register(IDefaultBootstrapperApplication baApplication)
        {
            WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Standard, $"Setting BeBundleUIlevel={(int)WixInstallBA.WixInstallBA.SetupModel.Display} ({WixInstallBA.WixInstallBA.SetupModel.Display})");

            // Only Display.None sets the variable; any other level leaves it untouched by this
            // method.
            if (WixInstallBA.WixInstallBA.SetupModel.Display == Display.None)
            {
                WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Standard, $"Skipping CONNECTIONClient post install launch");
                WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("NoCCStartPostInstall", "NoStartPostInstall=1");
            }
        }
    }

}
