// The members of Multiline its other file calls but does not hold: its points one by one, and the caps
// (start, end and joints: which lines each draws, its angle, where its colour comes from).
using Bentley.Geometry;
using Bentley.Ustn.Element;
using static Module1;

namespace Bentley.Internal.MicroStation.Elements
{
    public partial class Multiline
    {
        /// <summary>
        /// The indexer reads or writes the single vertex at ndx by calling GetPoints or SetPoints
        /// with a count of one, so each assignment makes its own Edit of the element.
        /// </summary>
        public unsafe DPoint3d this[int ndx]
        {
            get
            {
                DPoint3d point;
                GetPoints(out point, ndx, 1);
                return point;
            }
            set
            {
                // value is passed by ref as the first and only point of a run of one.
                SetPoints(ref value, 1, ndx);
            }
        }

        /// <summary>
        /// Reads numPoints DPoint3d values laid out one after another from firstPoint's address, so
        /// the caller must supply that many contiguous points. They go into a managed array first
        /// because a lambda cannot capture a ref parameter. numPoints must be at least one, since
        /// &amp;points[0] needs an element.
        /// </summary>
        public unsafe void SetPoints(ref DPoint3d firstPoint, int numPoints, int destNdx)
        {
            DPoint3d[] points = new DPoint3d[numPoints];
            fixed (DPoint3d* first = &firstPoint)
                for (int i = 0; i < numPoints; i++)
                    points[i] = first[i];
            Edit(ElementType.Multiline, element =>
            {
                // destNdx is the vertex index at which the copied run starts.
                fixed (DPoint3d* source = &points[0])
                    mdlLinear_setPoints((void*)element, source, numPoints, destNdx);
            });
        }

        /// <summary>Whether the cap (0 start, 1 end, 2 joints) draws the lines of the mask.</summary>
        private unsafe bool GetCapDef(uint cap, uint mask)
        {
            // Returns true when any bit of mask is set in the cap's Definition, so a mask of zero
            // always gives false.
            return 0 != (mdlMline_getCap(DataKey, cap).Definition & mask);
        }

        private unsafe void SetCapDef(uint cap, uint mask, bool value)
        {
            // Sets or clears only the mask bits on the element being edited and leaves the rest
            // alone. For example, Definition 0b0101 with mask 0b0010 and true gives 0b0111.
            Edit(ElementType.Multiline, element => mdlMline_getCap((void*)element, cap).Definition = value ? mdlMline_getCap((void*)element, cap).Definition | mask : mdlMline_getCap((void*)element, cap).Definition & ~mask);
        }

        private unsafe bool GetCapFlags(uint cap, uint mask)
        {
            // Uses the same any-bit test as GetCapDef, but on the cap's Flags.
            return 0 != (mdlMline_getCap(DataKey, cap).Flags & mask);
        }

        private unsafe void SetCapFlags(uint cap, uint mask, bool value)
        {
            // Does the same read-modify-write as SetCapDef, applied to Flags.
            Edit(ElementType.Multiline, element => mdlMline_getCap((void*)element, cap).Flags = value ? mdlMline_getCap((void*)element, cap).Flags | mask : mdlMline_getCap((void*)element, cap).Flags & ~mask);
        }

        private unsafe double GetCapAngle(uint cap)
        {
            return mdlMline_getCap(DataKey, cap).Angle;
        }

        private unsafe void SetCapAngle(uint cap, double angle)
        {
            // Writes the angle through Edit, while the getter reads it from DataKey.
            Edit(ElementType.Multiline, element => mdlMline_getCap((void*)element, cap).Angle = angle);
        }

        public unsafe bool ElementContainsAssociativePattern()
        {
            // Returns true only when the host returns a non-null pattern for the element's data.
            return null != mdlPattern_get(DataKey);
        }

        public unsafe PatternParams GetPatternParamsFromElement()
        {
            // Reads the same source that ElementContainsAssociativePattern tests.
            return (PatternParams)mdlPattern_get(DataKey);
        }

        public unsafe void ApplyPatternParams(PatternParams patternParams)
        {
            Edit(ElementType.Multiline, element => mdlPattern_set((void*)element, patternParams));
        }
    }
}
