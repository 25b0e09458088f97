/*
 * Gives processors of tree-shaped customization data a shared base. Each processor is keyed by
 * HandlerID, and the base turns managed DgnFile objects into native pointers for node lookups and
 * root-node collections. It records whether an undo or redo touched its data, and it builds the
 * lists of files to search from DgnLib selectors. Subclasses mostly change policy through property
 * overrides such as virtual-file support, dialog visibility and Flags, or by replacing the
 * undo-finished hook. XDataTreeRootNodesCollection wraps a native root-node store, and its
 * enumerator walks the store by position.
 */
namespace Bentley.MstnPlatformNET.XDataTree
{
    using Bentley.DgnPlatformNET;
    using Bentley.DgnPlatformNET.XDataTree;
    using Bentley.Internal.MstnPlatformNET;
    using Bentley.MstnPlatform;
    using Bentley.MstnPlatformNET;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public abstract partial class DataTreesProcessor
    {
        /// <summary>
        /// Set to true by OnUndoRedo and exposed through UndoRedoRequiresCacheReload.
        /// </summary>
        private bool m_UndoRedoRequiresCacheReload;
        /// <summary>
        /// Set together with the cache flag by OnUndoRedo and exposed through
        /// UndoRedoRequiresUIRefresh.
        /// </summary>
        private bool m_UndoRedoRequiresUIRefresh;

        public DataTreesProcessor()
        {
        }

        /// <summary>
        /// Passes the file's native handle from GetNative to the native-pointer overload. A null
        /// file becomes a null pointer instead of throwing.
        /// </summary>
        public unsafe XDataTreeNode FindNodeByPath(string templatePath, DgnFile dgnfile)
        {
            return this.FindNodeByPath(templatePath, (null == dgnfile) ? null : ((Bentley.DgnPlatform.DgnFile*) dgnfile.GetNative().ToPointer()));
        }

        public unsafe XDataTreeNode FindNodeByElementID(ulong elementId, DgnFile dgnfile)
        {
            // Returns null without a native lookup when the file is null or the element id is 0.
            // Only a non-null file with a nonzero id reaches the native overload.
            return ((null != dgnfile) ? (0 == elementId) ? null : this.FindNodeByElementID(elementId, (Bentley.DgnPlatform.DgnFile*) dgnfile.GetNative().ToPointer()) : null);
        }

        public unsafe XDataTreeRootNodesCollection GetRootNodeCollectionByFile(DgnFile dgnfile)
        {
            // With a file, the collection is limited to that file's native handle. With null, it
            // falls back to the handler-only constructor, the same one GetRootNodeCollection uses.
            // HandlerID is narrowed to ushort in every constructor call.
            return ((null != dgnfile) ? new XDataTreeRootNodesCollection((Bentley.DgnPlatform.DgnFile*) dgnfile.GetNative().ToPointer(), (ushort) this.HandlerID) : new XDataTreeRootNodesCollection((ushort) this.HandlerID));
        }

        public XDataTreeRootNodesCollection GetRootNodeCollectionByName(string name)
        {
            return new XDataTreeRootNodesCollection(name, (ushort) this.HandlerID);
        }

        public XDataTreeRootNodesCollection GetRootNodeCollection()
        {
            return new XDataTreeRootNodesCollection((ushort) this.HandlerID);
        }

        /// <summary>
        /// Empty default hook that runs once an undo or redo pass ends; several subclasses override
        /// it.
        /// </summary>
        internal virtual unsafe void OnUndoRedoFinished(std.DataBlock24K* minorIdsOfDataTreesProcessed, bool isUndo)
        {
        }

        internal virtual unsafe void OnUndoRedo(Bentley.DgnPlatform.ElementHandle* elementAfterUndoRedo, Bentley.DgnPlatform.ElementHandle* elementBeforeUndoRedo, Bentley.DgnPlatform.ChangeTrackAction changeTrackAction, bool isUndo, Bentley.DgnPlatform.ChangeTrackSource changeTrackSource)
        {
            // Both flags are raised for every change, whatever the action, direction or source, so
            // callers treat any undo or redo as needing a reload and a refresh.
            this.m_UndoRedoRequiresCacheReload = true;
            this.m_UndoRedoRequiresUIRefresh = true;
        }

        abstract internal unsafe IXDataTreesProcessor* GetIXDataTreesProcessor();

        public virtual FileNameList FileList
        {
            get
            {
                FileNameList flist = new FileNameList();
                // When SearchActiveFile is set, the active file goes in at index 0 before the
                // DgnLib files are loaded, so it is placed ahead of them.
                if (this.SearchActiveFile)
                {
                    string filename = Session.Instance.GetActiveFileName();
                    if (null == flist.FindByName(filename))
                        flist.Insert(0, new FileName(Session.Instance.GetActiveFileName()));
                    }
                // Loads files from all DgnLib selectors, the same set DgnLibFileList uses, but
                // without the active file.
                flist.LoadUsingDgnLibSelector (AllDgnLibrarySelectors);
                return flist;
                }
            }

        public virtual FileNameList DgnLibFileList
            {
            get
                {
                FileNameList flist = new FileNameList();
                flist.LoadUsingDgnLibSelector (AllDgnLibrarySelectors);
                return flist;
                }
            }

        public virtual FileNameList ApplicationDgnLibFileList
            {
            get
                {
                FileNameList flist = new FileNameList();
                // Limited to files from SystemDgnLibrarySelector, the application-level libraries.
                flist.LoadUsingDgnLibSelector (SystemDgnLibrarySelector);
                return flist;
                }
            }

        public virtual FileNameList UserDgnLibFileList
            {
            get
                {
                FileNameList flist = new FileNameList();
                // Limited to files from DgnLibrarySelector, as opposed to the system selector used
                // by ApplicationDgnLibFileList.
                flist.LoadUsingDgnLibSelector (DgnLibrarySelector);
                return flist;
                }
            }

        /// <summary>
        /// Reports the base-class field set in OnUndoRedo.
        /// </summary>
        public virtual bool UndoRedoRequiresCacheReload
            {
            get { return this.m_UndoRedoRequiresCacheReload; }
            }

        public virtual bool UndoRedoRequiresUIRefresh
            {
            get { return this.m_UndoRedoRequiresUIRefresh; }
            }

        public virtual bool AllowVirtualFiles
            {
            get { return true; }
            }

        public virtual string PathSeparator
            {
            // Default separator for node paths, a single backslash.
            get { return "\\"; }
            }

        public virtual bool ShowInCustomizeDialog
            {
            get { return true; }
            }

        /// <summary>
        /// Base policy permits all operations; subclasses narrow it, for example to AllowNothing or
        /// AllowReporting.
        /// </summary>
        public virtual DataTreeProcessorFlags Flags
            {
            get { return DataTreeProcessorFlags.AllowEverything; }
            }
        }

