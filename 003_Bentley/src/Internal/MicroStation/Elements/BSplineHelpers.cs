/*
 * Tests B-spline knot vectors for clamped ends and even spacing, collapses a full knot vector into
 * distinct values with multiplicities, and returns element measurement tolerances. AreKnotsClamped
 * needs both end tests to pass, and AreKnotsUniform uses it to skip the repeated end knots before
 * comparing gaps. The tolerance methods pass fixed arguments to GetMeasureToleranceFromTcb.
 */
using System;
using Bentley.Ustn;
using Bentley.Ustn.Element;


namespace Bentley.Internal.MicroStation.Elements
{
    public partial class BSplineHelpers
    {
        /// <summary>
        /// The start counts as clamped when at least order knots lie within tol of pKnots[order -
        /// 1]. For order 3 and {0,0,0,1,2,2,2}, the clamp knot is 0 and indices 0 to 2 count. The
        /// value 1 then ends the scan, and 3 &gt;= 3 gives true.
        /// </summary>
        public unsafe static bool IsStartKnotClamped(double[] pKnots, int order, double tol)
        {
            Boolean b = false;
            int nOpenKnots;
            int j;
            double knotDiff;

            if ((pKnots != null) && (order >= 2))
            {
                int numKnots = pKnots.Length;
                if ((numKnots >= (2 * order)) && (tol >= 0.0))
                {
                    double tolNeg = -tol;
                    double clampKnot = pKnots[order - 1];
                    nOpenKnots = 0;
                    for (j = 0; j < numKnots; j++)
                    {
                        knotDiff = clampKnot - pKnots[j];
                        // With ascending knots, the first knot more than tol above the clamp knot
                        // ends the scan.
                        if (knotDiff < tolNeg)
                            break;

                        if (knotDiff <= tol)
                            nOpenKnots++;
                    }

                    if (nOpenKnots >= order)
                        b = true;
                }
            }

            return b;
        }

        public unsafe static bool IsEndKnotClamped(double[] pKnots, int order, double tol)
        {
            Boolean b = false;
            int nOpenKnots;
            int j;
            double knotDiff;

            if ((null != pKnots) && (order >= 2))
            {
                int numKnots = pKnots.Length;
                if ((numKnots >= (2 * order)) && (tol >= 0.0))
                {
                    double tolNeg = -tol;
                    // Mirrors the start test, scanning backwards from the last knot; in the
                    // example above the clamp knot is index 4 (value 2).
                    double clampKnot = pKnots[numKnots - order];
                    nOpenKnots = 0;
                    for (j = numKnots - 1; j >= 0; j--)
                    {
                        knotDiff = pKnots[j] - clampKnot;
                        if (knotDiff < tolNeg)
                            break;

                        if (knotDiff <= tol)
                            nOpenKnots++;
                    }

                    if (nOpenKnots >= order)
                        b = true;
                }
            }

            return b;
        }

        public unsafe static bool AreKnotsClamped(double[] pKnots, int order, double tol)
        {
            if ((null != pKnots) && (order >= 2))
            {
                int numKnots = pKnots.Length;
                if ((numKnots >= (2 * order)) && (tol >= 0.0) && IsStartKnotClamped(pKnots, order, tol) && IsEndKnotClamped(pKnots, order, tol))
                    return true;
            }

            return false;
        }

        public unsafe static bool AreKnotsUniform(double[] pKnots, int order, double tol)
        {
            if ((null != pKnots) && (order >= 2))
            {
                int iLower = 0;
                int nKnots = pKnots.Length;
                if (AreKnotsClamped(pKnots, order, tol))
                {
                    // Only the interior span from pKnots[order - 1] to pKnots[numKnots - order] is
                    // checked, which holds numKnots - 2 * order + 2 knots. The zero gaps between
                    // repeated end knots would otherwise fail the test. For the example that span
                    // is {0,1,2}.
                    nKnots = 2 - 2 * order + nKnots;
                    iLower = order - 1;
                }

                if (nKnots > 2)
                {
                    int iUpper = iLower + 1;

                    double knotDiff = pKnots[iUpper] - pKnots[iLower];

                    // offset + iUpper is the number of span knots used so far, so the loop runs
                    // while another knot remains to become l.
                    int offset = 1 - iLower;
                    while (offset + iUpper < nKnots)
                    {
                        int l = iUpper + 1;
                        if (Math.Abs(knotDiff - (pKnots[l] - pKnots[iUpper])) > tol)
                            return false;

                        iUpper = l;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// With tolerance 1e-9, {0,0,0.5,1,1} gives uniqueKnots {0,0.5,1} and knotMultiplicity
        /// {2,1,2}. The first knot is copied unconditionally, so at least one knot is required.
        /// </summary>
        public unsafe static void ComputeUniqueKnots(ref double[] uniqueKnots, ref int[] knotMultiplicity,
                        double[] fullKnots, double tolerance)
        {
            uniqueKnots = new double[fullKnots.Length];
            knotMultiplicity = new int[fullKnots.Length];

            int j;
            int lastUnique;
            int nextToCopy;
            int[] m;

            for (lastUnique = 0, nextToCopy = 1, uniqueKnots[0] = fullKnots[0], knotMultiplicity[0] = 1, j = 1;
                 j < fullKnots.Length;
                 j++)
            {
                // Each knot is compared with the first knot of the current group, not with the
                // previous knot. A group therefore ends once a knot drifts beyond tolerance from
                // where the group started.
                if (NativeMethods.abs(fullKnots[nextToCopy] - uniqueKnots[lastUnique]) <= tolerance)
                {
                    m = knotMultiplicity;
                    m[lastUnique]++;
                }
                else
                {
                    lastUnique++;
                    uniqueKnots[lastUnique] = fullKnots[nextToCopy];
                    knotMultiplicity[lastUnique] = 1;
                }

                nextToCopy++;
            }

            // Both arrays were sized for all-distinct knots; lastUnique + 1 is the number of
            // groups found.
            System.Array.Resize(ref uniqueKnots, lastUnique + 1);
            System.Array.Resize(ref knotMultiplicity, lastUnique + 1);
        }

        /// <summary>
        /// Returns the tolerance for checking if a point is within a volume element (or one of its faces)
        /// </summary>
        public unsafe static double GetMeasureVolumeToleranceFromTcb(msElementDescr* pED)
        {
            // Differs from the surface, area and length variants only in the last argument, 0.1
            // instead of -1.0.
            return GetMeasureToleranceFromTcb(pED, 1.0, 0.001, 0.1);
        }

        /// <summary>
        /// Returns the tolerance for checking if a point is within a surface element (or one of its faces)
        /// </summary>
        public unsafe static double GetMeasureSurfaceAreaToleranceFromTcb(msElementDescr* pED)
        {
            // Passes the same arguments as the area and length variants, so all three give the
            // same value for an element.
            return GetMeasureToleranceFromTcb(pED, 1.0, 0.001, -1.0);
        }


        /// <summary>
        /// Returns the tolerance for checking if a point is within a two dimensional element (or one of its faces)
        /// </summary>
        public unsafe static double GetMeasureAreaToleranceFromTcb(msElementDescr* pED)
        {
            return GetMeasureToleranceFromTcb(pED, 1.0, 0.001, -1.0);
        }

        /// <summary>
        /// Returns the tolerance for checking if a point is on an element
        /// </summary>
        public unsafe static double GetMeasureLengthToleranceFromTcb(msElementDescr* pED)
        {
            return GetMeasureToleranceFromTcb(pED, 1.0, 0.001, -1.0);
        }

    }

}
