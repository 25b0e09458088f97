// Stand-in for the CAD host's native core: its levels and element store as the COM API works over them, so that
// the COM API and the managed layer see one design file (the host sets it as the COM API's store at start-up).
// What the COM API adds, rewrites or removes, and the levels it creates, changes or deletes, raise the tasks' callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;

internal unsafe partial class Module1
{
    static uint s_nextLevelId = 65;

    internal sealed class ComDesignFile : IDesignFileStore
    {
        public void Clear()
        {
            s_elementRefs.Clear();
            s_levelNames.Clear();
            s_levelNames["Default"] = 64;
            s_levels.Clear();
            References.Clear();
        }

        public uint[] GetLevels() { return s_levelNames.Values.OrderBy(id => id).ToArray(); }
        public uint AddLevel(string name) { uint id = s_levelNames[name] = s_nextLevelId++; LevelChanged(id, 2); return id; }
        public void DeleteLevel(uint id) { s_levelNames.Remove(GetLevelName(id) ?? ""); LevelChanged(id, 3); }
        public string GetLevelName(uint id) { return s_levelNames.FirstOrDefault(n => n.Value == id).Key; }

        public int GetLevelValue(uint id, LevelValue value)
        {
            LevelState level = Level(id);
            return LevelValue.Color == value ? (int)level.Color : LevelValue.Weight == value ? (int)level.Weight : level.Display;
        }

        public void SetLevelValue(uint id, LevelValue value, int setting)
        {
            if (LevelValue.Color == value) Level(id).Color = (uint)setting;
            else if (LevelValue.Weight == value) Level(id).Weight = (uint)setting;
            else Level(id).Display = setting;
            LevelChanged(id, LevelValue.Display == value ? 7 : 8);
        }

        public void AddElement(Element element, int type, uint level, int color, Point3d[] points)
        {
            AddToModel(new ElementData { Type = type, Level = level, Color = (uint)color, Points = points.Select(p => new DPoint3d(p.X, p.Y, p.Z)).ToArray(), Com = element });
        }

        public void RewriteElement(Element element, uint level, int color)
        {
            ElementData data = Stored().First(e => e.Com == element), old = data.Copy();
            data.Level = level;
            data.Color = (uint)color;
            ElementChanged(s_elementRefs.First(r => s_elementData[r] == data), old, 3);
        }

        public void RemoveElement(Element element)
        {
            foreach (ElementData data in Stored().Where(e => e.Com == element))
            {
                data.Deleted = true;
                ElementChanged(s_elementRefs.First(r => s_elementData[r] == data), data, 1);
            }
        }

        public Element[] GetElements(Func<int, uint, Point3d[], Element> wrap)
        {
            foreach (ElementData data in Stored().Where(e => null == e.Com))
                data.Com = wrap(data.Type, data.Level, data.Points.Select(p => new Point3d { X = p.x, Y = p.y, Z = p.z }).ToArray());
            return Stored().Select(e => e.Com).ToArray();
        }

        public void SelectionChanged(Element element, bool selected) { RaiseSelectionChanged(element, selected); }

        static IEnumerable<ElementData> Stored() { return s_elementRefs.Select(r => s_elementData[r]).Where(e => !e.Deleted).ToList(); }
    }
}
