// Stand-in for the CAD host's native core: the menu string processing kinds the newer generation's
// XDataTree menu data names (a menu item's icon kind; none until set), and the host's XDataTrees: the
// data tree processors (one handler id each), the root nodes each design file (or reserved name) holds
// for a handler, lookups by path and by element id, and the element, lock and model queries the
// XDataTree session manager makes. Files are named by their native pointer (the UTF-16 name). A DGN
// library's trees are read from the library file, which is text: one node a line (see ReadLibraryTrees).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.MstnPlatform;

[assembly: InternalsVisibleTo("Ustation.NewerUi.Tests")]

public static partial class StringProcessing
{
    public enum MenuIconType : uint { None = 0 }
}

namespace std { public struct DataBlock24K { } }

namespace Bentley.DgnPlatform
{
    public struct ElementHandle { }
}

/// <summary>The kinds of data tree the host keeps (the order gives the handler ids, from 1).</summary>
public enum XDataTreeKind
{
    Template = 1, MainTask, Task, ToolBox, Menu, ContextMenu, ExplorerContextMenu, MiniToolbar,
    DetailingSymbolStyle, ViewPopupMenu, TentativePopupMenu, ECReport,
}

namespace Bentley.Bstdcxx
{
    /// <summary>A native list of root nodes (its entries are kept by the host under the list's id).</summary>
    public struct RootNodeStore
    {
        public int id;
        public ulong size() { return (ulong)global::Module1.s_rootNodeStores[id].Count; }
    }
}

internal unsafe partial class Module1
{
    static readonly Dictionary<XDataTreeKind, IntPtr> s_dataTreesProcessors = new Dictionary<XDataTreeKind, IntPtr>();
    static readonly Dictionary<IntPtr, ushort> s_dataTreesHandlerIds = new Dictionary<IntPtr, ushort>();
    /// <summary>The root nodes of each file (by name) for each handler.</summary>
    static readonly Dictionary<string, Dictionary<ushort, List<XDataTreeNode>>> s_dataTrees = new Dictionary<string, Dictionary<ushort, List<XDataTreeNode>>>(StringComparer.OrdinalIgnoreCase);
    static readonly ConditionalWeakTable<XDataTreeNode, object> s_nodeElementIds = new ConditionalWeakTable<XDataTreeNode, object>();
    static ulong s_nextNodeElementId = 1;
    internal static readonly Dictionary<int, List<XDataTreeNode>> s_rootNodeStores = new Dictionary<int, List<XDataTreeNode>>();
    static int s_nextRootNodeStore;

    internal static IXDataTreesProcessor* xDataTreesProcessor_get(XDataTreeKind kind)
    {
        IntPtr processor;
        if (!s_dataTreesProcessors.TryGetValue(kind, out processor))
        {
            processor = Marshal.AllocHGlobal(sizeof(IXDataTreesProcessor));
            s_dataTreesProcessors[kind] = processor;
            s_dataTreesHandlerIds[processor] = (ushort)kind;
        }
        return (IXDataTreesProcessor*)processor;
    }

    /// <summary>The handler id a native processor keeps its trees under.</summary>
    internal static ushort xDataTreesProcessor_getHandlerId(IXDataTreesProcessor* processor) { return s_dataTreesHandlerIds[(IntPtr)processor]; }

    /// <summary>Puts a root node in a file's (or reserved name's) trees for its handler; its nodes get element ids.</summary>
    internal static void xDataTree_addRootNode(string fileName, XDataTreeNode node)
    {
        Dictionary<ushort, List<XDataTreeNode>> trees;
        if (!s_dataTrees.TryGetValue(fileName, out trees))
            s_dataTrees[fileName] = trees = new Dictionary<ushort, List<XDataTreeNode>>();
        List<XDataTreeNode> roots;
        if (!trees.TryGetValue((ushort)node.HandlerID, out roots))
            trees[(ushort)node.HandlerID] = roots = new List<XDataTreeNode>();
        roots.Add(node);
        AssignElementIds(node);
    }

    static void AssignElementIds(XDataTreeNode node)
    {
        s_nodeElementIds.Remove(node);
        s_nodeElementIds.Add(node, s_nextNodeElementId++);
        foreach (XDataTreeNode child in node.ChildNodes)
            AssignElementIds(child);
    }

