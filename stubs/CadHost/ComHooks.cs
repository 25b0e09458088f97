// Part of the CAD host stand-in: joins the host's window and key-ins to the COM API stand-in that add-ins use
// (docking of add-in forms, data points and resets for the input queue, the command, prompt and status lines).
using System.Globalization;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using ComUtilities = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.Windowing;

namespace CadHost
{
    public static class ComHooks
    {
        /// <summary>Docks add-in forms into the main window, takes "xy=X,Y[,Z]" as a data point and "reset" as a reset,
        /// and adds the host's own commands over the design file (DesignKeyins).</summary>
        public static void Join()
        {
            WindowManager.DockRequested = w => HostWindow.Dock(w.Content, ToDockStyle(w.Location));
            Host.KeyinHandlers.Add(DataPointOrReset);
            Host.KeyinHandlers.Add(DesignKeyins.Run);
            Bentley.Interop.MicroStationDGN.Application app = ComUtilities.ComApp;
            string shown = "";
            app.MessagesChanged += () =>
            {
                string line = string.Join(" | ", new[] { app.CommandText, app.PromptText, app.StatusText });
                if (line != shown)
                    Module1.WriteMessage(shown = line);
            };
        }

        static DockStyle ToDockStyle(DockLocation location)
        {
            switch (location)
            {
                case DockLocation.Left: return DockStyle.Left;
                case DockLocation.Right: return DockStyle.Right;
                case DockLocation.Top: return DockStyle.Top;
                case DockLocation.Bottom: return DockStyle.Bottom;
                default: return DockStyle.None;
            }
        }

        /// <summary>A data point and a reset go to the add-in waiting for input, else to the host's own command
        /// (placing an element, or else picking the element under the point); a malformed point is refused.</summary>
        static bool DataPointOrReset(string keyin)
        {
            string text = keyin.Trim();
            CadInputQueue queue = ComUtilities.ComApp.CadInputQueue;
            if (string.Equals(text, "reset", System.StringComparison.OrdinalIgnoreCase))
            {
                if (queue.IsWaiting || !DesignKeyins.Reset())
                    queue.SendReset();
                return true;
            }
            if (!text.StartsWith("xy=", System.StringComparison.OrdinalIgnoreCase))
                return false;
            Point3d point;
            if (!TryParsePoint(text, out point))
                Module1.WriteMessage("Invalid point");
            else if (queue.IsWaiting)
                queue.SendDataPoint(point);
            else
                DesignKeyins.DataPoint(point);
            return true;
        }

        /// <summary>Reads "xy=X,Y[,Z]".</summary>
        internal static bool TryParsePoint(string text, out Point3d point)
        {
            point = new Point3d();
            if (!text.StartsWith("xy=", System.StringComparison.OrdinalIgnoreCase))
                return false;
            string[] parts = text.Substring(3).Split(',');
            double x, y, z = 0;
            if (parts.Length < 2 || parts.Length > 3
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                || (parts.Length > 2 && !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z)))
                return false;
            point.X = x;
            point.Y = y;
            point.Z = z;
            return true;
        }
    }
}
