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
        /// <summary>Docks add-in forms into the main window and takes "xy=X,Y[,Z]" as a data point and "reset" as a reset.</summary>
        public static void Join()
        {
            WindowManager.DockRequested = w => HostWindow.Dock(w.Content, ToDockStyle(w.Location));
            Host.KeyinHandlers.Add(DataPointOrReset);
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

        static bool DataPointOrReset(string keyin)
        {
            string text = keyin.Trim();
            if (string.Equals(text, "reset", System.StringComparison.OrdinalIgnoreCase))
            {
                ComUtilities.ComApp.CadInputQueue.SendReset();
                return true;
            }
            if (!text.StartsWith("xy=", System.StringComparison.OrdinalIgnoreCase))
                return false;
            string[] parts = text.Substring(3).Split(',');
            Point3d point = new Point3d();
            point.X = double.Parse(parts[0], CultureInfo.InvariantCulture);
            point.Y = double.Parse(parts[1], CultureInfo.InvariantCulture);
            if (parts.Length > 2)
                point.Z = double.Parse(parts[2], CultureInfo.InvariantCulture);
            ComUtilities.ComApp.CadInputQueue.SendDataPoint(point);
            return true;
        }
    }
}
