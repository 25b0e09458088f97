/*
 * Holds the state of a B-spline surface element and works out a set of grid parameters from its
 * orders, pole counts and flags. GetCachedDwgGridData compares the element's LastModified value
 * with m_lastDwgGridCheck. It recomputes only when the two differ, so repeated calls on an
 * unchanged element reuse m_isDwgGrid, the fit type, the densities, the vertex counts and the
 * close flags. InitBSplineSurface sets every field back to zero, false or null. The read-only
 * properties return fixed rule-count limits, fixed stored-knot answers, and the current pole row,
 * pole column and boundary indices.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Geometry;
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [CLSCompliant(false), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), ComVisible(true)]
    public partial class BSplineSurface : ComplexElement, IElementVolume
    {
        private double m_lastMeasurementTaken;
        private double m_volume;
        private double m_surfaceArea;
        private bool m_planar;
        private double m_lastPoleRowExtracted;
        private double m_lastPoleColumnExtracted;
        private int m_lastPoleRowIndex;
        private int m_lastPoleColumnIndex;
        private DPoint3d[] m_poleRowPoints;
        private DPoint3d[] m_poleColumnPoints;
        private double[] m_poleRowWeights;
        private double[] m_poleColumnWeights;
        private double m_lastPoleMeasurementTaken;
        private double m_poleTolerance;
        private double m_weightedPoleTolerance;
        private double m_weightTolerance;
        private bool m_uStartEndPolesSame;
        private bool m_vStartEndPolesSame;
        private bool m_uWeightedStartEndPolesSame;
        private bool m_vWeightedStartEndPolesSame;
        private bool m_degenerateEdgeAtRow0;
        private bool m_degenerateEdgeAtRow1;
        private bool m_degenerateEdgeAtCol0;
        private bool m_degenerateEdgeAtCol1;
        private double m_lastKnotDataExtracted;
        private double m_uKnotTolerance;
        private double m_vKnotTolerance;
        private double[] m_uFullKnots;
        private double[] m_vFullKnots;
        private bool m_uKnotsClamped;
        private bool m_vKnotsClamped;
        private bool m_uKnotsUniform;
        private bool m_vKnotsUniform;
        private double m_lastBoundaryExtracted;
        private int m_lastBoundaryIndex;
        private DPoint2d[] m_boundaryPoints;
        /// <summary>
        /// Holds the LastModified value seen at the last grid computation. It is 0.0 after
        /// InitBSplineSurface.
        /// </summary>
        private double m_lastDwgGridCheck;
        /// <summary>
        /// These are the outputs of GetCachedDwgGridData. They stay zero or false unless the
        /// surface passes the grid test.
        /// </summary>
        private bool m_isDwgGrid;
        private short m_fitType;
        /// <summary>
        /// m_mVertexCount takes VPolesCount and m_nVertexCount takes UPolesCount, so m goes with V
        /// and n goes with U. m_mClose and m_nClose follow the same pairing.
        /// </summary>
        private short m_mVertexCount;
        private short m_nVertexCount;
        private short m_mDensity;
        private short m_nDensity;
        private bool m_mClose;
        private bool m_nClose;
        /// <summary>
        /// PoleRowIndex, PoleColumnIndex and BoundaryIndex return these fields unchanged.
        /// InitBSplineSurface sets them to 0.
        /// </summary>
        private int m_poleRowIndex;
        private int m_poleColumnIndex;
        private int m_boundaryIndex;

        /// <summary>
        /// Returns every field declared above to 0, 0.0, false or null. Because m_lastDwgGridCheck
        /// becomes 0.0, the next GetCachedDwgGridData call recomputes unless LastModified is also
        /// 0.0.
        /// </summary>
        private void InitBSplineSurface()
        {
            this.m_lastMeasurementTaken = 0.0;
            this.m_surfaceArea = 0.0;
            this.m_volume = 0.0;
            this.m_planar = false;
            this.m_lastPoleColumnExtracted = 0.0;
            this.m_lastPoleRowExtracted = 0.0;
            this.m_lastPoleColumnIndex = 0;
            this.m_lastPoleRowIndex = 0;
            this.m_poleColumnPoints = null;
            this.m_poleRowPoints = null;
            this.m_poleColumnWeights = null;
            this.m_poleRowWeights = null;
            this.m_lastPoleMeasurementTaken = 0.0;
            this.m_weightTolerance = 0.0;
            this.m_weightedPoleTolerance = 0.0;
            this.m_poleTolerance = 0.0;
            this.m_vWeightedStartEndPolesSame = false;
            this.m_uWeightedStartEndPolesSame = false;
            this.m_vStartEndPolesSame = false;
            this.m_uStartEndPolesSame = false;
            this.m_degenerateEdgeAtCol1 = false;
            this.m_degenerateEdgeAtCol0 = false;
            this.m_degenerateEdgeAtRow1 = false;
            this.m_degenerateEdgeAtRow0 = false;
            this.m_lastKnotDataExtracted = 0.0;
            this.m_vKnotTolerance = 0.0;
            this.m_uKnotTolerance = 0.0;
            this.m_vFullKnots = null;
            this.m_uFullKnots = null;
            this.m_vKnotsUniform = false;
            this.m_uKnotsUniform = false;
            this.m_vKnotsClamped = false;
            this.m_uKnotsClamped = false;
            this.m_lastBoundaryExtracted = 0.0;
            this.m_lastBoundaryIndex = 0;
            this.m_boundaryPoints = null;
            this.m_lastDwgGridCheck = 0.0;
            this.m_isDwgGrid = false;
            this.m_nDensity = 0;
            this.m_mDensity = 0;
            this.m_nVertexCount = 0;
            this.m_mVertexCount = 0;
            this.m_fitType = 0;
            this.m_nClose = false;
            this.m_mClose = false;
            this.m_boundaryIndex = 0;
            this.m_poleColumnIndex = 0;
            this.m_poleRowIndex = 0;
        }

        /// <summary>
        /// Recomputes the grid fields only when LastModified differs from m_lastDwgGridCheck. It
        /// then stores that LastModified value, so a later call with no edit in between does
        /// nothing.
        /// </summary>
        private unsafe void GetCachedDwgGridData()
        {
            bool flag2;
            bool flag3;
            double num = this.LastModified;
            if (num != this.m_lastDwgGridCheck)
            {
                // Calls ReadElementHandle on the read-only handle before the order, pole and knot
                // properties below are read.
                NativeMethods.ReadElementHandle(this.ReadonlyHandle, false);
                // flag2 means both directions share one order of at most 4, for example UOrder =
                // VOrder = 3.
                if ((this.UOrder == this.VOrder) && (this.UOrder <= 4))
                {
                    flag2 = true;
                }
                else
                {
                    flag2 = false;
                }
                // flag3 means each direction has exactly as many poles as its order, for example
                // order 4 with 4 poles in both U and V.
                if ((this.UOrder == this.UPolesCount) && (this.VOrder == this.VPolesCount))
                {
                    flag3 = true;
                }
                else
                {
                    flag3 = false;
                }
                // All outputs are cleared first. A surface that fails the tests below therefore
                // ends with m_isDwgGrid false and with zero fit type, densities and counts.
                this.m_isDwgGrid = false;
                this.m_nDensity = 0;
                this.m_mDensity = 0;
                this.m_nVertexCount = 0;
                this.m_mVertexCount = 0;
                this.m_fitType = 0;
                this.m_nClose = false;
                this.m_mClose = false;
                // The grid test needs a surface that is non-rational, has no boundaries and has no
                // stored knots in either direction. Each pole count must also be at most 0x7fff,
                // the largest short value, because the counts are cast to short below.
                if ((((!this.IsRational && !this.HasBoundaries) && ((this.UStoredKnotsCount == 0) && (this.VStoredKnotsCount == 0))) && (this.UPolesCount <= 0x7fff)) && (this.VPolesCount <= 0x7fff))
                {
                    // Either flag2 or flag3 must also hold. When both hold, the flag2 branch is
                    // taken.
                    if (flag2 || flag3)
                    {
                        this.m_isDwgGrid = true;
                        this.m_mClose = this.VIsClosed;
                        this.m_nClose = this.UIsClosed;
                        if (flag2)
                        {
                            // When the order is 2, the fit type and both densities stay at 0.
                            if (2 == this.UOrder)
                            {
                                this.m_fitType = 0;
                                this.m_mDensity = 0;
                                this.m_nDensity = 0;
                            }
                            else
                            {
                                // Order 3 gives fit type 5, and any other order up to 4 gives 6.
                                // Both densities start at 6, and each one grows to 7 if its
                                // direction is open. Example: with UOrder 4, VIsClosed true and
                                // UIsClosed false, the fit type is 6, the m density is 6 and the n
                                // density is 7.
                                this.m_fitType = (short) ((3 == this.UOrder) ? 5 : 6);
                                this.m_nDensity = 6;
                                this.m_mDensity = 6;
                                if (!this.m_mClose)
                                {
                                    short num2 = (short) (this.m_mDensity + 1);
                                    this.m_mDensity = num2;
                                }
                                if (!this.m_nClose)
                                {
                                    short num3 = (short) (this.m_nDensity + 1);
                                    this.m_nDensity = num3;
                                }
                            }
                        }
                        else if (flag3)
                        {
                            // This branch runs only when flag2 is false. It sets fit type 8 and
                            // fixes both densities at 7, whether or not the surface is closed.
                            this.m_fitType = 8;
                            this.m_mDensity = 7;
                            this.m_nDensity = 7;
                        }
                        // The vertex counts are set in both branches. The 0x7fff limit checked
                        // above keeps these short casts from overflowing.
                        this.m_mVertexCount = (short) this.VPolesCount;
                        this.m_nVertexCount = (short) this.UPolesCount;
                    }
                }
                // The value is stored whether or not the test passed, so a surface that fails is
                // not tested again until it is modified.
                this.m_lastDwgGridCheck = num;
            }
        }

        [ComVisible(false)]
        public bool IsControlNetFrozen
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Returns true when native capability 172 is off, meaning the call returned 0.
                // This is the same check as BSplineCurve.IsControlPolygonFrozen.
                return (NativeMethods.mdlCapability_isEnabled(172) == 0);
            }
        }

        [ComVisible(false)]
        public int MaxRulesCount
        {
            get
            {
                // This is a fixed upper limit of 255, and MinRulesCount below gives the fixed
                // lower limit of 2.
                return 0xff;
            }
        }

        [ComVisible(false)]
        public int MinRulesCount
        {
            get
            {
                return 2;
            }
        }

        [ComVisible(false)]
        public int PoleRowIndex
        {
            get
            {
                return this.m_poleRowIndex;
            }
        }

        [ComVisible(false)]
        public bool UFullKnotsAreStored
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // This getter returns false whatever the surface holds, and so does
                // VFullKnotsAreStored.
                return false;
            }
        }

        [ComVisible(false)]
        public int PoleColumnIndex
        {
            get
            {
                return this.m_poleColumnIndex;
            }
        }

        [ComVisible(false)]
        public bool VFullKnotsAreStored
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        [ComVisible(false)]
        public int BoundaryIndex
        {
            get
            {
                return this.m_boundaryIndex;
            }
        }
    }
}
