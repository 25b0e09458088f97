// Stand-in for the CAD host maker's managed library Bentley.NativeLogging: the log provider that hands
// managed log messages to the CAD host's native log (the members the top-level files of 003 call).
namespace Bentley.NativeLogging.Provider
{
    public partial class NativeInteropProvider : Bentley.Logging.Provider.ILogProvider
    {
    }
}
