/*
 * Add-in entry point that turns on the shared command filter and marks the application as Required
 * when it runs.
 */
namespace Bentley.PowerPlatform {
  using Bentley.MstnPlatformNET;
  using System;

  public sealed class Controller : AddIn {
    private Controller(IntPtr mdlDesc) : base(mdlDesc) {
    }

    protected sealed override int Run(string[] commandLine) {
      CommandFilter.Instance.Enable();
      // Setting this to Required makes the add-in a required application.
      ApplicationType = MdlApplicationType.Required;
      return 0;
    }

    protected sealed override void OnUnloading(AddIn.UnloadingEventArgs eventArgs) {
    }
  }
}
