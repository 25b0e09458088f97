/*
 * Tests whether drag-and-drop data carries a named custom format by trying to extract data in that
 * format and checking the result for null; the boolean crosses interop as a single byte.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal;

namespace Bentley.Internal.MstnPlatformNET
{
/// <summary>Contains static methods for helping drag-and-drop implementation.</summary>
public static partial class DragDrop
{
    /// <summary>Determines whether a custom clipboard format is available.</summary>
    /// <param name="dataObjectIO">Contains the IDataObject that contains the drag and drop data.</param>
    /// <param name="formatNameIn">Contains the formatNameIn that contains the drag and drop data.</param>
    /// <returns>If the data coming into the drop event is dropped from Microstation or DWG then it returns true else false.</returns>
	[return: MarshalAs(UnmanagedType.U1)]
    public static bool IsCustomFormatAvailable(IDataObject dataObjectIO, string formatNameIn)
        {
          // Any non-null extraction result counts as available, however small it is.
          return null != ExtractCustomFormatData(dataObjectIO, formatNameIn);
        }
}

}
