/*
 * Reports whether a drag-and-drop data object carries a named custom format, by checking that
 * extracting that format yields data.
 */
namespace Bentley.Internal.MicroStation
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public static partial class DragDrop
    {
        /// <summary>
        /// The result is a one-byte bool, and any non-null extraction result counts as available,
        /// even empty data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsCustomFormatAvailable(IDataObject dataObjectIO, string formatNameIn) =>
            (null != ExtractCustomFormatData(dataObjectIO, formatNameIn));
    }
}
