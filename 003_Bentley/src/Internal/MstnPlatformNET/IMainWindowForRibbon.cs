using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Interface to manage MicroStation ribbon similar to interface Major.IRibbonForMainWindow.
    /// </summary>
    public interface IMainWindowForRibbon
        {
        void SetRibbonControl (Control ribbonControl);
        void SetRibbonView (RadRibbonView ribbonView);
        void SetRibbonForMainWindow (IRibbonForMainWindow ribbonForMainWindow);
        void SetIcon (ImageSource icon);
        void HideRibbon ();
        void ShowRibbon ();
        void HideContent ();
        void ShowContent ();
        void CancelButtonChord();
        // Manage Activate Tab Accelerators
        //     Maintain a collection of Accelerators so we can remove individual accelerators
        //     as well as creating a new collection of accelerators
        void RemoveActivateTabAccelerators();
        void AddActivateTabAccelerator (KeyGesture keyGesture, string tabPath);
        Window GetWindow ();
        RadRibbonView GetRibbonView ();
        RibbonSize GetRibbonSize ();
        }

    // This enum must match the equivalent m_ic_ribbonSize enum in iconcommands.h.
    public enum RibbonSize
        {
        Standard = 0,
        Medium = 1,
        Touch = 2,
        Undefined = 255,
        }
    }
