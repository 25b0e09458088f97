/*
 * Filters typed input commands through a single shared CommandFilter. Enable registers the
 * marshaled delegate with CommandStateHandler, and Disable clears the registration. m_enabled
 * makes repeated calls to either method do nothing.
 */
namespace Bentley.PowerPlatform {
  using Bentley.DgnPlatformNET;
  using Bentley.Internal.MstnPlatformNET;
  using Bentley.MstnPlatformNET;
  using System.Runtime.InteropServices;
  using System.Security.Permissions;

  internal partial class CommandFilter {
    private InputCommandFilterDelegateUnsafe m_InputCommandFilterDelegate;
    private bool m_enabled = false;
    private static CommandFilter s_instance = null;
    private bool IsEnabled {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return m_enabled; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { m_enabled = value; }
    }

    internal unsafe void Enable() {
      // The guard keeps the delegate from being registered a second time.
      if (false == m_enabled) {
        CommandStateHandler.SetInputCommandFilterUnsafe(m_marshaledDelegate);
        m_enabled = true;
      }
    }

    internal unsafe void Disable() {
      if (m_enabled) {
        // Passing 0 removes the filter from CommandStateHandler.
        CommandStateHandler.SetInputCommandFilterUnsafe(0);
        m_enabled = false;
      }
    }

    /// <summary>
    /// Creates the shared instance on first access.
    /// </summary>
    internal static CommandFilter Instance {
      get {
        if (null == s_instance)
          s_instance = new CommandFilter();
        return s_instance;
      }
    }
  }
}
