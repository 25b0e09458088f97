/*
 * Gives a property pane the fixed choice list for a drawing boundary bubble side: two entries,
 * Left then Right. Each entry pairs a localized label with the enum value cast to int.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using MicroStationDGN = Bentley.MicroStation.InteropServices;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public class DrawingBoundaryBubbleSideTypeConverter : ECSimpleListTypeConverter
        {
        static DrawingBoundaryBubbleSideType[] s_typeList = new DrawingBoundaryBubbleSideType[] { DrawingBoundaryBubbleSideType.Left, DrawingBoundaryBubbleSideType.Right };
        static ECStandardValueMemberArray s_list;

        /// <summary>
        /// Builds the list on the first call only and keeps it in the static s_list. Later calls
        /// skip the lookups, ignore both arguments and return the same array, so the labels stay in
        /// the language that was active at first use.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (null != s_list)
                return s_list;

            s_list = new ECStandardValueMemberArray (2);

            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLEBUBBLESIDE_Left"), (int) DrawingBoundaryBubbleSideType.Left));
            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLEBUBBLESIDE_Right"), (int) DrawingBoundaryBubbleSideType.Right));
            s_list.TrimExcess ();

            return s_list;
            }
        }
    }
