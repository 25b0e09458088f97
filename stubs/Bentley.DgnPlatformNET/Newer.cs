// Stand-in for the CAD host maker's managed DGN platform library (Bentley.DgnPlatformNET): the value
// types and model wrappers the newer generation's settings use.
using System;
using System.Runtime.InteropServices;

namespace Bentley.DgnPlatformNET
{
    public partial struct LevelId
    {
        readonly uint m_id;
        public LevelId(uint id) { m_id = id; }
        public static explicit operator uint(LevelId id) { return id.m_id; }
    }

    /// <summary>A design file, looked up by its native name.</summary>
    public partial class DgnFile
    {
        string m_fileName;

        public static DgnFile GetDgnFile(IntPtr native)
        {
            return IntPtr.Zero == native ? null : new DgnFile { m_fileName = Marshal.PtrToStringUni(native) };
        }

        public string GetFileName() { return m_fileName; }
    }

    /// <summary>Which of the host's DGN libraries to walk.</summary>
    public enum DgnLibSelector { ElementStyles }
    public enum CellLibraryOptions { Default = 0 }
    public enum CellLibraryGroup { }
    public enum CellLibraryType { }

    /// <summary>A color of an element: a raw color index into the model's color table.</summary>
    public partial class ElementColor
    {
        int m_index;
        public ElementColor(int rawIndex) { m_index = rawIndex; }
        public int GetRawColorIndex(DgnModel model) { return m_index; }
    }

    public enum DgnElementClass { Primary = 0, PatternComponent = 1, Construction = 2, Dimension = 3, PrimaryRule = 4, LinearPatterned = 5, ConstructionRule = 6 }
    public enum SurfaceCapModeType { Open = 0, Capped = 1 }
    public enum FillModeType { None = 0, Opaque = 1, Outlined = 2 }
    public enum DgnUnitFormat { MU = 0, MUSU = 1, MUSUPU = 2 }
    public enum PrecisionFormat { DecimalWhole = 100, Decimal1Place = 101, Decimal2Places = 102, Decimal3Places = 103, Decimal4Places = 104 }
    public enum AngleMode { Degrees = 0, DegMinSec = 1, Centesimal = 2, Radians = 3, DegMin = 4 }
    public enum AnglePrecision { Whole = 0, Use1Place = 1, Use2Places = 2, Use3Places = 3, Use4Places = 4 }
    public enum SnapMode { None = 0, Nearest = 1, Keypoint = 2, MidPoint = 3, Center = 4, Origin = 5 }
    public enum GridOrientationType { View = 0, WorldXY = 1, WorldYZ = 2, WorldXZ = 3, ACS = 4 }
    public enum IsoPlaneValue { Top = 1, Left = 2, Right = 3 }
    public enum TextElementJustification { LeftTop = 0, LeftMiddle = 1, LeftBaseline = 2, CenterTop = 6, CenterMiddle = 7, CenterBaseline = 8, RightTop = 12, RightMiddle = 13, RightBaseline = 14 }
}

namespace Bentley.DgnPlatformNET.Internal
{
    /// <summary>The library's internal helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class InternalHelpers { }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>A model reference that is a reference attachment.</summary>
    public partial class DgnAttachment : DgnModelRef { }

    public partial class DgnModelRef
    {
        /// <summary>This model reference as an attachment (null when it is none).</summary>
        public DgnAttachment AsDgnAttachment() { return this as DgnAttachment; }
    }

    /// <summary>A level of a model, by its id.</summary>
    public partial class LevelHandle
    {
        public LevelHandle() { }
        public LevelHandle(LevelId levelId) { LevelId = levelId; }
        public LevelId LevelId { get; }
    }
    public partial class ViewGroup { }
    public enum ACSType { }
    public enum ACSEventType { }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public partial class Element { }
    public partial class XAttribute { }
}

namespace Bentley.Internal.DgnPlatformNET
{
    /// <summary>The library's internal helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class InternalHelpers { }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public partial class ParametricCellElement : Element { }
    public partial class TextTableElement : Element { }
}

namespace Bentley.DgnPlatformNET.UI
{
    /// <summary>The library's user-interface helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class UIHelpers { }
}

namespace Bentley.DgnPlatformNET.ElementHandler
{
    /// <summary>The library's element handlers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class ElementHandlers { }
}

