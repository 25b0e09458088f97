// Stand-in for the image viewer control Blom.Urbex.Controls.Ext.MultiMapFrame: up to 5 map views (ortho "MOSAIC",
// oblique "DISCRETE") over the CALTALOR imagery, with extents, a selected point, vector layers (pens, polylines),
// measurement tools that save to a chosen table/field, and the user's toggles. Only the members its callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CynoRix.Tests")]

namespace Blom.Urbex.Controls.Ext
{
    /// <summary>
    /// Keeps five MapView panes in one panel and shows the first 1, 2, 4 or 5 of them, as picked in
    /// the layout box. GoToCoord records the point and loads each shown view; ObliqueLoaded is
    /// raised only when a view's GoTo returns true, then ExtentChanged(0) follows. Layer calls take
    /// a 1-based view index, where 0 means all views, and new layers go to the front of a view's
    /// list. OnMeasured draws each result into a "Measurements" layer and raises the tool's event
    /// with the selected table and field; a NaN result only sets the status text.
    /// </summary>
    public class MultiMapFrame : UserControl
    {
        public delegate void SelectedPointChangedEventHandler(double x, double y);
        public delegate void AreaMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void DistanceMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void HeightMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void LocationXMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void LocationYMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void ElevationMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void BearingMeasuredEventHandler(double measure, string tablename, string fieldname);
        public delegate void ReloadOverlaysClickedEventHandler();
        public delegate void LayoutChangedEventHandler(string layout);
        public delegate void ExtentChangedEventHandler(int viewIndex);
        public delegate void ModeChangedEventHandler(string mode, int viewIndex);
        public delegate void ObliqueLoadedEventHandler(string id, int width, int height, double ulx, double uly, double urx, double ury, double llx, double lly, double lrx, double lry, int viewIndex);
        public delegate void OverlaysPermissionChangedEventHandler(bool accept);

        public event SelectedPointChangedEventHandler SelectedPointChanged;
        public event AreaMeasuredEventHandler AreaMeasured;
        public event DistanceMeasuredEventHandler DistanceMeasured;
        public event HeightMeasuredEventHandler HeightMeasured;
        public event LocationXMeasuredEventHandler LocationXMeasured;
        public event LocationYMeasuredEventHandler LocationYMeasured;
        public event ElevationMeasuredEventHandler ElevationMeasured;
        public event BearingMeasuredEventHandler BearingMeasured;
        public event ReloadOverlaysClickedEventHandler ReloadOverlaysClicked;
        public event LayoutChangedEventHandler LayoutChanged;
        public event ExtentChangedEventHandler ExtentChanged;
        public event ModeChangedEventHandler ModeChanged;
        public event ObliqueLoadedEventHandler ObliqueLoaded;
        public event OverlaysPermissionChangedEventHandler OverlaysPermissionChanged;

        private const string None = "<None>";
        private const string MeasurementsLayer = "Measurements";
        private static readonly string[] s_layouts = { "Single", "Dual", "Quad", "Five" };
        private static readonly int[] s_layoutViews = { 1, 2, 4, 5 };

