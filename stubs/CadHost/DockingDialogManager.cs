// Part of the CAD host stand-in: its docking system as the managed dialog manager's provider. A managed form
// gets a native dialog handle (Dialog); loaded into the docking system it is docked on a side of the main
// window (HostWindow.Dock); the layout saved is the side of each dialog by its cache name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MstnPlatformNET;

namespace CadHost
{
    /// <summary>
    /// Keeps one record per managed form, keyed by a native handle that Dialog allocates as an
    /// 8-byte unmanaged block and hands back again on later calls for the same form. When the form
    /// closes, its record is removed and the block freed, so later calls with that handle find
    /// nothing. Most handle-taking methods look the record up, return 32768 when it is missing, and
    /// otherwise act on the form and return 0. Loading a dialog prefers the position saved in
    /// memory under its cache name over the one passed. Auto-hide calls fail with that same code
    /// unless SetCanAutoHide enabled them, and otherwise only show or hide the form.
    /// </summary>
    public class DockingDialogManager : IDialogManager
    {
        const int Error = 32768;

        class Docked
        {
            public Form Form;
            public string CacheName;
            public InternalDockPosition Position;
            public bool Undockable, CanAutoHide;
        }

        readonly Dictionary<IntPtr, Docked> m_dialogs = new Dictionary<IntPtr, Docked>();
        readonly Dictionary<string, InternalDockPosition> m_savedLayout = new Dictionary<string, InternalDockPosition>();

        /// <summary>The docking system the host started with.</summary>
        public static DockingDialogManager Instance { get; private set; }

        /// <summary>Starts the managed dialog manager of both generations with the host's docking system as provider.</summary>
        internal static void Join()
        {
            Instance = new DockingDialogManager();
            Module1.guiDialog_initializeManagedDialogManager();
            Module1.guiDialog_initializeManagedDialogManager_newer();
            Bentley.Internal.MicroStation.UMDialogManager.RegisterProvider(Instance);
            UMDialogManager.RegisterProvider(Instance);
            Module1.guiDialog_startNETDockingSystem_newer();
        }

        public bool IsRunning { get; private set; }
        public bool IsBlockingSyncEvents { get; set; }

        /// <summary>The native dialog handle of a managed form (one per form).</summary>
        public IntPtr Dialog(Form form)
        {
            foreach (KeyValuePair<IntPtr, Docked> entry in m_dialogs)
                if (entry.Value.Form == form)
                    return entry.Key;
            IntPtr dialog = Marshal.AllocHGlobal(8);
            m_dialogs[dialog] = new Docked { Form = form, Position = InternalDockPosition.NotShown };
            form.FormClosed += (s, e) => { m_dialogs.Remove(dialog); Marshal.FreeHGlobal(dialog); };
            return dialog;
        }

        Form Find(IntPtr dialog)
        {
            Docked docked;
            return m_dialogs.TryGetValue(dialog, out docked) ? docked.Form : null;
        }

        int Do(IntPtr dialog, Action<Form> action)
        {
            Form form = Find(dialog);
            if (null == form)
                return Error;
            action(form);
            return 0;
        }

        public int StartDockingSystem() { IsRunning = true; return 0; }
        public int StopDockingSystem() { IsRunning = false; return 0; }
        public int SaveDockingSystem()
        {
            foreach (Docked docked in m_dialogs.Values)
                if (null != docked.CacheName)
                    m_savedLayout[docked.CacheName] = docked.Position;
            return 0;
        }
        public int RefreshDockingSystem() { return RedrawDockedDialogs(); }
        public int RedrawDockedDialogs()
        {
            foreach (Docked docked in m_dialogs.Values)
                if (docked.Form.Visible)
                    docked.Form.Refresh();
            return 0;
        }
        public int SelectDockingSystemTabs() { return 0; }      // the host docks side by side: no tabs
        public int InactivateZoneInDockingSystem()
        {
            if (null != HostWindow.Main)
                HostWindow.Main.Activate();
            return 0;
        }