    /// <summary>The last write time of each DGN library when its trees were read.</summary>
    static readonly Dictionary<string, DateTime> s_libraryTreesRead = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Reads a DGN library's data trees (again once the file has changed). The library is text, one node a
    /// line: "TREE | PATH | KIND [| ACCESS=VALUE]...": the tree (an XDataTreeKind name, such as Task or
    /// ToolBox), the node's path (names separated by backslashes; a parent's line comes before its
    /// children's), its kind (the UIType of its user-interface instance) and values of that instance by
    /// access string (such as NamedTool.Dimension=1). Blank lines, lines starting with '#', and lines of an
    /// unknown tree or without their parent are skipped. The nodes are read-only: nothing is written back.
    /// </summary>
    static void ReadLibraryTrees(string fileName)
    {
        DateTime written = File.GetLastWriteTimeUtc(fileName), read;
        if (s_libraryTreesRead.TryGetValue(fileName, out read) && read == written)
            return;
        s_libraryTreesRead[fileName] = written;
        s_dataTrees.Remove(fileName);
        var owner = new ECIXDataTreeOwner(Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(LibraryName(fileName)).GetDgnModel()) { IsReadOnly = true };
        var nodes = new Dictionary<string, XDataTreeNode>(StringComparer.OrdinalIgnoreCase);
        var roots = new List<XDataTreeNode>();
        foreach (string line in File.ReadAllLines(fileName))
        {
            string[] fields = line.Split('|');
            XDataTreeKind tree;
            if (fields.Length < 3 || line.TrimStart().StartsWith("#") || !Enum.TryParse(fields[0].Trim(), true, out tree))
                continue;
            string path = fields[1].Trim().Trim('\\');
            int cut = path.LastIndexOf('\\');
            XDataTreeNode parent = null;
            if (cut >= 0 && !nodes.TryGetValue(tree + "\\" + path.Substring(0, cut), out parent))
                continue;
            var node = new XDataTreeNode(path.Substring(cut + 1), (uint)tree, true) { Owner = owner };
            IECInstance instance = DgnlibUserInterfaceManager.BaseSchema.GetClass(DgnlibUserInterfaceManager.BaseClassName).CreateInstance();
            instance["UIType"].StringValue = fields[2].Trim();
            for (int i = 3; i < fields.Length; i++)
            {
                int equals = fields[i].IndexOf('=');
                if (equals > 0)
                    instance[fields[i].Substring(0, equals).Trim()].StringValue = fields[i].Substring(equals + 1).Trim();
            }
            node.OriginalECInstanceList.Add(instance);
            nodes[tree + "\\" + path] = node;
            if (null == parent)
                roots.Add(node);
            else
                parent.ChildNodes.Add(node);
        }
        foreach (XDataTreeNode root in roots)
            xDataTree_addRootNode(fileName, root);
    }

    static string FileName(void* file) { return null == file ? null : new string((char*)file); }

    /// <summary>The root nodes for a handler in one file, or (no file) in the active file and then the DGN libraries (read from their files).</summary>
    static List<XDataTreeNode> RootNodes(string fileName, ushort handlerId)
    {
        List<XDataTreeNode> nodes = new List<XDataTreeNode>();
        List<string> files = new List<string>();
        if (null == fileName && null != s_activeFile)
            files.Add(s_activeFile);
        foreach (IntPtr library in mdlDgnLib_getList(default(Bentley.DgnPlatformNET.DgnLibSelector)))
        {
            string name = new string((char*)library);
            if (null == fileName || string.Equals(name, fileName, StringComparison.OrdinalIgnoreCase))
                ReadLibraryTrees(name);
            if (null == fileName)
                files.Add(name);
        }
        if (null != fileName)
            files.Add(fileName);
        foreach (string name in files)
        {
            Dictionary<ushort, List<XDataTreeNode>> trees;
            List<XDataTreeNode> roots;
            if (s_dataTrees.TryGetValue(name, out trees) && trees.TryGetValue(handlerId, out roots))
                nodes.AddRange(roots);
        }
        return nodes;
    }

    static Bentley.Bstdcxx.RootNodeStore* NewRootNodeStore(List<XDataTreeNode> nodes)
    {
        Bentley.Bstdcxx.RootNodeStore* store = (Bentley.Bstdcxx.RootNodeStore*)Marshal.AllocHGlobal(sizeof(Bentley.Bstdcxx.RootNodeStore));
        store->id = ++s_nextRootNodeStore;
        s_rootNodeStores[store->id] = nodes;
        return store;
    }

    internal static Bentley.Bstdcxx.RootNodeStore* xDataTree_getRootNodes(void* file, ushort handlerId) { return NewRootNodeStore(RootNodes(FileName(file), handlerId)); }
    internal static Bentley.Bstdcxx.RootNodeStore* xDataTree_getRootNodesByName(string name, ushort handlerId) { return NewRootNodeStore(RootNodes(name, handlerId)); }
    internal static XDataTreeNode xDataTree_getRootNodeAt(Bentley.Bstdcxx.RootNodeStore* store, ulong index) { return s_rootNodeStores[store->id][(int)index]; }
    internal static void xDataTree_freeRootNodes(Bentley.Bstdcxx.RootNodeStore* store)
    {
        s_rootNodeStores.Remove(store->id);
        Marshal.FreeHGlobal((IntPtr)store);
    }

