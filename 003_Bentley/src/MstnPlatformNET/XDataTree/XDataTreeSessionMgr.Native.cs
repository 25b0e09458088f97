/*
 * Members the XDataTree session manager's callers use that its file does not hold: starting it
 * (every processor registered under its handler id, and the customization and detailing symbol style
 * context menu providers registered), refreshing the data of some handlers, and the
 * interface of the dialogs that edit data trees.
 */
using System.Collections.Generic;
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public partial class XDataTreeSessionMgr
    {
        /// <summary>Registers every data tree processor under its handler id, and the context menu providers of the customization and style grids.</summary>
        public static void Initialize()
        {
            DataTreesProcessor[] processors = { s_TemplateDataTrees, s_ToolBoxDataTrees, s_TaskDataTrees, s_MainTaskDataTrees, s_MenuDataTrees,
                s_ContextMenuDataTrees, s_ExplorerContextMenuDataTrees, s_MiniToolbarDataTrees, s_DetailingSymbolStylesDataTrees,
                s_ViewPopupMenuDataTrees, s_TentativePopupMenuDataTrees, s_ECReportDataTrees };
            foreach (DataTreesProcessor processor in processors)
                s_DataTreesProcessors[processor.HandlerID] = processor;
            AddContextMenuProvider(new BaseUIMenuProvider());
            AddContextMenuProvider(new DetailSymbolMenuProvider());
            s_Initialized = true;
        }

        /// <summary>The data of these handlers changed outside the dialogs: each one's edit dialogs show it again.</summary>
        public static void RefreshExternalData(List<uint> handlerIdsToProcess)
        {
            foreach (uint handlerId in handlerIdsToProcess)
                RefreshEditDialog(GetDataTreesProcessor(handlerId));
        }
    }

    /// <summary>A dialog that edits data trees.</summary>
    public interface IXDataTreeEditDialogs
    {
        void DesignFileClosing();
        void ClearPropertyGridInstanceChangeProcessing(DataTreesProcessor dataTreeProcessor);
        void RefreshTreeData(DataTreesProcessor dataTreeProcessor);
        void RefreshPropertyGridData(DataTreesProcessor dataTreeProcessor);
        void SelectNodeToEdit(XDataTreeNode node);
    }
}
