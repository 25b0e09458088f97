/*
 * Hosts a native view window inside WPF. The constructor records the screen number and size, WPF
 * calls BuildWindowCore to create the native child under its own parent handle and
 * DestroyWindowCore to release it, and position changes are reported to the native side around the
 * base handling.
 */
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// HwndHost that hosts MicroStation
    /// </summary>
    public class PPHwndHost : HwndHost
    {
        int m_screenNum;
        int m_hostWidth;
        int m_hostHeight;

        public PPHwndHost(System.Int32 screenNum, double height, double width) 
        {
            bool succeeded = false;
            try
            {
            m_screenNum = screenNum;
            // Sizes are truncated to whole pixels, so 799.6 by 600.9 becomes 799 by 600.
            m_hostHeight = (int)height;
            m_hostWidth = (int)width;
            succeeded = true;
            }

            finally
            {
                if (!succeeded)
                {
                Dispose (true);
                }
            }
        }

        unsafe protected override HandleRef BuildWindowCore (HandleRef hwndParent)
            {
            IntPtr parent = hwndParent.Handle;
            void* pParent = parent.ToPointer ();
            int height = m_hostHeight;
            int width = m_hostWidth;
            unsafe
                {
                // The child is placed at the parent's origin with the stored size; a null handle
                // aborts hosting with an exception.
                HWND__* hwnd = Module1.win32Intface_createHostedHwnd (m_screenNum, 0, 0, width, height, (HWND__*) pParent);
                if (null == hwnd)
                    {
                    throw new System.ApplicationException ("win32Intface_createHostedHwnd failed!");
                    }

                // Registers the new window as the main fill window for this screen number.
                Module1.win32Intface_setMainFillHandle (m_screenNum, hwnd);

                IntPtr parentW = new IntPtr (hwnd);
                HandleRef x = new HandleRef (this, parentW);
                GC.KeepAlive (this);
                return x;
                }
            }

        unsafe protected override void DestroyWindowCore (HandleRef hwnd)
            {
            var pHwnd = hwnd.Handle;
            Module1.DestroyWindow ((HWND__*)pHwnd.ToPointer ());
            GC.KeepAlive (this);
            }


        protected override void OnWindowPositionChanged(System.Windows.Rect rcBoundingBox)
        {
            // The native side is flagged true while the base class repositions the window and
            // false once the base call returns.
            Module1.win32Intface_handleHwndHostWindowPosChanged(true);
            base.OnWindowPositionChanged(rcBoundingBox);
            Module1.win32Intface_handleHwndHostWindowPosChanged(false);
        }

    }
}
