// Stand-in for the installer bootstrapper application's control library (WixInstallBAControls): the page base class
// with its page-change handlers and rich text, and the styled controls the pages use.
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;

namespace WixInstallBAControls
{
    public class UserControlBase : UserControl
    {
        private static WixInstallBA.SetupView View => WixInstallBA.WixInstallBA.SetupView;

        /// <summary>
        /// Fills the text block from text with links written as {&lt;Link Name="text" Url="address"/&gt;};
        /// other text in braces stays as it is.
        /// </summary>
        public void SetTextBlockWithRichContent(TextBlock textBlock, string text)
        {
            textBlock.Inlines.Clear();
            string[] parts = text.Split('{', '}');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i % 2 == 0 || !parts[i].StartsWith("<"))
                {
                    string plain = i % 2 == 0 ? parts[i] : "{" + parts[i] + "}";
                    if (plain.Length > 0)
                        textBlock.Inlines.Add(new Run(plain));
                    continue;
                }
                XElement link = XElement.Parse(parts[i]);
                string url = (string)link.Attribute("Url");
                Hyperlink hyperlink = new Hyperlink(new Run((string)link.Attribute("Name")));
                hyperlink.Click += (sender, e) => { if (!string.IsNullOrEmpty(url)) Process.Start(url); };
                textBlock.Inlines.Add(hyperlink);
            }
        }

        /// <summary>Opens the document named by the LicenseAgreementDocument variable.</summary>
        public void LaunchLicenseAgreementDocument(object sender)
        {
            string document = WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("LicenseAgreementDocument");
            if (document.Length > 0)
                Process.Start(document);
        }

        public void Click_Launch_LicenseAgreementDocument(object sender, RoutedEventArgs e) => LaunchLicenseAgreementDocument(sender);

        public void ButtonClick_PageChangeNext(object sender, RoutedEventArgs e) => View.ButtonClick_PageChangeNext(sender, e);

        public void ButtonClick_PageChange_Next(object sender, RoutedEventArgs e) => View.ButtonClick_PageChangeNext(sender, e);

        public void ButtonClick_PageChange_Back(object sender, RoutedEventArgs e) => View.ButtonClick_PageChange_Back(sender, e);

        public void ButtonClick_PageChange_CancelPage(object sender, RoutedEventArgs e) => View.ButtonClick_PageChange_Cancel(sender, e);

        public void ButtonClick_PageChange_ProgressPage(object sender, RoutedEventArgs e) => View.ButtonClick_PageChange_ProgressPage(sender, e);

        /// <summary>Lets the user pick the install folder of the sender's InstallDirectoryViewModel.</summary>
        public void ButtonClick_BrowseFolder(object sender, RoutedEventArgs e)
        {
            SetupPagesLib.InstallDirectoryViewModel model = (sender as FrameworkElement)?.DataContext as SetupPagesLib.InstallDirectoryViewModel;
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (model != null && dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    model.InstallDirectory = dialog.SelectedPath;
            }
        }
    }

    public class InstructionalText : TextBlock
    {
    }

    public class RoundedButton : Button
    {
    }

    public class RoundedCheckBox : CheckBox
    {
    }

    /// <summary>A folder field; clicking it raises Click (the page opens the folder browser).</summary>
    public class PathSelection : Control
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PathSelection));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }
    }
}
