// Stand-in for the Windows install utility (installutil.exe / an MSI custom-action host): Mono's installutil never
// sets Installer.Context and rejects /key=value arguments, so this one does the part the setup needs.
// Usage: InstallUtil.exe ASSEMBLY [/key=value ...]  -- runs Install, then Commit with the same saved state, on each
// [RunInstaller(true)] installer of ASSEMBLY; an InstallException is printed and the exit code is 1.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;

namespace InstallUtil
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: InstallUtil ASSEMBLY [/key=value ...]");
                return 2;
            }
            var assembly = Assembly.LoadFrom(Path.GetFullPath(args[0]));
            var context = new InstallContext();
            foreach (var arg in args.Skip(1))
            {
                var pair = arg.TrimStart('/', '-').Split(new[] { '=' }, 2);
                context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }
            try
            {
                foreach (var type in assembly.GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var attribute = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                    if (attribute == null || !attribute.RunInstaller)
                        continue;
                    var installer = (Installer)Activator.CreateInstance(type);
                    installer.Context = context;
                    var state = new Hashtable();
                    installer.Install(state);
                    installer.Commit(state);
                    Console.WriteLine("{0}: installed and committed.", type.FullName);
                }
            }
            catch (InstallException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            return 0;
        }
    }
}
