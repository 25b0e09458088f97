// Stand-in for the CAD host's COM API (Bentley.Interop.MicroStationDGN): elements of the in-memory design file
// (lines, shapes, complex chains, tags) with their symbology, level, vertices and tags.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
    /// <summary>
    /// Elements of the in-memory design file: each copies line style, weight, colour and level from
    /// a template element, or without one takes the by-level values and no level. Line and shape
    /// elements keep private copies of their vertices. A complex string takes its symbology from
    /// its first part and gathers the vertices of all its parts. A tag hands redraw and rewrite to
    /// its element. Rewrite stores level and colour through DesignFile.Store only when the element
    /// has a model.
    /// </summary>
    public class LineStyle : ComObject
    {
        internal static readonly LineStyle ByLevel = new LineStyle("ByLevel");

        internal LineStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public interface VertexList
    {
        Point3d[] GetVertices();
    }

    public interface ComplexElement
    {
        ElementEnumerator GetSubElements();
    }

    public class Element : ComObject
    {
        /// <summary>The colour or weight value that means "as the element's level says".</summary>
        internal const int ByLevel = -1;

        private readonly List<TagElement> m_tags = new List<TagElement>();

        internal Element(Element template)
        {
            LineStyle = template?.LineStyle ?? LineStyle.ByLevel;
            LineWeight = template?.LineWeight ?? ByLevel;
            Color = template?.Color ?? ByLevel;
            Level = template?.Level;
        }

        public LineStyle LineStyle { get; set; }
        public int LineWeight { get; set; }
        public int Color { get; set; }
        public Level Level { get; set; }
        /// <summary>The model the element was added to, or null.</summary>
        internal ModelReference ModelReference { get; set; }

        public virtual bool IsGraphical { get { return true; } }

        public virtual bool IsVertexList() { return this is VertexList; }
        public VertexList AsVertexList() { return (VertexList)this; }
        public virtual bool IsComplexElement() { return this is ComplexElement; }
        public ComplexElement AsComplexElement() { return (ComplexElement)this; }

        public TagElement AddTag(TagDefinition TagDefinition)
        {
            TagElement tag = new TagElement(this, TagDefinition);
            lock (m_tags)
                m_tags.Add(tag);
            return tag;
        }

        public TagElement[] GetTags()
        {
            lock (m_tags)
                return m_tags.ToArray();
        }

        /// <summary>Shows the element as it now is (the host window repaints its model).</summary>
        public virtual void Redraw(MsdDrawingMode DrawMode)
        {
            ModelReference?.RaiseChanged();
        }

        /// <summary>Writes the changed element back into its model.</summary>
        public virtual void Rewrite()
        {
            if (ModelReference != null)
                DesignFile.Store.RewriteElement(this, Level?.ID ?? 0, Color);
            ModelReference?.RaiseChanged();
        }

        internal virtual IEnumerable<Point3d> AllVertices()
        {
            return new Point3d[0];
        }
    }

    public class LineElement : Element, VertexList
    {
        private readonly Point3d[] m_vertices;

        internal LineElement(Element template, Point3d[] vertices) : base(template)
        {
            m_vertices = (Point3d[])vertices.Clone();
        }

        public Point3d[] GetVertices() { return (Point3d[])m_vertices.Clone(); }

        internal override IEnumerable<Point3d> AllVertices() { return m_vertices; }
    }

    public class ShapeElement : Element, VertexList
    {
        private readonly Point3d[] m_vertices;

        internal ShapeElement(Element template, Point3d[] vertices, MsdFillMode fillMode) : base(template)
        {
            m_vertices = (Point3d[])vertices.Clone();
            IsFilled = fillMode == MsdFillMode.msdFillModeFilled;
        }

        public bool IsFilled { get; }

        public Point3d[] GetVertices() { return (Point3d[])m_vertices.Clone(); }

        internal override IEnumerable<Point3d> AllVertices() { return m_vertices; }
    }

    public class ComplexStringElement : Element, ComplexElement
    {
        private readonly Element[] m_parts;

        internal ComplexStringElement(Element[] parts) : base(parts.FirstOrDefault())
        {
            m_parts = (Element[])parts.Clone();
        }

        public ElementEnumerator GetSubElements() { return new ElementEnumerator(m_parts); }

        internal override IEnumerable<Point3d> AllVertices() { return m_parts.SelectMany(p => p.AllVertices()); }
    }

    /// <summary>A tag attached to an element: the value of one tag definition.</summary>
    public class TagElement : Element
    {
        internal TagElement(Element baseElement, TagDefinition definition) : base(baseElement)
        {
            BaseElement = baseElement;
            TagDefinition = definition;
        }

        public Element BaseElement { get; }
        public TagDefinition TagDefinition { get; }
        public object Value { get; set; }

        public override void Redraw(MsdDrawingMode DrawMode) { BaseElement.Redraw(DrawMode); }
        public override void Rewrite() { BaseElement.Rewrite(); }
    }
}
