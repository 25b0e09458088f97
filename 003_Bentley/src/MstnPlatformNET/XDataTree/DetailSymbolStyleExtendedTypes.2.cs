/*
 * Provides the category objects and extended-type objects used for detail symbol style properties
 * in a property pane. Each category property reads its static field. On the first read, while that
 * field is null, it asks XDataTreeSessionMgr for a localized prompt and calls
 * ECPropertyPane.CreateCategory with a fixed internal name, that prompt, null, 100000 and true.
 * Later reads return that same cached instance. The extended-type fields are filled instead by
 * static initializers, through one ECPropertyPane.CreateExtendedType call per name string.
 * Everything is static, so every caller shares these instances.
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
    public class DetailSymbolStyleExtendedTypes
    {
        static string GetString (string key)
            {
            return XDataTreeSessionMgr.GetLocalizedString (key);
            }

        #region EC ExtendedTypes

        /// <summary>
        /// Stays null until TitleTextCategory is first read, and that getter is the only code here
        /// that assigns it.
        /// </summary>
        static IECInstance s_TitleTextCategory;
        public static IECInstance TitleTextCategory
            {
            get
                {
                // The null test makes creation happen once. The prompt is localized at that
                // moment, so a later language change does not alter a category that is already
                // built.
                if (null == s_TitleTextCategory)
                    {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_TitleText");
                    // Every category in this class passes the same 100000 value and true flag.
                    // Only the internal name and the prompt key vary from one category to the
                    // next.
                    s_TitleTextCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_TitleText", prompt, null, 100000, true);
                    }

                return s_TitleTextCategory;
                }
            }

        static IECInstance s_DrawingBoundaryCategory;
        public static IECInstance DrawingBoundaryCategory
            {
            get
                {
                if (null == s_DrawingBoundaryCategory)
                    {
                    // The prompt key says DrawingTitle and the internal name says
                    // DrawingViewCallout, while the property and field say DrawingBoundary. Match
                    // resources by these strings, not by the property name.
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_DrawingTitle");
                    s_DrawingBoundaryCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_DrawingViewCallout", prompt, null, 100000, true);
                    }

                return s_DrawingBoundaryCategory;
                }
            }

        static IECInstance s_SectionCalloutCategory;
        public static IECInstance SectionCalloutCategory
            {
            get
                {
                if (null == s_SectionCalloutCategory)
                    {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_SectionCallout");
                    s_SectionCalloutCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_SectionCallout", prompt, null, 100000, true);
                    }

                return s_SectionCalloutCategory;
                }
            }

        static IECInstance s_ElevationCalloutCategory;
        public static IECInstance ElevationCalloutCategory
            {
            get
                {
                if (null == s_ElevationCalloutCategory)
                    {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_ElevationCallout");
                    s_ElevationCalloutCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_ElevationCallout", prompt, null, 100000, true);
                    }

                return s_ElevationCalloutCategory;
                }
            }

        static IECInstance s_DetailCalloutCategory;
        public static IECInstance DetailCalloutCategory
            {
            get
                {
                if (null == s_DetailCalloutCategory)
                    {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_DetailCallout");
                    s_DetailCalloutCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_DetailCallout", prompt, null, 100000, true);
                    }

                return s_DetailCalloutCategory;
                }
            }

        static IECInstance s_PlanCalloutCategory;
        public static IECInstance PlanCalloutCategory
            {
            get
                {
                if (null == s_PlanCalloutCategory)
                    {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_PlanCallout");
                    s_PlanCalloutCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_PlanCallout", prompt, null, 100000, true);
                    }

                return s_PlanCalloutCategory;
                }
            }

        static IECInstance s_InteriorElevationCategory;
        /// <summary>
        /// The backing field is named s_InteriorElevationCategory, without Callout, even though the
        /// property name includes it.
        /// </summary>
        public static IECInstance InteriorElevationCalloutCategory
            {
            get
                {
                if (null == s_InteriorElevationCategory)
                    {
                    string prompt = XDataTreeSessionMgr.GetLocalizedString ("CATEGORY_InteriorElevationCallout");
                    s_InteriorElevationCategory = MSUI.ECPropertyPane.CreateCategory ("DetailSymbolStyleExtendedTypes_InteriorElevationCallout", prompt, null, 100000, true);
                    }

                return s_InteriorElevationCategory;
                }
            }

        /// <summary>
        /// These public fields are set by static initializers, so their calls run when the class's
        /// static fields are initialized, not on the first read of each field. They are not
        /// readonly, so any code can replace them.
        /// </summary>
        public static IECInstance s_LevelNameExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("Standard_LevelName");
        public static IECInstance s_LineStyleExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("Standard_LineStyleName");
        public static IECInstance s_WeightExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("Standard_Weight");
        public static IECInstance s_DetailCellExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("Standard_DetailCellName");
        public static IECInstance s_ColorExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("Standard_Color");
        /// <summary>
        /// The five DrawingBoundary fields pass names that begin with DrawingTitle. The string, not
        /// the field name, is what reaches CreateExtendedType.
        /// </summary>
        public static IECInstance s_DrawingBoundaryBubbleSideExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("DrawingTitleBubbleSide");
        public static IECInstance s_DrawingBoundaryUnderlineExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("DrawingTitleUnderlineType");
        public static IECInstance s_DrawingBoundaryUnderlineLengthExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("DrawingTitleUnderlineLength");
        public static IECInstance s_DrawingBoundaryUnderlineMarginExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("DrawingTitleUnderlineMargin");
        public static IECInstance s_DrawingBoundaryDisplayStatusExtendedType = MSUI.ECPropertyPane.CreateExtendedType ("DrawingTitleDisplayStatus");
        #endregion EC ExtendedTypes
        }
    }
