// Stand-in for the CAD host's COM API (Bentley.Interop.MicroStationDGN): the application object, its input queue,
// command state, active settings and view update events, over one in-memory design file.
// Only the members the add-ins call, plus the few that the host stand-in calls to give input, redraw and open a file.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdCadInputType
    {
        msdCadInputTypeAny = 0,
        msdCadInputTypeDataPoint = 1,
        msdCadInputTypeReset = 2,
    }

    public enum MsdDrawingMode
    {
        msdDrawingModeNormal = 0,
    }

    public enum MsdFillMode
    {
        msdFillModeNotFilled = 0,
        msdFillModeFilled = 1,
    }

    [Serializable]
    public struct Point3d
    {
        public double X;
        public double Y;
        public double Z;
    }

    /// <summary>A COM object: one per process, reached from every app domain (an add-in in another app domain works on the host's).</summary>
    public abstract class ComObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }
    }

    public interface IViewUpdateEvents
    {
        void BeforeRedraw(ref View[] TheViews, ref ModelReference[] TheModels, MsdDrawingMode DrawMode);
        void AfterRedraw(ref View[] TheViews, ref ModelReference[] TheModels, MsdDrawingMode DrawMode);
    }

    public class Application : ComObject
    {
        private readonly List<IViewUpdateEvents> m_viewHandlers = new List<IViewUpdateEvents>();
        private DesignFile m_designFile;

        public Application()
        {
            CadInputQueue = new CadInputQueue();
            CommandState = new CommandState(this);
            ActiveSettings = new Settings();
            m_designFile = new DesignFile(this, "Untitled.dgn");
        }

        /// <summary>Raised (for the host window) when a view has been redrawn, before the add-ins' AfterRedraw.</summary>
        public event Action<View> ViewRedrawn;

        /// <summary>Raised (for the host's status bar) when the command, prompt or status text changes.</summary>
        public event Action MessagesChanged;

        public string CommandText { get; private set; } = "";
        public string PromptText { get; private set; } = "";
        public string StatusText { get; private set; } = "";

        public CadInputQueue CadInputQueue { get; }
        public CommandState CommandState { get; }
        public Settings ActiveSettings { get; }

        public DesignFile ActiveDesignFile { get { return m_designFile; } }
        public bool HasActiveDesignFile { get { return m_designFile != null; } }
        public ModelReference ActiveModelReference { get { return m_designFile?.DefaultModel; } }

        /// <summary>Host: replaces the active design file by a new empty one (the host then raises its new-design-file events).</summary>
        public DesignFile NewDesignFile(string DesignFileName)
        {
            DesignFile.Store.Clear();
            m_designFile = new DesignFile(this, DesignFileName);
            return m_designFile;
        }

        public void AddViewUpdateEventsHandler(IViewUpdateEvents EventHandler)
        {
            lock (m_viewHandlers)
                m_viewHandlers.Add(EventHandler);
        }

        public void RemoveViewUpdateEventsHandler(IViewUpdateEvents EventHandler)
        {
            lock (m_viewHandlers)
                m_viewHandlers.Remove(EventHandler);
        }

        internal void RaiseRedraw(View view)
        {
            View[] views = { view };
            ModelReference[] models = { view.DesignFile.DefaultModel };
            IViewUpdateEvents[] handlers;
            lock (m_viewHandlers)
                handlers = m_viewHandlers.ToArray();
            foreach (IViewUpdateEvents h in handlers)
                h.BeforeRedraw(ref views, ref models, MsdDrawingMode.msdDrawingModeNormal);
            ViewRedrawn?.Invoke(view);
            foreach (IViewUpdateEvents h in handlers)
                h.AfterRedraw(ref views, ref models, MsdDrawingMode.msdDrawingModeNormal);
        }

        public void ShowCommand(string Command) { CommandText = Command ?? ""; MessagesChanged?.Invoke(); }
        public void ShowPrompt(string Prompt) { PromptText = Prompt ?? ""; MessagesChanged?.Invoke(); }
        public void ShowStatus(string Status) { StatusText = Status ?? ""; MessagesChanged?.Invoke(); }

        public LineElement CreateLineElement1(Element Template, ref Point3d[] Vertices)
        {
            return new LineElement(Template, Vertices);
        }

        public ShapeElement CreateShapeElement1(Element Template, ref Point3d[] Vertices, MsdFillMode FillMode)
        {
            return new ShapeElement(Template, Vertices, FillMode);
        }

        /// <summary>Host: groups open elements into one complex chain.</summary>
        public ComplexStringElement CreateComplexStringElement1(ref Element[] Elements)
        {
            return new ComplexStringElement(Elements);
        }

        public LineStyle ByLevelLineStyle() { return LineStyle.ByLevel; }
        public int ByLevelLineWeight() { return Element.ByLevel; }
        public int ByLevelColor() { return Element.ByLevel; }
    }

    public class CadInputMessage : ComObject
    {
        internal CadInputMessage(MsdCadInputType type, Point3d point)
        {
            InputType = type;
            Point = point;
        }

        public MsdCadInputType InputType { get; }
        public Point3d Point { get; }
    }

    /// <summary>The input the user gives the host (data points, resets), taken one at a time by GetInput.</summary>
    public class CadInputQueue : ComObject
    {
        private readonly Queue<CadInputMessage> m_queue = new Queue<CadInputMessage>();
        private readonly AutoResetEvent m_arrived = new AutoResetEvent(false);

        /// <summary>Host: true while an add-in waits in GetInput (a click in a view is then a data point).</summary>
        public bool IsWaiting { get; private set; }

        /// <summary>Host: a data point given by a click or a typed coordinate.</summary>
        public void SendDataPoint(Point3d Point)
        {
            Send(new CadInputMessage(MsdCadInputType.msdCadInputTypeDataPoint, Point));
        }

        /// <summary>Host: a reset.</summary>
        public void SendReset()
        {
            Send(new CadInputMessage(MsdCadInputType.msdCadInputTypeReset, new Point3d()));
        }

        private void Send(CadInputMessage message)
        {
            lock (m_queue)
                m_queue.Enqueue(message);
            m_arrived.Set();
        }

        /// <summary>Waits for the next input of one of the given types (others are dropped). On a thread that runs
        /// a window message loop it keeps the windows working while it waits.</summary>
        public CadInputMessage GetInput(MsdCadInputType Type1, MsdCadInputType Type2, MsdCadInputType Type3, MsdCadInputType Type4)
        {
            IsWaiting = true;
            try
            {
                while (true)
                {
                    lock (m_queue)
                    {
                        while (m_queue.Count > 0)
                        {
                            CadInputMessage message = m_queue.Dequeue();
                            foreach (MsdCadInputType t in new[] { Type1, Type2, Type3, Type4 })
                                if (t == MsdCadInputType.msdCadInputTypeAny || t == message.InputType)
                                    return message;
                        }
                    }
                    if (System.Windows.Forms.Application.MessageLoop)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        m_arrived.WaitOne(20);
                    }
                    else
                    {
                        m_arrived.WaitOne();
                    }
                }
            }
            finally
            {
                IsWaiting = false;
            }
        }
    }

    public class CommandState : ComObject
    {
        private readonly Application m_app;

        internal CommandState(Application app)
        {
            m_app = app;
        }

        public void StartDefaultCommand()
        {
            m_app.ShowCommand("");
            m_app.ShowPrompt("");
        }
    }

    public class Settings : ComObject
    {
        public bool FenceClip { get; set; }
        public bool FenceOverlap { get; set; }
        /// <summary>The level new elements are placed on.</summary>
        public Level Level { get; set; }
    }
}

namespace Bentley.MicroStation.InteropServices
{
    // Stand-in for the CAD host's managed interop utilities: the one COM application object of the session (of the
    // process: kept in the process-wide singleton map, so an add-in in another app domain works on the host's).
    public static class Utilities
    {
        private static Bentley.Interop.MicroStationDGN.Application s_comApp;

        public static Bentley.Interop.MicroStationDGN.Application ComApp
        {
            get
            {
                if (s_comApp == null)
                {
                    Bentley.General.ISingletonMap map = Bentley.General.Switchboard.SingletonMap;
                    s_comApp = map.GetData(typeof(Bentley.Interop.MicroStationDGN.Application).FullName) as Bentley.Interop.MicroStationDGN.Application;
                    if (s_comApp == null)
                        map.SetData(typeof(Bentley.Interop.MicroStationDGN.Application).FullName, s_comApp = new Bentley.Interop.MicroStationDGN.Application());
                }
                return s_comApp;
            }
        }
    }
}
