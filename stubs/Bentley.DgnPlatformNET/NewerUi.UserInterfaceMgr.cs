// Stand-in for the CAD host maker's managed DGN platform library (Bentley.DgnPlatformNET): what 003's
// user-interface manager uses of data tree nodes (their child collection, parent and full path, their
// EC instance of a class), of the data tree manager and owners, and the user-interface schema's base class.
using System;
using System.Collections.ObjectModel;
using Bentley.ECObjects.Instance;

namespace Bentley.DgnPlatformNET.XDataTree
{
    /// <summary>A node's children; a node added here gets the owning node as its parent.</summary>
    public partial class XDataTreeChildNodesCollection : Collection<XDataTreeNode>
    {
        readonly XDataTreeNode m_parent;

        public XDataTreeChildNodesCollection(XDataTreeNode parent) { m_parent = parent; }

        protected override void InsertItem(int index, XDataTreeNode item)
        {
            item.ParentNode = m_parent;
            base.InsertItem(index, item);
        }

        public XDataTreeNode GetNodeAtIndex(int index) { return this[index]; }
    }

    public partial class XDataTreeNode
    {
        public XDataTreeNode ParentNode { get; internal set; }

        /// <summary>The names from the root node down to this one, separated by backslashes.</summary>
        public string FullPath { get { return null == ParentNode ? Name : ParentNode.FullPath + "\\" + Name; } }

        public IECInstance GetECInstanceByClassName(string className)
        {
            return XDataTreeManager.GetECInstanceByClassName(ECInstanceList, className);
        }
    }

    public partial class ECIXDataTreeOwner
    {
        /// <summary>Drops what the owner cached of a handler's trees (the stand-in's owners cache nothing).</summary>
        public void EmptyCachedData(uint handlerId) { }
    }

    public static partial class XDataTreeManager
    {
        /// <summary>The first instance of the list whose class has the name; null when none.</summary>
        public static IECInstance GetECInstanceByClassName(ECInstanceList instances, string className)
        {
            if (null == instances)
                return null;
            foreach (IECInstance instance in instances)
                if (null != instance.ClassDefinition && string.Equals(instance.ClassDefinition.Name, className, StringComparison.OrdinalIgnoreCase))
                    return instance;
            return null;
        }

        /// <summary>The owner of a virtual DGN file by its name (the host stand-in opens no virtual files: none).</summary>
        public static ECIXDataTreeOwner GetOwnerByVirtualDgnName(string virtualDgnName) { return null; }
    }

    /// <summary>The user-interface schema of the DGN libraries: the class every user-interface item's instance has.</summary>
    public static partial class DgnlibUserInterfaceManager
    {
        public const string BaseClassName = "UserInterfaceBase";
    }
}
