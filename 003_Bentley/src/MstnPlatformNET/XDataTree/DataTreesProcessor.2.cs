using System;
using System.Collections.Generic;
using Bentley.MstnPlatformNET;
using System.Runtime.InteropServices;
using Bentley.DgnPlatform;
using Bentley.MstnPlatform;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.Internal.MstnPlatformNET;
using Bentley.Internal.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>Base class for creating Data Tree Processors</summary>
    public abstract partial class DataTreesProcessor 
    {
        internal abstract unsafe IXDataTreesProcessor* GetIXDataTreesProcessor();

        #region Members that a sub-class may need to override

        /// <summary>File list of the Data Tree Processor</summary>
        /// <remarks>Override this only if you need to specify different DgnLibs or if you don't want the active file in the list.</remarks>
        public virtual FileNameList FileList
            {
            get
                {
                FileNameList returnList = new FileNameList();
                if (SearchActiveFile)
                    {
                    string activeFileName = Bentley.MstnPlatformNET.Session.Instance.GetActiveFileName();
                    FileName activeFile = returnList.FindByName(activeFileName);
                    if (null == activeFile)
                        {
                        returnList.Insert(0, new FileName(Bentley.MstnPlatformNET.Session.Instance.GetActiveFileName()));
                        }
                    }
                returnList.LoadUsingDgnLibSelector(AllDgnLibrarySelectors);
                return returnList;
                }
            }
        /// <summary>File list of the Data Tree Processor</summary>
        public virtual FileNameList DgnLibFileList
            {
            get
                {
                FileNameList returnList = new FileNameList();
                returnList.LoadUsingDgnLibSelector(AllDgnLibrarySelectors);
                return returnList;
                }
            }
        /// <summary>File list of the Data Tree Processor</summary>
        public virtual FileNameList ApplicationDgnLibFileList
            {
            get
                {
                FileNameList returnList = new FileNameList();
                  returnList.LoadUsingDgnLibSelector(SystemDgnLibrarySelector);
                return returnList;
                }
            }
        /// <summary>File list of the Data Tree Processor</summary>
        public virtual FileNameList UserDgnLibFileList
            {
            get
                {
                FileNameList returnList = new FileNameList();
                returnList.LoadUsingDgnLibSelector(DgnLibrarySelector);
                return returnList;
                }
            }

        /// <summary>Override if you want the data tree processor to be able to refresh the MSCurrentNode data type Variable.</summary>
        public virtual bool UndoRedoRequiresCacheReload
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return this.m_UndoRedoRequiresCacheReload; }
            }

        /// <summary>Override if you want the data tree processor to be able to refresh UI pertaining to XTool data in an active XTool.</summary>
        public virtual bool UndoRedoRequiresUIRefresh
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return this.m_UndoRedoRequiresUIRefresh; }
            }

        /// <summary>Set to false on a data tree procssor that needs its own file.</summary>
        public virtual bool AllowVirtualFiles
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return true; }
            }

        /// <summary>PathSeparator for the data tree processor.</summary>
        public virtual string PathSeparator
            {
            get  { return @"\"; }
            }

        /// <summary>Set to true to indicate that this data tree processor can save XML files with the Customization dialog.</summary>
        public virtual bool ShowInCustomizeDialog
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return true; }
            }

        /// <summary>Data tree processor flags, can be used to greatly constrain what gets processed with ReadDataTree and WriteDataTree</summary>
        public virtual DataTreeProcessorFlags Flags
            {
            get  { return DataTreeProcessorFlags.AllowEverything; }
            }

        #endregion

        #region Methods that getting components from XDataTree

        /// <summary>Find node based on the path and file</summary>
        /// <param name="templatePath">Path to the node</param>
        /// <param name="dgnfile">DgnFile of the node</param>
        public unsafe Bentley.DgnPlatformNET.XDataTree.XDataTreeNode FindNodeByPath
            (
            string templatePath,
            Bentley.DgnPlatformNET.DgnFile dgnfile
            )
            {
            if (null == dgnfile)
                return FindNodeByPath(templatePath, (Bentley.DgnPlatform.DgnFile*)0);

            IntPtr nativefile = dgnfile.GetNative();
            return FindNodeByPath(templatePath, (Bentley.DgnPlatform.DgnFile*)nativefile.ToPointer());
            }

        /// <summary>Find node based on element ID and file</summary>
        /// <param name="elementId">Element ID of node</param>
        /// <param name="dgnfile">DgnFile containing the element</param>
        public unsafe Bentley.DgnPlatformNET.XDataTree.XDataTreeNode FindNodeByElementID
            (
            UInt64 elementId,
            Bentley.DgnPlatformNET.DgnFile dgnfile
            )
            {
            if (null == dgnfile || 0 == elementId)
                {
                return null;
                }
            IntPtr nativeFile = dgnfile.GetNative();
            return FindNodeByElementID(elementId, (Bentley.DgnPlatform.DgnFile*)nativeFile.ToPointer());
            }

        /// <summary>Get the root node of the XML in the input file</summary>
        /// <param name="dgnfile">File to which contains XML.</param>
        public unsafe XDataTreeRootNodesCollection GetRootNodeCollectionByFile(Bentley.DgnPlatformNET.DgnFile dgnfile)
            {
            if (null == dgnfile)
                {
                return new XDataTreeRootNodesCollection(HandlerID);
                }
            else
                {
                IntPtr nativeFile = dgnfile.GetNative();
                return new XDataTreeRootNodesCollection((Bentley.DgnPlatform.DgnFile*)nativeFile.ToPointer(), HandlerID);
                }
            }

        /// <summary>
        /// Gets a system reserved <see cref="XDataTreeRootNodesCollection"/> for a specified name and dataTreeUser.
        /// </summary>
        /// <param name="name">reserved keyword(name) for the collection.</param>
        /// <returns>a system reserved <see cref="XDataTreeRootNodesCollection"/>.</returns>
        public XDataTreeRootNodesCollection GetRootNodeCollectionByName(string name)
            {
            return new XDataTreeRootNodesCollection(name, HandlerID);
            }

        /// <summary>Get the list of root nodes for current File List. By default, File List containes only the active file. </summary>
        public XDataTreeRootNodesCollection GetRootNodeCollection()
            {
            return new XDataTreeRootNodesCollection(HandlerID);
            }

        #endregion
        #region Overrides for ProcessorBase to deal with Undo/Redo
        internal virtual unsafe void OnUndoRedoFinished(std.nm* minorIdsOfDataTreesProcessed,
            [MarshalAs(UnmanagedType.U1)]
            bool isUndo)
            {
            XDataTreesProcessor.OnUndoRedoFinished(minorIdsOfDataTreesProcessed);
            }
        /// <summary>
        /// Made this internal as we need to see if a user actually should use this.
        /// </summary>
        internal virtual unsafe void OnUndoRedo(Bentley.DgnPlatform.ElementHandle* elementAfterUndoRedo, Bentley.DgnPlatform.ElementHandle* elementBeforeUndoRedo,
            global::Bentley.DgnPlatform.ChangeTrackAction changeTrackAction,
            [MarshalAs(UnmanagedType.U1)]
            bool isUndo,
            Bentley.DgnPlatform.ChangeTrackSource changeTrackSource)
            {
            m_UndoRedoRequiresCacheReload = true;
            m_UndoRedoRequiresUIRefresh = true;
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #region TemplateDataTreesProcessor
    /// <summary>Base class for creating Data Tree Processor for Templates</summary>
    public partial class TemplateDataTreesProcessor : DataTreesProcessor
        {
        /// <summary>Template Processor does not support virtual files.</summary>
        public override bool AllowVirtualFiles
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region MainTaskDataTreesProcessor
    /// <summary>Class for creating Data Tree Processor for MainTasks</summary>
    public partial class MainTaskDataTreesProcessor : DataTreesProcessor
        {
        #region Overrides for SubClass to deal with Undo/Redo
        /// <summary>Handles the end of an undo/redo operation.</summary>
        internal override unsafe void OnUndoRedoFinished(std.nm* minorIdsOfDataTreesProcessed,
            [MarshalAs(UnmanagedType.U1)]
            bool isUndo)
            {
            XDataTreesProcessor.OnUndoRedoFinished(minorIdsOfDataTreesProcessed);
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region TaskDataTreesProcessor
    /// <summary>Class for creating Data Tree Processor for Tasks</summary>
    public partial class TaskDataTreesProcessor : DataTreesProcessor
        {
        #region Overrides for SubClass to deal with Undo/Redo

        /// <summary>Handles the end of an undo/redo operation.</summary>
        internal override unsafe void OnUndoRedoFinished(std.nm* minorIdsOfDataTreesProcessed,
            [MarshalAs(UnmanagedType.U1)]
            bool isUndo)
            {
            XDataTreesProcessor.OnUndoRedoFinished(minorIdsOfDataTreesProcessed);
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region ToolBoxDataTreesProcessor
    /// <summary>Data Tree Processor for toolbox</summary>
    public partial class ToolBoxDataTreesProcessor : DataTreesProcessor
        {
        /// <summary>Handles the end of an undo/redo operation.</summary>
        internal override unsafe void OnUndoRedoFinished(std.nm* minorIdsOfDataTreesProcessed,
            [MarshalAs(UnmanagedType.U1)]
            bool isUndo)
            {
            XDataTreesProcessor.OnUndoRedoFinished(minorIdsOfDataTreesProcessed);
            }

        }
    #endregion


    #region MenuDataTreesProcessor
    /// <summary>Data Tree Processor for Menus</summary>
    public partial class MenuDataTreesProcessor : DataTreesProcessor
        {
        #region Menu specific overrides

        /// <summary>Data Tree Processor for menus does not show up in customization UI.</summary>
        public override bool ShowInCustomizeDialog
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region MiniToolbarDataTreesProcessor
    /// <summary>Data Tree Processor for Mini Toolbars</summary>
    public partial class MiniToolbarDataTreesProcessor : DataTreesProcessor
        {
        #region PopUp menu specific overrides

        /// <summary>MiniToolbar cannot read or write.</summary>
        public override DataTreeProcessorFlags Flags
            {
            get { return DataTreeProcessorFlags.AllowNothing; }
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region DetailingSymbolStyleDataTreesProcessor
    /// <summary>Data Tree Processor for Detailing Symbol Styles</summary>
    public partial class DetailingSymbolStyleDataTreesProcessor : DataTreesProcessor
        {
        #region Detailing symbol style specific overrides

        /// <summary>Detailing Symbol Style Data Tree Processor does not support virtual files.</summary>
        public override bool AllowVirtualFiles
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region ECReportDataTreesProcessor
    /// <summary>Data Tree Processor for EC Report</summary>
    public partial class ECReportDataTreesProcessor : DataTreesProcessor
        {
        #region Report specific overrides

        /// <summary>EC Report Data Tree Processor does not support virtual files.</summary>
        public override bool AllowVirtualFiles
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }

        /// <summary>EC Report Data Tree Processor is always hidden.</summary>
        public override bool ShowInCustomizeDialog
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }

        /// <summary>EC Report Data Tree Processor only allows reading.</summary>
        public override DataTreeProcessorFlags Flags
            {
            get  { return DataTreeProcessorFlags.AllowReporting; }
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region ViewPopupMenuDataTreesProcessor
    /// <summary>Data Tree Processor for ViewPopup Menus</summary>
    public partial class ViewPopupMenuDataTreesProcessor : DataTreesProcessor
        {
        #region ViewPopup Menu specific overrides

        /// <summary>ViewPopup Menu Data Tree Processor does not show up in customization UI.</summary>
        public override bool ShowInCustomizeDialog
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion

    #region TentativePopupMenuDataTreesProcessor
    /// <summary>Data Tree Processor for Tentative Popup Menus</summary>
    public partial class TentativePopupMenuDataTreesProcessor : DataTreesProcessor
        {
        #region Tentative Popup Menu specific overrides

        /// <summary>Tentative Popup Menu Data Tree Processor does not show up in customization UI.</summary>
        public override bool ShowInCustomizeDialog
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get  { return false; }
            }
        #endregion
        #region privates
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;
        #endregion
    }
    #endregion
}
