using System;
using System.Runtime.InteropServices;
namespace Bentley.Internal.MicroStation.Interop
{
    [StructLayout(LayoutKind.Explicit, Pack = 8)]
    internal struct MSElement
    {
        [FieldOffset(0)]
        public FixedBuffers.ElementBytes bytes;
        [FieldOffset(0)]
        public ElementHeader ehdr;
        [FieldOffset(0)]
        public Headers hdr;
        [FieldOffset(0)]
        public Arc2d arc2d;
        [FieldOffset(0)]
        public Arc3d arc3d;
        [FieldOffset(0)]
        public Cell_2d cell_2d;
        [FieldOffset(0)]
        public Cell_3d cell_3d;
        [FieldOffset(0)]
        public Ellipse2d ellipse2d;
        [FieldOffset(0)]
        public Ellipse3d ellipse3d;
        [FieldOffset(0)]
        public Text2d text2d;
        [FieldOffset(0)]
        public Text3d text3d;
        [FieldOffset(0)]
        public Cone3d cone3d;
        [FieldOffset(0)]
        public Line_2d line_2d;
        [FieldOffset(0)]
        public Line_3d line_3d;
        [FieldOffset(0)]
        public LineString2d lineString2d;
        [FieldOffset(0)]
        public LineString3d lineString3d;
        [FieldOffset(0)]
        public Multiline multiline;
        [FieldOffset(0)]
        public Tag tag;
    }
    internal struct MlineProfile
    {
        public double dist;
        public int reserved;
        public MlineSymbology symb;
    }
    internal struct MlineSymbology
    {
        public uint symbologyFlags;
        public int style;
        public uint weight;
        public uint color;
        public uint level;
    }
    internal struct Multiline
    {
        public ElementHeader ehdr;
        public DisplayHeader dhdr;
        public double orgAngle;
        public double endAngle;
        public uint freezeGroup;
        public ushort nPoints;
        public byte version;
        public byte nLines;
        public byte reserved5;
        public byte nBreaks;
        public ushort flags;
        public FixedBuffers.MultilineReservedBytes reserved1;
        public byte offsetMode;
        public double placementOffset;
        public ulong styleParentId;
        public double styleScale;
        public MlineSymbology orgCap;
        public MlineSymbology endCap;
        public MlineSymbology midCap;
        public int reserved3;
        public int lineWidth;
        public int reserved4;
        public Bentley.Geometry.DPoint3d zVector;
        public MlineProfile profile;
    }
    [StructLayout(LayoutKind.Explicit, Pack = 8)]
    internal struct PropertiesUnion
    {
        [FieldOffset(0)]
        public short s;
        [FieldOffset(0)]
        public Properties b;
    }
    internal struct ScanRange
    {
        public long xlowlim;
        public long ylowlim;
        public long zlowlim;
        public long xhighlim;
        public long yhighlim;
        public long zhighlim;
    }
    internal struct Symbology
    {
        public int style;
        public uint weight;
        public uint color;
    }
    internal struct Tag
    {
        public ElementHeader ehdr;
        public DisplayHeader dhdr;
        public Bentley.Geometry.DPoint3d rangeLow;
        public Bentley.Geometry.DPoint3d rangeHigh;
        public ushort version;
        public ushort flags;
        public int futureUse;
        public Bentley.Geometry.DPoint3d origin;
        public Bentley.Geometry.DPoint3d offset;
        public ushort attrDefID;
        public ushort dataType;
        public ushort unused4;
        public ushort textDrawFlags;
        public double slant;
        public double characterSpacing;
        public double underlineSpacing;
        public double lngthmult;
        public double hghtmult;
        public FixedBuffers.Quaternion quat;
        public uint textExFlags;
        public uint textStyleId;
        public uint shxBigFont;
        public uint font;
        public ushort just;
        public byte unused2;
        public byte nOptions;
        public uint freezeGroup;
        public ushort dataBytes;
        public ushort newDataBytes;
        public uint iCodePage;
        public FixedBuffers.TagValue value;
    }
    internal struct Text2d
    {
        public ElementHeader ehdr;
        public DisplayHeader dhdr;
        public uint font;
        public ushort just;
        public ushort numchars;
        public double lngthmult;
        public double hghtmult;
        public double length;
        public double height;
        public Bentley.Geometry.Angle rotationAngle;
        public Bentley.Geometry.DPoint2d origin;
        public ushort edflds;
        public FixedBuffers.TextChars @string;
    }
    internal struct Text3d
    {
        public ElementHeader ehdr;
        public DisplayHeader dhdr;
        public uint font;
        public ushort just;
        public ushort numchars;
        public double lngthmult;
        public double hghtmult;
        public double length;
        public double height;
        public FixedBuffers.Quaternion quat;
        public Bentley.Geometry.DPoint3d origin;
        public ushort edflds;
        public FixedBuffers.TextChars @string;
    }
}
namespace Bentley.MicroStation
{
    public interface IDialogManagerControl
    {
        bool OnHostCreate(System.IntPtr pControl);
        bool OnHostDestroy(System.IntPtr pControl);
        bool OnHostAllCreated(System.IntPtr pControl);
        bool OnHostAttach(System.IntPtr pControl);
        bool OnHostDraw(System.IntPtr pControl);
        bool OnHostHide(System.IntPtr pControl);
        bool OnHostSetEnabledState(System.IntPtr pControl);
        bool OnHostMove(System.IntPtr pControl);
        bool OnHostSetExtent(System.IntPtr pControl);
        bool OnHostHighlight(System.IntPtr pControl);
        bool OnHostActivate(System.IntPtr pControl);
        bool OnHostSetLabel(System.IntPtr pControl);
    }
    public interface IDialogManagerControlDragDrop
    {
        bool OnHostDropSource(System.IntPtr pControl);
        bool OnHostDropTarget(System.IntPtr pControl);
    }
    public interface IDialogManagerControlFocus
    {
        bool OnHostFocusIn(System.IntPtr pControl);
        bool OnHostFocusOut(System.IntPtr pControl);
    }
    public interface IDialogManagerControlKeyboard
    {
        bool OnHostKeystroke(System.IntPtr pControl);
        bool OnHostPostKeystroke(System.IntPtr pControl);
        bool OnHostGetMnemonics(System.IntPtr pControl);
        bool OnHostRedirect(System.IntPtr pControl);
    }
    public interface IDialogManagerControlMouse
    {
        bool OnHostButton(System.IntPtr pControl);
        bool OnHostMouseWheel(System.IntPtr pControl);
        bool OnHostNoMotion(System.IntPtr pControl);
        bool OnHostMotion(System.IntPtr pControl);
    }
    public interface IDialogManagerControlSystem
    {
        bool OnHostFontChanged(System.IntPtr pControl);
        bool OnHostGuiModeChanged(System.IntPtr pControl);
    }
    public interface IDialogManagerControlTabs
    {
        bool OnHostObscured(System.IntPtr pControl);
        bool OnHostUnobscured(System.IntPtr pControl);
    }
    public interface IDialogManagerControlUser
    {
        bool OnHostUser(System.IntPtr pControl);
    }
    public interface IDialogManagerControlValue
    {
        bool OnHostGetValue(System.IntPtr pControl);
        bool OnHostSetValue(System.IntPtr pControl);
        bool OnHostGetState(System.IntPtr pControl);
        bool OnHostSetState(System.IntPtr pControl);
        bool OnHostStateChanged(System.IntPtr pControl);
        bool OnHostJournalState(System.IntPtr pControl);
        bool OnHostSynchronize(System.IntPtr pControl);
        bool OnHostReloadData(System.IntPtr pControl);
    }
    public enum MdlApplicationType
    {
        StayResidentServer = 12,
        AutoDgn = 11,
        PlotDriver = 9,
        UIServer = 8,
        SharedLibrary = 7,
        Translator = 6,
        Video = 5,
        CodeSet = 4,
        DesignApp = 3,
        InitApp = 2,
        Required = 1,
        User = 0
    }
    public struct ViewFlags
    {
        private global::viewflags m_viewFlags;
    }
}
namespace Bentley.MicroStation.Text
{
    public enum AppendStatus
    {
        APPEND_STATUS_Tab = 5,
        APPEND_STATUS_WordBreak = 4,
        APPEND_STATUS_LineOverflow = 3,
        APPEND_STATUS_LineFeed = 2,
        APPEND_STATUS_CarriageReturn = 1,
        APPEND_STATUS_OK = 0
    }
    public enum CharacterSpacingType
    {
        CHARACTERSPACING_TYPE_Factor = 2,
        CHARACTERSPACING_TYPE_FixedWidth = 1,
        CHARACTERSPACING_TYPE_Absolute = 0
    }
    public enum DescriptorSide
    {
        DESCRIPTOR_SIDE_ON = 2,
        DESCRIPTOR_SIDE_ABOVE = 1,
        DESCRIPTOR_SIDE_BELOW = 0
    }
    public enum EDFJustification
    {
        EDF_RIGHT_JUSTIFICATION = 1,
        EDF_CENTER_JUSTIFICATION = 0,
        EDF_LEFT_JUSTIFICATION = -1
    }
    public enum FractionAlignment
    {
        FRACTIONALIGNMENT_NONE = 3,
        FRACTIONALIGNMENT_BOTTOM = 2,
        FRACTIONALIGNMENT_CENTER = 1,
        FRACTIONALIGNMENT_TOP = 0
    }
    public enum FractionSection
    {
        FRACTIONSECTION_BOTTOM = 2,
        FRACTIONSECTION_TOP = 1,
        FRACTIONSECTION_NONE = 0
    }
    public enum FractionType
    {
        FRACTIONTYPE_NORMAL_CENTER = 3,
        FRACTIONTYPE_DIAGONAL = 2,
        FRACTIONTYPE_NORMAL = 1,
        FRACTIONTYPE_NONE = 0
    }
    public enum FullJustificationType
    {
        FULLJUST_TYPE_SPACE_BETWEEN_WORDS = 2,
        FULLJUST_TYPE_SPACE_BETWEEN_CHARACTERS = 1,
        FULLJUST_TYPE_NONE = 0
    }
    public enum HorizontalJustification
    {
        HORIZONTAL_JUSTIFICATION_RIGHT_MARGIN = 4,
        HORIZONTAL_JUSTIFICATION_LEFT_MARGIN = 3,
        HORIZONTAL_JUSTIFICATION_RIGHT = 2,
        HORIZONTAL_JUSTIFICATION_CENTER = 1,
        HORIZONTAL_JUSTIFICATION_LEFT = 0
    }
    public enum Justification
    {
        JUSTIFICATION_NONE = 127,
        JUSTIFICATION_RIGHT_DESCENDER = 24,
        JUSTIFICATION_RIGHT_CAP = 23,
        JUSTIFICATION_RIGHT_MARGIN_DESCENDER = 22,
        JUSTIFICATION_RIGHT_MARGIN_CAP = 21,
        JUSTIFICATION_CENTER_DESCENDER = 20,
        JUSTIFICATION_CENTER_CAP = 19,
        JUSTIFICATION_LEFT_MARGIN_DESCENDER = 18,
        JUSTIFICATION_LEFT_MARGIN_CAP = 17,
        JUSTIFICATION_LEFT_DESCENDER = 16,
        JUSTIFICATION_LEFT_CAP = 15,
        JUSTIFICATION_RIGHT_BOTTOM = 14,
        JUSTIFICATION_RIGHT_CENTER = 13,
        JUSTIFICATION_RIGHT_TOP = 12,
        JUSTIFICATION_RIGHT_MARGIN_BOTTOM = 11,
        JUSTIFICATION_RIGHT_MARGIN_CENTER = 10,
        JUSTIFICATION_RIGHT_MARGIN_TOP = 9,
        JUSTIFICATION_CENTER_BOTTOM = 8,
        JUSTIFICATION_CENTER_CENTER = 7,
        JUSTIFICATION_CENTER_TOP = 6,
        JUSTIFICATION_LEFT_MARGIN_BOTTOM = 5,
        JUSTIFICATION_LEFT_MARGIN_CENTER = 4,
        JUSTIFICATION_LEFT_MARGIN_TOP = 3,
        JUSTIFICATION_LEFT_BOTTOM = 2,
        JUSTIFICATION_LEFT_CENTER = 1,
        JUSTIFICATION_LEFT_TOP = 0
    }
    public enum LineAlignment
    {
        LINEALIGNMENT_BOTTOM = 2,
        LINEALIGNMENT_CENTER = 1,
        LINEALIGNMENT_TOP = 0
    }
    public enum LineSpacingType
    {
        LINESPACING_TYPE_ATLEAST = 3,
        LINESPACING_TYPE_EXACTFROMLINETOP = 2,
        LINESPACING_TYPE_AUTOMATIC = 1,
        LINESPACING_TYPE_EXACT = 0
    }
    public enum OriginType
    {
        ORIGIN_TYPE_AutoCAD = 3,
        ORIGIN_TYPE_User = 2,
        ORIGIN_TYPE_Element = 1,
        ORIGIN_TYPE_TextBlock = 0
    }
    public enum ProcessLevel
    {
        PROCESS_LEVEL_Atomic = 4,
        PROCESS_LEVEL_Word = 3,
        PROCESS_LEVEL_Line = 2,
        PROCESS_LEVEL_Paragraph = 1,
        PROCESS_LEVEL_TextBlock = 0
    }
    public enum UnitLevel
    {
        UNIT_LEVEL_Atomic = 4,
        UNIT_LEVEL_Word = 3,
        UNIT_LEVEL_Line = 2,
        UNIT_LEVEL_Paragraph = 1,
        UNIT_LEVEL_TextBlock = 0
    }
    public enum VerticalJustification
    {
        VERTICAL_JUSTIFICATION_CAP = 4,
        VERTICAL_JUSTIFICATION_DESCENDER = 3,
        VERTICAL_JUSTIFICATION_BOTTOM = 2,
        VERTICAL_JUSTIFICATION_CENTER = 1,
        VERTICAL_JUSTIFICATION_TOP = 0
    }
}
// The element classes below stand twice (also in Elements/ComplexElement.cs, ComplexString.cs, ComplexShape.cs,
// BSplineSurface.cs, BSplineCurve.cs); they come into the build with those files.
#if ELEMENT_CLASSES_IN_STUBS
namespace Bentley.Internal.MicroStation.Elements
{
    public class ComplexElement : Element
    {
        internal unsafe ComplexElement(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }
        protected ComplexElement()
        {
        }
        public IIterator GetChildrenIterator()
        {
            List components = m_children;
            if (null == components) return null;
            return components.GetIterator();
        }
        public List Components{get{return m_children;}}
        private Element FindChildElementByID(System.Collections.Hashtable recycleMap, ulong elementID)
        {
            ElementKey key = new ElementKey((long)elementID);
            return (Element)recycleMap[key];
        }
        public virtual unsafe Element FindChildElementByID(ulong elementID)
        {
            if(global::Module1.elementRef_getElementId(m_elemRef) == elementID) return this;
            List components = m_children;
            if (null == components) return null;
            return components.FindElementByID(elementID);
        }
        public int ChildCount
        {
            get {
                List components = m_children;
                if (null == components) return 0;
                return components.Count;
            }
        }
        protected unsafe override void AutoCommit()
        {
            uint offset;
            Element root = Root;
            Bentley.Ustn.Element.EditElemHandle* editElemHandle = m_editElemHandle;
            Bentley.Ustn.Element.DisplayHandler* displayHandler = global::Module1.elemHandle_getDisplayHandler((Bentley.Ustn.Element.ElemHandle*)editElemHandle);
            if(null != displayHandler)
            {
                global::Module1.displayHandler_validateElementRange(displayHandler, editElemHandle, false);
            }
            if(this == (object)root)
            {
                global::msElementDescr* ElementDescr = global::Module1.editElemHandle_getElemDescr(editElemHandle, 0);
                *(int*)((byte*)ElementDescr + 28) = 0;
                offset = global::Module1.elementRef_getFilePos(m_elemRef);
                if (0 == global::Module1.mdlElmdscr_rewriteByModelRef(ElementDescr, 0, offset, m_modelRef)) Bentley.MicroStation.Exceptions.MdlInteropException.HandleStatus(-1);
                if((int)m_elemRef != *(int*)((byte*)ElementDescr + 20))
                {
                    System.Collections.Hashtable recycleMap = new System.Collections.Hashtable(100);
                    PopulateRecycleMap(recycleMap);
                    UpdateCommittedElement(recycleMap, ElementDescr);
                }
            }
        }
        private unsafe void PopulateRecycleMap(System.Collections.Hashtable recycleMap)
        {
            ElementKey key = new ElementKey((long)global::Module1.elementRef_getElementId(m_elemRef));
            recycleMap[key] = this;
            for (int i = 0; i < ( (null != m_children) ? m_children.Count : 0 ); i++)
            {
                Element element = m_children[i];
                ComplexElement complexElement = element as ComplexElement;
                if(null == complexElement)
                {
                    key = new ElementKey((long)global::Module1.elementRef_getElementId(element.m_elemRef));
                    recycleMap[key] = element;
                    continue;
                }
                complexElement.PopulateRecycleMap(recycleMap);
            }
        }
        private System.Collections.Hashtable GetRecycleMap()
        {
            System.Collections.Hashtable recycleMap = new System.Collections.Hashtable(100);
            PopulateRecycleMap(recycleMap);
            return recycleMap;
        }
        public override int GetAssignmentsCount()
        {
            System.Collections.ArrayList list = AssignmentsList;
            if (null != list) return list.Count; 
            return 0;
        }
        public override int GetMaterialAssignment(ref string materialName, ref string paletteName, int index)
        {
            System.Collections.ArrayList list = AssignmentsList;
            if (0 <= index && list.Count > index)
            {
                char[] delimiter = new char[1];
                delimiter[0] = ';';
                string[] stringParts = ((string)list[index]).Split(delimiter);
                if (2 == stringParts.Length)
                {
                    materialName = stringParts[1];
                    paletteName = stringParts[0];
                    return 0;
                }
                paletteName = null;
                materialName = null;
            }
            return 32768;
        }
        protected virtual System.Collections.ArrayList AssignmentsList
        {
            get 
            {
                if (null == m_assignmentsList) ((ComplexElement)this).CreateAssignmentsTable();
                return m_assignmentsList;
            }
        }
    }
    public class ComplexString : ComplexElement
    {
        internal unsafe ComplexString(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }
    }
    public class ComplexShape : ComplexElement, IAreaPatternHost
    {
        internal unsafe ComplexShape(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }
    }
    public partial class BSplineSurface : ComplexElement, IElementVolume
    {
        internal unsafe BSplineSurface(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
            InitBSplineSurface();
        }
        public BSplineSurface()
        {
            InitBSplineSurface ();
        }
        private void InitBSplineSurface ()
        {
            this.m_lastMeasurementTaken = 0;
            this.m_surfaceArea = 0;
            this.m_volume = 0;
            this.m_planar = false;
            this.m_lastPoleColumnExtracted = 0;
            this.m_lastPoleRowExtracted = 0;
            this.m_lastPoleColumnIndex = 0;
            this.m_lastPoleRowIndex = 0;
            this.m_poleColumnPoints = null;
            this.m_poleRowPoints = null;
            this.m_poleColumnWeights = null;
            this.m_poleRowWeights = null;
            this.m_lastPoleMeasurementTaken = 0;
            this.m_weightTolerance = 0;
            this.m_weightedPoleTolerance = 0;
            this.m_poleTolerance = 0;
            this.m_vWeightedStartEndPolesSame = false;
            this.m_uWeightedStartEndPolesSame = false;
            this.m_vStartEndPolesSame = false;
            this.m_uStartEndPolesSame = false;
            this.m_degenerateEdgeAtCol1 = false;
            this.m_degenerateEdgeAtCol0 = false;
            this.m_degenerateEdgeAtRow1 = false;
            this.m_degenerateEdgeAtRow0 = false;
            this.m_lastKnotDataExtracted = 0;
            this.m_vKnotTolerance = 0;
            this.m_uKnotTolerance = 0;
            this.m_vFullKnots = null;
            this.m_uFullKnots = null;
            this.m_vKnotsUniform = false;
            this.m_uKnotsUniform = false;
            this.m_vKnotsClamped = false;
            this.m_uKnotsClamped = false;
            this.m_lastBoundaryExtracted = 0;
            this.m_lastBoundaryIndex = -1;
            this.m_boundaryIndex = -1;
            this.m_boundaryPoints = null;
            this.m_lastDwgGridCheck = 0;
            this.m_isDwgGrid = false;
            this.m_nDensity = 0;
            this.m_mDensity = 0;
            this.m_nVertexCount = 0;
            this.m_mVertexCount = 0;
            this.m_fitType = 0;
            this.m_nClose = false;
            this.m_mClose = false;
            this.m_poleColumnIndex = 0;
            this.m_poleRowIndex = 0;
            this.m_lastPreciseTrimIndex = -1;
            this.m_preciseTrimIndex = -1;
            this.m_showPreciseTrim = false;
            this.m_trimControlPoints = null;
            this.m_trimKnots = null;
            if (this.HasBoundaries)
                this.m_boundaryIndex = 0;
        }
        private unsafe void GetCachedDwgGridData ()
        {
            bool hasUseablePolygon;
            bool hasUseableBSpline;
            double lastModified = this.LastModified;
            if (lastModified != m_lastDwgGridCheck)
            {
                global::Module1.elemHandle_getElemDescr(this.ReadonlyHandle, 0);
                hasUseablePolygon = (UOrder == VOrder && UOrder <= 4 ? true : false);
                hasUseableBSpline = (UOrder == UPolesCount && VOrder == VPolesCount ? true : false);
                this.m_isDwgGrid = false;
                this.m_nDensity = 0;
                this.m_mDensity = 0;
                this.m_nVertexCount = 0;
                this.m_mVertexCount = 0;
                this.m_fitType = 0;
                this.m_nClose = false;
                this.m_mClose = false;
                if (!this.IsRational && !this.HasBoundaries && UStoredKnotsCount == 0 && VStoredKnotsCount == 0 && UPolesCount <= 32767 && VPolesCount <= 32767)
                {
                    if (hasUseablePolygon || hasUseableBSpline)
                    {
                        this.m_isDwgGrid = true;
                        this.m_mClose = VIsClosed; /* Vorder == M order */
                        this.m_nClose = UIsClosed; /* Uorder == N Order */
                        if (hasUseablePolygon)
                        {
                            if (2 == UOrder)
                            {
                                this.m_fitType = 0;
                                this.m_mDensity = 0;
                                this.m_nDensity = 0;
                            }
                            else
                            {
                                this.m_fitType = (short)((3 != UOrder) ? 6 : 5);
                                this.m_nDensity = 6;
                                this.m_mDensity = 6;
                                if (!m_mClose)
                                    this.m_mDensity = 7;
                                if (!m_nClose)
                                    this.m_nDensity = 7;
                            }
                        }
                        else if (hasUseableBSpline)
                        {
                            this.m_fitType = 8;
                            this.m_mDensity = 7;
                            this.m_nDensity = 7;
                        }
                        this.m_mVertexCount = (short)VPolesCount;
                        this.m_nVertexCount = (short)UPolesCount;
                    }
                }
                this.m_lastDwgGridCheck = lastModified;
            }
        }

