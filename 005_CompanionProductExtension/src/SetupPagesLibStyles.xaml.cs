/*
 * Handles a click on a button inside a styled template: it finds the companion product bound to
 * that button, looks up the UI sequence that product names, loads that sequence's items into the
 * setup view and moves to the next page. If the sequence name is empty or no sequence matches, the
 * page stays the same.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WixInstallBA;

namespace CompanionProductExtension
{
    public partial class SetupPagesLibStyles : ResourceDictionary
    {
        public SetupPagesLibStyles()
        {
            InitializeComponent();
        }

        public void Button_ClickConfigureSelectedProduct(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            CompanionProductViewModel companionProduct = button.DataContext as CompanionProductViewModel;

            foreach (CompanionProductViewModel companionProductDisplayed in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList)
            {
                // Products are matched by checkbox text, so the first listed entry with equal text
                // decides the outcome.
                if (companionProductDisplayed.CheckBoxContent == companionProduct.CheckBoxContent)
                {
                    UISequence secSequence;

                    // Breaking here ends the search without navigating.
                    if (string.IsNullOrEmpty(companionProduct.SecSeqName))
                    {
                        break;
                    }

                    secSequence = WixInstallBA.WixInstallBA.SetupModel.LayoutSettings.UISequences.Find(scSeq => scSeq.Action == companionProduct.SecSeqName);
                    if (null == secSequence)
                    {
                        break;
                    }

                    WixInstallBA.WixInstallBA.SetupView.UpdateUISequenceItems(secSequence);
                    WixInstallBA.WixInstallBA.SetupView.ButtonClick_PageChangeNext(sender, e);
                    return;
                }
            }
        }
    }
}
