/*
 * Holds process-wide static state for the data-tree subsystem: one processor instance per tree
 * kind, a map from handler ID to processor, lists of element-parameter extenders, UI extenders,
 * edit dialogs and context-menu providers, and a native pointer to a file. Callers register
 * extenders and providers, and the session and design-file lifecycle methods then pass each event
 * to every registered extender, element-parameter extenders first and UI extenders second. The
 * refresh and file-closing methods do nothing until Session.Instance reports that graphics are
 * initialized. A handler ID is looked up in the map to find its processor before that processor's
 * edit dialogs are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Bentley.DgnPlatformNET;
using System.Runtime.InteropServices;
using Bentley.ECObjects.UI;
using Bentley.Internal.MstnPlatformNET;
using System.Windows;
using Bentley.DgnPlatformNET.Internal;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    public partial class XDataTreeSessionMgr
        {
        /// <summary>
        /// Native file pointer stored by SetActiveFile and returned unchanged by GetActiveFile. It
        /// is separate from NativeMethods.GetActiveDgnFile, which ElementIsInActiveFile uses.
        /// </summary>
        private static unsafe Bentley.DgnPlatform.DgnFile* s_file = null;
        /// <summary>
        /// Read by GetDataTreesProcessor; a handler ID with no entry resolves to null.
        /// </summary>
        private static Dictionary<uint, DataTreesProcessor> s_DataTreesProcessors = new Dictionary<uint, DataTreesProcessor>();
        private static bool s_Initialized = false;
        private static List<IElementParamsExtender> s_ElementParamExtenders = new List<IElementParamsExtender>();
        private static List<IUIExtender> s_UserInterfaceExtenders = new List<IUIExtender>();
        private static List<IXDataTreeEditDialogs> s_DataTreeEditDialogs = new List<IXDataTreeEditDialogs>();

        /// <summary>
        /// Providers are queried in the order they were added when CollectContextMenuEntries builds
        /// a menu.
        /// </summary>
        private static ECMenuProviderList s_menuProviders = new ECMenuProviderList();

        //*************** data trees management
        public static TemplateDataTreesProcessor s_TemplateDataTrees = new TemplateDataTreesProcessor();
        /// <summary>
        /// Each processor is held in a public static field typed as its concrete class and is also
        /// exposed through a property typed as the DataTreesProcessor base.
        /// </summary>
        public static DataTreesProcessor TemplateDataTrees { get { return s_TemplateDataTrees; } }
        public static ToolBoxDataTreesProcessor s_ToolBoxDataTrees = new ToolBoxDataTreesProcessor();
        public static DataTreesProcessor ToolBoxDataTrees { get { return s_ToolBoxDataTrees; } }
        public static TaskDataTreesProcessor s_TaskDataTrees = new TaskDataTreesProcessor();
        public static DataTreesProcessor TaskDataTrees { get { return s_TaskDataTrees; } }
        public static MainTaskDataTreesProcessor s_MainTaskDataTrees = new MainTaskDataTreesProcessor();
        public static DataTreesProcessor MainTaskDataTrees { get { return s_MainTaskDataTrees; } }
        public static MenuDataTreesProcessor s_MenuDataTrees = new MenuDataTreesProcessor();
        public static DataTreesProcessor MenuDataTrees { get { return s_MenuDataTrees; } }
        public static ContextMenuDataTreesProcessor s_ContextMenuDataTrees = new ContextMenuDataTreesProcessor();
        public static DataTreesProcessor ContextMenuDataTrees { get { return s_ContextMenuDataTrees; } }
        public static ExplorerContextMenuDataTreesProcessor s_ExplorerContextMenuDataTrees = new ExplorerContextMenuDataTreesProcessor();
        public static DataTreesProcessor ExplorerContextMenuDataTrees { get { return s_ExplorerContextMenuDataTrees; } }
        public static MiniToolbarDataTreesProcessor s_MiniToolbarDataTrees = new MiniToolbarDataTreesProcessor();
        public static DataTreesProcessor MiniToolbarDataTrees { get { return s_MiniToolbarDataTrees; } }
        public static DetailingSymbolStyleDataTreesProcessor s_DetailingSymbolStylesDataTrees = new DetailingSymbolStyleDataTreesProcessor();
        public static DataTreesProcessor DetailingSymbolStyleDataTrees { get { return s_DetailingSymbolStylesDataTrees; } }
        public static ViewPopupMenuDataTreesProcessor s_ViewPopupMenuDataTrees = new ViewPopupMenuDataTreesProcessor();
        public static DataTreesProcessor ViewPopupMenuDataTrees { get { return s_ViewPopupMenuDataTrees; } }
        public static TentativePopupMenuDataTreesProcessor s_TentativePopupMenuDataTrees = new TentativePopupMenuDataTreesProcessor();
        public static DataTreesProcessor TentativePopupMenuDataTrees { get { return s_TentativePopupMenuDataTrees; } }
        public static ECReportDataTreesProcessor s_ECReportDataTrees = new ECReportDataTreesProcessor();
        public static DataTreesProcessor ECReportDataTrees { get { return s_ECReportDataTrees; } }
              
        // key = XExtended data handler ID.
        public static Dictionary<uint, DataTreesProcessor> DataTreesProcessors { get { return s_DataTreesProcessors; } }
        public static List<IXDataTreeEditDialogs> XDataTreeEditDialogs { get { return s_DataTreeEditDialogs; } }
        public static ECMenuProviderList MenuProviders { get { return s_menuProviders; } }


        public static bool TreatActiveModelAs3d
            {
            get
                {
                unsafe
                    {
                    var modelRef = NativeMethods.GetActiveModelRef();
                    // Gives false when there is no active model reference, instead of asking
                    // native code about a null model.
                    return (null != modelRef) ? NativeMethods.ModelRefIs3d(modelRef) : false;
                    }
                }
            }

        internal static unsafe Bentley.DgnPlatform.DgnFile* GetActiveFile()
            {
            return s_file;
            }

        /// <summary>
        /// Only stores the pointer; GetActiveFile returns whatever was last set here, and null
        /// before the first call.
        /// </summary>
        internal static unsafe void SetActiveFile (Bentley.DgnPlatform.DgnFile* file)
            {
            s_file = file;
            }
        //***********************************************************************************
        public static void RefreshExternalData(uint handlerIdToProcess)
            {
            // Before graphics are initialized this does nothing. Otherwise it wraps the single ID
            // in a one-element list and calls the list overload.
            if (Session.Instance.IsGraphicsInitialized)
                {
                var handlerIdsToProcess = new List<uint>(1) { handlerIdToProcess };
                RefreshExternalData(handlerIdsToProcess);
                }
            }

        public static void PrepareToCloseFile()
            {
            if (Session.Instance.IsGraphicsInitialized)
                {
                // Lets each registered edit dialog react before the design file closes, in
                // registration order.
                foreach (var iter in s_DataTreeEditDialogs)
                    {
                    iter.DesignFileClosing();
                    }
                }
            }
        
        public static DataTreesProcessor GetDataTreesProcessor(uint handlerId)
            {
            // Does two lookups in the dictionary and returns null for an unregistered ID instead
            // of throwing.
            if (s_DataTreesProcessors.ContainsKey(handlerId))
                {
                return s_DataTreesProcessors[handlerId];
                }
            else
                {
                return null;
                }
            }

        public static string GetLocalizedString(string key)
            {
            return I18N.GetString(key);
            }


        public static void AddContextMenuProvider(IECContextMenuProvider menuProvider)
            {
            s_menuProviders.Add(menuProvider);
            }


        public static void CollectContextMenuEntries(System.Windows.Forms.Menu.MenuItemCollection menuItems, string requestor, Object control)
            {
            IECContextMenuEntry[] internalMenuEntries;

            ContextMenuEntryArray MenuEntries = new ContextMenuEntryArray();

            // Each provider receives the entries gathered so far as its last argument, so
            // providers later in the list can see what earlier ones added.
            foreach (IECContextMenuProvider iter in  s_menuProviders)
                {
                // because this logic is processing propertied and PropertyGrid is the right control to process.
                internalMenuEntries = iter.GetMenuItems(requestor, "PropertyGrid", false, null, null, null, null, control, MenuEntries);
                if (null != internalMenuEntries)
                    {
                    for (int j = 0; j < internalMenuEntries.Length; j++)
                        {
                        // Inserting at Count appends, which keeps entries grouped by provider in
                        // registration order.
                        MenuEntries.Insert(MenuEntries.Count, internalMenuEntries[j]);
                        }
                    }
                }
            // Turns the combined entry array into items in the caller's Windows Forms menu
            // collection.
            Bentley.ECObjects.UI.MultiPropertyGrid.ContextMenuUtils.CreateCollectedMenuEntries(MenuEntries, menuItems);
            }

        public static unsafe bool ElementRefIsEffectivelyLocked(Bentley.DgnPlatform.DgnModelRef* modelRef, Bentley.DgnPlatform.ElementRefBase* elemRef, bool checkChildren)
            {
            // Prefers the effectively-locked query, falls back to the plain locked query when only
            // that capability is enabled, and reports unlocked when neither capability is enabled.
            if (NativeMethods.mdlCapability_isEnabled((uint) NativeMethods.MDLCAPABILITY.ELEMENTREF_isEffectivelyLocked))
                {
                return NativeMethods.mdlElementRef_isEffectivelyLocked(modelRef, elemRef, checkChildren);
                }
            else if (NativeMethods.mdlCapability_isEnabled((uint)NativeMethods.MDLCAPABILITY.ELEMENTREF_isLocked))
                {
                return NativeMethods.mdlElementRef_isLocked(modelRef, elemRef, checkChildren);
                }

            return false;
            }

        public static unsafe bool ElementIsInActiveFile(IntPtr elemRefPtr)
            {
            // Compares the element's file with the active DGN file by pointer identity.
            return NativeMethods.elementRef_getDgnFileObj((Bentley.DgnPlatform.ElementRefBase*)elemRefPtr) == NativeMethods.GetActiveDgnFile();
            }

        public static List<IElementParamsExtender> ElementParamsExtenders
            {
            get { return s_ElementParamExtenders; }
            }

        public static List<IUIExtender> UserInterfaceExtenders
            {
            get { return s_UserInterfaceExtenders; }
            }

        public static void AddElementParamsExtender(IElementParamsExtender extender)
            {
            // Extenders are unique by ClassName, and this comparison is ordinal and
            // case-sensitive. A second extender with the same class name is silently ignored, and
            // the first one registered stays.
            if (null == GetElementParamsExtenderByClassName(extender.ClassName))
                {
                s_ElementParamExtenders.Add(extender);
                }
            }

        public static void AddUIExtender(IUIExtender extender)
            {
            // Same uniqueness rule as AddElementParamsExtender: a UI extender whose ClassName is
            // already registered is ignored.
            if (null == GetUIExtenderByClassName(extender.ClassName))
                {
                s_UserInterfaceExtenders.Add(extender);
                }
            }

        public static IElementParamsExtender GetElementParamsExtenderByClassName(string className)
            {
            foreach (var ext in s_ElementParamExtenders)
                {
                // Returns the first extender in registration order whose ClassName matches
                // exactly; a null className never matches, so the result is null.
                if (ext.ClassName.Equals(className))
                    {
                    return ext;
                    }
                }
            return null;
            }

        public static IUIExtender GetUIExtenderByClassName(string className)
            {
            foreach (var ext in s_UserInterfaceExtenders)
                {
                if (ext.ClassName.Equals(className))
                    {
                    return ext;
                    }
                }
            return null;
            }

        /// <summary>
        /// Shutdown goes to element-parameter extenders first, then to UI extenders, each list in
        /// registration order.
        /// </summary>
        public static void InformExtendersOfShutdown()
            {
            foreach (var extender in s_ElementParamExtenders)
                {
                extender.SessionShutdown();
                }
            foreach (var extender in s_UserInterfaceExtenders)
                {
                extender.SessionShutdown();
                }
            }

        /// <summary>
        /// The flag is marshalled as a one-byte bool for native callers; each extender receives the
        /// same value, in the same order as the shutdown notice.
        /// </summary>
        public static void InformExtendersOfDesignFileEvent ([MarshalAs (UnmanagedType.U1)] bool designFileOpened)
            {
            foreach (var extender in s_ElementParamExtenders)
                {
                extender.HandleNewDesignFileEvent(designFileOpened);
                }
            foreach (var extender in s_UserInterfaceExtenders)
                {
                extender.HandleNewDesignFileEvent(designFileOpened);
                }
            }


        /// <summary>
        /// Startup uses the same order as shutdown: element-parameter extenders first, then UI
        /// extenders.
        /// </summary>
        public static void InformExtendersOfStartup()
            {
            foreach (var extender in s_ElementParamExtenders)
                {
                extender.SessionStart();
                }
            foreach (var extender in s_UserInterfaceExtenders)
                {
                extender.SessionStart();
                }
            }


        /// <summary>
        /// Despite its name, this refreshes only the menu data trees, by passing their handler ID
        /// to RefreshExternalData.
        /// </summary>
        public static void RefreshAllSessionBasedData()
            {
            if (Session.Instance.IsGraphicsInitialized)
                {
                RefreshExternalData(s_MenuDataTrees.HandlerID);
                }
            }


        public static void RefreshEditDialog(DataTreesProcessor dataTreeProcessor)
            {
            // Does nothing for a null processor, so the handler-ID overload quietly ignores
            // unregistered IDs.
            if (Session.Instance.IsGraphicsInitialized && null != dataTreeProcessor)
                {
                foreach (var iter in s_DataTreeEditDialogs)
                    {
                    // For each dialog, pending property-grid change handling for this processor is
                    // cleared before its tree data is reloaded.
                    iter.ClearPropertyGridInstanceChangeProcessing(dataTreeProcessor);
                    iter.RefreshTreeData(dataTreeProcessor);
                    }
                }
            }

        public static void RefreshEditDialog(uint handlerIdToProcess)
            {
            if (Session.Instance.IsGraphicsInitialized)
                {
                // Resolves the ID to its processor; an unregistered ID gives null, which the other
                // overload ignores.
                RefreshEditDialog(XDataTreeSessionMgr.GetDataTreesProcessor(handlerIdToProcess));
                }
            }
        }
    }
