/*
 * Shows the license page with an optional important note and an action button. The note text is
 * chosen once, in the constructor: the custom note variable or the default resource. Whether the
 * note shows at all follows ShowImportantNote through a binding. On each visibility change the
 * page picks Cancel or Back and labels the action button from the planned launch action. The XAML
 * enables the button only while the license box is checked.
 */
using System.Windows;
using WixInstallBAControls;
using WixInstallBA;
using WixToolset.BootstrapperApplicationApi;
using CompanionProductExtension.Properties;


namespace CompanionProductExtension
{
    /// <summary>
    /// Interaction logic for EulaUserControl.xaml
    /// </summary>
    public partial class EulaUserControl : UserControlBase
    {
        public EulaUserControl()
        {
            InitializeComponent();

            // Needed for the note's Visibility binding to IsImportantNoteDisplayEnabled.
            ImportantNoteInstructionalText.DataContext = this;

            // Evaluated only at construction. For example, ShowImportantNote set with
            // CustomImportantNote as "  " falls back to the default note resource.
            if (IsCustomImportantNotedDisplayEnabled)
                SetTextBlockWithRichContent(ImportantNoteInstructionalText, CustomImportantNote);
            else
                SetTextBlockWithRichContent(ImportantNoteInstructionalText, Properties.Resources.Eula_ImportantNote);
        }

        private void EulaPage_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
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

            // Modify also checks the license box, which enables the action button through its
            // binding. Any action other than Layout or Modify gets the Install label and tooltip.
            switch (WixInstallBA.WixInstallBA.SetupViewModel.PlannedAction)
            {
                case LaunchAction.Layout:
                    ActionButton.Content = CompanionProductExtension.Properties.SetupPagesLib_Resources.General_LayoutButton_Title;
                    ActionButton.ToolTip = CompanionProductExtension.Properties.SetupPagesLib_Resources.General_LayoutButton_ToolTip;
                    break;
                case LaunchAction.Modify:
                    EulaCheckBox.IsChecked = true;
                    ActionButton.Content = CompanionProductExtension.Properties.SetupPagesLib_Resources.General_ModifyButton_Title;
                    ActionButton.ToolTip = CompanionProductExtension.Properties.SetupPagesLib_Resources.General_ModifyButton_ToolTip;
                    break;
                default:
                    ActionButton.Content = CompanionProductExtension.Properties.SetupPagesLib_Resources.General_InstallButton_Title;
                    ActionButton.ToolTip = CompanionProductExtension.Properties.SetupPagesLib_Resources.General_InstallButton_ToolTip;
                    break;
            }
        }

        public bool IsImportantNoteDisplayEnabled
        {
            get
            {
                if (!string.IsNullOrEmpty(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("ShowImportantNote")))
                    return true;

                return false;
            }
        }

        private string CustomImportantNote
        {
            get
            {
                return WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("CustomImportantNote");
            }
        }

        /// <summary>
        /// Both conditions must hold: ShowImportantNote non-empty and CustomImportantNote not blank
        /// or whitespace.
        /// </summary>
        private bool IsCustomImportantNotedDisplayEnabled
        {
            get
            {
                return IsImportantNoteDisplayEnabled && !string.IsNullOrWhiteSpace(CustomImportantNote);
            }
        }
    }
}
