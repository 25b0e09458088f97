// Stand-in for the installer bootstrapper application's view models (WixInstallBA.SetupViewModel and the feature and
// companion-product rows its pages show).
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WixToolset.BootstrapperApplicationApi;

namespace WixInstallBA
{
    public class SetupNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class SetupViewModel : SetupNotifyPropertyChanged
    {
        public LaunchAction PlannedAction => WixInstallBA.SetupModel.PlannedAction;
        public List<CompanionProductViewModel> CompanionProductsList { get; } = new List<CompanionProductViewModel>();
        public List<CompanionProductViewModel> CompanionProductFeatureList { get; } = new List<CompanionProductViewModel>();
        public Dictionary<string, FeatureViewModel> FeatureIdToFeatureViewModelMap { get; } = new Dictionary<string, FeatureViewModel>();
    }

    public class FeatureViewModel : SetupNotifyPropertyChanged
    {
        public bool IsPackageMajorUpgradeDetected { get; set; }
        public bool IsSelected { get; set; }
        public bool IsChecked { get; set; }
        public FeatureNodeMachineState FeatureNodeMachineState { get; } = new FeatureNodeMachineState();
    }

    /// <summary>The state of a feature's package on this machine.</summary>
    public class FeatureNodeMachineState
    {
        public PackageState PackageState { get; set; }
        public bool Present => PackageState == PackageState.Present;
    }

    public class CompanionProductViewModel : SetupNotifyPropertyChanged
    {
        public string CheckBoxContent { get; set; }
        public string PackageID { get; set; }
        public string SecSeqName { get; set; }
        public FeatureViewModel FeatureViewModel { get; set; } = new FeatureViewModel();
        public bool IsSelected { get; set; }
        public bool IsCompanionProductSelecatable { get; set; }
        public bool IsCompanionFeatureSelecatable { get; set; }
        public string CompanionUpgradeMessage { get; set; }
        public bool CompanionUpgradeMessageVisibility { get; set; }
        public string ErrorMessage { get; set; }
        public bool ErrorMessageVisibility { get; set; }
    }
}
