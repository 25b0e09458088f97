/*
 * Members the data tree processors call that their files do not hold: each processor's native
 * processor (its handler id), the DGN library selectors and the active-file search its file lists
 * use, the node lookups in the host's trees, the two context menu processors, and the native list
 * behind a root node collection.
 */
using System;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.MstnPlatform;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public abstract partial class DataTreesProcessor
    {
        /// <summary>The id of the handler whose trees this processor reads and writes.</summary>
        public unsafe uint HandlerID
        {
            // Each read calls into native code with the processor that GetIXDataTreesProcessor
            // returns. The id therefore follows the XDataTreeKind that the subclass picks, and it
            // is not cached here.
            get { return global::Module1.xDataTreesProcessor_getHandlerId(GetIXDataTreesProcessor()); }
        }

        /// <summary>Whether the active file is searched ahead of the DGN libraries.</summary>
        public virtual bool SearchActiveFile
        {
            // The base answer is true. A processor that overrides this returns its own answer.
            get { return true; }
        }

        /// <summary>
        /// The base returns the default value of DgnLibSelector, and subclasses may override it. A
        /// selector returned here is the kind that FileNameListDgnLib.LoadUsingDgnLibSelector walks
        /// to add libraries to a file list.
        /// </summary>
        public virtual DgnLibSelector AllDgnLibrarySelectors
        {
            get { return default(DgnLibSelector); }
        }

        /// <summary>
        /// The base returns the default DgnLibSelector. An override replaces it for a processor
        /// that names its system libraries.
        /// </summary>
        public virtual DgnLibSelector SystemDgnLibrarySelector
        {
            get { return default(DgnLibSelector); }
        }

        /// <summary>
        /// The base returns the default DgnLibSelector, in the same way as the two selectors above.
        /// </summary>
        public virtual DgnLibSelector DgnLibrarySelector
        {
            get { return default(DgnLibSelector); }
        }

        /// <summary>
        /// The processor's PathSeparator is passed along with the path, so the native lookup splits
        /// the path by this processor's separator. The one-argument overload passes a null file
        /// here.
        /// </summary>
        public unsafe XDataTreeNode FindNodeByPath(string templatePath, Bentley.DgnPlatform.DgnFile* dgnfile)
        {
            return global::Module1.xDataTree_findNodeByPath(GetIXDataTreesProcessor(), templatePath, PathSeparator, dgnfile);
        }

        /// <summary>
        /// The lookup is by element id rather than by path, in the given file, on this processor's
        /// native trees.
        /// </summary>
        public unsafe XDataTreeNode FindNodeByElementID(ulong elementId, Bentley.DgnPlatform.DgnFile* dgnfile)
        {
            return global::Module1.xDataTree_findNodeByElementId(GetIXDataTreesProcessor(), elementId, dgnfile);
        }
    }

    public partial class TemplateDataTreesProcessor
    {
        /// <summary>
        /// Every processor class in this group overrides the method in the same way and differs
        /// only in the XDataTreeKind it asks for. HandlerID and the node lookups of the base class
        /// all go through the native processor returned here.
        /// </summary>
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.Template); }
    }

    public partial class MainTaskDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.MainTask); }
    }

    public partial class TaskDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.Task); }
    }

    public partial class ToolBoxDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.ToolBox); }
    }

    public partial class MenuDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.Menu); }
    }

    public partial class ContextMenuDataTreesProcessor : DataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.ContextMenu); }
    }

    public partial class ExplorerContextMenuDataTreesProcessor : DataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.ExplorerContextMenu); }
    }

    public partial class MiniToolbarDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.MiniToolbar); }
    }

    public partial class DetailingSymbolStyleDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.DetailingSymbolStyle); }
    }

    public partial class ViewPopupMenuDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.ViewPopupMenu); }
    }

    public partial class TentativePopupMenuDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.TentativePopupMenu); }
    }

    public partial class ECReportDataTreesProcessor
    {
        internal override unsafe IXDataTreesProcessor* GetIXDataTreesProcessor() { return global::Module1.xDataTreesProcessor_get(XDataTreeKind.ECReport); }
    }

    public partial class XDataTreeRootNodesCollection
    {
        /// <summary>The handler's root nodes in the active file and the DGN libraries.</summary>
        internal unsafe XDataTreeRootNodesCollection(ushort handlerId)
        {
            // A null file is passed, unlike the next constructor, which names the file the root
            // nodes are taken from.
            m_rootNodes = global::Module1.xDataTree_getRootNodes(null, handlerId);
        }

        /// <summary>
        /// The root nodes are read from the given file for this handler. The native list is held in
        /// m_rootNodes until DestroyRootNodes frees it.
        /// </summary>
        internal unsafe XDataTreeRootNodesCollection(Bentley.DgnPlatform.DgnFile* dgnFile, ushort handlerId)
        {
            m_rootNodes = global::Module1.xDataTree_getRootNodes(dgnFile, handlerId);
        }

        /// <summary>The handler's root nodes kept under a reserved name.</summary>
        internal unsafe XDataTreeRootNodesCollection(string name, ushort handlerId)
        {
            // The lookup is by name instead of by file, and the result is again a native list held
            // in m_rootNodes.
            m_rootNodes = global::Module1.xDataTree_getRootNodesByName(name, handlerId);
        }

        /// <summary>
        /// The native list is freed once, and m_rootNodes is then set to null. A second call
        /// therefore returns at the null check instead of freeing the same list again.
        /// </summary>
        unsafe void DestroyRootNodes()
        {
            if (null == m_rootNodes)
                return;
            global::Module1.xDataTree_freeRootNodes(m_rootNodes);
            m_rootNodes = null;
        }

        internal partial class RootNodesEnumerator
        {
            public virtual unsafe XDataTreeNode Current
            {
                // The native list is read at m_currentPos - 1, so the position runs one ahead of
                // the index. For example, a position of 1 reads entry 0.
                get { return global::Module1.xDataTree_getRootNodeAt(m_collection.m_rootNodes, m_currentPos - 1); }
            }
        }
    }
}
