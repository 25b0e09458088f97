// Stand-in for the installer bootstrapper application's wizard view (WixInstallBA.SetupView): the active UI sequence,
// the position in it, and the page the wizard moved to (Cancel, Progress or a modal page).
using System.Windows;
using System.Windows.Controls;

namespace WixInstallBA
{
    public class SetupView
    {
        public string Sequence { get; private set; }
        public int PageIndex { get; private set; }
        public string CurrentPage { get; private set; }

        public bool IsUISequenceContainsBackPage => PageIndex > 0;

        /// <summary>The stand-in has no pages of its own (maintenance, package cache), so none is found.</summary>
        public Grid GetPageByName(string name) => null;

        public void UpdateUISequenceItems(UISequence sequence) => UpdatePrimaryUISequence(sequence.Action);

        public void UpdateSecondaryProductUISequenceItems(SecondarySequence sequence) => UpdatePrimaryUISequence(sequence.Action);

        public void UpdatePrimaryUISequence(string action)
        {
            Sequence = action;
            PageIndex = 0;
        }

        public void ButtonClick_PageChangeNext(object sender, RoutedEventArgs e) => PageIndex++;

        public void ButtonClick_PageChange_Back(object sender, RoutedEventArgs e)
        {
            if (PageIndex > 0)
                PageIndex--;
        }

        public void ButtonClick_PageChange_Cancel(object sender, RoutedEventArgs e) => CurrentPage = "CancelPage";

        public void ButtonClick_PageChange_ProgressPage(object sender, RoutedEventArgs e) => CurrentPage = "ProgressPage";

        public void ButtonClick_PageChange_Modal(object owner, object argument, Grid page, bool returnToOwner)
        {
            CurrentPage = page.Name;
        }
    }
}
