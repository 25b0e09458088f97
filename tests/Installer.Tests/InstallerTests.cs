/*
 * Runs the installer host's entry point in process with console output captured, and checks the
 * UI-level and post-install launch lines it prints with and without -quiet. It also calls the
 * companion pages assembly's string helpers and resource classes through reflection. RunHost swaps
 * Console.Out for a buffer and restores it in a finally block, so later output reaches the real
 * console even if Main throws or the assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Installer.Tests
{
    // 004 as the bootstrapper-application stand-in runs it; 005's parts that need no WPF.
    public class InstallerTests
    {
        /// <summary>
        /// The extension DLL is looked for in the folder of the test assembly.
        /// </summary>
        static readonly string Folder = Path.GetDirectoryName(typeof(InstallerTests).Assembly.Location);

        static string RunHost(params string[] args)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // A non-zero exit code fails the test before any output is checked.
                Assert.Equal(0, BAHost.Program.Main(args));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void RegisterSkipsCompanionClientLaunchOnlyWhenQuiet()
        {
            string extension = Path.Combine(Folder, "PPInstallerExtension.dll");

            // The quiet run must print UI level 2, the skipped launch and the NoCCStartPostInstall
            // setting. The full run below must print level 4 and neither of the other two.
            string quiet = RunHost("-quiet", extension);
            Assert.Contains("Standard: Setting BeBundleUIlevel=2 (None)", quiet);
            Assert.Contains("Standard: Skipping CONNECTIONClient post install launch", quiet);
            Assert.Contains("NoCCStartPostInstall = NoStartPostInstall=1", quiet);

            string full = RunHost(extension);
            Assert.Contains("Standard: Setting BeBundleUIlevel=4 (Full)", full);
            Assert.DoesNotContain("Skipping", full);
            Assert.DoesNotContain("NoCCStartPostInstall", full);
        }

        static readonly Assembly Pages = typeof(CompanionProductExtension.ApplicationViewModel).Assembly;

        /// <summary>
        /// The helper type and method are looked up by name on every call. A rename fails here at
        /// run time rather than at compile time.
        /// </summary>
        static object Call(string method, params object[] args) =>
            Pages.GetType("CompanionProductExtension.StringExtensions").GetMethod(method).Invoke(null, args);

        // LicenseAcceptUserControl.DisplayCustomImportantNote cuts the note around its {0} and {1} links this way.
        [Fact]
        public void CustomNoteIsCutAroundBothLinkTokens()
        {
            const string note = "Read {0} and {1}.";
            // In "Read {0} and {1}.", {0} starts at 5 and EndIndexOf gives the index of its last
            // character, 7. Range then runs from 8 up to, but not including, {1} at 13, which
            // gives " and ". {1} ends at 15, so the rest from 16 to the length of 17 is ".".
            int firstEnd = (int)Call("EndIndexOf", note, "{0}");
            int secondStart = note.IndexOf("{1}");
            int secondEnd = (int)Call("EndIndexOf", note, "{1}");

            Assert.Equal("Read ", Call("Range", note, 0, note.IndexOf("{0}")));
            Assert.Equal(" and ", Call("Range", note, firstEnd + 1, secondStart));
            Assert.Equal(".", Call("Range", note, secondEnd + 1, note.Length));
            // A token that does not appear in the note gives -1.
            Assert.Equal(-1, Call("EndIndexOf", note, "{2}"));
        }

        // Every string the pages read comes from the embedded resx under the name its generated class looks for.
        [Theory]
        [InlineData("CompanionProductExtension.Properties.Resources")]
        [InlineData("CompanionProductExtension.Properties.SetupPagesLib_Resources")]
        public void PageStringsResolveFromTheEmbeddedResources(string className)
        {
            // Both public and non-public static properties are read, since the accessors of
            // generated resource classes need not be public. Each string must be non-empty, and
            // the property's name is the failure message.
            var properties = Pages.GetType(className).GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(p => p.PropertyType == typeof(string)).ToList();
            Assert.NotEmpty(properties);
            foreach (var property in properties)
                Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name);
        }
    }
}