        /// <summary>Docks the dialog's form on the side asked (or on the side saved for its cache name); an undockable one floats.</summary>
        public int LoadDialogIntoDockingSystem(IntPtr dialog, InternalDockPosition position, IntPtr displayName, IntPtr cacheName)
        {
            Docked docked;
            if (!m_dialogs.TryGetValue(dialog, out docked))
                return Error;
            docked.CacheName = Marshal.PtrToStringUni(cacheName);
            InternalDockPosition saved;
            if (null != docked.CacheName && m_savedLayout.TryGetValue(docked.CacheName, out saved))
                position = saved;
            docked.Position = position;
            if (IntPtr.Zero != displayName)
                docked.Form.Text = Marshal.PtrToStringUni(displayName);
            if (InternalDockPosition.NotShown != position)
                HostWindow.Dock(docked.Form, docked.Undockable ? DockStyle.None : ToDockStyle(position));
            return 0;
        }
        public int LoadDialogIntoDockingSystem(IntPtr dialog, dockposition position, IntPtr displayName, IntPtr cacheName)
        {
            return LoadDialogIntoDockingSystem(dialog, (InternalDockPosition)position, displayName, cacheName);
        }

        static DockStyle ToDockStyle(InternalDockPosition position)
        {
            switch (position)
            {
                case InternalDockPosition.Left: return DockStyle.Left;
                case InternalDockPosition.Right: return DockStyle.Right;
                case InternalDockPosition.Top: return DockStyle.Top;
                case InternalDockPosition.Bottom: return DockStyle.Bottom;
                default: return DockStyle.None;
            }
        }

        public IntPtr GetParentWindow(IntPtr dialog) { return IntPtr.Zero; }  // forms are hosted by managed windows, no native one
        public int ResetParentScrollOffset(IntPtr dialog) { return Do(dialog, f => f.AutoScrollPosition = Point.Empty); }
        public int GetNETDockedExtents(IntPtr dialog) { return Do(dialog, f => { }); }
        public int CloseForm(IntPtr dialog) { return Do(dialog, f => f.Close()); }
        public int FocusForm(IntPtr dialog) { return Do(dialog, f => f.Activate()); }
        public int ShowForm(IntPtr dialog) { return Do(dialog, f => f.Show()); }
        public int HideForm(IntPtr dialog) { return Do(dialog, f => f.Hide()); }
        public bool IsFormVisible(IntPtr dialog) { Form form = Find(dialog); return null != form && form.Visible; }
        public bool IsFormTabbed(IntPtr dialog) { return false; }
        public bool IsFormActive(IntPtr dialog) { Form form = Find(dialog); return null != form && form.ContainsFocus; }
        public Size GetFloatingSize(IntPtr dialog) { Form form = Find(dialog); return null == form ? Size.Empty : form.Size; }
        public int SetMinimumSize(IntPtr dialog, int width, int height) { return Do(dialog, f => f.MinimumSize = new Size(width, height)); }
        public int SetUndockable(IntPtr dialog, bool undockable) { return Set(dialog, d => d.Undockable = undockable); }
        public int SetUndockable(IntPtr dialog, int undockable) { return SetUndockable(dialog, 0 != undockable); }
        public int SetCanAutoHide(IntPtr dialog, bool canAutoHide) { return Set(dialog, d => d.CanAutoHide = canAutoHide); }
        public int SetCanAutoHide(IntPtr dialog, int canAutoHide) { return SetCanAutoHide(dialog, 0 != canAutoHide); }

        int Set(IntPtr dialog, Action<Docked> change)
        {
            Docked docked;
            if (!m_dialogs.TryGetValue(dialog, out docked))
                return Error;
            change(docked);
            return 0;
        }

        // auto-hide: a dialog that may auto-hide collapses out of sight and expands back
        public int AutoHideCollapse(IntPtr dialog) { return AutoHide(dialog, false); }
        public int AutoHideExpand(IntPtr dialog, Rectangle exclusionRectangle) { return AutoHide(dialog, true); }
        public int AutoHidePin(IntPtr dialog) { return AutoHide(dialog, true); }
        public int AutoHideUnpin(IntPtr dialog) { return AutoHide(dialog, false); }

        int AutoHide(IntPtr dialog, bool show)
        {
            Docked docked;
            if (!m_dialogs.TryGetValue(dialog, out docked) || !docked.CanAutoHide)
                return Error;
            docked.Form.Visible = show;
            return 0;
        }
    }
}
