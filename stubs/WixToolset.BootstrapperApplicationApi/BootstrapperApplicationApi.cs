// Stand-in for the installer framework's bootstrapper-application API (WixToolset.BootstrapperApplicationApi):
// the enums and interfaces the installer extensions use, with the framework's value order.
namespace WixToolset.BootstrapperApplicationApi
{
    public enum LaunchAction
    {
        Unknown,
        Help,
        Layout,
        Uninstall,
        Cache,
        Install,
        Modify,
        Repair,
        UpdateReplace,
        UpdateReplaceEmbedded,
    }

    public enum LogLevel
    {
        None,
        Standard,
        Verbose,
        Debug,
        Error,
    }

    /// <summary>How much UI the engine was asked to show (from its command line).</summary>
    public enum Display
    {
        Unknown,
        Embedded,
        None,
        Passive,
        Full,
    }

    public enum PackageState
    {
        Unknown,
        Obsolete,
        Absent,
        Cached,
        Present,
        Superseded,
    }

    /// <summary>The installer engine as the bootstrapper application sees it.</summary>
    public interface IEngine
    {
        void Log(LogLevel level, string message);
    }

    /// <summary>The bootstrapper application that the engine runs; extensions get it in Register.</summary>
    public interface IDefaultBootstrapperApplication
    {
    }
}
