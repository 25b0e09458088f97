// Stand-in for the installer's bootstrapper application (WixInstallBA): the object the engine runs, holding the setup
// model, view and view model that extensions and pages reach through its static members. No WPF type is touched
// until a page is used, so an extension's Register runs without WPF (e.g. under Mono).
using WixToolset.BootstrapperApplicationApi;

namespace WixInstallBA
{
    public class WixInstallBA : IDefaultBootstrapperApplication
    {
        public static SetupModel SetupModel { get; private set; }
        public static SetupViewModel SetupViewModel { get; private set; }
        public static SetupView SetupView { get; private set; }

        public WixInstallBA(IEngine engine, Display display)
        {
            SetupModel = new SetupModel(engine, display);
            SetupViewModel = new SetupViewModel();
            SetupView = new SetupView();
        }
    }

    /// <summary>An installer extension: the bootstrapper application creates it and calls Register.</summary>
    public interface IBeBootstrapperApplication
    {
        void Register(IDefaultBootstrapperApplication baApplication);
    }
}