    public partial class TemplateDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        /// <summary>
        /// Templates refuse virtual files, overriding the base default of true.
        /// </summary>
        public override bool AllowVirtualFiles
        {
            get { return false; }
        }
    }

    public partial class MainTaskDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        /// <summary>
        /// Replaces the base hook with a body that does nothing when an undo or redo pass ends.
        /// </summary>
        internal override unsafe void OnUndoRedoFinished(std.DataBlock24K* minorIdsOfDataTreesProcessed, bool isUndo)
        {
        }
    }

    public partial class TaskDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        internal override unsafe void OnUndoRedoFinished(std.DataBlock24K* minorIdsOfDataTreesProcessed, bool isUndo)
        {
        }
    }

    public partial class ToolBoxDataTreesProcessor : DataTreesProcessor
    {
        internal override unsafe void OnUndoRedoFinished(std.DataBlock24K* minorIdsOfDataTreesProcessed, bool isUndo)
        {
        }
    }

    public partial class MenuDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        public override bool ShowInCustomizeDialog
        {
            get { return false; }
        }
    }

    public partial class MiniToolbarDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        /// <summary>
        /// Mini toolbar trees permit no operations.
        /// </summary>
        public override DataTreeProcessorFlags Flags
        {
            get { return DataTreeProcessorFlags.AllowNothing; }
        }
    }

    public partial class DetailingSymbolStyleDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        public override bool AllowVirtualFiles
        {
            get { return false; }
        }
    }

    public partial class ECReportDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        public override bool AllowVirtualFiles
        {
            get { return false; }
        }

        public override bool ShowInCustomizeDialog
        {
            get { return false; }
        }

        /// <summary>
        /// Report trees permit only reporting, and AllowVirtualFiles and ShowInCustomizeDialog are
        /// also turned off for them.
        /// </summary>
        public override DataTreeProcessorFlags Flags
        {
            get { return DataTreeProcessorFlags.AllowReporting; }
        }
    }

    public partial class ViewPopupMenuDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        public override bool ShowInCustomizeDialog
        {
            get { return false; }
        }
    }

    public partial class TentativePopupMenuDataTreesProcessor : DataTreesProcessor
    {
        private bool m_UndoRedoRequiresCacheReload;
        private bool m_UndoRedoRequiresUIRefresh;

        public override bool ShowInCustomizeDialog
        {
            get { return false; }
        }
    }

    public partial class XDataTreeRootNodesCollection : IEnumerable<XDataTreeNode>, IDisposable
    {
        /// <summary>
        /// Native store of root nodes. Count and the enumerator read its size directly, and
        /// DestroyRootNodes releases it on dispose.
        /// </summary>
        internal unsafe Bentley.Bstdcxx.RootNodeStore* m_rootNodes;

        public unsafe int Count
            {
            // The native size is cast to int for the Count property.
            get { return (int)this.m_rootNodes->size(); }
            }

        public virtual IEnumerator<XDataTreeNode> GetEnumerator()
            {
            return new RootNodesEnumerator(this);
            }

        /// <summary>
        /// Serves the non-generic IEnumerable path, which hands out the same RootNodesEnumerator as
        /// the generic GetEnumerator.
        /// </summary>
        public virtual IEnumerator GetEnumerator2()
            {
            return new RootNodesEnumerator(this);
            }

        IEnumerator IEnumerable.GetEnumerator()
            {
            return this.GetEnumerator2();
            }

        /// <summary>
        /// Frees the native store only on an explicit Dispose; when disposing is false, nothing is
        /// released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
            {
            if (disposing)
                this.DestroyRootNodes();
            }

        public void Dispose()
            {
            this.Dispose(true);
            // Suppresses finalization because the native store has already been released.
            GC.SuppressFinalize(this);
            }

        internal partial class RootNodesEnumerator : IEnumerator<XDataTreeNode>, IDisposable
            {
            private XDataTreeRootNodesCollection m_collection;
            /// <summary>
            /// Number of items advanced past so far; 0 means before the first node.
            /// </summary>
            private ulong m_currentPos;

            public RootNodesEnumerator(XDataTreeRootNodesCollection collection)
                {
                this.m_currentPos = 0;
                this.m_collection = collection;
                }

            /// <summary>
            /// Checks the current position against the live native size on every call. With size 2,
            /// positions go 0 to 1 (true), 1 to 2 (true), then 2 is not below 2 (false).
            /// </summary>
            public virtual unsafe bool MoveNext()
                {
                ulong pos = this.m_currentPos;
                if (pos < this.m_collection.m_rootNodes->size())
                    {
                    this.m_currentPos = pos + 1;
                    return true;
                    }
                return false;
                }

            object IEnumerator.Current
                {
                get { return this.Current; }
                }

            public virtual void Reset()
                {
                // Going back to 0 restarts enumeration before the first node.
                this.m_currentPos = 0;
                }

            /// <summary>
            /// The enumerator owns no native memory, so disposing it leaves the collection intact.
            /// </summary>
            protected virtual void Dispose(bool disposing)
                {
                }

            public void Dispose()
                {
                this.Dispose(true);
                GC.SuppressFinalize(this);
                }
            }
        }
    }
