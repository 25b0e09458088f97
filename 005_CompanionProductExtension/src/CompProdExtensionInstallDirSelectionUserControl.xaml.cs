/*
 * Restores previously used folders and offers another application for download on the install
 * folder page. The constructor first copies cached ConfigurationDirectory, InstallDirectory and
 * SharedConfigurationDirectory values into setup variables, before InitializeComponent and before
 * the InstallDirectoryViewModel is created. It then binds the download panel to the control
 * itself, and binds the path selector and Next button to one shared InstallDirectoryViewModel.
 * Each time visibility changes, either Cancel or Back is shown. Each download entry's
 * instructional text is filled with rich content once, when it loads.
 */
using CompanionProductExtension.Properties;
using SetupPagesLib;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using WixInstallBA;
using WixInstallBAControls;

namespace CompanionProductExtension
{
    /// <summary>
    /// Interaction logic for CompProdExtensionInstallDirSelectionUserControl.xaml
    /// </summary>
    public partial class CompProdExtensionInstallDirSelectionUserControl : UserControlBase, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// The XAML's ItemsControl binds to this, because the download panel's DataContext is this
        /// control.
        /// </summary>
        public ObservableCollection<ApplicationViewModel> OtherApplications => _otherApplications;

        private InstallDirectoryViewModel _installDirectoryViewModel;

        /// <summary>
        /// Any non-empty HideLumenrtDownloadlink value hides the download panel, whatever its text;
        /// for example "0" still hides it, while an unset or empty variable shows it.
        /// </summary>
        public bool IsLumenrtDownloadlinkVisible
        {
            get
            {
                if (!string.IsNullOrEmpty(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("HideLumenrtDownloadlink")))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public System.Windows.Visibility IsPPMultiLingual
        {
            get
            {
                return !string.IsNullOrEmpty(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("PPMultilingualSupport")) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Holds one fixed entry. InstructionalText_Loaded writes the same resource as Action
        /// straight into the text and does not read Action from this item.
        /// </summary>
        private ObservableCollection<ApplicationViewModel> _otherApplications = new ObservableCollection<ApplicationViewModel>
        {
            new ApplicationViewModel
            {
                Name = Properties.Resources.CompProdExtensionInstallDirSelection_LumenRT_Title,
                Action = Properties.Resources.CompProdExtensionInstallDirSelection_DownloadLumenRT,
                ToolTip = Properties.Resources.CompProdExtensionInstallDirSelection_LumenRT_ToolTip
            }
        };
        public CompProdExtensionInstallDirSelectionUserControl()
        {
            // Runs before the controls and the view model are built, so the setup variables
            // already hold any cached folders.
            GetValueFromInstallerOptionsCache();

            InitializeComponent();

            // Only the download panel binds to this control. The path selector and Next button
            // share a single view model instance.
            OtherApplicationsStackPanel.DataContext = this;
            _installDirectoryViewModel = new InstallDirectoryViewModel();
            InstallDirectoryPathSelection.DataContext = _installDirectoryViewModel;
            NextButton.DataContext = _installDirectoryViewModel;
        }

        /// <summary>
        /// For each of the three keys, a non-empty cached value overwrites the setup variable of
        /// the same name, and an empty one leaves it unchanged. Exceptions are swallowed, so a
        /// failure partway keeps earlier copies. For example, if the InstallDirectory read throws,
        /// ConfigurationDirectory may already be set while SharedConfigurationDirectory is never
        /// touched.
        /// </summary>
        private void GetValueFromInstallerOptionsCache()
        {
            try
            {
                string existingConfigurationDirectoryValue = WixInstallBA.WixInstallBA.SetupModel.GetValueFromInstallerOptionsCachex64("ConfigurationDirectory");

                if (!String.IsNullOrEmpty(existingConfigurationDirectoryValue))
                {
                    WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("ConfigurationDirectory", existingConfigurationDirectoryValue);
                }

                string existingInstallationDirectoryValue = WixInstallBA.WixInstallBA.SetupModel.GetValueFromInstallerOptionsCachex64("InstallDirectory");

                if (!String.IsNullOrEmpty(existingInstallationDirectoryValue))
                {
                    WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("InstallDirectory", existingInstallationDirectoryValue);
                }

                string existingDataDirectoryValue = WixInstallBA.WixInstallBA.SetupModel.GetValueFromInstallerOptionsCachex64("SharedConfigurationDirectory");

                if (!String.IsNullOrEmpty(existingDataDirectoryValue))
                {
                    WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("SharedConfigurationDirectory", existingDataDirectoryValue);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fires on both show and hide. Exactly one of Cancel and Back ends up visible: Cancel when
        /// the UI sequence has no back page, Back otherwise.
        /// </summary>
        private void CompProdExtensionInstallDirSelectionPage_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (!WixInstallBA.WixInstallBA.SetupView.IsUISequenceContainsBackPage)
            {
                CancelButton.Visibility = System.Windows.Visibility.Visible;
                BackButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                CancelButton.Visibility = System.Windows.Visibility.Collapsed;
                BackButton.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs for each templated entry. It clears the inlines and refills them with the rich
        /// download text, then detaches itself so a later Loaded on the same element does not
        /// rebuild it. If no enclosing page is found, nothing changes and the handler stays
        /// attached for the next Loaded.
        /// </summary>
        private void InstructionalText_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is InstructionalText text)
            {
                CompProdExtensionInstallDirSelectionUserControl parent = FindVisualParent<CompProdExtensionInstallDirSelectionUserControl>(text);
                if (parent != null)
                {
                    text.Inlines.Clear();
                    parent.SetTextBlockWithRichContent(text, Properties.Resources.CompProdExtensionInstallDirSelection_DownloadLumenRT);
                    text.Loaded -= InstructionalText_Loaded;
                }
            }
        }

        /// <summary>
        /// Checks the starting element itself first, then each visual parent, and returns null
        /// after passing the root.
        /// </summary>
        private static T FindVisualParent<T>(System.Windows.DependencyObject child) where T : System.Windows.DependencyObject
        {
            while (child != null)
            {
                if (child is T result)
                    return result;

                child = System.Windows.Media.VisualTreeHelper.GetParent(child);
            }
            return null;
        }
    }
}
