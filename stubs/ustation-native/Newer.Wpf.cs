// Stand-in for the CAD host's native core: the hosted view windows of the WPF main window and the
// input queue the WPF dispatcher drains. The host stand-in has no native windows: a hosted window is
// a record per screen; queued key-ins are run by whoever registered as the input processor (the host
// stand-in runs its queue after each key-in itself).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>Runs the key-ins queued so far (set by the host's command loop).</summary>
    internal static Action InputQueueProcessor;
    internal static void input_initialProcessQueuedInput() { InputQueueProcessor?.Invoke(); }
    internal static void input_loopProcessQueuedInput() { InputQueueProcessor?.Invoke(); }

    /// <summary>The main fill window of each screen, and whether a hosted window is being moved.</summary>
    internal static readonly Dictionary<int, IntPtr> MainFillWindows = new Dictionary<int, IntPtr>();
    internal static bool HostedWindowMoving;

    internal static HWND__* win32Intface_createHostedHwnd(int screenNum, int x, int y, int width, int height, HWND__* parent)
    {
        int* window = (int*)@new(6 * sizeof(int));
        window[0] = screenNum; window[1] = x; window[2] = y; window[3] = width; window[4] = height; window[5] = 0;
        return (HWND__*)window;
    }
    internal static void win32Intface_setMainFillHandle(int screenNum, HWND__* hwnd) { MainFillWindows[screenNum] = (IntPtr)hwnd; }
    internal static void win32Intface_handleHwndHostWindowPosChanged(bool moving) { HostedWindowMoving = moving; }
    internal static int DestroyWindow(HWND__* hwnd)
    {
        foreach (int screen in new List<int>(MainFillWindows.Keys))
            if (MainFillWindows[screen] == (IntPtr)hwnd)
                MainFillWindows.Remove(screen);
        delete(hwnd);
        return 1;
    }
}
