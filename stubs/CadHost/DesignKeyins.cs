// Part of the CAD host stand-in: the host's own commands over the COM API's one design file, which the add-ins see
// (tag sets, placing lines, line strings and shapes on the active level, levels, selection, view 1's centre, the selected
// view's display flags, a listing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using ComUtilities = Bentley.MicroStation.InteropServices.Utilities;

namespace CadHost
{
    /// <summary>
    /// Runs the host's typed commands over the active design file through the COM API: Run splits
    /// the key-in on spaces and tabs, matches its first one or two words, and returns false for
    /// anything it does not match. The placement state (s_placing, s_points) is shared by three
    /// methods: "place" starts it, DataPoint adds each point and places a line once two are held,
    /// and Reset places a line string or shape and then clears the state. A data point given while
    /// nothing is being placed instead selects the nearest element on a displayed level, or with no
    /// level, within a hundredth of view 1's width.
    /// </summary>
    public static class DesignKeyins
    {
        static string s_placing;                                // "line", "linestring", "shape" or null
        static readonly List<Point3d> s_points = new List<Point3d>();

        static Bentley.Interop.MicroStationDGN.Application App { get { return ComUtilities.ComApp; } }
        static DesignFile File { get { return App.ActiveDesignFile; } }

        /// <summary>
        /// tagset NAME DEF1 DEF2 ... | place line|linestring|shape | active level NAME [COLOUR WEIGHT] |
        /// level display NAME on|off | select all|none | view center xy=X,Y | set FLAG on|off | list
        /// </summary>
        public static bool Run(string keyin)
        {
            string[] words = keyin.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string first = words[0].ToLowerInvariant();
            string second = words.Length > 1 ? words[1].ToLowerInvariant() : "";
            int number;
            if ("tagset" == first && words.Length > 1)
            {
                TagSet set = File.TagSets.Cast<TagSet>().FirstOrDefault(s => string.Equals(s.Name, words[1], StringComparison.OrdinalIgnoreCase))
                    ?? File.TagSets.Add(words[1]);
                foreach (string name in words.Skip(2))
                    if (!set.TagDefinitions.Cast<TagDefinition>().Any(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)))
                        set.TagDefinitions.Add(name);
                Module1.WriteMessage("Tag set " + set.Name + ": " + string.Join(", ", set.TagDefinitions.Cast<TagDefinition>().Select(d => d.Name)));
            }
            else if ("place" == first && ("line" == second || "linestring" == second || "shape" == second) && 2 == words.Length)
            {
                s_placing = second;
                s_points.Clear();
                App.ShowCommand("Place " + second);
                App.ShowPrompt("Enter first point");
            }
            else if ("active" == first && "level" == second && (3 == words.Length
                     || (5 == words.Length && int.TryParse(words[3], out number) && int.TryParse(words[4], out number))))
            {
                Level level = File.Levels.Find(words[2], null) ?? File.AddNewLevel(words[2]);
                if (5 == words.Length)
                {
                    level.ElementColor = int.Parse(words[3], CultureInfo.InvariantCulture);
                    level.ElementLineWeight = int.Parse(words[4], CultureInfo.InvariantCulture);
                }
                App.ActiveSettings.Level = level;
                Module1.WriteMessage("Active level: " + level.Name);
            }
            else if ("level" == first && "display" == second && 4 == words.Length && ("on" == words[3].ToLowerInvariant() || "off" == words[3].ToLowerInvariant()))
            {
                Level level = File.Levels.Find(words[2], null);
                if (null == level)
                    Module1.WriteMessage("Level " + words[2] + " not found");
                else
                    level.IsDisplayed = "on" == words[3].ToLowerInvariant();
            }
            else if ("select" == first && ("all" == second || "none" == second) && 2 == words.Length)
            {
                ModelReference model = App.ActiveModelReference;
                model.UnselectAllElements();
                if ("all" == second)
                    foreach (Element element in Elements())
                        model.SelectElement(element, true);
                WriteSelection();
            }
            else if ("view" == first && "center" == second && 3 == words.Length)
            {
                Point3d point;
                if (!ComHooks.TryParsePoint(words[2], out point))
                {
                    Module1.WriteMessage("Invalid point");
                    return true;
                }
                View view = File.Views[1];
                view.Center = point;
                view.Redraw();
            }
            else if ("set" == first && 3 == words.Length && ("on" == words[2].ToLowerInvariant() || "off" == words[2].ToLowerInvariant()))
            {
                // a display flag of the selected view (the flag names of the native core's ViewFlags: fill, grid, text, tags, ...)
                if (!Module1.SetSelectedViewFlag(words[1], "on" == words[2].ToLowerInvariant()))
                    Module1.WriteMessage("No view flag " + words[1]);
            }
            else if ("list" == first && 1 == words.Length)
            {
                List();
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>A data point no add-in waits for: the next point of the element being placed, or else it selects
        /// the element under it (within a hundredth of view 1's width).</summary>
        public static void DataPoint(Point3d point)
        {
            if (null != s_placing)
            {
                s_points.Add(point);
                if ("line" == s_placing && 2 == s_points.Count)
                {
                    Point3d[] ends = s_points.ToArray();
                    Place(App.CreateLineElement1(null, ref ends));
                    s_points.RemoveAt(0);
                }
                App.ShowPrompt("Enter next point");
                return;
            }
            double tolerance = File.Views[1].Extents.X / 100;
            Element picked = Elements().Where(e => null == e.Level || e.Level.IsDisplayed)
                .OrderBy(e => Distance(e, point)).FirstOrDefault(e => Distance(e, point) <= tolerance);
            if (null == picked)
                Module1.WriteMessage("No element found");
            else
                App.ActiveModelReference.SelectElement(picked, true);
            WriteSelection();
        }

        /// <summary>A reset no add-in waits for: ends the element being placed (a line string or a shape of the points
        /// given); false when nothing is being placed.</summary>
        public static bool Reset()
        {
            if (null == s_placing)
                return false;
            Point3d[] points = s_points.ToArray();
            if ("linestring" == s_placing && points.Length >= 2)
                Place(App.CreateLineElement1(null, ref points));
            else if ("shape" == s_placing && points.Length >= 3)
            {
                if (points[0].X != points[points.Length - 1].X || points[0].Y != points[points.Length - 1].Y)
                    points = points.Concat(new[] { points[0] }).ToArray();
                Place(App.CreateShapeElement1(null, ref points, MsdFillMode.msdFillModeNotFilled));
            }
            s_placing = null;
            s_points.Clear();
            App.CommandState.StartDefaultCommand();
            return true;
        }

        static void Place(Element element)
        {
            Level active = App.ActiveSettings.Level;
            element.Level = File.Levels.Find(null == active ? "Default" : active.Name ?? "Default", null);
            App.ActiveModelReference.AddElement(element);
        }

        static Element[] Elements()
        {
            List<Element> found = new List<Element>();
            ElementEnumerator e = App.ActiveModelReference.Scan(null);
            while (e.MoveNext())
                found.Add(e.Current);
            return found.ToArray();
        }

        static Point3d[] Vertices(Element element)
        {
            if (element.IsVertexList())
                return element.AsVertexList().GetVertices();
            if (!element.IsComplexElement())
                return new Point3d[0];
            List<Point3d> points = new List<Point3d>();
            ElementEnumerator parts = element.AsComplexElement().GetSubElements();
            while (parts.MoveNext())
                points.AddRange(Vertices(parts.Current));
            return points.ToArray();
        }

        /// <summary>The distance from a point to the nearest segment of an element.</summary>
        static double Distance(Element element, Point3d p)
        {
            Point3d[] v = Vertices(element);
            double best = 1 == v.Length ? Math.Sqrt((p.X - v[0].X) * (p.X - v[0].X) + (p.Y - v[0].Y) * (p.Y - v[0].Y)) : double.MaxValue;
            for (int i = 0; i + 1 < v.Length; i++)
            {
                double dx = v[i + 1].X - v[i].X, dy = v[i + 1].Y - v[i].Y;
                double length2 = dx * dx + dy * dy;
                double t = 0 == length2 ? 0 : Math.Max(0, Math.Min(1, ((p.X - v[i].X) * dx + (p.Y - v[i].Y) * dy) / length2));
                double ex = v[i].X + t * dx - p.X, ey = v[i].Y + t * dy - p.Y;
                best = Math.Min(best, Math.Sqrt(ex * ex + ey * ey));
            }
            return best;
        }

        static void WriteSelection()
        {
            Module1.WriteMessage("Selected: " + Elements().Count(App.ActiveModelReference.IsElementSelected) + " element(s)");
        }

        /// <summary>The tag sets, then each level (colour, weight, display) with its elements, their points and tags.</summary>
        static void List()
        {
            foreach (TagSet set in File.TagSets)
                Module1.WriteMessage("Tag set " + set.Name + ": " + string.Join(", ", set.TagDefinitions.Cast<TagDefinition>().Select(d => d.Name)));
            Element[] elements = Elements();
            foreach (Level level in File.Levels)
            {
                Module1.WriteMessage(string.Format("Level {0}: colour {1}, weight {2}, display {3}",
                    level.Name, level.ElementColor, level.ElementLineWeight, level.IsDisplayed ? "on" : "off"));
                foreach (Element element in elements.Where(e => e.Level == level))
                    WriteElement(element);
            }
            foreach (Element element in elements.Where(e => null == e.Level))
                WriteElement(element);
        }

        static void WriteElement(Element element)
        {
            Point3d[] points = Vertices(element);
            string kind = element is ShapeElement ? "shape" : element.IsComplexElement() ? "complex string"
                : element is LineElement ? (2 == points.Length ? "line" : "line string") : "element";
            string text = "  " + kind + string.Concat(points.Select(p => string.Format(CultureInfo.InvariantCulture, " {0},{1}", p.X, p.Y)));
            foreach (TagElement tag in element.GetTags())
                text += string.Format(CultureInfo.InvariantCulture, " {0}={1}", tag.TagDefinition.Name, tag.Value);
            if (App.ActiveModelReference.IsElementSelected(element))
                text += " (selected)";
            Module1.WriteMessage(text);
        }
    }
}