namespace Bentley.DgnPlatformNET
{
    public partial class DgnDocumentMoniker
    {
        /// <summary>0 when both name the same file (file names compare without case), else their order.</summary>
        public int Compare(DgnDocumentMoniker other)
        {
            return string.Compare(FileName, other.FileName, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>The element types the session symbols test.</summary>
    public enum MSElementType { CellHeader = 2, TextNode = 7, SharedCell = 35, ExtendedElement = 106 }

    public partial class DgnModelRef
    {
        /// <summary>The design file the model is in.</summary>
        public DgnFile GetDgnFile() { return m_dgnFile; }
        internal DgnFile m_dgnFile;
    }

    public partial class DgnFile
    {
        public bool IsReadOnly { get; internal set; }
    }

    /// <summary>The element selection of the session. The host stand-in selects no elements through this library.</summary>
    public static partial class SelectionSetManager
    {
        public static uint NumSelected() { return 0; }
        public static StatusInt GetElement(uint index, ref Elements.Element element, ref DgnModelRef modelRef) { return StatusInt.Error; }
    }

    public enum StatusInt { Success = 0, Error = 32768 }

    /// <summary>The item type instances attached to an element.</summary>
    public partial class CustomItemHost
    {
        readonly Elements.Element m_element;
        public CustomItemHost(Elements.Element element) { m_element = element; }
        public System.Collections.Generic.IList<DgnEC.IDgnECInstance> CustomItems { get { return m_element.m_customItems; } }
    }

    public static partial class ItemTypeText
    {
        /// <summary>Whether the text came from an item type's property: the library's elements carry no such origin here.</summary>
        public static bool IsTextPlacedFromItemType(Elements.TextNodeElement text, bool fromClone) { return false; }
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public partial class Element
    {
        internal readonly System.Collections.Generic.List<DgnEC.IDgnECInstance> m_customItems = new System.Collections.Generic.List<DgnEC.IDgnECInstance>();
        internal readonly System.Collections.Generic.List<Element> m_children = new System.Collections.Generic.List<Element>();
        public MSElementType ElementType { get; internal set; }
        public System.Collections.Generic.IEnumerable<Element> GetChildren() { return m_children; }
    }

    public partial class TextNodeElement : Element { }

    /// <summary>A cell whose placement points can be shown or hidden.</summary>
    public partial class CellHeaderElement : Element
    {
        internal bool m_placementPointsDisplayed;
        public bool IsPlacementPointsDisplayed() { return m_placementPointsDisplayed; }
        public bool IsPlacementPointsHidden() { return !m_placementPointsDisplayed; }
    }

    public partial class SharedCellElement : Element
    {
        internal bool m_placementPointsDisplayed;
        public bool IsPlacementPointsDisplayed() { return m_placementPointsDisplayed; }
        public bool IsPlacementPointsHidden() { return !m_placementPointsDisplayed; }
    }

    public partial class ParametricCellElement
    {
        internal bool m_placementPointsDisplayed;
        public bool IsPlacementPointsDisplayed() { return m_placementPointsDisplayed; }
        public bool IsPlacementPointsHidden() { return !m_placementPointsDisplayed; }
    }

    /// <summary>Where a text table's data comes from.</summary>
    public partial class TextTable
    {
        internal string m_dataSource = "";
        internal bool m_excelFormatting;
        public bool IsDataSourceReport() { return "report" == m_dataSource; }
        public bool IsDataSourceExcel() { return "excel" == m_dataSource; }
        public bool IsDataSourceCsv() { return "csv" == m_dataSource; }
        public bool IsUsingExcelFormatting() { return m_excelFormatting; }
    }

    public partial class TextTableElement
    {
        internal TextTable m_table = new TextTable();
        public TextTable GetTextTableForElement() { return m_table; }
    }
}

namespace Bentley.DgnPlatformNET.DgnEC
{
    [System.Flags]
    public enum ECQueryProcessFlags { SearchAllExtrinsic = 0x4 }

    public partial class DgnECManager
    {
        static readonly DgnECManager s_manager = new DgnECManager();
        public static DgnECManager Manager { get { return s_manager; } }

        /// <summary>The EC instances of the element: its item types.</summary>
        public System.Collections.Generic.IEnumerable<IDgnECInstance> GetElementProperties(Elements.Element element, ECQueryProcessFlags flags) { return element.m_customItems; }
    }

    /// <summary>The instances related to an instance.</summary>
    public partial class RelationshipInstanceCollection
    {
        readonly System.Collections.Generic.List<IDgnECInstance> m_related = new System.Collections.Generic.List<IDgnECInstance>();
        public System.Collections.Generic.IEnumerable<IDgnECInstance> GetRelatedInstances() { return m_related; }
    }

    public partial interface IDgnECInstance
    {
        RelationshipInstanceCollection GetRelationshipInstances();
    }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>A named boundary: a named closed graphic element of a model.</summary>
    public partial class NamedBoundary
    {
        static readonly System.Collections.Generic.List<NamedBoundary> s_boundaries = new System.Collections.Generic.List<NamedBoundary>();
        public string Name { get; set; }
        public Elements.Element GraphicsElement { get; set; }

        /// <summary>The named boundary whose graphic the element is, or null.</summary>
        public static NamedBoundary FindFromGraphicsElement(Elements.Element element)
        {
            return null == element ? null : s_boundaries.Find(b => b.GraphicsElement == element);
        }
    }

    /// <summary>A named group of named boundaries.</summary>
    public partial class NamedBoundaryGroup
    {
        static readonly System.Collections.Generic.List<NamedBoundaryGroup> s_groups = new System.Collections.Generic.List<NamedBoundaryGroup>();
        readonly System.Collections.Generic.List<NamedBoundary> m_members = new System.Collections.Generic.List<NamedBoundary>();
        public string Name { get; set; }

        /// <summary>The group holding the boundary, or null.</summary>
        public static NamedBoundaryGroup FindNamedBoundaryGroup(NamedBoundary boundary) { return s_groups.Find(g => g.m_members.Contains(boundary)); }
    }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>A text style of a design file or library.</summary>
    public partial class DgnTextStyle { }
}

namespace Bentley.DgnPlatformNET
{
    public partial class DgnModelRef
    {
        internal IntPtr m_native;
        /// <summary>The native model reference this one wraps.</summary>
        public IntPtr GetNative() { return m_native; }
    }

    /// <summary>The line style a level gives its elements drawn "by level".</summary>
    public partial class LevelDefinitionLineStyle
    {
        public int Style { get; internal set; }
    }

    public partial class LevelHandle
    {
        /// <summary>The level's by-level line style number (solid, 0, unless set).</summary>
        internal int m_byLevelStyle;
        public LevelDefinitionLineStyle GetByLevelLineStyle() { return new LevelDefinitionLineStyle { Style = m_byLevelStyle }; }
    }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>A color book, by its name.</summary>
    public partial class ColorBook
    {
        public ColorBook(string name) { Name = name; }
        public string Name { get; }
    }
}
