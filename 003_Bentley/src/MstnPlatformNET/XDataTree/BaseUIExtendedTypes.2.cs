/*
 * Holds the property pane categories and extended types used by the user interface customization
 * editor, all as static IECInstance values. The extended types are built eagerly by static field
 * initializers through ECPropertyPane.CreateExtendedType when the class is first touched. The
 * categories are built lazily: each private static property checks its backing field and, on the
 * first read, calls CreateCategory. That method fetches a localized string through
 * XDataTreeSessionMgr and passes it, with a name and a priority, to ECPropertyPane.CreateCategory.
 * The cached instance is returned on every later read.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Property pane categories and extended types used by the user interface customization editor
    /// </summary>
    public class BaseUIExtendedTypes
    {
        #region Private Members
        /// <summary>
        /// Each category field stays null until its matching property is first read, and then holds
        /// the one instance that property returns from then on.
        /// </summary>
        private static IECInstance s_ProcessingDataCategory;
        private static IECInstance s_GeneralDataCategory;
        private static IECInstance s_ToolRefCategory;
        private static IECInstance s_TaskRefCategory;
        private static IECInstance s_MainTaskRefCategory;
        private static IECInstance s_AppToolRefCategory;
        private static IECInstance s_ToolContainerCategory;
        private static IECInstance s_SettingsCategory;
        private static IECInstance s_LocksCategory;
        private static IECInstance s_ItemSettingsCategory;
        private static IECInstance s_DeleteMenuDataCategory;
        private static IECInstance s_AppMenuItemDataCategory;
        private static IECInstance s_AppMenuDataCategory;
        private static IECInstance s_MenuModDataCategory;
        #endregion

        #region Public Extended Types
        /// <summary>
        /// These initializers run once, at type initialization, before any static member is used.
        /// The fields are public and not readonly, so any code can replace an instance, and readers
        /// get whatever was last assigned.
        /// </summary>
        public static IECInstance s_NamedToolTypeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_NamedToolType");
        public static IECInstance s_templateRefExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_TemplateRef");
        public static IECInstance s_associateTemplateExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_AssociateTemplate");
        public static IECInstance s_AcceleratorExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_Accelerator");
        public static IECInstance s_DimensionExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_Dimension");
        public static IECInstance s_TaskTypeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_TaskType");
        public static IECInstance s_TaskLayoutModeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_TaskLayoutMode");
        public static IECInstance s_UseCriteriaType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_NamedCriteria");
        public static IECInstance s_ContextMenuPriorityType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_ContextMenuPriority");
        public static IECInstance s_ContextFolderLoadRuleType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_ContextFolderLoadRule");
        public static IECInstance s_MainToolPathPropertyType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_MainToolPath");
        public static IECInstance s_ToolPathExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_ToolPath");
        public static IECInstance s_TaskPathExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_TaskPath");
        public static IECInstance s_MainTaskPathExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_MainTaskPath");
        public static IECInstance s_menuRelativePositionExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_MenuRelativePosition");
        public static IECInstance s_ToolDisplayExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_ToolDisplay");
        /// <summary>
        /// The name string is passed to CreateExtendedType exactly as written here.
        /// </summary>
        public static IECInstance s_simpleDistanceET = ECPropertyPane.CreateExtendedType ("Ustn_UserInterfaceDistanceValue");
        public static IECInstance s_IconExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_Icon");
        public static IECInstance s_ExpressionExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_Expression");
        public static IECInstance s_DialogItemValueTypeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_DialogItemValueType");
        public static IECInstance s_DialogItemValueExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_DialogItemValue");
        public static IECInstance s_SnapModeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_SnapMode");
        public static IECInstance s_IsoPlaneModeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_IsoPlaneMode");
        public static IECInstance s_GridOrientationExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_GridOrientation");
        public static IECInstance s_GridModeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_GridMode");
        public static IECInstance s_CapModeExtendedType = ECPropertyPane.CreateExtendedType ("Ustn_UserInterface_CapMode");
        #endregion

        #region Constructor
        /// <summary>
        /// Every member is static, so an instance carries no state and constructing one changes
        /// nothing.
        /// </summary>
        public BaseUIExtendedTypes ()
        {
        }
        #endregion

        #region Private Static Methods
        /// <summary>
        /// Forwards the key unchanged to XDataTreeSessionMgr.GetLocalizedString and returns its
        /// result as is.
        /// </summary>
        private static string GetString (string key)
        {
            return XDataTreeSessionMgr.GetLocalizedString (key);
        }

        /// <summary>
        /// Create a property pane category whose label and description come from the localized string for the key
        /// </summary>
        private static IECInstance CreateCategory (string name, string key, int priority)
        {
            // The same key is looked up twice, so the description and the display label are the
            // same localized text.
            string description = GetString (key);
            string displayLabel = GetString (key);
            // The priority from the caller is passed straight through. The categories defined
            // below use two bands, 399960 to 400000 for data and reference groups and 197200 to
            // 198000 for settings and menu groups.
            return ECPropertyPane.CreateCategory (name, displayLabel, description, priority, true);
        }
        #endregion

        #region Private Static Properties
        /// <summary>
        /// Lazy getter: on the first read the field is null, so CreateCategory("ProcessingData",
        /// "CATEGORY_ProcessingData", 400000) runs and its result is stored. Later reads skip
        /// creation, so the localized text is fixed at the moment of that first read. At 400000
        /// this has the highest priority of all the categories here.
        /// </summary>
        private static IECInstance ProcessingDataCategory
        {
            get
            {
                if (null == s_ProcessingDataCategory)
                    s_ProcessingDataCategory = CreateCategory ("ProcessingData", "CATEGORY_ProcessingData", 400000);
                return s_ProcessingDataCategory;
            }
        }

        /// <summary>
        /// Same lazy pattern, with priority 399995, which is 5 below ProcessingData.
        /// </summary>
        private static IECInstance GeneralDataCategory
        {
            get
            {
                if (null == s_GeneralDataCategory)
                    s_GeneralDataCategory = CreateCategory ("General", "CATEGORY_General", 399995);
                return s_GeneralDataCategory;
            }
        }

        /// <summary>
        /// Priority 399980 is lower than TaskReference's 399985, even though this property is
        /// declared before it.
        /// </summary>
        private static IECInstance ToolRefCategory
        {
            get
            {
                if (null == s_ToolRefCategory)
                    s_ToolRefCategory = CreateCategory ("ToolReference", "CATEGORY_ToolReference", 399980);
                return s_ToolRefCategory;
            }
        }

        /// <summary>
        /// Shares priority 399985 with MainTaskReference, so priority alone does not separate these
        /// two categories.
        /// </summary>
        private static IECInstance TaskRefCategory
        {
            get
            {
                if (null == s_TaskRefCategory)
                    s_TaskRefCategory = CreateCategory ("TaskReference", "CATEGORY_TaskReference", 399985);
                return s_TaskRefCategory;
            }
        }

        /// <summary>
        /// Uses the same 399985 value as TaskReference, with its own name and localization key.
        /// </summary>
        private static IECInstance MainTaskRefCategory
        {
            get
            {
                if (null == s_MainTaskRefCategory)
                    s_MainTaskRefCategory = CreateCategory ("MainTaskReference", "CATEGORY_MainTaskReference", 399985);
                return s_MainTaskRefCategory;
            }
        }

        /// <summary>
        /// Priority 399970, placed between ToolReference (399980) and ToolContainer (399960).
        /// </summary>
        private static IECInstance AppToolRefCategory
        {
            get
            {
                if (null == s_AppToolRefCategory)
                    s_AppToolRefCategory = CreateCategory ("AppToolReference", "CATEGORY_AppToolReference", 399970);
                return s_AppToolRefCategory;
            }
        }

        /// <summary>
        /// Priority 399960 is the lowest value in the upper band that starts at 400000.
        /// </summary>
        private static IECInstance ToolContainerCategory
        {
            get
            {
                if (null == s_ToolContainerCategory)
                    s_ToolContainerCategory = CreateCategory ("ToolContainer", "CATEGORY_ToolContainer", 399960);
                return s_ToolContainerCategory;
            }
        }

        /// <summary>
        /// Starts the lower band at 198000, roughly half of the upper band's values.
        /// </summary>
        private static IECInstance SettingsCategory
        {
            get
            {
                if (null == s_SettingsCategory)
                    s_SettingsCategory = CreateCategory ("Settings", "CATEGORY_Settings", 198000);
                return s_SettingsCategory;
            }
        }

        /// <summary>
        /// Priority 197900, 100 below Settings.
        /// </summary>
        private static IECInstance LocksCategory
        {
            get
            {
                if (null == s_LocksCategory)
                    s_LocksCategory = CreateCategory ("Locks", "CATEGORY_Locks", 197900);
                return s_LocksCategory;
            }
        }

        /// <summary>
        /// Priority 197800, continuing the steps of 100 down from Settings.
        /// </summary>
        private static IECInstance ItemSettingsCategory
        {
            get
            {
                if (null == s_ItemSettingsCategory)
                    s_ItemSettingsCategory = CreateCategory ("ItemSettings", "CATEGORY_ItemSettings", 197800);
                return s_ItemSettingsCategory;
            }
        }

        /// <summary>
        /// Priority 197200 is the lowest of all the categories here, below MenuModificationData's
        /// 197500.
        /// </summary>
        private static IECInstance DeleteMenuDataCategory
        {
            get
            {
                if (null == s_DeleteMenuDataCategory)
                    s_DeleteMenuDataCategory = CreateCategory ("DeleteMenuData", "CATEGORY_DeleteMenuData", 197200);
                return s_DeleteMenuDataCategory;
            }
        }

        /// <summary>
        /// Priority 197600 is below AppMenu's 197700, although this property is declared first.
        /// </summary>
        private static IECInstance AppMenuItemDataCategory
        {
            get
            {
                if (null == s_AppMenuItemDataCategory)
                    s_AppMenuItemDataCategory = CreateCategory ("AppMenuItem", "CATEGORY_AppMenuItem", 197600);
                return s_AppMenuItemDataCategory;
            }
        }

        /// <summary>
        /// Priority 197700 sits between ItemSettings (197800) and AppMenuItem (197600).
        /// </summary>
        private static IECInstance AppMenuDataCategory
        {
            get
            {
                if (null == s_AppMenuDataCategory)
                    s_AppMenuDataCategory = CreateCategory ("AppMenu", "CATEGORY_AppMenu", 197700);
                return s_AppMenuDataCategory;
            }
        }

        /// <summary>
        /// Name "MenuModificationData" and key "CATEGORY_MenuModificationData" are written out in
        /// full, and the priority is 197500.
        /// </summary>
        private static IECInstance MenuModDataCategory
        {
            get
            {
                if (null == s_MenuModDataCategory)
                    s_MenuModDataCategory = CreateCategory ("MenuModificationData", "CATEGORY_MenuModificationData", 197500);
                return s_MenuModDataCategory;
            }
        }
        #endregion
    }
}
