// Stand-in for the CAD host's managed window helpers: the add-in form base (Bentley.MicroStation.WinForms.Adapter),
// the window manager that docks forms into the host window (Bentley.Windowing) and the lifetime interface
// (Bentley.ResourceManagement) that ties forms to their add-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.ResourceManagement
{
    public interface IMatchLifetime
    {
        LifetimeCollection Disposables { get; }
    }

    /// <summary>Objects that live as long as their owner: disposed together when the owner goes.</summary>
    public class LifetimeCollection : IDisposable
    {
        private readonly List<IDisposable> m_items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            lock (m_items)
                m_items.Add(item);
        }

        void IDisposable.Dispose()
        {
            IDisposable[] items;
            lock (m_items)
            {
                items = m_items.ToArray();
                m_items.Clear();
            }
            for (int i = items.Length - 1; i >= 0; i--)
                items[i].Dispose();
        }
    }
}

namespace Bentley.MicroStation.WinForms
{
    /// <summary>Base of the add-ins' forms.</summary>
    public class Adapter : Form
    {
        private static readonly Dictionary<string, Point> s_positions = new Dictionary<string, Point>();

        public bool AutoOpen { get; set; }
        public string AutoOpenKeyin { get; set; }
        public bool NETDockable { get; set; }

        /// <summary>Ties the form to its owner's lifetime (disposed when the owner unloads); keeps its position
        /// for the rest of the session when persistPosition is set.</summary>
        public void AttachAsTopLevelForm(Bentley.ResourceManagement.IMatchLifetime owner, bool persistPosition)
        {
            owner.Disposables.Add(this);
            if (!persistPosition)
                return;
            lock (s_positions)
                if (s_positions.TryGetValue(Name, out Point p))
                {
                    StartPosition = FormStartPosition.Manual;
                    Location = p;
                }
            FormClosing += (s, e) => { lock (s_positions) s_positions[Name] = Location; };
        }
    }
}

namespace Bentley.Windowing
{
    public enum DockLocation
    {
        Floating,
        Left,
        Right,
        Top,
        Bottom,
    }

    /// <summary>A form placed by the window manager.</summary>
    public class WindowContent
    {
        internal WindowContent(Form content, string id, string title, DockLocation location)
        {
            Content = content;
            Id = id;
            Title = title;
            Location = location;
        }

        public Form Content { get; }
        public string Id { get; }
        public string Title { get; }
        public DockLocation Location { get; }
        public bool CanDockHorizontally { get; set; } = true;
        /// <summary>Whether the form is shown.</summary>
        public bool Visible { get { return Content.Visible; } }

        /// <summary>Closes the form (FormClosed is raised) and forgets the window.</summary>
        public void Close()
        {
            WindowManager.GetForMicroStation().Forget(this);
            if (!Content.IsDisposed)
                Content.Close();
        }
    }

    public class WindowManager
    {
        private static readonly WindowManager s_instance = new WindowManager();
        private readonly Dictionary<string, WindowContent> m_windows = new Dictionary<string, WindowContent>();

        /// <summary>Host: set by the host program to put a docked form into its main window (on the content's side).
        /// When nothing is set, the form is shown on its own.</summary>
        public static Action<WindowContent> DockRequested;

        public static WindowManager GetForMicroStation()
        {
            return s_instance;
        }

        /// <summary>The placed windows by id (null for an unknown id).</summary>
        public WindowCollection Windows { get { return new WindowCollection(m_windows); } }

        public WindowContent DockPanel(Form content, string id, string title, DockLocation location)
        {
            WindowContent window = new WindowContent(content, id, title, location);
            lock (m_windows)
                m_windows[id] = window;
            content.FormClosed += (s, e) => Forget(window);
            Action<WindowContent> dock = DockRequested;
            if (dock != null)
                dock(window);
            else
                content.Show();
            return window;
        }

        internal void Forget(WindowContent window)
        {
            lock (m_windows)
                if (m_windows.TryGetValue(window.Id, out WindowContent w) && w == window)
                    m_windows.Remove(window.Id);
        }

        public class WindowCollection
        {
            private readonly Dictionary<string, WindowContent> m_d;
            internal WindowCollection(Dictionary<string, WindowContent> d) { m_d = d; }
            public WindowContent this[string id] { get { lock (m_d) return m_d.TryGetValue(id, out WindowContent w) ? w : null; } }
        }
    }
}
