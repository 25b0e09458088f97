// Stand-in for the CAD host's native core: what issue resolution reaches natively — the views (which
// are on, which one is selected), capturing the selected view to an image file, the active design
// file and model (handed over as pointers to their names), on-screen issue markers and the work
// space event listeners, and the cloud project the active work set is connected to.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET.Internal
{
    public struct IssueResolutionHUDMarker { }
    public struct IssueResolutionWorkSetEventListener { }
}

namespace Bentley.DgnPlatform
{
    public struct HUDMarkerCategory { }
    public struct IViewManager { }
}

internal partial class Module1
{
    internal const int MAX_VIEWS = 8;
    internal static readonly bool[] s_viewOn = new bool[MAX_VIEWS];
    internal static int s_selectedView = -1;
    static IntPtr s_activeModelName;
    /// <summary>The cloud project the active work set is connected to; null when none.</summary>
    internal static string s_connectedProjectGuid;

    internal static unsafe Bentley.DgnPlatform.IViewManager* viewManager_getInstance() { return null; }

    /// <summary>The selected view's index; -1 when no view is on.</summary>
    internal static unsafe int viewManager_getSelectedViewIndex(Bentley.DgnPlatform.IViewManager* viewManager) { return s_selectedView; }

    internal static int mdlView_turnOn(int viewIndex)
    {
        s_viewOn[viewIndex] = true;
        if (s_selectedView < 0)
            s_selectedView = viewIndex;
        return 0;
    }

    /// <summary>Writes the selected view as an image file.</summary>
    internal static void selectedView_saveImage(string fileName)
    {
        using (var image = new Bitmap(320, 240))
        {
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.Black);
            image.Save(fileName, ImageFormat.Png);
        }
    }

    /// <summary>The active design file (its name).</summary>
    internal static unsafe void* activeDesign_getFile() { return mdlDesign_getActiveFile(); }

    /// <summary>The active model (its name); a design file of the stand-in holds one model, "Default".</summary>
    internal static unsafe void* activeDesign_getModel()
    {
        if (null == mdlDesign_getActiveFile())
            return null;
        if (IntPtr.Zero == s_activeModelName)
            s_activeModelName = Marshal.StringToHGlobalUni("Default");
        return (void*)s_activeModelName;
    }

    internal static unsafe void issueMarker_update(Bentley.MstnPlatformNET.Internal.IssueResolutionHUDMarker* marker, Bentley.MstnPlatformNET.Internal.DesignModelIssue issue) { }

    /// <summary>Removes a work space event listener (the stand-in's work space manager raises no events).</summary>
    internal static unsafe void workSpaceManager_removeListener(Bentley.MstnPlatform.WorkSpaceManager* manager, Bentley.MstnPlatform.IWorkSpaceEventListener* listener) { }
}
