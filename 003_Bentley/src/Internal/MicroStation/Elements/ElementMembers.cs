/*
 * Members the element wrappers, element lists and the visitor call that their files do not hold:
 * the interfaces they name, and element geometry read from and written to the host's element store
 * (Module1): a stored element is read through its ref; an edit works on a copy that is written back,
 * or, for a new element, added to the active model.
 */
using System;
using Bentley.Geometry;
using Bentley.Ustn.Element;
using static Module1;

namespace Bentley.MicroStation.GraphicsBase
{
}

namespace Bentley.MicroStation.Tags
{
}

namespace Bentley.MicroStation.Interfaces
{
}

namespace Bentley.Internal.MicroStation.Wrappers
{
}

namespace Bentley.Internal.MicroStation.Xml
{
}

namespace Bentley.Internal.MicroStation.ApplicationBlocks
{
}

namespace Bentley.MicroStation.Interop
{
}

namespace Bentley.MicroStation.Interfaces.Symbology
{
}

namespace Bentley.MicroStation.Interfaces.Measurement
{
}

namespace Bentley.MicroStation.Internal.Element.Interop
{
}

namespace Bentley.MicroStation.Internal.Text
{
}

namespace Bentley.MicroStation.Internal.Element
{
    /// <summary>The tolerances and fractions the text wrapper compares and scales with, and degrees to radians.</summary>
    public static class Math
    {
        public const double FC_EPSILON = 0.00001;
        public const double FC_ZERO = 0.0;
        public const double FC_P01 = 0.01;
        public const double FC_PIOVER180 = System.Math.PI / 180.0;
    }
}

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>Steps through elements.</summary>
    public interface IIterator
    {
        Element CurrentElement { get; }
        bool MoveNextElement();
        bool MovePreviousElement();
        void ResetIterator();
    }

    /// <summary>Something whose elements can be stepped through.</summary>
    public interface IGetIterator
    {
        IIterator GetIterator();
    }

    /// <summary>An element made of indexed points.</summary>
    public interface IIndexedPoints
    {
        DPoint3d[] GetPoints();
        void SetPoints(DPoint3d[] pointArray);
        void SetPoints(DPoint3d[] pointArray, int srcNdx, int numPoints);
    }

    /// <summary>How an element's fill is drawn (raw value from the host).</summary>
    public enum FillFlags { }

    /// <summary>How a gradient fill is drawn (raw value from the host).</summary>
    public enum GradientFlags { }

    /// <summary>An element with a rotation.</summary>
    public interface IElementRotation
    {
    }

    /// <summary>An element that encloses a volume.</summary>
    public interface IElementVolume
    {
    }

    /// <summary>An element that can be scaled.</summary>
    public interface IElementScale
    {
    }

    /// <summary>An element with a normal.</summary>
    public interface IElementNormal
    {
    }

    public partial class Element
    {
        public virtual bool IsComplexHeader
        {
            get { return false; }
        }

        /// <summary>When the element was last written: changes with each write, so caches of its data know when they are stale.</summary>
        internal unsafe double LastModified
        {
            get { return elementRef_getLastModified(DataKey); }
        }

        /// <summary>Releases what the wrapper holds of the host: an edit it still has open is given up unwritten.</summary>
        protected unsafe void Destroy()
        {
            if (null == m_editElemHandle)
                return;
            FreeEditHandle(m_editElemHandle);
            m_editElemHandle = null;
        }

        /// <summary>Whether the element has geometry that renders.</summary>
        public virtual bool IsRenderable
        {
            get { return true; }
        }

        public virtual bool CanHaveMaterialAttachment
        {
            get { return true; }
        }

        /// <summary>The element's material assignment: 0, or 0x8000 when it has none.</summary>
        public virtual unsafe int GetMaterialInfo(ref string materialName, ref string paletteName)
        {
            string assignment = mdlMaterial_getElementMaterial(m_elemRef);
            if (null == assignment)
                return 0x8000;
            string[] parts = assignment.Split(';');
            paletteName = parts[0];
            materialName = parts[1];
            return 0;
        }

        /// <summary>The element's material assignment of that index: its own one (index 0).</summary>
        public virtual int GetMaterialAssignment(ref string materialName, ref string paletteName, int index)
        {
            return 0 == index ? GetMaterialInfo(ref materialName, ref paletteName) : 0x8000;
        }

        /// <summary>The level the element is on.</summary>
        public virtual unsafe LevelID LevelID
        {
            get { return (LevelID)elementRef_getLevel(DataKey); }
            set { Edit(ElementType.Line, element => mdlElement_setLevel((void*)element, (uint)value)); }
        }

        /// <summary>The id of the text style of that name in the element's design file (0 when it has none of that name).</summary>
        protected unsafe uint GetTextStyleIdFromName(string name)
        {
            return mdlTextStyle_getIdFromName(mdlModelRef_getDgnFile(m_modelRef), name);
        }

        protected unsafe void SetTextStyleByID(uint textStyleId)
        {
            Edit(ElementType.Text, element => mdlText_setTextStyleId((void*)element, textStyleId));
        }

        /// <summary>Where the element's data is: the working copy while it is edited, else its ref.</summary>
        internal unsafe void* DataKey
        {
            get { return null != m_editElemHandle ? (void*)m_editElemHandle->ElementDescrPP->HeaderElementDescrP : (void*)m_elemRef; }
        }

        /// <summary>
        /// Edits the element: the write gets the working copy. A new element (no ref yet) becomes an element
        /// of the given type, added to the active model when the edit is committed.
        /// </summary>
        internal unsafe void Edit(ElementType newType, Action<IntPtr> write)
        {
            EditElemHandle elemHandle;
            EditElemHandle* volunteered = &elemHandle;
            if (null == m_elemRef && null == m_editElemHandle)
            {
                m_modelRef = mdlModelRef_getActive();
                volunteered = m_editElemHandle = NewElementEditHandle((int)newType);
            }
            EditElemHandle* edit = VolunteerEditHandle(volunteered);
            write((IntPtr)edit->ElementDescrPP->HeaderElementDescrP);
            FreeVolunteeredEditHandle(volunteered);
        }
    }

    public partial class ElementColor
    {
        /// <summary>A color from its raw parts: source, type, index, RGB value and color book entry.</summary>
        public ElementColor(byte colorSource, byte colorType, byte colorIndex, byte red, byte green, byte blue, string colorBook, string colorName, ModelReference modelRef)
        {
            m_colorSource = (ColorSource)colorSource;
            m_colorType = (ColorType)colorType;
            m_colorIndex = colorIndex;
            m_grayscaleIndex = 0;
            m_rgb = System.Drawing.Color.FromArgb(red, green, blue);
            m_colorBook = colorBook;
            m_colorName = colorName;
            m_byLevelButtonFlag = true;
            m_supportedColorTypes = ColorSupport.ColorSupportColorBook | ColorSupport.ColorSupportRGB | ColorSupport.ColorSupportIndexed;
        }
    }

    public partial class ComplexElement
    {
        public override bool IsComplexHeader
        {
            get { return true; }
        }

        public unsafe bool IsSnappable
        {
            get { return elementRef_isSnappable(DataKey); }
        }

        public unsafe bool IsViewDependent
        {
            get { return elementRef_isViewDependent(DataKey); }
        }

        /// <summary>The material assignments ("palette;material") of the components that have one.</summary>
        private unsafe void CreateAssignmentsTable()
        {
            m_assignmentsList = new System.Collections.ArrayList();
            for (int i = 0; i < ChildCount; i++)
            {
                string assignment = mdlMaterial_getElementMaterial(m_children[i].m_elemRef);
                if (null != assignment)
                    m_assignmentsList.Add(assignment);
            }
        }
    }

    public abstract partial class PointStringBase
    {
        public unsafe int PointCount
        {
            get { return mdlLinear_getPointCount(DataKey); }
        }

        public virtual DPoint3d[] GetPoints(int srcNdx, int numPoints)
        {
            DPoint3d[] points = new DPoint3d[numPoints];
            if (0 < numPoints)
                GetPoints(out points[0], srcNdx, numPoints);
            return points;
        }

        public virtual void GetPoint(out DPoint3d point, int ndx)
        {
            GetPoints(out point, ndx, 1);
        }

        public virtual void SetPoint(ref DPoint3d point, int ndx)
        {
            SetPoints(new[] { point }, 0, 1, ndx);
        }

        /// <summary>Copies numPoints points, from srcNdx on, to the place of firstPoint and the places after it.</summary>
        public unsafe void GetPoints(out DPoint3d firstPoint, int srcNdx, int numPoints)
        {
            firstPoint = new DPoint3d();
            fixed (DPoint3d* points = &firstPoint)
                mdlLinear_extract(points, srcNdx, numPoints, DataKey);
        }

        public virtual unsafe void SetPoints(DPoint3d[] pointArray, int srcNdx, int numPoints, int dstNdx)
        {
            ElementType newType = this is Shape ? ElementType.Shape : this is Curve ? ElementType.Curve
                : this is PointString ? ElementType.PointString : 2 == numPoints ? ElementType.Line : ElementType.LineString;
            Edit(newType, element =>
            {
                fixed (DPoint3d* points = &pointArray[srcNdx])
                    mdlLinear_setPoints((void*)element, points, numPoints, dstNdx);
            });
        }
    }

    public partial class ComplexShape
    {
        public unsafe bool ElementContainsAssociativePattern()
        {
            return null != mdlPattern_get(DataKey);
        }

        public unsafe PatternParams GetPatternParamsFromElement()
        {
            return (PatternParams)mdlPattern_get(DataKey);
        }

        public unsafe void ApplyPatternParams(PatternParams patternParams)
        {
            Edit(ElementType.ComplexShape, element => mdlPattern_set((void*)element, patternParams));
        }
    }

    public partial class Attachment
    {
        private unsafe string GetString(int parameter)
        {
            return (string)mdlRefFile_getAttachmentParameter(DataKey, parameter);
        }

        private unsafe int GetInteger(int parameter)
        {
            object value = mdlRefFile_getAttachmentParameter(DataKey, parameter);
            return null == value ? 0 : (int)value;
        }

        private unsafe bool GetFlag(int parameter)
        {
            object value = mdlRefFile_getAttachmentParameter(DataKey, parameter);
            return null != value && (bool)value;
        }

        private unsafe void SetString(string value, int parameter)
        {
            Edit(ElementType.ReferenceAttachElm, element => mdlRefFile_setAttachmentParameter((void*)element, parameter, value));
        }

        private unsafe void SetInteger(int value, int parameter)
        {
            Edit(ElementType.ReferenceAttachElm, element => mdlRefFile_setAttachmentParameter((void*)element, parameter, value));
        }

        private unsafe void SetFlag(bool value, int parameter)
        {
            Edit(ElementType.ReferenceAttachElm, element => mdlRefFile_setAttachmentParameter((void*)element, parameter, value));
        }
    }

    public partial class Cell
    {
        public unsafe bool ElementContainsAssociativePattern()
        {
            return null != mdlPattern_get(DataKey);
        }

        public unsafe PatternParams GetPatternParamsFromElement()
        {
            return (PatternParams)mdlPattern_get(DataKey);
        }

        public unsafe void ApplyPatternParams(PatternParams patternParams)
        {
            Edit(ElementType.Cell, element => mdlPattern_set((void*)element, patternParams));
        }
    }

    public partial class Brep
    {
        // the constructor Brep.cs adds (the rest of Brep.cs repeats Brep.2.cs)
        internal unsafe Brep(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        /// <summary>The materials attached to the faces, and how many faces each is on.</summary>
        private unsafe void CreateFaceAttachmentTable()
        {
            m_faceAttachmentList = new System.Collections.ArrayList();
            m_faceAttachmentCount = new System.Collections.ArrayList();
            foreach (System.Collections.Generic.KeyValuePair<string, int> attachment in mdlBrep_getFaceMaterials(DataKey))
            {
                m_faceAttachmentList.Add(attachment.Key);
                m_faceAttachmentCount.Add(attachment.Value);
            }
        }
    }

    public partial class SharedCellInstance
    {
        /// <summary>The name of the shared cell definition the instance shows.</summary>
        public unsafe string Name
        {
            get { return mdlCell_getName(DataKey); }
        }
    }

    public partial class Tag
    {
        /// <summary>The tag's value (a string, an integer or a double), or null.</summary>
        public unsafe object Value
        {
            get { return mdlTag_getValue(DataKey); }
        }
    }

    public partial class Shape
    {
        public unsafe bool ElementContainsAssociativePattern()
        {
            return null != mdlPattern_get(DataKey);
        }

        public unsafe PatternParams GetPatternParamsFromElement()
        {
            return (PatternParams)mdlPattern_get(DataKey);
        }

        public unsafe void ApplyPatternParams(PatternParams patternParams)
        {
            Edit(ElementType.Shape, element => mdlPattern_set((void*)element, patternParams));
        }
    }

    public partial class Arc
    {
        /// <summary>The primary axis: twice the length of the primary vector.</summary>
        public unsafe double Primary
        {
            get { return mdlArc_getAxis(DataKey, true); }
        }

        public unsafe double Secondary
        {
            get { return mdlArc_getAxis(DataKey, false); }
        }

        public unsafe void GetCenter(out DPoint3d center)
        {
            center = mdlArc_getCenter(DataKey);
        }

        public unsafe void SetCenter(ref DPoint3d center)
        {
            DPoint3d value = center;
            Edit(ElementType.Arc, element => mdlArc_setCenter((void*)element, value));
        }

        public unsafe void GetRotation(out DMatrix3d rotation)
        {
            rotation = mdlArc_getRotation(DataKey);
        }

        public unsafe void SetAxisVector(ref DVector3d axisVector, bool isPrimary)
        {
            double length = axisVector.Magnitude;
            DVector3d direction = axisVector;
            direction.ScaleInPlace(1.0 / length);
            Edit(ElementType.Arc, element => mdlArc_setAxis((void*)element, isPrimary, direction, 2.0 * length));
        }
    }

    public partial class Ellipse
    {
        public unsafe double Primary
        {
            get { return mdlArc_getAxis(DataKey, true); }
        }

        public unsafe double Secondary
        {
            get { return mdlArc_getAxis(DataKey, false); }
        }

        public unsafe void GetCenter(out DPoint3d center)
        {
            center = mdlArc_getCenter(DataKey);
        }

        public unsafe void SetCenter(ref DPoint3d center)
        {
            DPoint3d value = center;
            Edit(ElementType.Ellipse, element => mdlArc_setCenter((void*)element, value));
        }

        public unsafe void GetRotation(out DMatrix3d rotation)
        {
            rotation = mdlArc_getRotation(DataKey);
        }

        public unsafe void SetAxisVector(ref DVector3d axisVector, bool isPrimary)
        {
            double length = axisVector.Magnitude;
            DVector3d direction = axisVector;
            direction.ScaleInPlace(1.0 / length);
            Edit(ElementType.Ellipse, element => mdlArc_setAxis((void*)element, isPrimary, direction, length));
        }

        /// <summary>The point where the ellipse starts and ends: the end of the primary axis.</summary>
        public void GetStartFinishPoint(ref DPoint3d point)
        {
            DMatrix3d rotation;
            GetRotation(out rotation);
            DVector3d axis = rotation.GetColumn(0);
            axis.ScaleInPlace(Primary);
            GetCenter(out point);
            point.x += axis.x;
            point.y += axis.y;
            point.z += axis.z;
        }

        public unsafe bool ElementContainsAssociativePattern()
        {
            return null != mdlPattern_get(DataKey);
        }

        public unsafe PatternParams GetPatternParamsFromElement()
        {
            return (PatternParams)mdlPattern_get(DataKey);
        }

        public unsafe void ApplyPatternParams(PatternParams patternParams)
        {
            Edit(ElementType.Ellipse, element => mdlPattern_set((void*)element, patternParams));
        }
    }

    public partial class Mesh
    {
        /// <summary>
        /// Counts the mesh's vertices, faces and edges from its face loops (one-based vertex indices, negative where
        /// the edge leaving the vertex is hidden), again only when the element changed since the last count. An edge
        /// is visible when a face shows it; a boundary edge when only one face has it, else an interior edge.
        /// </summary>
        private unsafe void GetCachedCounts()
        {
            double elementLastModified = LastModified;
            if (elementLastModified == m_lastCountTaken)
                return;

            System.Collections.Generic.Dictionary<long, int[]> edges = new System.Collections.Generic.Dictionary<long, int[]>();
            System.Collections.Generic.HashSet<int> vertices = new System.Collections.Generic.HashSet<int>();
            msElementDescr* meshDescr = NativeMethods.GetElementDescr(ReadonlyHandle, 0);
            _embeddedIntArray* array = NativeMethods.jmdlEmbeddedIntArray_grab();
            int faceCount = 0;
            for (; 0 == NativeMethods.mdlMesh_getFaceLoop(meshDescr, array, 2, faceCount); faceCount++)
            {
                int count = NativeMethods.jmdlEmbeddedIntArray_getCount(array);
                int* loop = NativeMethods.jmdlEmbeddedIntArray_getPtr(array, 0);
                for (int i = 0; i < count; i++)
                {
                    int from = Math.Abs(loop[i]), to = Math.Abs(loop[(i + 1) % count]);
                    vertices.Add(from);
                    long key = ((long)Math.Min(from, to) << 32) | (uint)Math.Max(from, to);
                    int[] uses; // faces having the edge, faces showing it
                    if (!edges.TryGetValue(key, out uses))
                        edges[key] = uses = new int[2];
                    uses[0]++;
                    if (0 < loop[i])
                        uses[1]++;
                }
            }
            NativeMethods.jmdlEmbeddedIntArray_drop(array);

            m_vertexCount = vertices.Count;
            m_faceCount = faceCount;
            m_visibleEdgeCount = m_hiddenEdgeCount = m_boundaryEdgeCount = m_interiorEdgeCount = 0;
            foreach (int[] uses in edges.Values)
            {
                if (0 < uses[1]) m_visibleEdgeCount++; else m_hiddenEdgeCount++;
                if (1 == uses[0]) m_boundaryEdgeCount++; else m_interiorEdgeCount++;
            }
            m_lastCountTaken = elementLastModified;
        }
    }

    public partial class BSplineSurface
    {
        /// <summary>The surface's parameters in U (or V), as the host keeps them for the element.</summary>
        private unsafe BsplineParam GetParams(bool v, out bool rational, out bool hasBoundaries)
        {
            BsplineParam uParams, vParams;
            int isRational, numBounds;
            mdlBspline_getSurfaceParams(DataKey, &uParams, &vParams, &isRational, &numBounds);
            rational = 0 != isRational;
            hasBoundaries = 0 < numBounds;
            return v ? vParams : uParams;
        }

        private BsplineParam UParams { get { bool rational, hasBoundaries; return GetParams(false, out rational, out hasBoundaries); } }
        private BsplineParam VParams { get { bool rational, hasBoundaries; return GetParams(true, out rational, out hasBoundaries); } }

        public int UOrder { get { return UParams.order; } }
        public int VOrder { get { return VParams.order; } }
        public int UPolesCount { get { return UParams.numPoles; } }
        public int VPolesCount { get { return VParams.numPoles; } }
        public int UStoredKnotsCount { get { return UParams.numKnots; } }
        public int VStoredKnotsCount { get { return VParams.numKnots; } }
        public bool UIsClosed { get { return 0 != UParams.closed; } }
        public bool VIsClosed { get { return 0 != VParams.closed; } }
        public bool IsRational { get { bool rational, hasBoundaries; GetParams(false, out rational, out hasBoundaries); return rational; } }
        public bool HasBoundaries { get { bool rational, hasBoundaries; GetParams(false, out rational, out hasBoundaries); return hasBoundaries; } }
    }
}
