/*
 * The installer is exercised both directly and through InstallUtil.Program.Main, against a
 * registry that the static constructor redirects to a fresh temp folder. Each test instance builds
 * a temp tree with a target folder holding one add-in file, and a host folder with host.exe and an
 * empty mdlapps folder. It also writes the shell open-command key pointing at that exe, and
 * Dispose removes both the key and the tree. The commit test deletes the key itself and collects
 * the message boxes the installer raises, using a watcher thread that closes each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SetupPostinstall.Tests
{
    // The installer as the install-utility stand-in drives it; the registry is Mono's file-backed one in a temp folder.
    public class SetupPostinstallTests : IDisposable
    {
        const string CommandKey = @"Software\Classes\Bentley Microstation Design\Shell\open\command";
        readonly string root = Path.Combine(Path.GetTempPath(), "postinstall-" + Guid.NewGuid().ToString("N"));
        readonly string target, mdlapps;

        static SetupPostinstallTests()
        {
            // This is set in the static constructor, so it is in place before any test instance
            // touches Registry, and each test run gets its own registry folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "postinstall-registry-" + Guid.NewGuid().ToString("N")));
        }

        public SetupPostinstallTests()
        {
            target = Directory.CreateDirectory(Path.Combine(root, "target")).FullName;
            mdlapps = Directory.CreateDirectory(Path.Combine(root, "host", "mdlapps")).FullName;
            File.WriteAllText(Path.Combine(target, "CynoRix.dll"), "add-in");
            var exe = Path.Combine(root, "host", "host.exe");
            File.WriteAllText(exe, "");
            // The default value is the quoted exe path followed by "%1"; the mdlapps folder
            // created above sits beside this exe, and it is the folder the copy test checks.
            Registry.LocalMachine.CreateSubKey(CommandKey).SetValue("", "\"" + exe + "\" \"%1\"");
        }

        public void Dispose()
        {
            // The false argument keeps this from throwing when a test has already deleted the
            // tree, as the commit test does.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Classes\Bentley Microstation Design", false);
            Directory.Delete(root, true);
        }

        Installer1 NewInstaller()
        {
            // A fresh context with only targetdir set stands in for the /targetdir= argument the
            // utility passes on its command line.
            var installer = new Installer1 { Context = new InstallContext() };
            installer.Context.Parameters["targetdir"] = target;
            return installer;
        }

        [Fact]
        public void InstallKeepsTheTargetFolderInTheSavedState()
        {
            var state = new Hashtable();
            NewInstaller().Install(state);
            Assert.Equal(target, state["targetdir"]);
        }

        [Fact]
        public void InstallUtilityCopiesTheInstalledFilesIntoMdlappsAndOverwritesThemOnASecondRun()
        {
            // The first argument is the path of the assembly holding Installer1; Main returns 0
            // when the install succeeds.
            var args = new[] { typeof(Installer1).Assembly.Location, "/targetdir=" + target };
            Assert.Equal(0, InstallUtil.Program.Main(args));
            Assert.Equal("add-in", File.ReadAllText(Path.Combine(mdlapps, "CynoRix.dll")));

            // The source file is changed between runs, so the second check shows the existing copy
            // was overwritten rather than kept.
            File.WriteAllText(Path.Combine(target, "CynoRix.dll"), "add-in 2");
            Assert.Equal(0, InstallUtil.Program.Main(args));
            Assert.Equal("add-in 2", File.ReadAllText(Path.Combine(mdlapps, "CynoRix.dll")));
        }

        [Fact]
        public void CommitWithoutTheHostKeyShowsBothMessagesAndCopiesNothing()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Classes\Bentley Microstation Design");
            // Commit shows modal message boxes; the watcher closes each one so this call can
            // return, and the texts come back in the order shown.
            var messages = CloseMessageBoxes(() => NewInstaller().Commit(new Hashtable()));
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("Error retrieving", messages[0]);
            Assert.Contains("was not found", messages[1]);
            Assert.Empty(Directory.GetFiles(mdlapps));
        }

        // Runs the action while a watcher closes each message box it opens, and returns their texts.
        static List<string> CloseMessageBoxes(Action action)
        {
            var texts = new List<string>();
            var done = false;
            var watcher = new Thread(() =>
            {
                while (!done)
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // A form counts as a message box only if it has the private msgbox_text
                        // field; forms without it, or not yet created and visible, are skipped and
                        // retried on the next 100 ms pass.
                        var field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (field == null || !form.IsHandleCreated || !form.Visible)
                            continue;
                        lock (texts)
                            texts.Add((string)field.GetValue(form));
                        // Invoke runs Close on the form's own UI thread, because the watcher runs
                        // on a different thread.
                        form.Invoke(new Action(form.Close));
                    }
                    Thread.Sleep(100);
                }
            });
            watcher.Start();
            try { action(); }
            finally { done = true; watcher.Join(); }
            return texts;
        }
    }
}
