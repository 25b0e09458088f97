/*
 * Reports whether a drag-and-drop data object carries the named custom format, counting any
 * non-null ExtractCustomFormatData result as present.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.Internal.MstnPlatformNET
    {
    public static partial class DragDrop
        {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsCustomFormatAvailable(IDataObject dataObjectIO, string formatNameIn)
            {
            return (null != DragDrop.ExtractCustomFormatData(dataObjectIO, formatNameIn));
            }
        }
    }
