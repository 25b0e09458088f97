/*
 * Gives a multiline element point access and per-cap settings. Single and array point calls go
 * through the indexer or through the reference-based GetPoints/SetPoints overloads. Each cap
 * property passes a cap selector (0 start, 1 end, 2 joints) and a bit mask to GetCapDef/SetCapDef,
 * GetCapFlags/SetCapFlags or GetCapAngle/SetCapAngle. The private helpers turn an index into a
 * profile, symbology or style location. In that index, the negative MultilineCap values name the
 * caps and non-negative values name profiles.
 */
using Bentley.MicroStation;
using Bentley.MicroStation.Interfaces.Symbology;
using Bentley.Geometry;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.MicroStation.Internal.Element;
using Bentley.MicroStation.Exceptions;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation.Elements
{
    public partial class Multiline : PointStringBase, IAreaPatternHost
    {
        /// <summary>
        /// Members count up from -3, so Joints = -3, End = -2 and Start = -1. These negative values
        /// can share an int index with profile indices, which start at 0.
        /// </summary>
        public enum MultilineCap
        {
            Joints = -3,
            End,
            Start
        }

        internal unsafe Multiline(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        public Multiline()
        {
        }

        /// <summary>
        /// Reads through the indexer, so an out-of-range ndx fails the way the indexer does.
        /// </summary>
        public override void GetPoint(out DPoint3d point, int ndx)
        {
            DPoint3d dPoint3d = this[ndx];
            point = dPoint3d;
        }

        public override void SetPoint(ref DPoint3d point, int ndx)
        {
            this[ndx] = point;
        }

        /// <summary>
        /// Passes only a non-empty window [startNdx, startNdx+numPoints) that lies inside numPts.
        /// With numPts 5: start 3, count 2 ends at 5 and passes; count 3 ends at 6 and throws;
        /// count 0 gives start &gt;= end and throws. An overflowing sum turns negative and is
        /// caught by num2 &lt; 0.
        /// </summary>
        private unsafe void CheckPointRange(msElementUnion* element, int startNdx, int numPoints)
        {
            int num = (int)element->ehdr.DATA.LINE_CIRCLE.numPts;
            int num2 = startNdx + numPoints;
            if (startNdx < 0 || startNdx > num || num2 < 0 || num2 > num || startNdx >= num2)
            {
                throw new IndexOutOfRangeException("Index out of range");
            }
        }

        /// <summary>
        /// Allocates the result, then passes a reference to its first slot so the reference-based
        /// overload can fill numPoints entries. A numPoints of 0 makes array[0] throw before that
        /// overload runs.
        /// </summary>
        public override DPoint3d[] GetPoints(int startNdx, int numPoints)
        {
            DPoint3d[] array = new DPoint3d[numPoints];
            GetPoints(out array[0], startNdx, numPoints);
            return array;
        }

        /// <summary>
        /// Passes a reference to pointArray[srcNdx], so numPoints points starting there are written
        /// starting at destNdx. A srcNdx outside the array throws at this indexing.
        /// </summary>
        public override void SetPoints(DPoint3d[] pointArray, int srcNdx, int numPoints, int destNdx)
        {
            SetPoints(ref pointArray[srcNdx], numPoints, destNdx);
        }

        /// <summary>
        /// Selector 2 is the joints slot. Mask 1 is the same line bit that StartCapLine and
        /// EndCapLine use on selectors 0 and 1.
        /// </summary>
        public bool JointsLine
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(2u, 1u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(2u, 1u, value);
            }
        }

        /// <summary>
        /// Cap angles use selector 0 for the start cap and 1 for the end cap.
        /// </summary>
        public double StartCapAngle
        {
            get
            {
                return GetCapAngle(0u);
            }
            set
            {
                SetCapAngle(0u, value);
            }
        }

        public bool StartCapLine
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(0u, 1u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(0u, 1u, value);
            }
        }

        /// <summary>
        /// In the cap definition, mask 1 is the line, 2 is the outer arc and 4 is the inner arcs;
        /// this property uses 4.
        /// </summary>
        public bool StartCapInnerArcs
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(0u, 4u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(0u, 4u, value);
            }
        }

        public bool StartCapOuterArc
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(0u, 2u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(0u, 2u, value);
            }
        }

        /// <summary>
        /// This bit lives in the cap flags read by GetCapFlags, not in the cap definition bits, so
        /// mask 1 here is independent of the line bit.
        /// </summary>
        public bool StartCapColorFromSegment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapFlags(0u, 1u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapFlags(0u, 1u, value);
            }
        }

        public double EndCapAngle
        {
            get
            {
                return GetCapAngle(1u);
            }
            set
            {
                SetCapAngle(1u, value);
            }
        }

        public bool EndCapLine
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(1u, 1u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(1u, 1u, value);
            }
        }

        public bool EndCapInnerArcs
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(1u, 4u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(1u, 4u, value);
            }
        }

        public bool EndCapOuterArc
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapDef(1u, 2u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapDef(1u, 2u, value);
            }
        }

        public bool EndCapColorFromSegment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetCapFlags(1u, 1u);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetCapFlags(1u, 1u, value);
            }
        }

        /// <summary>
        /// Checks index against the element's numProfiles and then offsets from the first profile
        /// by typed pointer arithmetic. When numProfiles is 0, every index throws.
        /// </summary>
        private unsafe mlineprofile* GetProfileFromIndex(msElementUnion* element, int index)
        {
            int numProfiles = element->mline.numProfiles;
            if (index < 0 || index >= numProfiles)
            {
                throw new IndexOutOfRangeException("Profile Index out of range");
            }
            mlineprofile* array = NativeMethods.mdlMline_firstProfile((mlineElm*)element);
            return array + index;
        }

        /// <summary>
        /// With offsetByMax, cap values map to 16, 17 and 18 and profile indices pass through
        /// unchanged. Without it, caps map to 0, 1 and 2 and any other index gives -1. For example,
        /// -2 gives 17 or 1.
        /// </summary>
        private int GetCapIndex(int index, [MarshalAs(UnmanagedType.U1)] bool offsetByMax)
        {
            if (-3 == index)
            {
                return offsetByMax ? 18 : 2;
            }
            if (-2 == index)
            {
                return offsetByMax ? 17 : 1;
            }
            if (-1 == index)
            {
                return offsetByMax ? 16 : 0;
            }
            return offsetByMax ? index : (-1);
        }

        /// <summary>
        /// Cap values pick a symbology record at a fixed byte offset in the element: -1 at 160, -2
        /// at 180, -3 at 200. A profile index i picks the record 12 bytes into the i-th 32-byte
        /// profile, so index 2 is first profile + 76. Any other negative value, such as -4, reaches
        /// the range check and throws.
        /// </summary>
        private unsafe mlinesymbology* GetSymbologyFromIndex(msElementUnion* element, int index)
        {
            if (index < 0)
            {
                if (-1 == index)
                {
                    return (mlinesymbology*)((byte*)element + 160);
                }
                if (-2 == index)
                {
                    return (mlinesymbology*)((byte*)element + 180);
                }
                if (-3 == index)
                {
                    return (mlinesymbology*)((byte*)element + 200);
                }
            }
            int numProfiles = element->mline.numProfiles;
            if (index >= 0 && index < numProfiles)
            {
                return (mlinesymbology*)((byte*)NativeMethods.mdlMline_firstProfile((mlineElm*)element) + index * 32 + 12);
            }
            throw new IndexOutOfRangeException("Profile Index out of range");
        }

        /// <summary>
        /// Caps are extracted with the second argument 1 and end side 0, 1 or 2 for start, end or
        /// joints. Profile indices are extracted with 0 and the index itself.
        /// </summary>
        private unsafe void GetStyleParams(int* styleNo, StyleParam* @params, msElementUnion* element, int ndx)
        {
            int endSide;
            if (-3 == ndx)
            {
                endSide = 2;
            }
            else if (-2 == ndx)
            {
                endSide = 1;
            }
            else if (-1 == ndx)
            {
                endSide = 0;
            }
            else
            {
                NativeMethods.mdlMline_extractCustomStyle(styleNo, @params, element, 0, ndx);
                return;
            }
            NativeMethods.mdlMline_extractCustomStyle(styleNo, @params, element, 1, endSide);
        }
    }
}
