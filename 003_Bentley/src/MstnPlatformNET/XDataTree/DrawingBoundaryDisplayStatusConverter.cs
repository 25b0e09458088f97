/*
 * Gives a property pane the fixed two-entry choice list for drawing boundary display status,
 * Hidden then Visible. Each entry pairs a localized label with the enum value cast to int.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using MicroStationDGN = Bentley.MicroStation.InteropServices;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public class DrawingBoundaryDisplayStatusConverter : ECSimpleListTypeConverter
        {
        static DrawingBoundaryDisplayStatus[] s_typeList = new DrawingBoundaryDisplayStatus[] { DrawingBoundaryDisplayStatus.Hidden, DrawingBoundaryDisplayStatus.Visible };
        static ECStandardValueMemberArray s_list;

        /// <summary>
        /// The list is cached in the static s_list after the first call. Every later call returns
        /// that same array, whatever property value or descriptor is passed.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (null != s_list)
                return s_list;

            s_list = new ECStandardValueMemberArray (2);

            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLDISPLAY_Hidden"), (int) DrawingBoundaryDisplayStatus.Hidden));
            s_list.Add (new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLDISPLAY_Visible"), (int) DrawingBoundaryDisplayStatus.Visible));
            s_list.TrimExcess ();

            return s_list;
            }
        }
    }