    /// <summary>The node at a path of names (case ignored) under the handler's root nodes; null when none.</summary>
    internal static XDataTreeNode xDataTree_findNodeByPath(IXDataTreesProcessor* processor, string path, string separator, void* file)
    {
        if (string.IsNullOrEmpty(path))
            return null;
        IList<XDataTreeNode> level = RootNodes(FileName(file), xDataTreesProcessor_getHandlerId(processor));
        XDataTreeNode found = null;
        foreach (string part in path.Split(new[] { separator }, StringSplitOptions.None))
        {
            found = null;
            foreach (XDataTreeNode node in level)
            {
                if (string.Equals(node.Name, part, StringComparison.OrdinalIgnoreCase))
                {
                    found = node;
                    break;
                }
            }
            if (null == found)
                return null;
            level = found.ChildNodes;
        }
        return found;
    }

    /// <summary>The node (at any depth) of the handler's trees in a file that has the element id; null when none.</summary>
    internal static XDataTreeNode xDataTree_findNodeByElementId(IXDataTreesProcessor* processor, ulong elementId, void* file)
    {
        Stack<XDataTreeNode> nodes = new Stack<XDataTreeNode>(RootNodes(FileName(file), xDataTreesProcessor_getHandlerId(processor)));
        while (0 != nodes.Count)
        {
            XDataTreeNode node = nodes.Pop();
            object id;
            if (s_nodeElementIds.TryGetValue(node, out id) && elementId == (ulong)id)
                return node;
            foreach (XDataTreeNode child in node.ChildNodes)
                nodes.Push(child);
        }
        return null;
    }

    /// <summary>Whether the host has its graphics (views) up: once a design file is open.</summary>
    internal static bool mdlSystem_isGraphicsInitialized() { return null != s_activeFile; }
}

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>The host functions the XDataTree session manager calls.</summary>
    internal static unsafe partial class NativeMethods
    {
        internal enum MDLCAPABILITY : uint { ELEMENTREF_isLocked = 0x5801, ELEMENTREF_isEffectivelyLocked = 0x5802 }

        internal static Bentley.DgnPlatform.DgnModelRef* GetActiveModelRef() { return (Bentley.DgnPlatform.DgnModelRef*)global::Module1.mdlModelRef_getActive(); }
        internal static bool ModelRefIs3d(Bentley.DgnPlatform.DgnModelRef* modelRef) { return 0 != global::Module1.mdlModelRef_is3D(modelRef); }
        internal static bool mdlCapability_isEnabled(uint capability) { return 0 != global::Module1.mdlCapability_isEnabled(capability); }
        // the host stand-in locks no elements
        internal static bool mdlElementRef_isEffectivelyLocked(Bentley.DgnPlatform.DgnModelRef* modelRef, Bentley.DgnPlatform.ElementRefBase* elemRef, bool checkChildren) { return false; }
        internal static bool mdlElementRef_isLocked(Bentley.DgnPlatform.DgnModelRef* modelRef, Bentley.DgnPlatform.ElementRefBase* elemRef, bool checkChildren) { return false; }
        // every element is in the one design file
        internal static Bentley.DgnPlatform.DgnFile* elementRef_getDgnFileObj(Bentley.DgnPlatform.ElementRefBase* elemRef) { return GetActiveDgnFile(); }
        internal static Bentley.DgnPlatform.DgnFile* GetActiveDgnFile() { return (Bentley.DgnPlatform.DgnFile*)global::Module1.mdlDesign_getActiveFile(); }
    }
}

namespace Bentley.MstnPlatform
{
    public enum MstnElementTemplateMgrStatus { Success = 0, Error = 1 }
}

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>The host's element template functions (the host stand-in has no template selector and no selection).</summary>
    public partial class ElementTemplateMgr
    {
        static void mdlElementTemplate_rsc_refreshTemplateSelector(bool synchSelector) { }
        static void mdlElementTemplate_rsc_updateSelectedTemplatedElements() { }
        /// <summary>Lets the active template refer to an element; an error for no element.</summary>
        static unsafe Bentley.MstnPlatform.MstnElementTemplateMgrStatus mdlElementTemplate_addActiveReference(Bentley.DgnPlatform.ElementRefBase* elementRef)
        {
            return null == elementRef ? Bentley.MstnPlatform.MstnElementTemplateMgrStatus.Error : Bentley.MstnPlatform.MstnElementTemplateMgrStatus.Success;
        }
    }
}

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>The host's detailing symbol style functions (the host stand-in keeps no local detailing symbol styles to update).</summary>
    internal static partial class MstnNativeMethods
    {
        internal static void UpdateDetailingSymbolStyles() { }
    }
}
