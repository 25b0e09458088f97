// Stand-in for the CAD host's COM API (Bentley.Interop.MicroStationDGN): the design file's levels and elements are
// those of the host's native core, so the COM API and the managed layer work over one design file. The host sets
// DesignFile.Store to the native core's store when it starts.
using System;

namespace Bentley.Interop.MicroStationDGN
{
    public enum LevelValue
    {
        Color,
        Weight,
        Display,
    }

    public interface IDesignFileStore
    {
        /// <summary>Empties the design file: no elements, the one level "Default".</summary>
        void Clear();

        /// <summary>The level ids, in order.</summary>
        uint[] GetLevels();
        uint AddLevel(string name);
        void DeleteLevel(uint id);
        string GetLevelName(uint id);
        int GetLevelValue(uint id, LevelValue value);
        void SetLevelValue(uint id, LevelValue value, int setting);

        /// <summary>Stores an element of the element type (native numbering) for the COM element given.</summary>
        void AddElement(Element element, int type, uint level, int color, Point3d[] points);
        void RewriteElement(Element element, uint level, int color);
        void RemoveElement(Element element);
        /// <summary>The elements of the model in file order; those stored through the managed layer get a COM
        /// element made by wrap(type, level, points).</summary>
        Element[] GetElements(Func<int, uint, Point3d[], Element> wrap);

        /// <summary>The model's selection (kept by the COM API) changed: the element was selected or unselected, or
        /// (null) every element was unselected.</summary>
        void SelectionChanged(Element element, bool selected);
    }
}
