/*
 * Provides the shared extended-type objects and category objects used when element parameters are
 * shown in a property pane. The extended types are built eagerly by static field initializers,
 * with one ECPropertyPane.CreateExtendedType call per name string. The categories are built
 * lazily. Each getter creates its object on first read from a fixed internal name, a localized
 * prompt from XDataTreeSessionMgr and a numeric value, then caches it in a private static field.
 * The numeric values fall from 300000 for General to 200000 for Linear, then down by one each to
 * 199992 for DetailingSymbols. All state is static and shared by every caller.
 */
using MicroStationDGN = Bentley.MicroStation.InteropServices;
using MSUI = Bentley.ECObjects.UI;
using BentleyIO = System.IO;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using ecx = Bentley.ECObjects.XML;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Holds only static members, so callers use its fields and properties directly without
    /// creating an instance.
    /// </summary>
    public class ElementParamsExtendedTypes
    {
        private static double s_minScaleValue = .0000001;
        static string GetString(string key)
        {
            return XDataTreeSessionMgr.GetLocalizedString(key);
        }
        #region EC ExtendedTypes

        /// <summary>
        /// All of these fields are public and not readonly. Each one runs its CreateExtendedType
        /// call when the class's static fields are initialized, so every one of these calls has run
        /// by the time any static field of this class is first read, even one that is unrelated to
        /// it.
        /// </summary>
        public static IECInstance s_DgnElementColorStructET = MSUI.ECPropertyPane.CreateExtendedType("DgnElementColorStruct");
        public static IECInstance s_DgnElementFillColorStructET = MSUI.ECPropertyPane.CreateExtendedType("DgnElementFillColorStruct");
        public static IECInstance s_ShowArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowArrayAsString");
        public static IECInstance s_ShowLineStyleArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowLineStyleArrayAsString");
        public static IECInstance s_ShowLineWeightArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowLineWeightArrayAsString");
        public static IECInstance s_ShowClassArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowClassArrayAsString");
        public static IECInstance s_NonZeroPointStructET = MSUI.ECPropertyPane.CreateExtendedType("NonZeroPointStructType");
        public static IECInstance s_ShowDeltaXYArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowDeltaXYArrayAsString");
        public static IECInstance s_ShowAngleArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowAngleArrayAsString");
        /// <summary>
        /// Several field names differ from the strings they pass. Examples are s_SimpleDistanceET
        /// with ShowDistanceValueAsString here, s_FillStructExtendedType with
        /// ElementParams_AreaFillStruct and s_TextStyleStructET with
        /// ElementParams_TextStylesStruct. Search by the string when tracing where a type is
        /// matched.
        /// </summary>
        public static IECInstance s_SimpleDistanceET = MSUI.ECPropertyPane.CreateExtendedType("ShowDistanceValueAsString");
        public static IECInstance s_NonZeroDistanceET = MSUI.ECPropertyPane.CreateExtendedType("ShowNonZeroDistanceValueAsString");
        public static IECInstance s_LineStyleNameExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_LineStyleName");
        public static IECInstance s_LineStyleStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_LineStyleStruct");
        public static IECInstance s_LevelStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_LevelStruct");
        public static IECInstance s_ColorStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_ColorStruct");
        public static IECInstance s_WeightExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_Weight");
        public static IECInstance s_WeightStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_WeightStruct");
        public static IECInstance s_ElementClassNameExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_Class");
        public static IECInstance s_ClassStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_ClassStruct");
        public static IECInstance s_TransparencyStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TransparencyStruct");
        public static IECInstance s_PriorityStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_PriorityStruct");
        public static IECInstance s_AreaModeExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_AreaMode");
        public static IECInstance s_AreaModeStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_AreaModeStruct");
        public static IECInstance s_AreaFillExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_AreaFill");
        public static IECInstance s_CellNameStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_CellNameStruct");
        public static IECInstance s_LevelNameET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_LevelName");
        public static IECInstance s_FillStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_AreaFillStruct");
        public static IECInstance s_FillcolorStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_FillColorStruct");
        /// <summary>
        /// This field has no s_ prefix, unlike its neighbours, so callers must refer to it as
        /// scaleStructExtendedType exactly as spelled.
        /// </summary>
        public static IECInstance scaleStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_ScaleStruct");
        public static IECInstance s_TerminatorStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TerminatorStruct");
        public static IECInstance s_TerminatorScaleStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TerminatorScaleStruct");
        /// <summary>
        /// Some strings here carry no ElementParams_ prefix, such as the Show...AsString names,
        /// NonZeroPointStructType and the DgnElement names. The prefix, or its absence, is part of
        /// the string passed in, so each one must be kept exactly as written.
        /// </summary>
        public static IECInstance s_ShowActivePointArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowActivePointArrayAsString");
        public static IECInstance s_ActivePointStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_ActivePointStruct");
        public static IECInstance s_TextStyleET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TextStyle");
        public static IECInstance s_TextStyleStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TextStylesStruct");
        public static IECInstance s_NodeJustET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TextNodeJustification");
        public static IECInstance s_TextJustET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TextJustification");
        public static IECInstance s_patternCellStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_PatternCellStruct");
        public static IECInstance s_FontNameET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_FontName");
        public static IECInstance s_PatternScaleStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_PatternScaleStruct");
        public static IECInstance s_MaterialStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_MaterialStruct");
        public static IECInstance s_DimStyleStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DimensionStyleStruct");
        public static IECInstance s_DimStyleET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DimensionStyle");
        public static IECInstance s_PatternDeltaStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_PatternDeltaStruct");
        public static IECInstance s_AreaPatAngleStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_AreaPatAngleStruct");
        /// <summary>
        /// ShowPatternAngleArrayAsString, ElementParams_PatternAngleStruct and the nearby
        /// ElementParams_AreaPatAngleStruct produce three separate instances. Each name string
        /// yields its own object, even when the names look related.
        /// </summary>
        public static IECInstance s_ShowPatternAngleArrayAsStringET = MSUI.ECPropertyPane.CreateExtendedType("ShowPatternAngleArrayAsString");
        public static IECInstance s_PatternAngleStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_PatternAngleStruct");
        public static IECInstance s_MlineStyleET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_MlineStyle");
        public static IECInstance s_MlineStyleStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_MlineStyleStruct");
        public static IECInstance s_dsTitleTextET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DSTitleText");
        public static IECInstance s_dsTitleTextStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_TitleTextStyleStruct");
        /// <summary>
        /// The drawing view marker fields pass names built on DSDrawingTitle and
        /// DrawingTitleStyleStruct, so the field names and the strings share no wording.
        /// </summary>
        public static IECInstance s_dsDrawingViewMarkerET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DSDrawingTitle");
        public static IECInstance s_dsDrawingViewMarkerStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DrawingTitleStyleStruct");
        public static IECInstance s_dsDetailCalloutET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DSDetailCallout");
        public static IECInstance s_dsDetailCalloutStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DetailCalloutStyleStruct");
        public static IECInstance s_dsElevCalloutET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DSElevationCallout");
        public static IECInstance s_dsElevCalloutStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_ElevationCalloutStyleStruct");
        public static IECInstance s_dsSectionCallOutET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DSSectionCallout");
        public static IECInstance s_dsSectionCallOutStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_SectionCalloutStyleStruct");
        public static IECInstance s_dsDetailingSymbolStyleET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DSDetailingSymbolStyle");
        public static IECInstance s_dsDetailingSymbolStyeStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_DetailingSymbolStylesStruct");
        public static IECInstance s_PatternIsAnnotationStructET = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_PatternIsAnnotationStruct");
        public static IECInstance s_VariationStructExtendedType = MSUI.ECPropertyPane.CreateExtendedType("ElementParams_VariationStruct");

        /// <summary>
        /// Null until GeneralCategory is first read, and that getter is the only code that assigns
        /// it.
        /// </summary>
        static IECInstance s_GeneralCategory;
        public static IECInstance GeneralCategory
        {
            get
            {
                // Creation happens once. The prompt localized at that moment stays in the cached
                // object for all later reads.
                if (null == s_GeneralCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_General");
                    // 300000 is the largest value passed in this class. It is 100000 above
                    // Linear's 200000 and above every derived value that follows.
                    s_GeneralCategory = MSUI.ECPropertyPane.CreateCategory("General", prompt, null, 300000, true);
                }

                return s_GeneralCategory;
            }
        }

        static IECInstance s_LinearCategory;
        public static IECInstance LinearCategory
        {
            get
            {
                if (null == s_LinearCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ClosedLinear");
                    // The prompt key is CATEGORY_ClosedLinear while the internal name is just
                    // Linear. 200000 is the base that the next eight categories subtract from.
                    s_LinearCategory = MSUI.ECPropertyPane.CreateCategory("Linear", prompt, null, 200000, true);
                  }

                return s_LinearCategory; 
            }
        }
 
        static IECInstance s_TextCategory;
        public static IECInstance TextCategory
        {
            get
            {
                if (null == s_TextCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Text");
                    // 200000 - 1 gives 199999, one below Linear. Each later category subtracts one
                    // more, so no two categories in this class pass the same value.
                    s_TextCategory = MSUI.ECPropertyPane.CreateCategory("Text", prompt, null, (200000 - 1), true);
                    }

                return s_TextCategory;
            }
        }

        static IECInstance s_CellCategory;
        public static IECInstance CellCategory
        {
            get
            {
                if (null == s_CellCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Cell");
                    // Same lazy pattern as above, with 200000 - 2, which is 199998.
                    s_CellCategory = MSUI.ECPropertyPane.CreateCategory("Cell", prompt, null, (200000 - 2), true);
                   }

                return s_CellCategory;
            }
        }

        static IECInstance s_ActivePointCategory;
        public static IECInstance ActivePointCategory
        {
            get
            {
                if (null == s_ActivePointCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ActivePoint");
                    // The internal name ActivePoints is plural while the prompt key
                    // CATEGORY_ActivePoint is singular. The value here is 200000 - 3, which is
                    // 199997.
                    s_ActivePointCategory = MSUI.ECPropertyPane.CreateCategory("ActivePoints", prompt, null, (200000 - (3)), true);
                }

                return s_ActivePointCategory;
            }
        }
        static IECInstance s_PatternCategory;
        public static IECInstance PatternCategory
        {
            get
            {
                if (null == s_PatternCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Pattern");
                    // 200000 - 4 gives 199996. The extra parentheses around the offsets in this
                    // and the following getters do not change the arithmetic.
                    s_PatternCategory = MSUI.ECPropertyPane.CreateCategory("Pattern", prompt, null, (200000 - (4)), true);
                }

                return s_PatternCategory;
            }
        }
        static IECInstance s_MultilineCategory;
        public static IECInstance MultilineCategory
        {
            get
            {
                if (null == s_MultilineCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Multiline");
                    // 200000 - 5 gives 199995 for the Multiline category.
                    s_MultilineCategory = MSUI.ECPropertyPane.CreateCategory("Multiline", prompt, null, (200000 - (5)), true);
                }

                return s_MultilineCategory;
            }
        }
        static IECInstance s_DimensionCategory;
        public static IECInstance DimensionCategory
        {
            get
            {
                if (null == s_DimensionCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Dimension");
                    // 200000 - 6 gives 199994 for the Dimension category.
                    s_DimensionCategory = MSUI.ECPropertyPane.CreateCategory("Dimension", prompt, null, (200000 - (6)), true);
                }

                return s_DimensionCategory;
            }
        }
        static IECInstance s_MaterialCategory;
        public static IECInstance MaterialCategory
        {
            get
            {
                if (null == s_MaterialCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Material");
                    // The internal name Materials is plural while the prompt key CATEGORY_Material
                    // is singular. 200000 - 7 gives 199993.
                    s_MaterialCategory = MSUI.ECPropertyPane.CreateCategory("Materials", prompt, null, (200000 - (7)), true);
                }

                return s_MaterialCategory;
            }
        }
        static IECInstance s_DetailingSymbolsCategory;
        public static IECInstance DetailingSymbolsCategory
        {
            get
            {
                if (null == s_DetailingSymbolsCategory)
                {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_DetailingSymbols");
                    // 200000 - 8 gives 199992, the smallest value in this class. A category added
                    // after this one would need an offset of 9 to keep the values distinct and
                    // continue the descending run.
                    s_DetailingSymbolsCategory = MSUI.ECPropertyPane.CreateCategory("DetailingSymbols", prompt, null, (200000 - (8)), true);
                    }

                return s_DetailingSymbolsCategory;
            }
        }
        #endregion EC ExtendedTypes
        }
    }