        public void setBoundaryTrimIndex (int boundaryIndex, int trimIndex)
        {
            if (0 == getBoundaryPreciseTrimCount(boundaryIndex))
                throw new Bentley.MicroStation.Exceptions.InvalidOperationException("B-spline surface has no precise trim loops");
            
            if ((trimIndex >= 0) && (trimIndex < getBoundaryPreciseTrimCount(boundaryIndex)))
            {
                this.m_lastBoundaryIndex = m_boundaryIndex;
                this.m_boundaryIndex = boundaryIndex;
                this.m_lastPreciseTrimIndex = m_preciseTrimIndex;
                this.m_preciseTrimIndex = trimIndex;
                if ((this.m_lastBoundaryIndex != boundaryIndex) || (this.m_lastPreciseTrimIndex != trimIndex))
                {
                    this.GetCachedBoundaryTrimCurveData ();
                }
            }
            else
            {
                int maxTrimIndex = getBoundaryPreciseTrimCount(boundaryIndex);
                throw new Bentley.MicroStation.Exceptions.IndexOutOfRangeException
                    (string.Format("Current boundary index {0} must be nonnegative and less than {1}", trimIndex, maxTrimIndex));
            }
        }

        public int getBoundaryPointCount (int boundaryIndex)
        {
            return m_boundaryPoints == null ? 0 : m_boundaryPoints.Length;
        }
        public bool IsControlNetFrozen
        {
            get
            {
                return 0 == global::Module1.mdlCapability_isEnabled(172u);
            }
        }
        public int MaxRulesCount
        {
            get { return 255; }
        }
        public int MinRulesCount
        {
            get { return 2; }
        }
        public int PoleRowIndex
        {
            get { return m_poleRowIndex; }
        }
        public bool UFullKnotsAreStored
        {
            get { return false; }
        }
        public int PoleColumnIndex
        {
            get { return m_poleColumnIndex; }
        }
        public bool VFullKnotsAreStored
        {
            get { return false; }
        }
        public bool ShowPreciseTrim
        {
            get { return m_showPreciseTrim; }
            set { m_showPreciseTrim = value; }
        }
        public int BoundaryIndex
        {
            get
            {
                return m_boundaryIndex;
            }
        }
        public int CurrentBoundaryPointCount
        {
            get { return m_boundaryPoints == null ? 0 : m_boundaryPoints.Length; }
        }
        public int PreciseTrimIndex
        {
            get { return m_preciseTrimIndex + 1; }
        }
        public int PreciseTrimCount
        {
            get { return getBoundaryPreciseTrimCount(m_boundaryIndex); }
        }
        public int TrimPoleCount
        {
            get { return m_trimControlPoints == null ? 0 : m_trimControlPoints.GetLength (0); }
        }
        public int TrimKnotCount
        {
            get { return m_trimKnots == null ? 0 : m_trimKnots.GetLength (0); }
        }
        public Bentley.Geometry.DPoint2d GetPoleInCurrentTrimCurve (int index)
        {
            return m_trimControlPoints[index];
        }
        public double GetKnotInCurrentTrimCurve (int index)
        {
            return m_trimKnots[index];
        }
        public double GetWeightInCurrentTrimCurve (int index)
        {
            return m_trimWeights[index];
        }
    }
    public class BSplineCurve : ComplexElement
    {
        internal unsafe BSplineCurve(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }
        public BSplineCurve ()
        {
            this.InitBSplineCurve ();
        }
        private void InitBSplineCurve ()
        {
        }
        public bool IsControlPolygonFrozen
        {
            get { return 0 == global::Module1.mdlCapability_isEnabled(172u); }
        }
	}
}
#endif
