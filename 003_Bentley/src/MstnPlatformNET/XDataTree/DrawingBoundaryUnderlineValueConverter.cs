/*
 * Custom-format converter that answers true to every CanConvertFromString query, whatever property
 * value, descriptor or index is passed. All its other behavior comes from
 * ECCustomFormatTypeConverter.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using MicroStationDGN = Bentley.MicroStation.InteropServices;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public class DrawingBoundaryUnderlineValueConverter : ECCustomFormatTypeConverter
        {
        public override bool CanConvertFromString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex)
            {
            return true;
            }
        }
    }
