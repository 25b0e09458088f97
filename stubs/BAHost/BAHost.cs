// Stand-in for the installer engine running its bootstrapper application (WixInstallBA) with an extension.
// Usage: BAHost.exe [-quiet] EXTENSION.dll
// The display level comes from the command line (-quiet or /quiet: Display.None, otherwise Display.Full). It creates
// each IBeBootstrapperApplication of EXTENSION and calls Register, printing the engine log as it is written, then
// every setup variable as "name = value".
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WixInstallBA;
using WixToolset.BootstrapperApplicationApi;

namespace BAHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string extension = args.FirstOrDefault(arg => !IsQuiet(arg));
            if (extension == null)
            {
                Console.Error.WriteLine("usage: BAHost [-quiet] EXTENSION.dll");
                return 2;
            }
            var application = new WixInstallBA.WixInstallBA(new Engine(), args.Any(IsQuiet) ? Display.None : Display.Full);
            foreach (Type type in Assembly.LoadFrom(Path.GetFullPath(extension)).GetTypes()
                .Where(t => typeof(IBeBootstrapperApplication).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
            {
                ((IBeBootstrapperApplication)Activator.CreateInstance(type)).Register(application);
            }
            foreach (var variable in WixInstallBA.WixInstallBA.SetupModel.Variables.OrderBy(v => v.Key))
                Console.WriteLine("{0} = {1}", variable.Key, variable.Value);
            return 0;
        }

        private static bool IsQuiet(string arg) => arg.TrimStart('-', '/').Equals("quiet", StringComparison.OrdinalIgnoreCase);

        private sealed class Engine : IEngine
        {
            public void Log(LogLevel level, string message) => Console.WriteLine("{0}: {1}", level, message);
        }
    }
}
