// Stand-in for one map view of the image viewer control (Blom.Urbex.Controls.Ext.MultiMapFrame): an ortho ("MOSAIC")
// or oblique ("DISCRETE") view with its imagery, extents, vector layers, selected point and measurement clicks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CALTALOR;

namespace Blom.Urbex.Controls.Ext
{
    internal class VectorLayer
    {
        internal string Name;
        internal readonly List<Pen> Pens = new List<Pen>();
        internal readonly List<PointF[]> Features = new List<PointF[]>();     // world coordinates
        internal readonly List<PointF[]> Shown = new List<PointF[]>();        // ortho: world; oblique: image pixels
    }

    internal class MapView : Control
    {
        internal const string Ortho = "MOSAIC";
        internal const string Oblique = "DISCRETE";
        private static readonly BLorientation[] s_orientations =
            { BLorientation.BL_ORIENTATION_NORTH, BLorientation.BL_ORIENTATION_NORTH, BLorientation.BL_ORIENTATION_EAST,
              BLorientation.BL_ORIENTATION_SOUTH, BLorientation.BL_ORIENTATION_WEST };

        private readonly MultiMapFrame m_frame;
        private Bitmap m_picture;
        private RectangleF m_pictureWorld;                  // ortho: the world box the picture covers
        private double m_scale = 1.0;                        // ortho: world units per screen pixel
        private double m_pixScale = 1.0;                     // oblique: image pixels per screen pixel
        private double m_px, m_py;                            // oblique: image pixel at the view centre
        private readonly List<PointF> m_clicks = new List<PointF>();
        internal readonly List<VectorLayer> Layers = new List<VectorLayer>();
        internal readonly PointF[] TotalExtent = new PointF[4];     // UL, UR, LR, LL
        internal readonly PointF[] VisibleExtent = new PointF[4];

        internal MapView(MultiMapFrame frame, int index)
        {
            m_frame = frame;
            Index = index;
            Type = index == 1 ? Ortho : Oblique;
            DoubleBuffered = true;
            BackColor = Color.DimGray;
        }

        internal int Index { get; }
        internal string Type { get; set; }
        internal double CenterX { get; private set; }
        internal double CenterY { get; private set; }
        internal BDiscreteImage Image { get; private set; }

        /// <summary>Centres the view on a world point and loads its imagery; true when an oblique image was loaded.</summary>
        internal bool GoTo(double x, double y)
        {
            CenterX = x;
            CenterY = y;
            return Reload();
        }

        internal bool Reload()
        {
            Image = null;
            m_picture = null;
            int w = Math.Max(Width, 64), h = Math.Max(Height, 64);
            if (Type == Oblique)
            {
                Image = Imagery.BestOblique(CenterX, CenterY, s_orientations[Index - 1]);
                m_picture = Image == null ? null : Imagery.Picture(Image);
                double[] c = { CenterX, CenterY };
                if (m_picture != null && Imagery.Transform(Image, c, false))
                {
                    m_px = c[0];
                    m_py = c[1];
                    m_pixScale = Math.Max((double)Image.ImageCols / w, (double)Image.ImageRows / h) / 2;
                    Set(TotalExtent, Image.ULx, Image.ULy, Image.URx, Image.URy, Image.LRx, Image.LRy, Image.LLx, Image.LLy);
                    UpdateVisible();
                    return true;
                }
                Image = null;
                m_picture = null;
            }
            // ortho (or an oblique view with no image here): the picture covers twice the view each way
            m_pictureWorld = new RectangleF((float)(CenterX - w * m_scale), (float)(CenterY - h * m_scale), (float)(2 * w * m_scale), (float)(2 * h * m_scale));
            if (Type == Ortho)
                m_picture = Imagery.OrthoArea(m_pictureWorld.Left, m_pictureWorld.Top, m_pictureWorld.Right, m_pictureWorld.Bottom, 2 * w, 2 * h);
            Set(TotalExtent, m_pictureWorld.Left, m_pictureWorld.Bottom, m_pictureWorld.Right, m_pictureWorld.Bottom, m_pictureWorld.Right, m_pictureWorld.Top, m_pictureWorld.Left, m_pictureWorld.Top);
            UpdateVisible();
            return false;
        }

