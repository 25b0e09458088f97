// Stand-in for the CAD host maker's managed library Bentley.Logging: the process's log provider, registered
// once (the members the top-level files of 003 call).
namespace Bentley.Logging.Provider
{
    public partial interface ILogProvider
    {
    }
}

namespace Bentley.Logging
{
    public static partial class LoggerConfig
    {
        static Provider.ILogProvider s_provider;

        public static bool isInterfaceRegistered() { return null != s_provider; }

        public static void registerLogInterface(Provider.ILogProvider provider) { s_provider = provider; }
    }
}
