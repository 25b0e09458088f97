/*
 * Holds the state of a B-spline curve element: measured values, pole, fit-point and knot
 * tolerances, the full knot array, and start and end points and tangents. InitBSplineCurve resets
 * most of this state. IsControlPolygonFrozen answers from the native capability table.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Geometry;
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [ComVisible(true), CLSCompliant(false), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    public class BSplineCurve : ComplexElement
    {
        private double m_lastMeasurementTaken;
        private double m_area;
        private double m_length;
        private bool m_planar;
        private double m_lastPoleMeasurementTaken;
        private double m_poleTolerance;
        private double m_weightedPoleTolerance;
        private double m_weightTolerance;
        private bool m_startEndPolesSame;
        private bool m_weightedStartEndPolesSame;
        private double m_lastFitPointMeasurementTaken;
        private double m_fitPointTolerance;
        private bool m_startEndFitPointsSame;
        private double m_lastKnotDataExtracted;
        private double m_knotTolerance;
        private double[] m_fullKnots;
        private bool m_startKnotClamped;
        private bool m_endKnotClamped;
        private bool m_knotsUniform;
        private double m_lastEndDataExtracted;
        private DPoint3d m_startPoint;
        private DPoint3d m_endPoint;
        private DVector3d m_startTangent;
        private DVector3d m_endTangent;

        /// <summary>
        /// Sets every scalar, flag and knot field to its empty value: the m_last... fields, the
        /// tolerances and the measured values go to 0.0, the flags go to false and m_fullKnots goes
        /// to null. The start and end point and tangent structs are not touched.
        /// </summary>
        private void InitBSplineCurve()
        {
            this.m_lastMeasurementTaken = 0.0;
            this.m_length = 0.0;
            this.m_area = 0.0;
            this.m_planar = false;
            this.m_lastPoleMeasurementTaken = 0.0;
            this.m_weightTolerance = 0.0;
            this.m_weightedPoleTolerance = 0.0;
            this.m_poleTolerance = 0.0;
            this.m_weightedStartEndPolesSame = false;
            this.m_startEndPolesSame = false;
            this.m_lastFitPointMeasurementTaken = 0.0;
            this.m_fitPointTolerance = 0.0;
            this.m_startEndFitPointsSame = false;
            this.m_lastKnotDataExtracted = 0.0;
            this.m_knotTolerance = 0.0;
            this.m_fullKnots = null;
            this.m_knotsUniform = false;
            this.m_endKnotClamped = false;
            this.m_startKnotClamped = false;
            this.m_lastEndDataExtracted = 0.0;
        }

        [ComVisible(false)]
        public bool IsControlPolygonFrozen
        {
            // The bool is marshalled as a single unsigned byte for COM callers.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Frozen means native capability 172 is not enabled, so a result of 0 gives true
                // and any nonzero result gives false. BSplineSurface.IsControlNetFrozen runs the
                // same check.
                return (NativeMethods.mdlCapability_isEnabled(172) == 0);
            }
        }
    }
}
