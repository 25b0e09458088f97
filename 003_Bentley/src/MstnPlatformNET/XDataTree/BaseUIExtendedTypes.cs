/*
 * Creates, once per AppDomain, the extended property types and the localized property categories
 * that property-pane editing of tool, task and menu definitions works with. The extended types are
 * public static fields that ECPropertyPane.CreateExtendedType fills when the class is first
 * touched, in the order they are written. Each category is a private static property. On first
 * read it builds its instance from a localized label and a numeric priority, then caches it in a
 * backing field. Category text comes from XDataTreeSessionMgr.GetLocalizedString, so the first
 * read of each category depends on that lookup.
 */
using System;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Holds no instance state, since every member is static. All consumers share the same
    /// IECInstance objects, so a change made to one is seen everywhere.
    /// </summary>
    public class BaseUIExtendedTypes
    {
        /// <summary>
        /// These fields are public and not readonly, so any code can replace one. Their
        /// initializers run once, in textual order, before the class is first used. Every field
        /// below follows the same pattern and differs only in the type name it passes.
        /// </summary>
        public static IECInstance s_NamedToolTypeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_NamedToolType");
        public static IECInstance s_templateRefExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_TemplateRef");
        public static IECInstance s_associateTemplateExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_AssociateTemplate");
        public static IECInstance s_AcceleratorExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_Accelerator");

        /// <summary>
        /// Covers the dimension, task type, layout mode and criteria types. s_UseCriteriaType is
        /// created from a NamedCriteria name, so its field name and type name differ.
        /// </summary>
        public static IECInstance s_DimensionExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_Dimension");
        public static IECInstance s_TaskTypeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_TaskType");
        public static IECInstance s_TaskLayoutModeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_TaskLayoutMode");
        public static IECInstance s_UseCriteriaType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_NamedCriteria");

        /// <summary>
        /// The main tool path, tool path, task path and main task path are four distinct extended
        /// types, not one type shared between them.
        /// </summary>
        public static IECInstance s_ContextMenuPriorityType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_ContextMenuPriority");
        public static IECInstance s_ContextFolderLoadRuleType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_ContextFolderLoadRule");
        public static IECInstance s_MainToolPathPropertyType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_MainToolPath");
        public static IECInstance s_ToolPathExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_ToolPath");
        public static IECInstance s_TaskPathExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_TaskPath");
        public static IECInstance s_MainTaskPathExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_MainTaskPath");
        public static IECInstance s_menuRelativePositionExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_MenuRelativePosition");


        public static IECInstance s_ToolDisplayExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_ToolDisplay");

        /// <summary>
        /// Unlike its neighbours, this type name has no underscore between UserInterface and
        /// DistanceValue; the field uses the string exactly as written.
        /// </summary>
        public static IECInstance s_simpleDistanceET = ECPropertyPane.CreateExtendedType("Ustn_UserInterfaceDistanceValue");

        public static IECInstance s_IconExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_Icon");

        /// <summary>
        /// The dialog item value type and the dialog item value are created as two separate
        /// extended types.
        /// </summary>
        public static IECInstance s_ExpressionExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_Expression");
        public static IECInstance s_DialogItemValueTypeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_DialogItemValueType");
        public static IECInstance s_DialogItemValueExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_DialogItemValue");


        /// <summary>
        /// This is the last group created at class load. The categories that follow are built
        /// lazily, on first read.
        /// </summary>
        public static IECInstance s_SnapModeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_SnapMode");
        public static IECInstance s_IsoPlaneModeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_IsoPlaneMode");
        public static IECInstance s_GridOrientationExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_GridOrientation");
        public static IECInstance s_GridModeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_GridMode");
        public static IECInstance s_CapModeExtendedType = ECPropertyPane.CreateExtendedType("Ustn_UserInterface_CapMode");


        #region Categories

        // 400000
        private static IECInstance s_ProcessingDataCategory;

        /// <summary>
        /// Gets the Processing Data category class. This category is used to hold settings and states used while the application is
        /// in the midst of processing data or actions.
        /// </summary>
        private static IECInstance ProcessingDataCategory
        {
            // On first read this fetches the text, creates the category and stores it in
            // s_ProcessingDataCategory; every later read returns that same instance. The label and
            // short description come from the same key, CATEGORY_ProcessingData, so both show the
            // same text. Its priority, 400000, is the highest of any category in this class.
            get
            {
                if (null == s_ProcessingDataCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ProcessingData");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ProcessingData");

                    // The text is captured at creation, so a change in localized strings after the
                    // first read does not reach this cached category.
                    s_ProcessingDataCategory = ECPropertyPane.CreateCategory("ProcessingData", label, shortDescr, 400000, true);
                }
                return s_ProcessingDataCategory;
            }
        }

        // 399995
        private static IECInstance s_GeneralDataCategory;

        /// <summary>
        /// Gets the General Data category class. This category is used to hold general data while the application is
        /// loading.
        /// </summary>
        private static IECInstance GeneralDataCategory
        {
            // Follows the same lazy pattern, keyed on CATEGORY_General. Its priority, 399995, is
            // five below ProcessingData and above all the tool and task reference categories.
            get
            {
                if (null == s_GeneralDataCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_General");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_General");

                    s_GeneralDataCategory = ECPropertyPane.CreateCategory("General", label, shortDescr, 399995, true);
                }
                return s_GeneralDataCategory;
            }
        }

        // 399980
        private static IECInstance s_ToolRefCategory;

        /// <summary>
        /// Gets the Tool Reference category class. This category is used to hold data that references a MicroStation tool.
        /// </summary>
        private static IECInstance ToolRefCategory
        {
            // Built from CATEGORY_ToolReference on first read. Its priority, 399980, is
            // numerically below both task reference categories (399985) and above AppToolReference
            // (399970).
            get
            {
                if (null == s_ToolRefCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ToolReference");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ToolReference");

                    s_ToolRefCategory = ECPropertyPane.CreateCategory("ToolReference", label, shortDescr, 399980, true);
                }
                return s_ToolRefCategory;
            }
        }

        // 399985
        private static IECInstance s_TaskRefCategory;

        /// <summary>
        /// Gets the Task Reference category class. This category is used to hold data that references a MicroStation task.
        /// </summary>
        private static IECInstance TaskRefCategory
        {
            // Cached in s_TaskRefCategory after the first read. Its priority, 399985, is shared
            // with MainTaskReference, so priority alone sets no order between these two.
            get
            {
                if (null == s_TaskRefCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_TaskReference");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_TaskReference");

                    s_TaskRefCategory = ECPropertyPane.CreateCategory("TaskReference", label, shortDescr, 399985, true);
                }
                return s_TaskRefCategory;
            }
        }

        // 399985
        private static IECInstance s_MainTaskRefCategory;

        /// <summary>
        /// Gets the Main Task Reference category class. This category is used to hold data that references a MicroStation main task.
        /// </summary>
        private static IECInstance MainTaskRefCategory
        {
            // Follows the same steps under key CATEGORY_MainTaskReference and internal name
            // MainTaskReference, with the same 399985 priority as TaskReference.
            get
            {
                if (null == s_MainTaskRefCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_MainTaskReference");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_MainTaskReference");

                    s_MainTaskRefCategory = ECPropertyPane.CreateCategory("MainTaskReference", label, shortDescr, 399985, true);
                }
                return s_MainTaskRefCategory;
            }
        }

        // 399970
        private static IECInstance s_AppToolRefCategory;

        /// <summary>
        /// Gets the App Tool Reference category class. This category is used to hold data that references a MicroStation tool.
        /// </summary>
        private static IECInstance AppToolRefCategory
        {
            // Built from CATEGORY_AppToolReference on first read. Its priority, 399970, is ten
            // below ToolReference and ten above ToolContainer.
            get
            {
                if (null == s_AppToolRefCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_AppToolReference");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_AppToolReference");

                    s_AppToolRefCategory = ECPropertyPane.CreateCategory("AppToolReference", label, shortDescr, 399970, true);
                }
                return s_AppToolRefCategory;
            }
        }

        // 399960
        private static IECInstance s_ToolContainerCategory;

        /// <summary>
        /// Gets the Tool Container category class. This category is used to hold data for a container.
        /// </summary>
        private static IECInstance ToolContainerCategory
        {
            // ToolContainer ends the high band of categories at 399960. Every category after it
            // uses a priority of 198000 or lower.
            get
            {
                if (null == s_ToolContainerCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ToolContainer");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ToolContainer");

                    s_ToolContainerCategory = ECPropertyPane.CreateCategory("ToolContainer", label, shortDescr, 399960, true);
                }
                return s_ToolContainerCategory;
            }
        }

        // 198000
        private static IECInstance s_SettingsCategory;

        /// <summary>
        /// Gets the Settings category class. This category is used to hold settings for individual tools.
        /// </summary>
        private static IECInstance SettingsCategory
        {
            // Settings opens the lower band at 198000, which is 201960 below ToolContainer's
            // 399960, leaving a wide gap between the two bands.
            get
            {
                if (null == s_SettingsCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Settings");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Settings");

                    s_SettingsCategory = ECPropertyPane.CreateCategory("Settings", label, shortDescr, 198000, true);
                }
                return s_SettingsCategory;
            }
        }

        // 197900
        private static IECInstance s_LocksCategory;

        /// <summary>
        /// Gets the Locks category class. This category is used to hold properties that lock values for tools.
        /// </summary>
        private static IECInstance LocksCategory
        {
            // Locks, at 197900, is one hundred below Settings. The lower band runs in steps of 100
            // (198000, 197900, 197800, 197700, 197600, 197500) and then drops to 197200.
            get
            {
                if (null == s_LocksCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Locks");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_Locks");

                    s_LocksCategory = ECPropertyPane.CreateCategory("Locks", label, shortDescr, 197900, true);
                }
                return s_LocksCategory;
            }
        }

        // 197800
        private static IECInstance s_ItemSettingsCategory;

        /// <summary>
        /// Gets the Item Settings category class. This category is used to hold item settings.
        /// </summary>
        private static IECInstance ItemSettingsCategory
        {
            // ItemSettings, at 197800, is created on first read and cached in the same way as
            // Settings and Locks.
            get
            {
                if (null == s_ItemSettingsCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ItemSettings");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_ItemSettings");

                    s_ItemSettingsCategory = ECPropertyPane.CreateCategory("ItemSettings", label, shortDescr, 197800, true);
                }
                return s_ItemSettingsCategory;
            }
        }

        // 197200
        private static IECInstance s_DeleteMenuDataCategory;

        /// <summary>
        /// Gets the Delete Menu Data category class. This category is used to hold data for a delete menu item.
        /// </summary>
        private static IECInstance DeleteMenuDataCategory
        {
            // DeleteMenuData has the lowest priority in the class, 197200, three hundred below
            // MenuModificationData.
            get
            {
                if (null == s_DeleteMenuDataCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_DeleteMenuData");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_DeleteMenuData");

                    s_DeleteMenuDataCategory = ECPropertyPane.CreateCategory("DeleteMenuData", label, shortDescr, 197200, true);
                }
                return s_DeleteMenuDataCategory;
            }
        }

        // 197600
        private static IECInstance s_AppMenuItemDataCategory;

        /// <summary>
        /// Gets the App Menu Item Data category class. This category is used to hold data for an application menu item.
        /// </summary>
        private static IECInstance AppMenuItemDataCategory
        {
            // Uses key CATEGORY_AppMenuItem and internal name AppMenuItem. Its priority, 197600,
            // is one step below AppMenu's 197700, although it is declared before AppMenu.
            get
            {
                if (null == s_AppMenuItemDataCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_AppMenuItem");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_AppMenuItem");

                    s_AppMenuItemDataCategory = ECPropertyPane.CreateCategory("AppMenuItem", label, shortDescr, 197600, true);
                }
                return s_AppMenuItemDataCategory;
            }
        }

        // 197700
        private static IECInstance s_AppMenuDataCategory;

        /// <summary>
        /// Gets the App Menu Data category class. This category is used to hold data for an application menu.
        /// </summary>
        private static IECInstance AppMenuDataCategory
        {
            // AppMenu, at 197700, sits between ItemSettings (197800) and AppMenuItem (197600).
            get
            {
                if (null == s_AppMenuDataCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_AppMenu");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_AppMenu");

                    s_AppMenuDataCategory = ECPropertyPane.CreateCategory("AppMenu", label, shortDescr, 197700, true);
                }
                return s_AppMenuDataCategory;
            }
        }

        //197500
        private static IECInstance s_MenuModDataCategory;

        /// <summary>
        /// Gets the Menu Modification Data category class. This category is used to hold data for an menu modifications.
        /// </summary>
        private static IECInstance MenuModDataCategory
        {
            // MenuModificationData, at 197500, is the last value in the step-of-100 run and sits
            // above DeleteMenuData at 197200.
            get
            {
                if (null == s_MenuModDataCategory)
                {
                    string shortDescr;

                    string label = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_MenuModificationData");
                    shortDescr = XDataTreeSessionMgr.GetLocalizedString("CATEGORY_MenuModificationData");

                    s_MenuModDataCategory = ECPropertyPane.CreateCategory("MenuModificationData", label, shortDescr, 197500, true);
                }
                return s_MenuModDataCategory;
            }
        }

        /// <summary>
        /// Passes the key to XDataTreeSessionMgr.GetLocalizedString and returns its result
        /// unchanged.
        /// </summary>
        private static String GetString(string key)
        {
            return XDataTreeSessionMgr.GetLocalizedString(key);
        }

        #endregion Categories
    }
}
