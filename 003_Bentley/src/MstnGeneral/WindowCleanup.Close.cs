/*
 * The closing half of WindowCleanup: closes the Windows Forms windows of the current AppDomain
 * (WinForms keeps them in Application.OpenForms, one list per AppDomain), optionally only those
 * of the calling thread. A window that will not close is remembered; meeting it again ends the
 * job with a WindowCleanupException.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Bentley.MstnGeneral
{
    public partial class WindowCleanup
    {
        private unsafe static void CloseWindows(bool onlyManaged, bool onlyThisThread)
        {
            closeOnlyManaged = onlyManaged;
            closeOnlyThisThread = onlyThisThread;
            firstFailed2CloseHandle = null;
            while (true)
            {
                Form next = null;
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (closeOnlyThisThread && form.InvokeRequired)
                        continue;
                    next = form;
                    break;
                }
                if (null == next)
                    return;
                HWND__* handle = (HWND__*)next.Handle;
                if (handle == firstFailed2CloseHandle)
                    throw new WindowCleanupException("Cannot close the window \"" + next.Text + "\"");
                if (next.InvokeRequired)
                    next.Invoke(new MethodInvoker(next.Close));
                else
                    next.Close();
                if (null == firstFailed2CloseHandle && IsOpen(next))
                    firstFailed2CloseHandle = handle;
            }
        }

        private static bool IsOpen(Form form)
        {
            foreach (Form open in Application.OpenForms)
                if (open == form)
                    return true;
            return false;
        }
    }
}
