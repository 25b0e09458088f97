/*
 * Declares an internal, top-level XDataTreeEventHandler class whose only member is an empty public
 * constructor, so it holds no state and registers no handlers.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.XDataTree;
using Bentley.Windowing;
using Bentley.MstnPlatformNET.Session;
using Bentley.Logging;
using Bentley.Logging.LogAppender;
using Bentley.Logging.LogLayout;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Properties;
using Bentley.EC.Persistence.Query;
using Bentley.MstnPlatformNET.DListMenubar;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Bentley.Interop.MicroStationDGN;
using Bentley.DgnPlatformNET.Elements;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Tools;
using Bentley.MstnPlatformNET.FormsTable;
using LCT = Bentley.LicenseProtectedContent;

/// <summary>
/// Declared outside any namespace, so it sits in the global namespace and is visible only within
/// its own assembly.
/// </summary>
internal class XDataTreeEventHandler
{
    #region Constructor
    /// <summary>
    /// Does nothing, so creating an instance has no side effects.
    /// </summary>
    public XDataTreeEventHandler()
    {
    }
    #endregion
}
