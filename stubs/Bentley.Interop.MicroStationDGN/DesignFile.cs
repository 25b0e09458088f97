// Stand-in for the CAD host's COM API (Bentley.Interop.MicroStationDGN): the in-memory design file with its levels,
// tag sets, views 1..8, fence, colour table and its one model (elements, scan, selection). Levels and elements are
// kept by the host's native core (Store.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
    public class DesignFile : ComObject
    {
        private readonly Dictionary<uint, Level> m_levels = new Dictionary<uint, Level>();

        internal DesignFile(Application app, string name)
        {
            Application = app;
            Name = name;
            DefaultModel = new ModelReference(this);
            Levels = new Levels(this);
            TagSets = new TagSets();
            Views = new Views(this);
            Fence = new Fence(this);
        }

        /// <summary>Host: the native core's levels and elements.</summary>
        public static IDesignFileStore Store { get; set; }

        /// <summary>The one COM level of a level id (null for none).</summary>
        internal Level LevelOf(uint id)
        {
            Level level;
            lock (m_levels)
                if (!m_levels.TryGetValue(id, out level) && Array.IndexOf(Store.GetLevels(), id) >= 0)
                    m_levels[id] = level = new Level(id);
            return level;
        }

        internal Application Application { get; }
        public string Name { get; }
        internal ModelReference DefaultModel { get; }
        public Levels Levels { get; }
        public TagSets TagSets { get; }
        public Views Views { get; }
        public Fence Fence { get; }

        public Level AddNewLevel(string LevelName)
        {
            return LevelOf(Store.AddLevel(LevelName));
        }

        public void DeleteLevel(Level Level)
        {
            Store.DeleteLevel(Level.ID);
            lock (m_levels)
                m_levels.Remove(Level.ID);
        }

        /// <summary>
        /// Every call gives a fresh table holding the same fixed colours whatever the file
        /// contains, unlike the host, which extracts the design file's own colour table.
        /// </summary>
        public ColorTable ExtractColorTable()
        {
            return new ColorTable();
        }
    }

    public class Level : ComObject
    {
        internal Level(uint id)
        {
            ID = id;
        }

        internal uint ID { get; }
        public string Name { get { return DesignFile.Store.GetLevelName(ID); } }
        public int ElementColor
        {
            get { return DesignFile.Store.GetLevelValue(ID, LevelValue.Color); }
            set { DesignFile.Store.SetLevelValue(ID, LevelValue.Color, value); }
        }
        public int ElementLineWeight
        {
            get { return DesignFile.Store.GetLevelValue(ID, LevelValue.Weight); }
            set { DesignFile.Store.SetLevelValue(ID, LevelValue.Weight, value); }
        }
        public bool IsDisplayed
        {
            get { return 0 != DesignFile.Store.GetLevelValue(ID, LevelValue.Display); }
            set { DesignFile.Store.SetLevelValue(ID, LevelValue.Display, value ? 1 : 0); }
        }
    }

    public class Levels : ComObject, IEnumerable
    {
        private readonly DesignFile m_file;

        internal Levels(DesignFile file)
        {
            m_file = file;
        }

        /// <summary>The level of that name (any case), or null.</summary>
        public Level Find(string Name, Level LevelToSearchFrom)
        {
            // LevelToSearchFrom is ignored here, so the result is always the first level of that
            // name in the store's order, unlike the host, which takes it into account.
            return All().FirstOrDefault(l => string.Equals(l.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return All().GetEnumerator();
        }

        private Level[] All()
        {
            return DesignFile.Store.GetLevels().Select(m_file.LevelOf).ToArray();
        }
    }

    /// <summary>Colour table: COLORREF values (0x00BBGGRR) by colour index, as the add-ins name them (1 red, 3 green).</summary>
    public class ColorTable : ComObject
    {
        private static readonly int[] s_first = { 0xFFFFFF, 0x0000FF, 0x00FFFF, 0x00FF00, 0xFFFF00, 0xFF0000, 0xFF00FF, 0x808080 };

        public int GetColorAtIndex(int ColorIndex)
        {
            if (ColorIndex >= 0 && ColorIndex < s_first.Length)
                return s_first[ColorIndex];
            int i = ColorIndex & 0xFF;
            return ((i * 37) & 0xFF) | (((i * 67) & 0xFF) << 8) | (((i * 101) & 0xFF) << 16);
        }
    }

    public class TagDefinition : ComObject
    {
        internal TagDefinition(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class TagDefinitions : ComObject, IEnumerable
    {
        private readonly List<TagDefinition> m_defs = new List<TagDefinition>();

        public TagDefinition this[string Name]
        {
            get
            {
                TagDefinition def = m_defs.FirstOrDefault(d => string.Equals(d.Name, Name, StringComparison.OrdinalIgnoreCase));
                if (def == null)
                    throw new ArgumentException("Tag definition " + Name + " not found");
                return def;
            }
        }

        /// <summary>Host: defines a tag of the set.</summary>
        public TagDefinition Add(string Name)
        {
            TagDefinition def = new TagDefinition(Name);
            m_defs.Add(def);
            return def;
        }

        public IEnumerator GetEnumerator()
        {
            return m_defs.ToArray().GetEnumerator();
        }
    }

    public class TagSet : ComObject
    {
        internal TagSet(string name)
        {
            Name = name;
            TagDefinitions = new TagDefinitions();
        }

        public string Name { get; }
        public TagDefinitions TagDefinitions { get; }
    }

    public class TagSets : ComObject, IEnumerable
    {
        private readonly List<TagSet> m_sets = new List<TagSet>();

        public TagSet this[string Name]
        {
            get
            {
                TagSet set = m_sets.FirstOrDefault(s => string.Equals(s.Name, Name, StringComparison.OrdinalIgnoreCase));
                if (set == null)
                    throw new ArgumentException("Tag set " + Name + " not found");
                return set;
            }
        }

        /// <summary>Host: adds a tag set to the design file.</summary>
        public TagSet Add(string Name)
        {
            TagSet set = new TagSet(Name);
            m_sets.Add(set);
            return set;
        }

        public IEnumerator GetEnumerator()
        {
            return m_sets.ToArray().GetEnumerator();
        }
    }

    public class View : ComObject
    {
        internal View(DesignFile file, int index)
        {
            DesignFile = file;
            Index = index;
            IsOpen = index == 1;
            Extents = new Point3d { X = 1000, Y = 750 };
        }

        internal DesignFile DesignFile { get; }
        public int Index { get; }
        public bool IsOpen { get; set; }
        /// <summary>The centre of the area shown, in design file units.</summary>
        public Point3d Center { get; set; }
        /// <summary>The width (X) and height (Y) of the area shown.</summary>
        public Point3d Extents { get; set; }

        /// <summary>Redraws the view: the host window repaints and the view update handlers are called.</summary>
        public void Redraw()
        {
            DesignFile.Application.RaiseRedraw(this);
        }
    }

    public class Views : ComObject
    {
        private readonly View[] m_views = new View[8];

        internal Views(DesignFile file)
        {
            for (int i = 0; i < 8; i++)
                m_views[i] = new View(file, i + 1);
        }

        /// <summary>Views are numbered 1..8.</summary>
        public View this[int Index] { get { return m_views[Index - 1]; } }

    }

    public class Fence : ComObject
    {
        private readonly DesignFile m_file;
        private Point3d[] m_polygon;

        internal Fence(DesignFile file)
        {
            m_file = file;
        }

        public void DefineFromElement(View View, Element Element)
        {
            // The view argument is ignored and only the element's vertices are kept, so the fence
            // is a plain polygon tested in X and Y, unlike the host, which defines the fence in
            // the given view.
            m_polygon = Element.AllVertices().ToArray();
        }

        public void Undefine()
        {
            m_polygon = null;
        }

        /// <summary>Elements inside the fence, or also those that cross it when the active settings say FenceOverlap.</summary>
        public ElementEnumerator GetContents(bool OriginalsOnly, bool SortByType)
        {
            // OriginalsOnly and SortByType are ignored and elements come back in store order,
            // unlike the host, where SortByType orders the contents by element type.
            List<Element> found = new List<Element>();
            if (m_polygon != null)
            {
                bool overlap = m_file.Application.ActiveSettings.FenceOverlap;
                foreach (Element e in m_file.DefaultModel.Snapshot())
                {
                    Point3d[] pts = e.AllVertices().ToArray();
                    if (pts.Length == 0)
                        continue;
                    bool allIn = pts.All(p => Geometry.Inside(m_polygon, p));
                    if (allIn || (overlap && (pts.Any(p => Geometry.Inside(m_polygon, p)) || Geometry.Crosses(m_polygon, pts))))
                        found.Add(e);
                }
            }
            return new ElementEnumerator(found);
        }
    }

    internal static class Geometry
    {
        internal static bool Inside(Point3d[] poly, Point3d p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) &&
                    p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                    inside = !inside;
            }
            return inside;
        }

        internal static bool Crosses(Point3d[] poly, Point3d[] line)
        {
            for (int i = 0; i + 1 < line.Length; i++)
                for (int j = 0; j < poly.Length; j++)
                    if (Intersect(line[i], line[i + 1], poly[j], poly[(j + 1) % poly.Length]))
                        return true;
            return false;
        }

        private static bool Intersect(Point3d a, Point3d b, Point3d c, Point3d d)
        {
            double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
            return ((d1 > 0) != (d2 > 0)) && ((d3 > 0) != (d4 > 0));
        }

        private static double Cross(Point3d o, Point3d a, Point3d b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }
    }

    public interface ElementScanCriteria
    {
        void ExcludeAllLevels();
        void IncludeLevel(Level Level);
    }

    /// <summary>Scan criteria: all levels, unless levels are excluded and some included again.</summary>
    public class ElementScanCriteriaClass : ComObject, ElementScanCriteria
    {
        private HashSet<Level> m_levels;

        public void ExcludeAllLevels()
        {
            m_levels = new HashSet<Level>();
        }

        public void IncludeLevel(Level Level)
        {
            if (m_levels != null)
                m_levels.Add(Level);
        }

        internal bool Accepts(Element e)
        {
            return m_levels == null || (e.Level != null && m_levels.Contains(e.Level));
        }
    }

    /// <summary>Enumerates a snapshot, so elements may be removed while enumerating.</summary>
    public class ElementEnumerator : ComObject
    {
        private readonly Element[] m_elements;
        private int m_index = -1;

        internal ElementEnumerator(IEnumerable<Element> elements)
        {
            m_elements = elements.ToArray();
        }

        public bool MoveNext()
        {
            return ++m_index < m_elements.Length;
        }

        public Element Current { get { return m_elements[m_index]; } }
    }

    public class ModelReference : ComObject
    {
        private readonly List<Element> m_selected = new List<Element>();

        internal ModelReference(DesignFile file)
        {
            DesignFile = file;
        }

        public DesignFile DesignFile { get; }

        /// <summary>Raised (for the host window) when elements are added, removed, rewritten or (un)selected.</summary>
        public event Action Changed;

        internal Element[] Snapshot()
        {
            return DesignFile.Store.GetElements(Wrap);
        }

        /// <summary>The COM element of an element stored through the managed layer (its lines and shapes with their vertices).</summary>
        private Element Wrap(int type, uint level, Point3d[] points)
        {
            // Only lines, line strings and shapes come back with their type and vertices. Any
            // other stored element, a complex string included, comes back as a bare Element. The
            // host instead returns each element as its own type.
            Element element = 3 == type || 4 == type ? new LineElement(null, points)
                : 6 == type ? new ShapeElement(null, points, MsdFillMode.msdFillModeNotFilled) : new Element(null);
            element.Level = DesignFile.LevelOf(level);
            element.ModelReference = this;
            return element;
        }

        internal void RaiseChanged()
        {
            Changed?.Invoke();
        }

        public void AddElement(Element Element)
        {
            Point3d[] points = Element.AllVertices().ToArray();
            int type = Element is ShapeElement ? 6 : Element is ComplexStringElement ? 12 : Element is LineElement ? (2 == points.Length ? 3 : 4) : 0;
            DesignFile.Store.AddElement(Element, type, Element.Level?.ID ?? 0, Element.Color, points);
            Element.ModelReference = this;
            RaiseChanged();
        }

        public void RemoveElement(Element Element)
        {
            DesignFile.Store.RemoveElement(Element);
            bool unselected;
            lock (m_selected)
                unselected = m_selected.Remove(Element);
            if (unselected)
                DesignFile.Store.SelectionChanged(Element, false);
            Element.ModelReference = null;
            RaiseChanged();
        }

        public ElementEnumerator Scan(ElementScanCriteria ScanCriteria)
        {
            ElementScanCriteriaClass criteria = ScanCriteria as ElementScanCriteriaClass;
            return new ElementEnumerator(Snapshot().Where(e => criteria == null || criteria.Accepts(e)));
        }

        /// <summary>Host: selects an element of this model (a click on it).</summary>
        public void SelectElement(Element Element, bool DisplayAsSelected)
        {
            // DisplayAsSelected is ignored here. The element is only added to the selection list,
            // whereas the host uses this flag to decide whether the element is shown as selected.
            bool stored = Snapshot().Contains(Element), added = false;
            lock (m_selected)
                if (stored && !m_selected.Contains(Element))
                {
                    m_selected.Add(Element);
                    added = true;
                }
            if (added)
                DesignFile.Store.SelectionChanged(Element, true);
            RaiseChanged();
        }

        public bool IsElementSelected(Element Element)
        {
            lock (m_selected)
                return m_selected.Contains(Element);
        }

        public ElementEnumerator GetSelectedElements()
        {
            lock (m_selected)
                return new ElementEnumerator(m_selected.ToArray());
        }

        public void UnselectAllElements()
        {
            bool cleared;
            lock (m_selected)
            {
                cleared = 0 != m_selected.Count;
                m_selected.Clear();
            }
            if (cleared)
                DesignFile.Store.SelectionChanged(null, false);
            RaiseChanged();
        }
    }
}
