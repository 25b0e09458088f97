/*
 * Builds the property-pane metadata for editing detail symbol style data: seven category instances
 * created lazily, a set of extended-type instances created once when the class is first used, and
 * type converters that supply drop-down lists for bubble side, display status and underline type.
 * Each category getter creates its instance on the first read with a localized display name and
 * returns that same object afterwards. The list converters build their value list once per
 * converter class and keep it in a static field, pairing each localized label with the integer
 * value of an enum member. The underline value converter accepts any typed text instead.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.DgnPlatformNET;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MstnPlatformNET.XDataTree
  {
    ///<summary>
    ///This class defines IECInstance extended types and property pane categories
    ///for setting Detail Symbol style extended data.
    ///</summary>
    public class DetailSymbolStyleExtendedTypes
      {
      // Holds categories for property pane.
      private static IECInstance s_TitleTextCategory;
      /// <summary>
      /// Each category field stays null until its property getter first runs. The getter then fills
      /// the field and never resets it.
      /// </summary>
      private static IECInstance s_DrawingBoundaryCategory;
      private static IECInstance s_SectionCalloutCategory;
      private static IECInstance s_ElevationCalloutCategory;
      private static IECInstance s_DetailCalloutCategory;
      private static IECInstance s_PlanCalloutCategory;
      private static IECInstance s_InteriorElevationCategory;
      #region Type Instances
      // Instances of extended types for drawing view extended data items.
      public static IECInstance s_LevelNameExtendedType = ECPropertyPane.CreateExtendedType("Standard_LevelName");
      /// <summary>
      /// These fields use static initializers, so all of them are created once before the class is
      /// first used, not on demand like the categories.
      /// </summary>
      public static IECInstance s_LineStyleExtendedType = ECPropertyPane.CreateExtendedType("Standard_LineStyleName");
      public static IECInstance s_WeightExtendedType    = ECPropertyPane.CreateExtendedType("Standard_Weight");
      public static IECInstance s_DetailCellExtendedType = ECPropertyPane.CreateExtendedType("Standard_DetailCellName");
      public static IECInstance s_ColorExtendedType     = ECPropertyPane.CreateExtendedType("Standard_Color");
      public static IECInstance s_DrawingBoundaryBubbleSideExtendedType      = ECPropertyPane.CreateExtendedType("DrawingTitleBubbleSide");
      public static IECInstance s_DrawingBoundaryUnderlineExtendedType       = ECPropertyPane.CreateExtendedType("DrawingTitleUnderlineType");
      public static IECInstance s_DrawingBoundaryUnderlineLengthExtendedType = ECPropertyPane.CreateExtendedType("DrawingTitleUnderlineLength");
      public static IECInstance s_DrawingBoundaryUnderlineMarginExtendedType = ECPropertyPane.CreateExtendedType("DrawingTitleUnderlineMargin");
      public static IECInstance s_DrawingBoundaryDisplayStatusExtendedType   = ECPropertyPane.CreateExtendedType("DrawingTitleDisplayStatus");
      #endregion
      /// <summary>
      /// Every member is static, so an instance carries no state of its own.
      /// </summary>
      public DetailSymbolStyleExtendedTypes()
        {
        }
      private static string GetString (string key)
        {
        return XDataTreeSessionMgr.GetLocalizedString (key);
        }
      // Property pane categories.
      public static IECInstance TitleTextCategory
        {
        get
          {
          // The null check makes creation lazy: the first read localizes the name and builds the
          // category, and later reads return the stored instance unchanged.
          if (null == s_TitleTextCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_TitleText");
            // The first argument is a fixed internal name and the second is the localized label.
            // All seven categories pass the same null, 100000 and true, so they differ only in
            // their names.
            s_TitleTextCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_TitleText", categoryNameString, null, 100000, true);
            }
          return s_TitleTextCategory;
          }
        }
      public static IECInstance DrawingBoundaryCategory
        {
        get
          {
          if (null == s_DrawingBoundaryCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_DrawingTitle");
            // The internal name ends in DrawingViewCallout, while the label key is
            // CATEGORY_DrawingTitle. Both belong to the drawing boundary category.
            s_DrawingBoundaryCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_DrawingViewCallout", categoryNameString, null, 100000, true);
            }
          return s_DrawingBoundaryCategory;
          }
        }
      public static IECInstance SectionCalloutCategory
        {
        get
          {
          if (null == s_SectionCalloutCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_SectionCallout");
            // Same lazy pattern as TitleTextCategory, keyed by CATEGORY_SectionCallout.
            s_SectionCalloutCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_SectionCallout", categoryNameString, null, 100000, true);
            }
          return s_SectionCalloutCategory;
          }
        }
      public static IECInstance ElevationCalloutCategory
        {
        get
          {
          if (null == s_ElevationCalloutCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_ElevationCallout");
            // Same lazy pattern, keyed by CATEGORY_ElevationCallout.
            s_ElevationCalloutCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_ElevationCallout", categoryNameString, null, 100000, true);
            }
          return s_ElevationCalloutCategory;
          }
        }
      public static IECInstance DetailCalloutCategory
        {
        get
          {
          if (null == s_DetailCalloutCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_DetailCallout");
            // Same lazy pattern, keyed by CATEGORY_DetailCallout.
            s_DetailCalloutCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_DetailCallout", categoryNameString, null, 100000, true);
            }
          return s_DetailCalloutCategory;
          }
        }
      public static IECInstance PlanCalloutCategory
        {
        get
          {
          if (null == s_PlanCalloutCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_PlanCallout");
            // Same lazy pattern, keyed by CATEGORY_PlanCallout.
            s_PlanCalloutCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_PlanCallout", categoryNameString, null, 100000, true);
            }
          return s_PlanCalloutCategory;
          }
        }
      public static IECInstance InteriorElevationCalloutCategory
        {
        get
          {
          if (null == s_InteriorElevationCategory)
            {
            String categoryNameString = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_InteriorElevationCallout");
            // The getter and the internal name say InteriorElevationCallout, while the backing
            // field is s_InteriorElevationCategory.
            s_InteriorElevationCategory = ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_InteriorElevationCallout", categoryNameString, null, 100000, true);
            }
          return s_InteriorElevationCategory;
          }
        }
      }

    /// <summary>
    /// Supplies a two-entry drop-down for bubble side, with Left listed before Right. Each entry is
    /// shown with a localized label and stored as the enum's integer value.
    /// </summary>
    public class DrawingBoundaryBubbleSideTypeConverter : ECSimpleListTypeConverter
      {
	    private static DrawingBoundaryBubbleSideType[] s_typeList =
          { DrawingBoundaryBubbleSideType.Left,
            DrawingBoundaryBubbleSideType.Right
          };

        // Returns the standard value list.
        protected override ECStandardValueMemberArray GetStandardValueMemberArray
          (
            IECPropertyValue propVal,
            ECEnumerablePropertyDescriptor propertyDescriptor
          )
          {
          // There can be re-entrancy into this code-path. Make sure we return the same list always (singleton)
          if (null != s_list)
            {
            // Because s_list is static, this early return also serves every later converter
            // instance, so the labels are localized only on the first call.
            return s_list;
            }
          // The capacity of 2 matches the two Add calls below.
          s_list = new ECStandardValueMemberArray (2); // Initial size, can grow.

          // Each member pairs a label with the enum cast to int. For example, picking the Right
          // entry stores (int)DrawingBoundaryBubbleSideType.Right, not the displayed text.
          ECStandardValueMember left = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLEBUBBLESIDE_Left"),
                                                                    (int) DrawingBoundaryBubbleSideType.Left);
          s_list.Add(left);
          ECStandardValueMember right = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLEBUBBLESIDE_Right"),
                                                                    (int) DrawingBoundaryBubbleSideType.Right);
          s_list.Add(right);
          s_list.TrimExcess();           // In case we have over-allocated.
          // Make sure the object stays around...
          GC.KeepAlive (this);
          // Every caller receives this same array object, not a copy.
          return s_list;
          }
          private static ECStandardValueMemberArray s_list = null;
      }

    /// <summary>
    /// Follows the same pattern as the bubble-side converter, with Hidden listed before Visible.
    /// </summary>
    public class DrawingBoundaryDisplayStatusConverter : ECSimpleListTypeConverter
      {
	    private static DrawingBoundaryDisplayStatus[] s_typeList =
          { DrawingBoundaryDisplayStatus.Hidden,
            DrawingBoundaryDisplayStatus.Visible
          };

        // Returns the standard value list.
        protected override ECStandardValueMemberArray GetStandardValueMemberArray
          (
            IECPropertyValue propVal,
            ECEnumerablePropertyDescriptor propertyDescriptor
          )
          {
          // There can be re-entrancy into this code-path. Make sure we return the same list always (singleton)
          if (null != s_list)
            {
            // The static list is shared by all instances, so only the first call does the
            // localization.
            return s_list;
            }
          // The capacity of 2 matches the two entries added below.
          s_list = new ECStandardValueMemberArray (2);
          
          // Labels come from keys with the DSSTYLDISPLAY_ prefix. The stored value is the integer
          // of the DrawingBoundaryDisplayStatus member.
          ECStandardValueMember hidden = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLDISPLAY_Hidden"),
                                                                      (int) DrawingBoundaryDisplayStatus.Hidden);
          s_list.Add(hidden);
          
          ECStandardValueMember visible = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DSSTYLDISPLAY_Visible"),
                                                                      (int) DrawingBoundaryDisplayStatus.Visible);
          // The insertion order sets the drop-down order: Hidden first, then Visible.
          s_list.Add(visible);
          
          s_list.TrimExcess();           // In case we have over-allocated.
          // Make sure the object stays around...
          GC.KeepAlive (this);
          return s_list;
          }
          private static ECStandardValueMemberArray s_list = null;
      }

    /// <summary>
    /// Unlike the list converters, this one offers no fixed values. It only governs whether typed
    /// text is accepted.
    /// </summary>
    public class DrawingBoundaryUnderlineValueConverter : ECCustomFormatTypeConverter
      {
      // Needed in case we control the property - to allow user to enter whatever they like.
      public override bool CanConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex)
        {
        // The property value, the descriptor and the index are all ignored. Any string, including
        // an empty or non-numeric one, passes this check.
        return true; // just allow whatever the user enters
        }
      }

    /// <summary>
    /// Supplies a four-entry underline drop-down in the order ByText, ByDrawing, FixedLength,
    /// NoLine, which is the order of the Add calls below.
    /// </summary>
    public class DrawingBoundaryUnderlineTypeTypeConverter : ECSimpleListTypeConverter
      {
	    private static DrawingBoundaryUnderlineTypeValue[] s_typeList =
          { DrawingBoundaryUnderlineTypeValue.ByText,
            DrawingBoundaryUnderlineTypeValue.ByDrawing,
            DrawingBoundaryUnderlineTypeValue.FixedLength,
            DrawingBoundaryUnderlineTypeValue.NoLine
          };

        // Returns the standard value list.
        protected override ECStandardValueMemberArray GetStandardValueMemberArray
          (
            IECPropertyValue propVal,
            ECEnumerablePropertyDescriptor propertyDescriptor
          )
          {
          // There can be re-entrancy into this code-path. Make sure we return the same list always (singleton)
          if (null != s_list)
            {
            // The first call fills the static list, and every later call returns it as is.
            return s_list;
            }
          // The capacity of 4 matches the four Add calls that follow.
          s_list = new ECStandardValueMemberArray (4);

          // Labels use keys with the DRAWINGTITLEUNDERLINETYPE_ prefix. For example, the
          // FixedLength entry stores (int)DrawingBoundaryUnderlineTypeValue.FixedLength.
          ECStandardValueMember byText = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_ByText"),
                                                                     (int) DrawingBoundaryUnderlineTypeValue.ByText);
          s_list.Add(byText);

          ECStandardValueMember byDrawing = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_ByDrawing"),
                                                                     (int) DrawingBoundaryUnderlineTypeValue.ByDrawing);
          s_list.Add(byDrawing);

          ECStandardValueMember fixedLength = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_FixedLength"),
                                                                     (int) DrawingBoundaryUnderlineTypeValue.FixedLength);
          s_list.Add(fixedLength);

          ECStandardValueMember noLine = new ECStandardValueMember (XDataTreeSessionMgr.GetLocalizedString ("DRAWINGTITLEUNDERLINETYPE_NoLine"),
                                                                     (int) DrawingBoundaryUnderlineTypeValue.NoLine);
          // NoLine is added last, so it appears at the bottom of the list.
          s_list.Add(noLine);
          s_list.TrimExcess();           // In case we have over-allocated.
          // Make sure the object stays around...
          GC.KeepAlive (this);
          // The same list object is returned on this call and on every later one.
          return s_list;
          }
          private static ECStandardValueMemberArray s_list = null;
      }
    }
