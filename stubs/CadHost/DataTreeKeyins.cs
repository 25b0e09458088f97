// Part of the CAD host stand-in: the key-ins that show the session's data trees (the tasks, tool boxes, menus
// and the other trees of the design file and the DGN libraries) and activate a task or tool by its path
// through 003's user-interface manager:
//   datatree list            one message a node: its tree, its path (as "datatree activate" takes it) and kind
//   datatree activate PATH   a task ("/TASK", main task "//TASK") or a tool ("TOOLBOX\TOOL") by path
using System;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.MstnPlatformNET.UserInterface;
using Bentley.MstnPlatformNET.XDataTree;

namespace CadHost
{
    public static class DataTreeKeyins
    {
        public static bool Run(string keyin)
        {
            string[] words = keyin.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || !"datatree".Equals(words[0], StringComparison.OrdinalIgnoreCase))
                return false;
            if ("list".Equals(words[1], StringComparison.OrdinalIgnoreCase))
            {
                foreach (DataTreesProcessor trees in XDataTreeSessionMgr.DataTreesProcessors.Values)
                    using (XDataTreeRootNodesCollection roots = trees.GetRootNodeCollection())
                        foreach (XDataTreeNode root in roots)
                            List(trees, root);
                return true;
            }
            if (!"activate".Equals(words[1], StringComparison.OrdinalIgnoreCase) || words.Length < 3)
                return false;
            string activated = null;
            TaskActivatedEventHandler task = path => activated = "Task activated: " + path;
            ToolActivatedEventHandler tool = (path, how) => activated = "Tool activated: " + path;
            UserInterfaceMgr.OnActivateTask += task;
            UserInterfaceMgr.OnActivateTool += tool;
            try
            {
                UserInterfaceMgr.ActivateToolByPath(words[2].Trim());
            }
            finally
            {
                UserInterfaceMgr.OnActivateTask -= task;
                UserInterfaceMgr.OnActivateTool -= tool;
            }
            Module1.WriteMessage(activated ?? "No task or tool activated: " + words[2].Trim());
            return true;
        }

        static void List(DataTreesProcessor trees, XDataTreeNode node)
        {
            IECInstance instance = node.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            string kind = null == instance ? "" : instance["UIType"].StringValue;
            Module1.WriteMessage(string.Format("{0}: {1}{2} ({3})", trees.GetType().Name.Replace("DataTreesProcessor", ""), trees.HashValuePrefix, node.FullPath, kind));
            foreach (XDataTreeNode child in node.ChildNodes)
                List(trees, child);
        }
    }
}
