// Stand-in for the image viewer control's imagery backend: it takes the ortho area, the best oblique image with its
// footprint, the image/world transforms and the measurements from the CALTALOR library (002) over a local data
// source. Without the library or the data, every call answers "nothing" and the viewer runs without imagery.
using System;
using System.Drawing;
using System.Linq;
using CALTALOR;

namespace Blom.Urbex.Controls.Ext
{
    internal static class Imagery
    {
        private static BDataLoader s_loader;
        private static bool s_tried;
        private static string s_layer;

        /// <summary>The data source folder (environment URBEX_DATA_SOURCE) and the coordinate system of the
        /// design file (URBEX_CRS, default none: the data source's own).</summary>
        internal static string Crs { get { return Environment.GetEnvironmentVariable("URBEX_CRS"); } }

        internal static string Error { get; private set; }

        private static BDataLoader Loader
        {
            get
            {
                if (s_tried)
                    return s_loader;
                s_tried = true;
                try
                {
                    string source = Environment.GetEnvironmentVariable("URBEX_DATA_SOURCE");
                    if (string.IsNullOrEmpty(source))
                        throw new InvalidOperationException("no data source (URBEX_DATA_SOURCE)");
                    Check(QUAVENIA.Initialize(16384, 0, System.IO.Path.GetTempPath()));
                    BDataLoader loader = QUAVENIA.CreateNewDataLoader();
                    Check(loader.AddDataSource(0, source));
                    AvailableData[] layers;
                    Check(loader.GetAvailableData(out layers, BLdatatype.BL_DATA_MOSSAIC_BASE_IMAGERY));
                    if (layers.Length > 0)
                        s_layer = layers[0].Layer;
                    s_loader = loader;
                }
                catch (Exception ex)
                {
                    Error = ex.GetBaseException().Message;
                }
                return s_loader;
            }
        }

        private static void Check(BLerror err)
        {
            if (err != BLerror.BL_SUCCESS && err != BLerror.BL_ERROR_NOT_ACCURATE)
                throw new InvalidOperationException(err.ToString());
        }

        private static T Try<T>(Func<T> f, T none)
        {
            try
            {
                return Loader == null ? none : f();
            }
            catch (Exception ex)
            {
                Error = ex.GetBaseException().Message;
                return none;
            }
        }

        /// <summary>The middle of the ortho layer's extent (null when unknown): where the viewer starts.</summary>
        internal static PointF? Home()
        {
            return Try(() =>
            {
                ExtentReceiver r = new ExtentReceiver();
                if (s_layer == null || Loader.GetDataInformation(r, BLdatatype.BL_DATA_MOSSAIC_BASE_IMAGERY, s_layer, BLorientation.BL_ORIENTATION_ANY) != BLerror.BL_SUCCESS || r.Extent == null)
                    return (PointF?)null;
                return new PointF((float)((r.Extent[0] + r.Extent[2]) / 2), (float)((r.Extent[1] + r.Extent[3]) / 2));
            }, null);
        }

        private class ExtentReceiver : BAttributesReceiver
        {
            internal double[] Extent;
            public override void SetAttribute(string varname, bool[] value) { }
            public override void SetAttribute(string varname, byte[] value) { }
            public override void SetAttribute(string varname, int[] value) { }
            public override void SetAttribute(string varname, double[] value) { if (varname == "extent" && value.Length == 4) Extent = value; }
            public override void SetAttribute(string varname, string[] value)
            {
                double[] v = new double[value.Length];
                if (varname == "extent" && value.Length == 4 && Enumerable.Range(0, 4).All(i => double.TryParse(value[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v[i])))
                    Extent = v;
            }
        }

        internal static Bitmap OrthoArea(double xMin, double yMin, double xMax, double yMax, int width, int height)
        {
            return Try(() =>
            {
                Bitmap image;
                BLerror err = s_layer == null
                    ? Loader.LoadOrthoArea(out image, xMin, yMin, xMax, yMax, Crs, width, height, BLorientation.BL_ORIENTATION_ANY)
                    : Loader.LoadOrthoArea(out image, xMin, yMin, xMax, yMax, Crs, width, height, BLorientation.BL_ORIENTATION_ANY, s_layer);
                // kept as 32-bit: a large 24-bit picture does not show in a window under Mono
                return err == BLerror.BL_SUCCESS ? new Bitmap(image) : null;
            }, null);
        }

        internal static BDiscreteImage BestOblique(double x, double y, BLorientation orientation)
        {
            return Try(() =>
            {
                BDiscreteImage image;
                return Loader.FindDiscreteImage(out image, x, y, orientation, Crs) == BLerror.BL_SUCCESS ? image : null;
            }, null);
        }

        internal static Bitmap Picture(BDiscreteImage image)
        {
            return Try(() =>
            {
                Bitmap picture;
                return image.LoadThumbnail(out picture) == BLerror.BL_SUCCESS ? picture : null;
            }, null);
        }

        /// <summary>Transforms x,y pairs in place (to the image's pixels or to the world); false when it cannot.</summary>
        internal static bool Transform(BDiscreteImage image, double[] xy, bool toWorld)
        {
            return Try(() =>
            {
                BLerror err = image.TransformPoints(xy, toWorld ? BDiscreteImage.BLtransformationDirection.BL_TO_WORLD
                    : BDiscreteImage.BLtransformationDirection.BL_TO_DISCRETE_IMAGE, Crs);
                return err == BLerror.BL_SUCCESS || err == BLerror.BL_ERROR_NOT_ACCURATE;
            }, false);
        }

        /// <summary>Ground elevation at a world point (NaN when unknown).</summary>
        internal static double Elevation(double x, double y)
        {
            double h = double.NaN;
            return Try(() => Loader.CalculateElevation(out h, x, y, Crs) == BLerror.BL_SUCCESS ? h : double.NaN, double.NaN);
        }

        /// <summary>A measurement on an oblique image from its pixels (NaN when it cannot be made).</summary>
        internal static double Measure(BDiscreteImage image, string tool, double[] px)
        {
            return Try(() =>
            {
                double v = double.NaN;
                BLerror err = BLerror.BL_ERROR_NOT_FOUND;
                switch (tool)
                {
                    case "Area": err = image.CalculateArea(out v, px); break;
                    case "Distance": err = image.CalculateLength(out v, px); break;
                    case "Height": err = image.CalculateHeight(out v, px[0], px[1], px[2], px[3]); break;
                    case "Bearing": err = image.CalculateBearing(out v, px[0], px[1], px[2], px[3]); break;
                    case "Elevation": err = image.CalculateElevation(out v, px[0], px[1]); break;
                }
                return err == BLerror.BL_SUCCESS || err == BLerror.BL_ERROR_NOT_ACCURATE ? v : double.NaN;
            }, double.NaN);
        }
    }
}
