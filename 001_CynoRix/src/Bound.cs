/*
 * Holds the four corners of a quadrilateral as separate X/Y pairs and turns them into a
 * MicroStation line element. SetValues fills every corner at once. AsPolyline then builds the
 * element from the fields as they currently stand.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;

namespace CynoRix
{
    public class Bound
    {
        public double ULx;
        public double ULy;
        public double URx;
        public double URy;
        public double LRx;
        public double LRy;
        public double LLx;
        public double LLy;
        /// <summary>
        /// Becomes true only inside SetValues. Nothing in this class reads it.
        /// </summary>
        public bool initialized = false;

        public void SetValues(double ulx, double uly, double urx, double ury, double lrx, double lry, double llx, double lly)
        {
            ULx = ulx;
            ULy = uly;
            URx = urx;
            URy = ury;
            LRx = lrx;
            LRy = lry;
            LLx = llx;
            LLy = lly;
            initialized = true;
        }

        public Element AsPolyline()
        {
            Bentley.Interop.MicroStationDGN.Point3d ul, ur, lr, ll;
            ul = new Bentley.Interop.MicroStationDGN.Point3d();
            // Z is never assigned on any corner, so it stays at its default of 0 and the outline
            // lies flat in the XY plane.
            ul.X = ULx;
            ul.Y = ULy;
            ur = new Point3d();
            ur.X = URx;
            ur.Y = URy;
            lr = new Point3d();
            lr.X = LRx;
            lr.Y = LRy;
            ll = new Point3d();
            ll.X = LLx;
            ll.Y = LLy;

            // Repeating ul as the fifth vertex closes the outline back to its start, so the
            // element draws all four sides instead of three.
            Bentley.Interop.MicroStationDGN.Point3d[] pts = { ul, ur, lr, ll, ul };
            Bentley.Interop.MicroStationDGN.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;

            // A null template means no template element supplies properties. The ByLevel values
            // assigned next make line style, weight and colour follow the element's level.
            LineElement bound = app.CreateLineElement1(null, ref pts);
            bound.LineStyle = app.ByLevelLineStyle();
            bound.LineWeight = app.ByLevelLineWeight();
            bound.Color = app.ByLevelColor();
            return bound;
        }
    }
}