        internal readonly MapView[] m_views = new MapView[5];
        private readonly Panel m_area = new Panel { Dock = DockStyle.Fill };
        internal readonly ToolStripComboBox m_layout = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 60 };
        private readonly ToolStripButton m_mode = new ToolStripButton("Ortho/Oblique");
        private readonly ToolStripButton m_visible = new ToolStripButton("Visible") { CheckOnClick = true, Checked = true, ToolTipText = "Show visible extents" };
        private readonly ToolStripButton m_total = new ToolStripButton("Total") { CheckOnClick = true, ToolTipText = "Show total extents" };
        private readonly ToolStripButton m_follow = new ToolStripButton("Follow") { CheckOnClick = true, ToolTipText = "Center view at map" };
        internal readonly ToolStripButton m_overlays = new ToolStripButton("Overlays") { CheckOnClick = true, ToolTipText = "Allow overlays" };
        private readonly ToolStripButton m_reload = new ToolStripButton("Reload") { ToolTipText = "Reload overlays" };
        internal readonly ToolStripComboBox m_tool = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 80 };
        internal readonly ToolStripComboBox m_table = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 80 };
        internal readonly ToolStripComboBox m_field = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 80 };
        private readonly ToolStripButton m_save = new ToolStripButton("Save") { CheckOnClick = true, ToolTipText = "Save measurements to the table field" };
        private readonly ToolStripStatusLabel m_status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripStatusLabel m_product = new ToolStripStatusLabel();
        private readonly Dictionary<string, string[]> m_tables = new Dictionary<string, string[]>();
        private readonly List<double> m_vertexes = new List<double>();
        private int m_viewCount = 1;
        private double m_lastX, m_lastY;
        private bool m_hasLast;

        public MultiMapFrame()
        {
            for (int i = 0; i < 5; i++)
            {
                m_views[i] = new MapView(this, i + 1);
                m_area.Controls.Add(m_views[i]);
            }
            ActiveView = m_views[0];
            m_area.Resize += (s, e) => ArrangeViews();
            m_layout.Items.AddRange(s_layouts);
            m_layout.SelectedIndex = 0;
            m_layout.SelectedIndexChanged += (s, e) => SetLayout(m_layout.SelectedIndex);
            m_tool.Items.AddRange(new object[] { "Select", "Area", "Distance", "Height", "Elevation", "Bearing", "Location X", "Location Y" });
            m_tool.SelectedIndex = 0;
            m_table.SelectedIndexChanged += (s, e) => FillFields();
            m_field.Items.Add(None);
            m_field.SelectedIndex = 0;
            m_mode.Click += (s, e) => ToggleMode(ActiveView);
            m_overlays.CheckedChanged += (s, e) => OverlaysPermissionChanged?.Invoke(m_overlays.Checked);
            m_reload.Click += (s, e) => ReloadOverlaysClicked?.Invoke();
            ToolStrip tools = new ToolStrip();
            tools.Items.AddRange(new ToolStripItem[] { m_layout, m_mode, m_visible, m_total, m_follow, m_overlays, m_reload });
            ToolStrip measure = new ToolStrip();
            measure.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Measure"), m_tool, m_table, m_field, m_save });
            StatusStrip status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { m_status, m_product });
            Controls.Add(m_area);
            Controls.Add(measure);
            Controls.Add(tools);
            Controls.Add(status);
            ArrangeViews();
        }

        /// <summary>Starts on the imagery (the middle of the data source's ortho layer), when there is some.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PointF? home = Imagery.Home();
            if (home.HasValue && !m_hasLast)
                GoToCoord(home.Value.X, home.Value.Y);
        }

        internal MapView ActiveView { get; set; }
        internal string Tool { get { return m_tool.SelectedIndex > 0 ? (string)m_tool.SelectedItem : null; } }
        internal bool HasSelectedPoint { get; private set; }
        internal double SelectedX { get; private set; }
        internal double SelectedY { get; private set; }

        public bool SaveButtonChecked { get { return m_save.Checked; } set { m_save.Checked = value; } }
        public bool ShowVisibleExtents { get { return m_visible.Checked; } set { m_visible.Checked = value; } }
        public bool ShowTotalExtents { get { return m_total.Checked; } set { m_total.Checked = value; } }
        public bool CenterViewAtMap { get { return m_follow.Checked; } set { m_follow.Checked = value; } }

        public void SetProductNameAndVersion(string name, string version)
        {
            m_product.Text = name + " " + version;
        }

        /// <summary>Offers a table and its fields ("Table,Field1,Field2") for saving measurements; a table given again is replaced.</summary>
        public void AddTableInfo(string info)
        {
            string[] parts = info.Split(',');
            bool known = m_tables.ContainsKey(parts[0]);
            m_tables[parts[0]] = parts.Skip(1).ToArray();
            if (!known)
                m_table.Items.Add(parts[0]);
            if (m_table.SelectedIndex < 0)
                m_table.SelectedIndex = 0;
            else if (known && (string)m_table.SelectedItem == parts[0])
                FillFields();
        }

        private void FillFields()
        {
            m_field.Items.Clear();
            m_field.Items.Add(None);
            if (m_table.SelectedItem != null)
                m_field.Items.AddRange(m_tables[(string)m_table.SelectedItem]);
            m_field.SelectedIndex = 0;
        }

        private void SetLayout(int index)
        {
            m_viewCount = s_layoutViews[index];
            ArrangeViews();
            for (int i = 1; i < m_viewCount; i++)
                if (m_hasLast)
                    LoadView(m_views[i], m_lastX, m_lastY);
            LayoutChanged?.Invoke(s_layouts[index]);
        }

        private void ArrangeViews()
        {
            int w = m_area.ClientSize.Width, h = m_area.ClientSize.Height;
            Rectangle[] r;
            switch (m_viewCount)
            {
                case 1: r = new[] { new Rectangle(0, 0, w, h) }; break;
                case 2: r = new[] { new Rectangle(0, 0, w / 2, h), new Rectangle(w / 2, 0, w - w / 2, h) }; break;
                case 4: r = new[] { new Rectangle(0, 0, w / 2, h / 2), new Rectangle(w / 2, 0, w - w / 2, h / 2), new Rectangle(0, h / 2, w / 2, h - h / 2), new Rectangle(w / 2, h / 2, w - w / 2, h - h / 2) }; break;
                default: r = new[] { new Rectangle(0, 0, w / 2, h), new Rectangle(w / 2, 0, w / 4, h / 2), new Rectangle(3 * w / 4, 0, w - 3 * w / 4, h / 2), new Rectangle(w / 2, h / 2, w / 4, h - h / 2), new Rectangle(3 * w / 4, h / 2, w - 3 * w / 4, h - h / 2) }; break;
            }
            for (int i = 0; i < 5; i++)
            {
                m_views[i].Visible = i < m_viewCount;
                if (i < m_viewCount)
                    m_views[i].Bounds = r[i];
            }
        }

        private void ToggleMode(MapView view)
        {
            view.Type = view.Type == MapView.Ortho ? MapView.Oblique : MapView.Ortho;
            LoadView(view, view.CenterX, view.CenterY);
            ModeChanged?.Invoke(view.Type, view.Index);
        }

        private void LoadView(MapView view, double x, double y)
        {
            if (view.GoTo(x, y))
            {
                MapView v = view;
                ObliqueLoaded?.Invoke(v.Image.ID, v.Image.ImageCols, v.Image.ImageRows, v.TotalExtent[0].X, v.TotalExtent[0].Y, v.TotalExtent[1].X, v.TotalExtent[1].Y,
                    v.TotalExtent[3].X, v.TotalExtent[3].Y, v.TotalExtent[2].X, v.TotalExtent[2].Y, v.Index);
            }
            view.Invalidate();
        }

        /// <summary>Recentres every active view on the point and loads its imagery.</summary>
        public void GoToCoord(double x, double y)
        {
            m_lastX = x;
            m_lastY = y;
            m_hasLast = true;
            for (int i = 0; i < m_viewCount; i++)
                LoadView(m_views[i], x, y);
            ExtentChanged?.Invoke(0);
        }

        /// <summary>True when the point is within the given number of screen pixels (of view 1) of the last GoToCoord point.</summary>
        public bool IsNearToLastCoord(double x, double y, int tolerance)
        {
            if (!m_hasLast)
                return false;
            PointF a = m_views[0].ToWorld(0, 0), b = m_views[0].ToWorld(tolerance, 0);
            double d = Math.Abs(b.X - a.X);
            return Math.Abs(x - m_lastX) <= d && Math.Abs(y - m_lastY) <= d;
        }

        public bool IsViewActive(int viewIndex) { return viewIndex >= 1 && viewIndex <= m_viewCount; }
        public string GetViewType(int viewIndex) { return m_views[viewIndex - 1].Type; }

        public double GetTotalULx(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[0].X; }
        public double GetTotalULy(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[0].Y; }
        public double GetTotalURx(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[1].X; }
        public double GetTotalURy(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[1].Y; }
        public double GetTotalLRx(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[2].X; }
        public double GetTotalLRy(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[2].Y; }
        public double GetTotalLLx(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[3].X; }
        public double GetTotalLLy(int viewIndex) { return m_views[viewIndex - 1].TotalExtent[3].Y; }
        public double GetVisibleULx(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[0].X; }
        public double GetVisibleULy(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[0].Y; }
        public double GetVisibleURx(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[1].X; }
        public double GetVisibleURy(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[1].Y; }
        public double GetVisibleLRx(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[2].X; }
        public double GetVisibleLRy(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[2].Y; }
        public double GetVisibleLLx(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[3].X; }
        public double GetVisibleLLy(int viewIndex) { return m_views[viewIndex - 1].VisibleExtent[3].Y; }

        /// <summary>The views a call names: one (1..5) or, for 0, all (only the active ones when activeViews).</summary>
        private IEnumerable<MapView> Views(int viewIndex, bool activeViews)
        {
            if (viewIndex > 0)
                return new[] { m_views[viewIndex - 1] };
            return m_views.Where(v => !activeViews || IsViewActive(v.Index));
        }

        private IEnumerable<VectorLayer> Layers(string name, int viewIndex)
        {
            return Views(viewIndex, false).Select(v => v.Layer(name)).Where(l => l != null);
        }

        /// <summary>Removes the overlay layers (keeping the measurements when asked).</summary>
        public void RemoveLayers(int viewIndex, bool overlaysOnly, bool keepMeasurements, bool delayedVertexSetup)
        {
            foreach (MapView v in Views(viewIndex, false))
            {
                v.Layers.RemoveAll(l => !keepMeasurements || l.Name != MeasurementsLayer);
                v.Invalidate();
            }
        }

        /// <summary>Adds an empty vector layer on top of the others.</summary>
        public void AddVectorLayer(string name, int viewIndex, bool activeViews, bool visibleOnly, bool selectable)
        {
            foreach (MapView v in Views(viewIndex, activeViews))
                if (v.Layer(name) == null)
                    v.Layers.Insert(0, new VectorLayer { Name = name });
        }

        public int GetLayerCount(int viewIndex) { return m_views[viewIndex - 1].Layers.Count; }
        public string GetLayerName(int index, int viewIndex) { return m_views[viewIndex - 1].Layers[index].Name; }

        public void RemoveLayer(string name, int viewIndex, bool repaint)
        {
            foreach (MapView v in Views(viewIndex, false))
            {
                v.Layers.RemoveAll(l => l.Name == name);
                if (repaint)
                    v.Invalidate();
            }
        }

        public void RemoveAllFeatures(string name, int viewIndex, bool repaint)
        {
            foreach (VectorLayer l in Layers(name, viewIndex))
            {
                l.Features.Clear();
                l.Shown.Clear();
            }
        }

        public void ClearSymbolsInLayerStyle(string name, int viewIndex, bool repaint) { }

        public void ClearPensInLayerStyle(string name, int viewIndex, bool repaint)
        {
            foreach (VectorLayer l in Layers(name, viewIndex))
                l.Pens.Clear();
        }

        public void ClearBrushesInLayerStyle(string name, int viewIndex, bool repaint) { }

        public void AddPenInLayerStyle(string name, int viewIndex, bool repaint, int r, int g, int b, int alpha, string startCap, int dashOffset,
            string dashStyle, string endCap, string dashCap, string lineJoin, int width)
        {
            foreach (VectorLayer l in Layers(name, viewIndex))
            {
                Pen pen = new Pen(Color.FromArgb(alpha, r, g, b), width);
                pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), dashStyle);
                pen.StartCap = (System.Drawing.Drawing2D.LineCap)Enum.Parse(typeof(System.Drawing.Drawing2D.LineCap), startCap);
                pen.EndCap = (System.Drawing.Drawing2D.LineCap)Enum.Parse(typeof(System.Drawing.Drawing2D.LineCap), endCap);
                pen.LineJoin = (System.Drawing.Drawing2D.LineJoin)Enum.Parse(typeof(System.Drawing.Drawing2D.LineJoin), lineJoin);
                pen.DashOffset = dashOffset;
                l.Pens.Add(pen);
            }
        }

        public void StartAddingVertexes()
        {
            m_vertexes.Clear();
        }

        public void AddVertex(double x, double y)
        {
            m_vertexes.Add(x);
            m_vertexes.Add(y);
        }

        /// <summary>Adds the vertexes given since StartAddingVertexes as one polyline (world coordinates) of the layer.</summary>
        public void AddPolylineFromVertexes(string name, int viewIndex, bool repaint, bool isByLayer)
        {
            PointF[] line = Enumerable.Range(0, m_vertexes.Count / 2).Select(i => new PointF((float)m_vertexes[2 * i], (float)m_vertexes[2 * i + 1])).ToArray();
            foreach (VectorLayer l in Layers(name, viewIndex))
                l.Features.Add(line);
            m_vertexes.Clear();
        }

        /// <summary>Shows the layer's features in an ortho view.</summary>
        public void DrawLayer(string name, int viewIndex, bool repaint)
        {
            foreach (MapView v in Views(viewIndex, false))
                if (v.Layer(name) != null)
                    v.ShowLayer(v.Layer(name), false);
        }

        /// <summary>Shows the layer's features in an oblique view, transformed into its image.</summary>
        public void TransformFeatures(string name, int viewIndex, bool repaint)
        {
            foreach (MapView v in Views(viewIndex, false))
                if (v.Layer(name) != null)
                    v.ShowLayer(v.Layer(name), true);
        }

        public void RepaintViewer(int viewIndex)
        {
            foreach (MapView v in Views(viewIndex, false))
                v.Invalidate();
        }

        /// <summary>Reloads the view's imagery, then repaints it.</summary>
        public void RedrawViewer(int viewIndex)
        {
            foreach (MapView v in Views(viewIndex, true))
            {
                v.Reload();
                foreach (VectorLayer l in v.Layers.Where(l => l.Name != MeasurementsLayer))
                    v.ShowLayer(l, v.Type == MapView.Oblique);
                v.Invalidate();
            }
        }

        internal void OnViewExtentChanged(MapView view)
        {
            view.Invalidate();
            ExtentChanged?.Invoke(view.Index);
        }

        internal void OnPointSelected(double x, double y)
        {
            HasSelectedPoint = true;
            SelectedX = x;
            SelectedY = y;
            m_status.Text = "Selected " + x.ToString("0.##") + " ; " + y.ToString("0.##");
            foreach (MapView v in m_views)
                v.Invalidate();
            SelectedPointChanged?.Invoke(x, y);
        }

        /// <summary>A measurement is done: shown, kept in the measurements layer and raised with the chosen table and field.</summary>
        internal void OnMeasured(MapView view, string tool, double value, PointF[] points)
        {
            if (double.IsNaN(value))
            {
                m_status.Text = tool + ": cannot be measured here" + (Imagery.Error != null ? " (" + Imagery.Error + ")" : "");
                return;
            }
            m_status.Text = tool + ": " + value.ToString("0.###");
            VectorLayer layer = view.Layer(MeasurementsLayer);
            if (layer == null)
                view.Layers.Insert(0, layer = new VectorLayer { Name = MeasurementsLayer, Pens = { new Pen(Color.Cyan, 2) } });
            layer.Shown.Add(tool == "Area" ? points.Concat(points.Take(1)).ToArray() : points);
            view.Invalidate();
            string table = (string)m_table.SelectedItem ?? "", field = (string)m_field.SelectedItem ?? None;
            switch (tool)
            {
                case "Area": AreaMeasured?.Invoke(value, table, field); break;
                case "Distance": DistanceMeasured?.Invoke(value, table, field); break;
                case "Height": HeightMeasured?.Invoke(value, table, field); break;
                case "Elevation": ElevationMeasured?.Invoke(value, table, field); break;
                case "Bearing": BearingMeasured?.Invoke(value, table, field); break;
                case "Location X": LocationXMeasured?.Invoke(value, table, field); break;
                case "Location Y": LocationYMeasured?.Invoke(value, table, field); break;
            }
        }
    }
}
