/*
 * Runs as the setup's custom installer action: Install saves the chosen target folder into the
 * setup's saved state, and Commit finds the CAD application's folder through a registry lookup and
 * copies the installed files into its mdlapps subfolder. A failure in either phase is rethrown as
 * an InstallException, and the user gets a message box when the application can't be located.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SetupPostinstall
{
    [RunInstaller(true)]
    public partial class Installer1 : Installer
    {
        public Installer1()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            try
            {
                if (this.Context != null)
                {
                    string targetDir = this.Context.Parameters["targetdir"];
                    // The target folder is kept in the saved state so that it is available to
                    // later install phases.
                    stateSaver.Add("targetdir", targetDir);
                }
            }
            catch (InstallException exc)
            {
                throw exc;
            }
            catch (Exception e)
            {
                throw new InstallException(e.Message);
            }
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            string targetDir;
            bool found = false;
            try
            {
                // Without an install context there is no target folder, so the commit ends quietly
                // and copies nothing.
                if (this.Context == null) { return; }

                targetDir = this.Context.Parameters["targetdir"];
            }
            catch (Exception exc)
            {
                throw new InstallException("Error when retrieving targetdir information; " + exc.Message);
            }

            try
            {
                string microstationDir = this.GetMicrostationFolder();
                // An empty string means the registry lookup failed or the executable it names does
                // not exist.
                if (microstationDir != string.Empty)
                {
                    var destDir = Path.Combine(microstationDir, @"mdlapps");
                    if (Directory.Exists(destDir))
                    {
                        // Only the top-level files are copied, not subfolders; a same-named file
                        // that already exists is overwritten, and other copy errors surface
                        // through the catch below.
                        foreach (var fileName in Directory.GetFiles(targetDir))
                        {
                            File.Copy(fileName, Path.Combine(destDir, Path.GetFileName(fileName)), true);
                        }
                    }
                    // This is set whenever a folder was resolved, even if mdlapps is absent, so
                    // the message below appears only when the lookup returned empty.
                    found = true;
                }
                if (!found) { MessageBox.Show("MicroStation 8i was not found. Uninstall and install after a MicroStation 8i installation"); }
            }
            catch (Exception exc)
            {
                throw new InstallException("Error when setting up CynoRix.dll. " + exc.Message);
            }
        }
        private string GetMicrostationFolder()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine;
                // Opened read-only; if the key is absent, OpenSubKey returns null and reading
                // its value throws into the catch.
                key = key.OpenSubKey(@"Software\Classes\Bentley Microstation Design\Shell\open\command", false);
                string execut;
                using (key)
                {
                    execut = key.GetValue("").ToString();
                }
                // The quoted command's first quoted part is taken, for example "C:\App\app.exe"
                // "%1" split on quotes gives C:\App\app.exe at index 1.
                string file = execut.Split('\"')[1];
                if (File.Exists(file))
                {
                    return Path.GetDirectoryName(file);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error retrieving MicroStation path. A manual copy of installed files to mdlapps folder should be required: " + exc.Message);
            }
            return string.Empty;
        }
    }
}
