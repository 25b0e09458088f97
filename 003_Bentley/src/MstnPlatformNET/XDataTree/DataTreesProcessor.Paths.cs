/*
 * Node lookups the user-interface manager makes in the main-task, task and tool box trees: by path in
 * the active file and the DGN libraries, and by path hash (the hash of the tree's path prefix followed
 * by the node's full path). The main-task trees' prefix is "//", the task trees' "/"; others have none.
 */
using System;
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public abstract partial class DataTreesProcessor
    {
        public unsafe XDataTreeNode FindNodeByPath(string templatePath)
        {
            return FindNodeByPath(templatePath, (Bentley.DgnPlatform.DgnFile*) null);
        }

        public virtual string HashValuePrefix
        {
            get { return String.Empty; }
        }

        /// <summary>The first node (root nodes first, then depth first) whose path hashes to the value; null when none.</summary>
        public XDataTreeNode FindNodeByPathHash(int pathHash)
        {
            foreach (XDataTreeNode root in GetRootNodeCollection())
            {
                XDataTreeNode found = FindNodeByPathHash(root, pathHash);
                if (null != found)
                    return found;
            }
            return null;
        }

        XDataTreeNode FindNodeByPathHash(XDataTreeNode node, int pathHash)
        {
            if (pathHash == Bentley.General.Hash.HighOrderIntFromMD5(HashValuePrefix + node.FullPath))
                return node;
            foreach (XDataTreeNode child in node.ChildNodes)
            {
                XDataTreeNode found = FindNodeByPathHash(child, pathHash);
                if (null != found)
                    return found;
            }
            return null;
        }
    }

    public partial class MainTaskDataTreesProcessor
    {
        public override string HashValuePrefix
        {
            get { return "//"; }
        }
    }

    public partial class TaskDataTreesProcessor
    {
        public override string HashValuePrefix
        {
            get { return "/"; }
        }
    }
}
