/*
 * The member the drag-and-drop helper calls that its file does not hold.
 */
using System.Windows.Forms;

namespace Bentley.Internal.MstnPlatformNET
{
    public static partial class DragDrop
    {
        /// <summary>The data of the custom format, or null when the data object does not offer it.</summary>
        public static object ExtractCustomFormatData(IDataObject dataObjectIO, string formatNameIn)
        {
            return dataObjectIO.GetDataPresent(formatNameIn) ? dataObjectIO.GetData(formatNameIn) : null;
        }
    }
}
