/*
 * Gives a property pane the fixed choice list for the drawing boundary underline type. It has four
 * entries in this order: ByText, ByDrawing, FixedLength and NoLine. Each entry is a localized
 * label paired with the enum value cast to int.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using MicroStationDGN = Bentley.MicroStation.InteropServices;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public class DrawingBoundaryUnderlineTypeTypeConverter : ECSimpleListTypeConverter
        {
        static DrawingBoundaryUnderlineTypeValue[] s_typeList = new DrawingBoundaryUnderlineTypeValue[] { DrawingBoundaryUnderlineTypeValue.ByText, DrawingBoundaryUnderlineTypeValue.ByDrawing, DrawingBoundaryUnderlineTypeValue.FixedLength, DrawingBoundaryUnderlineTypeValue.NoLine };
        static ECStandardValueMemberArray s_list;

        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // After the first call the cached static list is returned unchanged, so the arguments
            // never affect the result.
            if (null != s_list)
                return s_list;

            // A capacity of 4 matches the four Add calls below, and the order of those calls sets
            // the order of the entries. TrimExcess then drops any spare room.
            s_list = new ECStandardValueMemberArray (4);

            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_ByText"), (int) DrawingBoundaryUnderlineTypeValue.ByText));
            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_ByDrawing"), (int) DrawingBoundaryUnderlineTypeValue.ByDrawing));
            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_FixedLength"), (int) DrawingBoundaryUnderlineTypeValue.FixedLength));
            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_NoLine"), (int) DrawingBoundaryUnderlineTypeValue.NoLine));
            s_list.TrimExcess ();

            return s_list;
            }
        }
    }