        private static void Set(PointF[] q, double ulx, double uly, double urx, double ury, double lrx, double lry, double llx, double lly)
        {
            q[0] = new PointF((float)ulx, (float)uly);
            q[1] = new PointF((float)urx, (float)ury);
            q[2] = new PointF((float)lrx, (float)lry);
            q[3] = new PointF((float)llx, (float)lly);
        }

        private void UpdateVisible()
        {
            int w = Math.Max(Width, 1), h = Math.Max(Height, 1);
            PointF[] corners = { ToWorld(0, 0), ToWorld(w, 0), ToWorld(w, h), ToWorld(0, h) };
            Array.Copy(corners, VisibleExtent, 4);
        }

        /// <summary>Screen pixel to world point (through the image transform in an oblique view).</summary>
        internal PointF ToWorld(float sx, float sy)
        {
            if (Image != null)
                return PixelToWorld(ToImage(sx, sy));
            return new PointF((float)(CenterX + (sx - Width / 2.0) * m_scale), (float)(CenterY - (sy - Height / 2.0) * m_scale));
        }

        private PointF PixelToWorld(PointF p)
        {
            double[] xy = { p.X, p.Y };
            return Imagery.Transform(Image, xy, true) ? new PointF((float)xy[0], (float)xy[1]) : new PointF(float.NaN, float.NaN);
        }

        private PointF ToImage(float sx, float sy)
        {
            return new PointF((float)(m_px + (sx - Width / 2.0) * m_pixScale), (float)(m_py + (sy - Height / 2.0) * m_pixScale));
        }

        /// <summary>Oblique views draw in image pixels, ortho views in world units.</summary>
        private PointF ToScreen(PointF p)
        {
            if (Image != null)
                return new PointF((float)((p.X - m_px) / m_pixScale + Width / 2.0), (float)((p.Y - m_py) / m_pixScale + Height / 2.0));
            return new PointF((float)((p.X - CenterX) / m_scale + Width / 2.0), (float)(Height / 2.0 - (p.Y - CenterY) / m_scale));
        }

        internal VectorLayer Layer(string name)
        {
            return Layers.FirstOrDefault(l => l.Name == name);
        }

        /// <summary>Shows a layer's features as they are (ortho) or transformed into the oblique image (false if it cannot).</summary>
        internal void ShowLayer(VectorLayer layer, bool transform)
        {
            layer.Shown.Clear();
            foreach (PointF[] f in layer.Features)
            {
                if (!transform || Image == null)
                {
                    layer.Shown.Add(f);
                    continue;
                }
                double[] xy = f.SelectMany(p => new double[] { p.X, p.Y }).ToArray();
                if (Imagery.Transform(Image, xy, false))
                    layer.Shown.Add(Enumerable.Range(0, f.Length).Select(i => new PointF((float)xy[2 * i], (float)xy[2 * i + 1])).ToArray());
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Visible && Width > 0)
                UpdateVisible();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            double f = e.Delta > 0 ? 0.8 : 1.25;
            if (Image == null)
            {
                m_scale *= f;
                Reload();
            }
            else
            {
                m_pixScale *= f;
                UpdateVisible();
            }
            m_frame.OnViewExtentChanged(this);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            Focus();
            m_frame.ActiveView = this;
            PointF world = ToWorld(e.X, e.Y);
            if (e.Button == MouseButtons.Right && !float.IsNaN(world.X))
                m_frame.GoToCoord(world.X, world.Y);
            if (e.Button != MouseButtons.Left)
                return;
            if (m_frame.Tool == null)
            {
                m_frame.OnPointSelected(world.X, world.Y);
                return;
            }
            m_clicks.Add(Image != null ? ToImage(e.X, e.Y) : world);
            int needed = m_frame.Tool == "Area" ? int.MaxValue : m_frame.Tool == "Distance" || m_frame.Tool == "Height" || m_frame.Tool == "Bearing" ? 2 : 1;
            if (m_clicks.Count >= needed)
                Finish();
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (m_frame.Tool == "Area" && m_clicks.Count >= 3)
                Finish();
        }

