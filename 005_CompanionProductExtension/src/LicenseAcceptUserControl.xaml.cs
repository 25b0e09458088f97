/*
 * Code-behind for a WPF setup page that shows a license checkbox with an embedded link, an action
 * button, and lists of companion products and features. It keeps almost no state of its own: it
 * reads and writes the static WixInstallBA.WixInstallBA.SetupModel, SetupViewModel and SetupView,
 * and hands all page navigation to SetupView. When the DataContext changes, the page binds
 * PlannedAction to a dependency property. That property's change callback relabels the action
 * button and recomputes each companion entry's selectability, selection and messages from machine
 * state and bundle package properties. Each time the page becomes visible, a registry check runs
 * that can show a warning and end the process. An optional localized note is also rendered, with
 * up to two hyperlinks spliced in at its {0} and {1} tokens.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using WixInstallBA;
using WixInstallBAControls;
using System.Drawing;
using SetupPagesLib;
using WixToolset.BootstrapperApplicationApi;
using System.Windows.Input;
using System.Xml;
using CompanionProductExtension.Properties;

namespace CompanionProductExtension
{
    /// <summary>
    /// Interaction logic for LicenseAcceptUserControl.xaml
    /// </summary>
    public partial class LicenseAcceptUserControl : UserControlBase
    {
        /// <summary>
        /// Set to true only after the registry match is found, just before the process exits. The
        /// visibility handler resets it to false before every check, so it only short-circuits a
        /// repeat call made within that same check.
        /// </summary>
        private bool _versionCheckPerformed = false;

        /// <summary>
        /// Registered under the name "PlannedAction" (the result of the nameof expression), with
        /// type LaunchAction and default Unknown. IsLaunchActionChanged runs whenever the bound
        /// value changes. A rebind that yields the same action does not run the callback again.
        /// </summary>
        public static readonly DependencyProperty FeatureUserControlProperty =
            DependencyProperty.Register(nameof(WixInstallBA.WixInstallBA.SetupModel.PlannedAction), typeof(LaunchAction), typeof(LicenseAcceptUserControl),
            new PropertyMetadata(LaunchAction.Unknown, IsLaunchActionChanged));

        /// <summary>
        /// Cancel is handled entirely by the shared SetupView handler, so this page adds no cleanup
        /// of its own.
        /// </summary>
        private void ButtonClick_PageChange_Cancel(object sender, RoutedEventArgs e)
        {
            WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChange_Cancel(sender, e);
        }

        public LicenseAcceptUserControl()
        {
            InitializeComponent();

            // The shield starts hidden. IsLaunchActionChanged makes it visible only for Install
            // and Modify, which keeps it hidden for Layout and the other actions.
            ShieldIcon.Visibility = System.Windows.Visibility.Collapsed;
            BitmapImage uacIcon = Util.GetSystemImage(SystemIcons.Shield);
      
            // If no system shield image is returned, Source is left unset. The icon is collapsed
            // at this point anyway.
            if (null != uacIcon)
            {
                ShieldIcon.Source = uacIcon;
            }

            // Extract '{..}' inner text, at the time of execution, the existing text is 'I accept the {license agreement}'
            // and if above text is coming from .wxl file then it will be 'I accept the Desktop Software {Software License Agreement}'
            // here remove '{' and '}' characters. '{' and '}' is used to make the license text hyperlink.
            string acceptCheckBoxText = SetupPagesLib.Properties.Resources.AcceptCheckBoxCompanionApp_Title;
            if (!string.IsNullOrEmpty(acceptCheckBoxText))
            {
                string[] words = acceptCheckBoxText.Split(new char[] { '{', '}' });

                if (words.Length > 0)   //1st block: I accept the 
                {
                    // Text with no braces produces a single piece, so the whole string lands in
                    // this first text block.
                    LicensingAgreement_Text1.Text = words[0];
                }

                if (words.Length > 1)   //2nd block: {license agreement}
                {
                    try
                    {
                        // The middle piece is parsed as XML, and the Name attribute of its root
                        // element becomes the link text. For example, <Link Name="Terms"/> gives
                        // "Terms". Plain text such as "license agreement" fails to parse, and the
                        // empty catch then leaves the link text as set in XAML.
                        XmlDocument xmlLinkDoc = new XmlDocument();
                        xmlLinkDoc.LoadXml(words[1]);
                        if (xmlLinkDoc.DocumentElement != null)
                        {
                            LicensingAgreement_HyperLink.Text = xmlLinkDoc.DocumentElement.GetAttribute("Name");
                        }
                    }
                    catch
                    {
                    }
                }

                if (words.Length > 2)   //3rd block: the remaining text
                {
                    // Only the third piece is shown. A second brace pair would create pieces at
                    // index 3 and beyond, and those are dropped.
                    LicensingAgreement_Text2.Text = words[2];
                }
            }

            // The note is inserted only when the ShowImportantNote bundle variable is non-empty
            // and the localized note has non-whitespace content.
            if (IsCustomImportantNotedDisplayEnabled)
            {
                DisplayCustomImportantNote();
            }
        }

        /// <summary>
        /// Every new DataContext gets a fresh binding of the dependency property to its
        /// PlannedAction. Later changes to that value then flow into IsLaunchActionChanged.
        /// </summary>
        private void FeaturePage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Create the binding between the source and target property
            var binding = new System.Windows.Data.Binding()
            {
                Path = new PropertyPath("PlannedAction"),
                Source = this.DataContext
            };
            // SetBinding replaces any binding made for an earlier DataContext, so only the current
            // DataContext feeds the property.
            this.SetBinding(FeatureUserControlProperty, binding);
        }

        /// <summary>
        /// The action is read from the global SetupModel rather than from e.NewValue. The button
        /// text, companion flags and messages therefore follow SetupModel.PlannedAction at the
        /// moment the callback runs.
        /// </summary>
        private static void IsLaunchActionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                LicenseAcceptUserControl parentUserControl = d as LicenseAcceptUserControl;

                // Only instances of this control are handled. Any other DependencyObject returns
                // without touching shared state.
                if (parentUserControl == null)
                {
                    return;
                }

                // These fallback strings are assigned to the UI only inside the Install, Layout
                // and Modify cases. For other actions the default branch recomputes them, but the
                // button text and tooltip keep their previous values.
                var actionButtonName = $"{WixInstallBA.WixInstallBA.SetupModel.PlannedAction}";
                var actionButtonToolTip = $"{WixInstallBA.WixInstallBA.SetupModel.PlannedAction}";
                switch (WixInstallBA.WixInstallBA.SetupModel.PlannedAction)
                {
                    case LaunchAction.Install:
                        actionButtonName = SetupPagesLib.Properties.Resources.ActionButtonName_Install;
                        actionButtonToolTip = SetupPagesLib.Properties.Resources.ActionButtonToolTip_Install;
                        // Install and Modify show the shield icon beside the action button. Layout
                        // does not change its visibility.
                        parentUserControl.ShieldIcon.Visibility = System.Windows.Visibility.Visible;
                        parentUserControl.FeaturePageActionButtonText.Text = actionButtonName;
                        parentUserControl.FeaturePageActionButtonName.ToolTip = actionButtonToolTip;
                        break;
                    case LaunchAction.Layout:
                        actionButtonName = SetupPagesLib.Properties.Resources.ActionButtonName_Layout;
                        actionButtonToolTip = SetupPagesLib.Properties.Resources.ActionButtonToolTip_Layout;
                        parentUserControl.FeaturePageActionButtonText.Text = actionButtonName;
                        parentUserControl.FeaturePageActionButtonName.ToolTip = actionButtonToolTip;
                        break;
                    case LaunchAction.Modify:
                        actionButtonName = SetupPagesLib.Properties.Resources.ActionButtonName_Modify;
                        actionButtonToolTip = SetupPagesLib.Properties.Resources.ActionButtonToolTip_Modify;
                        parentUserControl.ShieldIcon.Visibility = System.Windows.Visibility.Visible;
                        parentUserControl.FeaturePageActionButtonText.Text = actionButtonName;
                        parentUserControl.FeaturePageActionButtonName.ToolTip = actionButtonToolTip;
                        // The Back button is made visible only for a Modify that is not running in
                        // maintenance mode.
                        if (WixInstallBA.WixInstallBA.SetupModel.IsMaintenanceMode == false)
                        {
                            parentUserControl.BackButton.Visibility = System.Windows.Visibility.Visible;
                        }
                        break;
                    default:
                        actionButtonName = $"{WixInstallBA.WixInstallBA.SetupModel.PlannedAction}";
                        actionButtonToolTip = $"{WixInstallBA.WixInstallBA.SetupModel.PlannedAction}";
                        break;
                }
                // Repair has no case in the switch, so its button text is not changed. It still
                // gets the upgrade-message pass below, as Install does.
                if (WixInstallBA.WixInstallBA.SetupModel.PlannedAction == LaunchAction.Install || WixInstallBA.WixInstallBA.SetupModel.PlannedAction == LaunchAction.Repair)
                {
                    foreach (CompanionProductViewModel _CompanionProductViewModel in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList)
                    {
                        if (_CompanionProductViewModel.FeatureViewModel.IsPackageMajorUpgradeDetected)
                        {
                            // Any companion product whose feature reports a major upgrade gets the
                            // shared upgrade message, and that message is made visible.
                            _CompanionProductViewModel.CompanionUpgradeMessage = Properties.Resources.Companion_UpgradeMessage;
                            _CompanionProductViewModel.CompanionUpgradeMessageVisibility = true;
                        }
                    }

                    foreach (CompanionProductViewModel _CompanionProductFeatureViewModel in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductFeatureList)
                    {
                        // One package ID is version-gated. If the installed-version bundle
                        // variable parses and is below the hard-coded minimum, the feature is
                        // locked unselected with an error, and continue skips the upgrade message.
                        // An empty or unparsable variable makes TryParse return false, so the
                        // feature is handled normally.
                        if (_CompanionProductFeatureViewModel.PackageID.Equals("ProjectWiseDriveStub", StringComparison.InvariantCultureIgnoreCase))
                        {
                            Version installedPWDriveVersion;
                            if (Version.TryParse(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("INSTALLED_PWDRIVE_VER"), out installedPWDriveVersion) && installedPWDriveVersion < new Version("2024.2.106.0"))
                            {
                                _CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable = false;
                                _CompanionProductFeatureViewModel.ErrorMessageVisibility = true;
                                _CompanionProductFeatureViewModel.IsSelected = false;
                                _CompanionProductFeatureViewModel.ErrorMessage = Properties.Resources.PWDrive_UpgradeMessage;
                                continue;
                            }
                        }

                        if (_CompanionProductFeatureViewModel.FeatureViewModel.IsPackageMajorUpgradeDetected)
                        {
                            _CompanionProductFeatureViewModel.CompanionUpgradeMessage = Properties.Resources.Companion_UpgradeMessage;
                            _CompanionProductFeatureViewModel.CompanionUpgradeMessageVisibility = true;
                        }
                    }
                }
                // For Modify, each companion product first pushes its selection into the feature
                // page. Its selectability is then recomputed from whether its package is present
                // or absent and from the bundle's WixPackageProperties entry for that package.
                if (WixInstallBA.WixInstallBA.SetupModel.PlannedAction == LaunchAction.Modify)
                {
                    // Check if product in companion list is preselected and then preselect corresponding feature in CompanionFeatures Page.
                    foreach (CompanionProductViewModel _CompanionProductViewModel in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList)
                    {
                        // A product that is checked while its feature is not selects and checks
                        // the feature found by PackageID. If the map has no entry for that ID,
                        // nothing happens.
                        if (_CompanionProductViewModel.IsSelected && !_CompanionProductViewModel.FeatureViewModel.IsSelected)
                        {
                            WixInstallBA.FeatureViewModel featureViewModel = null;
                            if (WixInstallBA.WixInstallBA.SetupViewModel.FeatureIdToFeatureViewModelMap.TryGetValue(_CompanionProductViewModel.PackageID, out featureViewModel))
                            {
                                featureViewModel.IsSelected = true;
                                featureViewModel.IsChecked = true;
                            }
                        }

                        // Installed package: the first WixPackageProperties entry whose Package
                        // matches the PackageID case-insensitively decides the outcome, and break
                        // stops the search. Permanent is tested with Contains, so any value
                        // containing "no" or "yes" as a substring counts.
                        if (_CompanionProductViewModel.FeatureViewModel.FeatureNodeMachineState.Present && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData != null && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties!=null)
                        {
                            foreach (BootstrapperApplicationDataWixPackageProperties wixPackage in WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties)
                            {
                                if (wixPackage.Package.Equals(_CompanionProductViewModel.PackageID, StringComparison.InvariantCultureIgnoreCase) &&
                                    wixPackage.Permanent.Contains("no"))
                                {
                                    // A non-permanent installed product stays selectable and
                                    // selected, and shows the uninstall message.
                                    _CompanionProductViewModel.IsCompanionProductSelecatable = true;
                                    _CompanionProductViewModel.ErrorMessageVisibility = true;
                                    _CompanionProductViewModel.IsSelected = true;
                                    _CompanionProductViewModel.ErrorMessage = Properties.Resources.CompanionProduct_UninstallMessage;
                                    break;
                                }
                                else if (wixPackage.Package.Equals(_CompanionProductViewModel.PackageID, StringComparison.InvariantCultureIgnoreCase) &&
                                    wixPackage.Permanent.Contains("yes"))
                                {
                                    // A permanent installed product is locked and unselected, and
                                    // is told it is already installed.
                                    _CompanionProductViewModel.IsCompanionProductSelecatable = false;
                                    _CompanionProductViewModel.ErrorMessageVisibility = true;
                                    _CompanionProductViewModel.IsSelected = false;
                                    _CompanionProductViewModel.ErrorMessage = Properties.Resources.CompanionProduct_AlreadyInstalled;
                                    break;
                                }
                            }
                        }
                        else if (_CompanionProductViewModel.FeatureViewModel.FeatureNodeMachineState.PackageState == PackageState.Absent && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData != null && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties!=null)
                        {
                            foreach (BootstrapperApplicationDataWixPackageProperties wixPackage in WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties)
                            {
                                if (wixPackage.Package.Equals(_CompanionProductViewModel.PackageID, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (wixPackage.Compressed.Contains("no"))
                                    {
                                        _CompanionProductViewModel.IsCompanionProductSelecatable = true;
                                        if (_CompanionProductViewModel.FeatureViewModel.IsPackageMajorUpgradeDetected)
                                        {
                                            _CompanionProductViewModel.CompanionUpgradeMessage = Properties.Resources.Companion_UpgradeMessage;
                                            _CompanionProductViewModel.CompanionUpgradeMessageVisibility = true;
                                        }
                                        // Whenever a product becomes selectable in this branch, a
                                        // detected major upgrade also shows the upgrade message.
                                        break;
                                    }
                                    else if (File.Exists(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleOriginalSource")))
                                    {
                                        if (!_CompanionProductViewModel.IsCompanionProductSelecatable)
                                        {
                                            _CompanionProductViewModel.IsCompanionProductSelecatable = true;
                                            if (_CompanionProductViewModel.FeatureViewModel.IsPackageMajorUpgradeDetected)
                                            {
                                                _CompanionProductViewModel.CompanionUpgradeMessage = Properties.Resources.Companion_UpgradeMessage;
                                                _CompanionProductViewModel.CompanionUpgradeMessageVisibility = true;
                                            }
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        // Locking happens only on the transition from selectable
                                        // to locked, and only then does break end the search. An
                                        // entry that was already unselectable keeps its existing
                                        // message, and the loop goes on to later entries.
                                        if (_CompanionProductViewModel.IsCompanionProductSelecatable)
                                        {
                                            string FileName = Path.GetFileName(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleOriginalSource"));
                                            _CompanionProductViewModel.IsCompanionProductSelecatable = false;
                                            _CompanionProductViewModel.IsSelected = false;
                                            // The message gets the file name as {0} and the full
                                            // path as {1}. For example, C:\Media\Setup.exe gives
                                            // "Setup.exe" and "C:\Media\Setup.exe".
                                            string errorMsg = string.Format(Properties.Resources.CompanionProduct_BundleNotAvailable, FileName, WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleOriginalSource"));
                                            _CompanionProductViewModel.ErrorMessage = errorMsg;
                                            _CompanionProductViewModel.ErrorMessageVisibility = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Check if product in companion feature list is preselected then preselect corresponding feature in Features Page.
                    foreach (CompanionProductViewModel _CompanionProductFeatureViewModel in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductFeatureList)
                    {
                        // The feature list follows the same rules with feature-specific messages
                        // and flags. Unlike the product loop, the "yes" branch and the
                        // absent-package branches do not break, and no upgrade message is set, so
                        // every matching entry is visited.
                        if (_CompanionProductFeatureViewModel.IsSelected && !_CompanionProductFeatureViewModel.FeatureViewModel.IsSelected)
                        {
                            WixInstallBA.FeatureViewModel featureViewModel = null;
                            if (WixInstallBA.WixInstallBA.SetupViewModel.FeatureIdToFeatureViewModelMap.TryGetValue(_CompanionProductFeatureViewModel.PackageID, out featureViewModel))
                            {
                                featureViewModel.IsSelected = true;
                                featureViewModel.IsChecked = true;
                            }
                        }

                        if (_CompanionProductFeatureViewModel.FeatureViewModel.FeatureNodeMachineState.Present && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData != null && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties != null)
                        {
                            foreach (BootstrapperApplicationDataWixPackageProperties wixPackage in WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties)
                            {
                                if (wixPackage.Package.Equals(_CompanionProductFeatureViewModel.PackageID, StringComparison.InvariantCultureIgnoreCase) &&
                                    wixPackage.Permanent.Contains("no"))
                                {
                                    _CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable = true;
                                    _CompanionProductFeatureViewModel.ErrorMessageVisibility = true;
                                    _CompanionProductFeatureViewModel.IsSelected = true;
                                    _CompanionProductFeatureViewModel.ErrorMessage = Properties.Resources.CompanionFeature_UninstallMessage;
                                    break;
                                }
                                else if (wixPackage.Package.Equals(_CompanionProductFeatureViewModel.PackageID, StringComparison.InvariantCultureIgnoreCase) &&
                                    wixPackage.Permanent.Contains("yes"))
                                {
                                    _CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable = false;
                                    _CompanionProductFeatureViewModel.ErrorMessageVisibility = true;
                                    _CompanionProductFeatureViewModel.IsSelected = false;
                                    _CompanionProductFeatureViewModel.ErrorMessage = Properties.Resources.CompanionFeature_AlreadyInstalled;
                                }
                            }
                        }
                        else if (_CompanionProductFeatureViewModel.FeatureViewModel.FeatureNodeMachineState.PackageState == PackageState.Absent && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData != null && WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties != null)
                        {
                            foreach (BootstrapperApplicationDataWixPackageProperties wixPackage in WixInstallBA.WixInstallBA.SetupModel.BootstrapperApplicationData.WixPackageProperties)
                            {
                                if (wixPackage.Package.Equals(_CompanionProductFeatureViewModel.PackageID, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (wixPackage.Compressed.Contains("no"))
                                    {
                                        _CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable = true;
                                    }
                                    else if (File.Exists(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleOriginalSource")))
                                    {
                                        if (!_CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable)
                                        {
                                            _CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable = true;
                                        }
                                    }
                                    else
                                    {
                                        if (_CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable)
                                        {
                                            string FileName = Path.GetFileName(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleOriginalSource"));
                                            _CompanionProductFeatureViewModel.IsCompanionFeatureSelecatable = false;
                                            _CompanionProductFeatureViewModel.IsSelected = false;
                                            string errorMsg = string.Format(Properties.Resources.CompanionFeature_BundleNotAvailable, FileName, WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleOriginalSource"));
                                            _CompanionProductFeatureViewModel.ErrorMessage = errorMsg;
                                            _CompanionProductFeatureViewModel.ErrorMessageVisibility = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception is only logged at error level. Changes already made to the view
                // models before the failure remain in place.
                WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Error, $"Exception: LicenseAcceptUserControl IsLaunchActionChanged:{ex.Message}");
            }
        }
        private void LicensingAgreement_HyperLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Both mouse and keyboard activation open the agreement through the same helper.
            LaunchLicenseAgreementDocument(sender);
        }

        private void LicensingAgreement_HyperLink_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Space and Return count as keyboard activation. All other keys are ignored.
            if (e.Key == Key.Space || e.Key == Key.Return)
            {
                LaunchLicenseAgreementDocument(sender);
            }
        }

        private void MainApplicationConfigureButton_Click(object sender, RoutedEventArgs e)
        {
            // This calls the unqualified ButtonClick_PageChangeNext, not the SetupView method used
            // by the other navigation handlers here.
            ButtonClick_PageChangeNext(sender, e);
        }

        private void EulaAcceptedCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == null)
                return;
            _ = cb.IsChecked.Value;
        }

        private void Button_ClickPageChangeInstall(object sender, RoutedEventArgs e)
        {
            // Grey out the button to visually indicate an operation is in progress. This will be re-enabled when the application exits.
            FeaturePageActionButtonName.IsEnabled = false;

            WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChange_ProgressPage(sender, e);
        }

        /// <summary>
        /// Method invoked when clicking a companion product configure button.  Will transition
        /// to the relevant license page for that product.
        /// </summary>
        /// <param name="sender">The configure button that was clicked.</param>
        /// <param name="e">Unused.</param>
        private void Button_ClickConfigureSelectedProduct(object sender, RoutedEventArgs e)
        {
            // Find the secondary sequence name for the selected product, then set view model properties to match.
            Button button = sender as Button;
            // The product is matched by CheckBoxContent text rather than by reference, and the
            // first match decides. If the button has no CompanionProductViewModel as DataContext,
            // viewModel is null.
            CompanionProductViewModel viewModel = button.DataContext as CompanionProductViewModel;
            foreach (var product in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList)
            {
                // at this point CompanionProductViewModels have yet to register with the BootstrapperApplication so
                // only CheckBoxContent may be set (not PackageID, reference https://github.com/wixtoolset/issues/issues/7386).
                if (product.CheckBoxContent == viewModel.CheckBoxContent)
                {
                    // An empty secondary sequence name, or no sequence whose Action equals it,
                    // ends the loop without navigating.
                    if (String.IsNullOrEmpty(viewModel.SecSeqName)) break;

                    // List.Find returns null when no sequence matches, which the check below
                    // handles.
                    SecondarySequence secondarySequence = WixInstallBA.WixInstallBA.SetupModel.LayoutSettings.SecondarySequences.Find((scSeq) =>
                    {
                        return scSeq.Action == viewModel.SecSeqName;
                    });
                    if (null == secondarySequence) break;

                    // The secondary UI sequence must be set before moving Next, so that Next leads
                    // into the selected product's pages.
                    WixInstallBA.WixInstallBA.SetupView.UpdateSecondaryProductUISequenceItems(secondarySequence);
                    WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChangeNext(sender, e);
                    return;
                }
            }
        }

        /// <summary>
        /// This runs on both show and hide. For Layout and Modify, each change re-enables the
        /// action button that the Install click disabled.
        /// </summary>
        private void InstallDirectorySelectionPage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //if the planned action is layout or modify then we will again make FeaturePageActionButtonName button enabled.
            if (WixInstallBA.WixInstallBA.SetupModel.PlannedAction == LaunchAction.Layout || WixInstallBA.WixInstallBA.SetupModel.PlannedAction == LaunchAction.Modify)
            {
                FeaturePageActionButtonName.IsEnabled = true;
            }
            // e.NewValue and e.OldValue are boxed booleans for IsVisible, so both casts are valid
            // here.
            bool isVisible = (bool)e.NewValue;
            bool wasVisible = (bool)e.OldValue;
            // Check if the page just became visible
            if (isVisible && !wasVisible)
            {
                // The flag is cleared on each new appearance, so every time the page is shown the
                // check runs again.
                _versionCheckPerformed = false;
                CheckAndNotifyOldVersionInstallation();
            }
        }

        /// <summary>
        /// The steps must pass in order: not already performed, a non-empty warning bundle
        /// variable, then a registry match. Only when all pass does the code log, show the warning
        /// and end the process. Any exception is logged and the installer carries on.
        /// </summary>
        private void CheckAndNotifyOldVersionInstallation()
        {
            try
            {
                if (_versionCheckPerformed)
                {
                    return;
                }

                // Check 26.00 meta data
                if (string.IsNullOrEmpty(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("MicroStation26InstallWarning")))
                {
                    return;
                }

                // Check MicroStation 2026 edition (26.00.00.175) in registry
                if (!IsMicroStationVersionInstalledInRegistry("26.00.00.175", "MicroStation 2026"))
                {
                    return;
                }

                // The flag is set before the blocking message box, so a re-entrant call during the
                // dialog returns at once.
                _versionCheckPerformed = true;

                WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Standard,
                    string.Format("[CheckAndNotifyOldVersionInstallation] Found {0} version {1}. Showing warning and closing installer.",
                    "MicroStation 2026", "26.00.00.175"));

                // Get the current MicroStation 2024 update version from bundle variable
                string microStation2024UpdateVersion = WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("WixBundleVersion");
                
                MessageBox.Show(
                    string.Format(CompanionProductExtension.Properties.Resources.MicroStation26VersionConflictMessage, microStation2024UpdateVersion),
                    "Warning",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                // Environment.Exit ends the process with exit code 1. Nothing after this call in
                // the handler runs.
                Environment.Exit(1);
            }
            catch (Exception ex)
            {
                WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Error,
                    string.Format("[CheckAndNotifyOldVersionInstallation] Exception: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Checks if a specific version of MicroStation is installed in the Windows registry.
        /// Searches both 64-bit and 32-bit (Wow6432Node) uninstall paths.
        /// </summary>
        /// <param name="versionToFind">The version to search for</param>
        /// <param name="productName">The product name to search for</param>
        /// <returns>True if the specified version is found, false otherwise</returns>
        private bool IsMicroStationVersionInstalledInRegistry(string versionToFind, string productName)
        {
            try
            {
                // Registry paths to check
                string[] registryPaths = new string[]
                {
                    @"Software\Microsoft\Windows\CurrentVersion\Uninstall",
                    @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
                };

                foreach (string basePath in registryPaths)
                {
                    using (Microsoft.Win32.RegistryKey uninstallKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(basePath))
                    {
                        // A root key that cannot be opened is skipped, and the search moves on to
                        // the next path.
                        if (uninstallKey == null)
                            continue;

                        string[] subKeyNames = uninstallKey.GetSubKeyNames();
                        
                        foreach (string subKeyName in subKeyNames)
                        {
                            using (Microsoft.Win32.RegistryKey subKey = uninstallKey.OpenSubKey(subKeyName))
                            {
                                if (subKey == null)
                                    continue;

                                // GetValue returns null for a missing value, so a subkey without
                                // DisplayName or DisplayVersion never matches.
                                object displayName = subKey.GetValue("DisplayName");
                                object displayVersion = subKey.GetValue("DisplayVersion");

                                // Check if this is the requested product and the specific version
                                if (displayName != null && displayVersion != null &&
                                    displayName.ToString().IndexOf(productName, StringComparison.OrdinalIgnoreCase) >= 0 &&
                                    displayVersion.ToString().Equals(versionToFind, StringComparison.OrdinalIgnoreCase))
                                {
                                    WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Standard,
                                        string.Format("[IsMicroStationVersionInstalledInRegistry] Found: {0} (Version: {1})",
                                        displayName, displayVersion));
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, for example from a key that cannot be read, stops the whole search
                // rather than just skipping that key, and the result is false.
                WixInstallBA.WixInstallBA.SetupModel.Engine.Log(LogLevel.Error,
                    string.Format("[IsMicroStationVersionInstalledInRegistry] Exception: {0}", ex.Message));
            }

            return false;
        }

        private void ButtonClick_PageChangeMaintenancePage(object sender, RoutedEventArgs e)
        {
            //Show maintenance page
            Grid maintenancePage = WixInstallBA.WixInstallBA.SetupView.GetPageByName("MaintenancePage");
            // If no page of that name is found, the click does nothing.
            if (null == maintenancePage) return;

            WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChange_Modal(this, null, maintenancePage, true);
        }

        private void ButtonClick_MainConfigureButton(object sender, RoutedEventArgs e)
        {
            // The primary UI sequence is chosen by the action's enum name, for example "Modify",
            // and must be updated before moving Next.
            WixInstallBA.WixInstallBA.SetupView.UpdatePrimaryUISequence(WixInstallBA.WixInstallBA.SetupModel.PlannedAction.ToString());
            WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChangeNext(sender, e);
        }

        private void ButtonClick_PageChange_PackageCacheLocation(object sender, RoutedEventArgs e)
        {
            //direct to page for package cache location page, and then go back to current.
            Grid packageCachePage = WixInstallBA.WixInstallBA.SetupView.GetPageByName("RedefineWixPackageCachePage");
            // The cache-location page is opened through SetupView's modal page change, the same
            // way as the maintenance page. If the page is not found, the click does nothing.
            if (null == packageCachePage) return;
            WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChange_Modal(this, null, packageCachePage, true);
        }

        public void AIProductSpecificTerms_Click(object sender, RoutedEventArgs e)
        {
            // The URL is looked up by key. A null result, or one whose text is empty, ends the
            // handler without starting a process.
            var url = SharedResources.BuddiClientInstance.GetUrl("MicrostationPythonAssistantAITermsInstall");

            if (string.IsNullOrEmpty(url?.ToString())) return;

            Process.Start(url.ToString());
        }

        public void BentleyAIUserGuidelines_Click(object sender, RoutedEventArgs e)
        {
            var url = SharedResources.BuddiClientInstance.GetUrl("MicrostationPythonAssistantInstallLegal");

            if (string.IsNullOrEmpty(url?.ToString())) return;

            Process.Start(url.ToString());
        }

        public bool IsImportantNoteDisplayEnabled
        {
            get
            {
                // Any non-empty value of the ShowImportantNote variable enables the note. Its
                // content is never inspected.
                return !string.IsNullOrEmpty(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("ShowImportantNote"));
            }
        }

        private string CustomImportantNote
        {
            get
            {
                // The note text is the localizable string keyed by "CustomImportantNote".
                return WixInstallBA.WixInstallBA.SetupModel.GetLocalizableString(nameof(CustomImportantNote));
            }
        }
        private bool IsCustomImportantNotedDisplayEnabled
        {
            get
            {
                // The note needs both the enabling variable and non-whitespace text. Either one
                // alone leaves the constructor from inserting it.
                return IsImportantNoteDisplayEnabled && !string.IsNullOrWhiteSpace(CustomImportantNote);
            }
        }

        /// <summary>
        /// This keeps the first inline from XAML, adds a space and then the note. Any {0} token
        /// becomes the first link and any {1} token the second. For example, "See {0} and {1}."
        /// renders as "See ", link one, " and ", link two, ".". Only the first occurrence of each
        /// token is used.
        /// </summary>
        public void DisplayCustomImportantNote()
        {
            var msg = CustomImportantNote;
            var inlineCollection = ImportantNoteTxtBlock.Inlines;
            // The first inline is captured before Clear so it can be put back in front of the note
            // text.
            var inlineRun = inlineCollection.FirstInline;
            var aiProductSpecificTermsHyperLink = AIProductSpecificTermsHyperLink;
            var bentleyAIUserGuidelinesHyperLink = BentleyAIUserGuidelinesHyperLink;

            var firstHyperLinkToken = "{0}";
            var secondHyperLinkToken = "{1}";

            var firstHyperLinkTokenStart = msg.IndexOf(firstHyperLinkToken);
            var secondHyperLinkTokenStart = msg.IndexOf(secondHyperLinkToken);

            var firstHyperLinkTokenEnd = msg.EndIndexOf(firstHyperLinkToken);
            var secondHyperLinkTokenEnd = msg.EndIndexOf(secondHyperLinkToken);
            // lastTokenEnd is the note's final index. Trailing text is added only when a token
            // ends before it, so a token at the very end of the note adds nothing after its link.
            var lastTokenEnd = msg.Length - 1;

            inlineCollection.Clear();
            inlineCollection.Add(inlineRun);
            inlineCollection.Add(" ");
            // With neither token present, the whole note is added unchanged, braces included.
            if (-1 == firstHyperLinkTokenStart && -1 == secondHyperLinkTokenStart)
            {
                // Not a hyperlink, just a plain string.
                inlineCollection.Add(msg);
                return;
            }
            else if (-1 == firstHyperLinkTokenStart || -1 == secondHyperLinkTokenStart)
            {
                // A single link.
                var tokenStart = (firstHyperLinkTokenStart > -1) ? firstHyperLinkTokenStart : secondHyperLinkTokenStart;
                // For a single token, only the link that belongs to that token is used. For
                // example, "Read {1} first" places the second link between "Read " and " first".
                var tokenEnd = (firstHyperLinkTokenStart > -1) ? firstHyperLinkTokenEnd : secondHyperLinkTokenEnd;
                var hyperLink = (firstHyperLinkTokenStart > -1) ? aiProductSpecificTermsHyperLink : bentleyAIUserGuidelinesHyperLink;
                if (0 < tokenStart)
                {
                    // Something before { token so add it first.
                    inlineCollection.Add(msg.Range(0, tokenStart));
                }
                inlineCollection.Add(hyperLink);
                if (tokenEnd < lastTokenEnd)
                {
                    // Something after } token so add it.
                    inlineCollection.Add(msg.Range(tokenEnd + 1, msg.Length));
                }
                return;
            }

            // Two links.
            if (firstHyperLinkTokenStart > secondHyperLinkTokenStart)
            {
                // If {1} comes before {0}, the positions and the links are swapped together. Each
                // link still sits at its own token, and the text is rebuilt from left to right.
                var tokenStart = secondHyperLinkTokenStart;
                secondHyperLinkTokenStart = firstHyperLinkTokenStart;
                firstHyperLinkTokenStart = tokenStart;

                var tokenEnd = secondHyperLinkTokenEnd;
                secondHyperLinkTokenEnd = firstHyperLinkTokenEnd;
                firstHyperLinkTokenEnd = tokenEnd;

                var hyperLink = bentleyAIUserGuidelinesHyperLink;
                bentleyAIUserGuidelinesHyperLink = aiProductSpecificTermsHyperLink;
                aiProductSpecificTermsHyperLink = hyperLink;
            }

            if (0 < firstHyperLinkTokenStart)
            {
                // Something before { token so add it first.
                inlineCollection.Add(msg.Range(0, firstHyperLinkTokenStart));
            }
            inlineCollection.Add(aiProductSpecificTermsHyperLink);
            // Middle text is added only when the first token ends before the second starts.
            // Adjacent tokens such as "{0}{1}" add nothing between the links.
            if (firstHyperLinkTokenEnd < secondHyperLinkTokenStart)
            {
                // Add what is in the middle of the two hyper link tokens.
                inlineCollection.Add(msg.Range(firstHyperLinkTokenEnd + 1, secondHyperLinkTokenStart));
            }
            inlineCollection.Add(bentleyAIUserGuidelinesHyperLink);
            // Text after the second token runs from one past its end index to the end of the note.
            if (secondHyperLinkTokenEnd < lastTokenEnd)
            {
                // Add what is after the second hyper link token.
                inlineCollection.Add(msg.Range(secondHyperLinkTokenEnd + 1, msg.Length));
            }
        }
    }
}