        /// <summary>Ends a measurement: from the oblique image through CALTALOR, or from the ortho view's world points.</summary>
        private void Finish()
        {
            PointF[] pts = m_clicks.ToArray();
            m_clicks.Clear();
            string tool = m_frame.Tool;
            double value = double.NaN;
            if (Image != null && tool != "Location X" && tool != "Location Y")
                value = Imagery.Measure(Image, tool, pts.SelectMany(p => new double[] { p.X, p.Y }).ToArray());
            else
            {
                PointF[] w = Image != null ? pts.Select(PixelToWorld).ToArray() : pts;
                switch (tool)
                {
                    case "Area":
                        value = Math.Abs(Enumerable.Range(0, w.Length).Sum(i => (double)w[i].X * w[(i + 1) % w.Length].Y - (double)w[(i + 1) % w.Length].X * w[i].Y)) / 2;
                        break;
                    case "Distance":
                        value = Math.Sqrt(Math.Pow(w[1].X - w[0].X, 2) + Math.Pow(w[1].Y - w[0].Y, 2));
                        break;
                    case "Bearing":
                        value = (Math.Atan2(w[1].X - w[0].X, w[1].Y - w[0].Y) * 180 / Math.PI + 360) % 360;
                        break;
                    case "Elevation":
                        value = Imagery.Elevation(w[0].X, w[0].Y);
                        break;
                    case "Location X":
                        value = w[0].X;
                        break;
                    case "Location Y":
                        value = w[0].Y;
                        break;
                }
            }
            m_frame.OnMeasured(this, tool, value, pts);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (m_picture != null && Image != null)
            {
                PointF ul = ToScreen(new PointF(0, 0)), lr = ToScreen(new PointF(Image.ImageCols, Image.ImageRows));
                g.DrawImage(m_picture, RectangleF.FromLTRB(ul.X, ul.Y, lr.X, lr.Y));
            }
            else if (m_picture != null)
            {
                PointF ul = ToScreen(new PointF(m_pictureWorld.Left, m_pictureWorld.Bottom)), lr = ToScreen(new PointF(m_pictureWorld.Right, m_pictureWorld.Top));
                float fx = m_picture.Width / (lr.X - ul.X), fy = m_picture.Height / (lr.Y - ul.Y);
                g.DrawImage(m_picture, new RectangleF(0, 0, Width, Height), new RectangleF(-ul.X * fx, -ul.Y * fy, Width * fx, Height * fy), GraphicsUnit.Pixel);
            }
            else
            {
                TextRenderer.DrawText(g, (Type == Ortho ? "no ortho imagery here" : "no oblique image here") + (Imagery.Error != null ? ": " + Imagery.Error : ""), Font, new Point(4, Height - 18), Color.LightGray);
            }
            foreach (VectorLayer layer in Layers.AsEnumerable().Reverse())
            {
                Pen pen = layer.Pens.LastOrDefault() ?? Pens.Yellow;
                foreach (PointF[] f in layer.Shown.Where(f => f.Length > 1))
                    g.DrawLines(pen, f.Select(ToScreen).ToArray());
            }
            if (m_frame.HasSelectedPoint && Image == null)
            {
                PointF s = ToScreen(new PointF((float)m_frame.SelectedX, (float)m_frame.SelectedY));
                g.DrawLine(Pens.Red, s.X - 8, s.Y, s.X + 8, s.Y);
                g.DrawLine(Pens.Red, s.X, s.Y - 8, s.X, s.Y + 8);
            }
            foreach (PointF c in m_clicks)
            {
                PointF s = ToScreen(c);
                g.FillEllipse(Brushes.Cyan, s.X - 3, s.Y - 3, 6, 6);
            }
            TextRenderer.DrawText(g, Index + " " + (Type == Ortho ? "Ortho" : "Oblique " + (char)s_orientations[Index - 1]) + (Image != null ? " " + Image.ID : ""), Font, new Point(4, 4), Color.White);
            if (m_frame.ActiveView == this)
                g.DrawRectangle(Pens.Orange, 0, 0, Width - 1, Height - 1);
        }
    }
}
