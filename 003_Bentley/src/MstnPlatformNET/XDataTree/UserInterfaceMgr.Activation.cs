/*
 * The user-interface manager's members its file calls but does not hold: activating a task or a tool
 * node (a tool only when it suits the active model's dimension) and opening a tool box, the path string
 * of a node (its tree's path prefix and its full path, which GetToolNodeToProcess resolves back to the
 * node), named tool, task and main-task references by path, the icon data of a resource, the icon of a task taken from its tools,
 * the icon of a menu item, the hidden tools of a tool box, and native copies of strings.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Instance;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.MstnPlatformNET.UserInterface;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    public partial class UserInterfaceMgr
        {
        static void ActivateTaskInstance (XDataTreeNode taskNode)
            {
            string taskPath = GetToolPathString (taskNode);
            mdlDgnLib_activateTask (taskPath);
            TriggerTaskActivatedEvent (taskPath);
            }

        static void ActivateToolInstance (XDataTreeNode toolNode)
            {
            if (!ToolDimensionOK (toolNode))
                return;
            string toolPath = GetToolPathString (toolNode);
            mdlDgnLib_activateTool (toolPath);
            TriggerToolActivatedEvent (toolPath, default (ToolActivationType));
            }

        /// <summary>
        /// Opens the tool box of the node; a null node (a false open) only closes open drop-downs.
        /// </summary>
        static void LoadToolBoxTreeModelByNode (XDataTreeNode toolBoxNode, int viewNumber, bool openAtCursor)
            {
            mdlDgnLib_openToolBox (null == toolBoxNode ? null : GetToolPathString (toolBoxNode), viewNumber, openAtCursor);
            }

        /// <summary>
        /// The prefix of the main-task, task or tool box trees the node is kept in, then its full path.
        /// </summary>
        static string GetToolPathString (XDataTreeNode node)
            {
            DataTreesProcessor[] trees = { XDataTreeSessionMgr.MainTaskDataTrees, XDataTreeSessionMgr.TaskDataTrees, XDataTreeSessionMgr.ToolBoxDataTrees };
            foreach (DataTreesProcessor tree in trees)
                {
                if (tree.HandlerID == node.HandlerID)
                    return tree.HashValuePrefix + node.FullPath;
                }
            return node.FullPath;
            }

        /// <summary>
        /// A named tool is looked up by its path in the tool box trees, a task in the task trees and a
        /// main task in the main-task trees; null for no path.
        /// </summary>
        static XDataTreeNode GetReferencedNamedToolNode (string toolPath)
            {
            return String.IsNullOrEmpty (toolPath) ? null : XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath (toolPath);
            }

        static XDataTreeNode GetReferencedTaskNode (string taskPath)
            {
            return String.IsNullOrEmpty (taskPath) ? null : XDataTreeSessionMgr.TaskDataTrees.FindNodeByPath (taskPath);
            }

        static XDataTreeNode GetReferencedMainTaskNode (string mainTaskPath)
            {
            return String.IsNullOrEmpty (mainTaskPath) ? null : XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPath (mainTaskPath);
            }

        public static ulong GetIconData (int rscType, int rscId, ref string iconTaskId, ref string label, ref string flyoverLabel,
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, ref string iconName, ref string fullKeyin, string fullPath)
            {
            return mdlResource_getIconData (rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// A native copy of the string (UTF-16), which the native side keeps.
        /// </summary>
        static unsafe char* GetReturnStringPointer (string value)
            {
            return null == value ? null : (char*) Marshal.StringToHGlobalUni (value).ToPointer ();
            }

        /// <summary>
        /// A named tool's icon: its resource icon, or else its bitmap (type and name).
        /// </summary>
        static unsafe void SetTaskIconFromNameTool (ToolData* toolDataP, IECInstance toolInstance)
            {
            string iconKind = ECInstanceHelper.GetInstanceStringValue (toolInstance, "NamedTool.Icon.NamedToolType", null);
            if (null == iconKind)
                return;
            if ("RscIcon" == iconKind || "ModRscIcon" == iconKind)
                {
                SetTreeRscIcon (toolDataP, toolInstance.GetPropertyValue ("NamedTool.Icon.RscIcon") as IECValueContainer);
                return;
                }
            toolDataP->iconType = (uint) ECInstanceHelper.GetInstanceIntValue (toolInstance, "NamedTool.Icon.BitMapIcon.BitMapType", 0);
            string bitmapName = ECInstanceHelper.GetInstanceStringValue (toolInstance, "NamedTool.Icon.BitMapIcon.BitMapName", null);
            if (!String.IsNullOrEmpty (bitmapName))
                toolDataP->iconName = GetReturnStringPointer (bitmapName);
            }

        /// <summary>
        /// A resource icon (type, id and owner task); none is set when the struct is missing.
        /// </summary>
        static unsafe void SetTreeRscIcon (ToolData* toolDataP, IECValueContainer rscIcon)
            {
            if (null == rscIcon)
                return;
            toolDataP->rscType = ECInstanceHelper.GetInstanceIntValue (rscIcon, "RscType", 0);
            toolDataP->rscId = ECInstanceHelper.GetInstanceIntValue (rscIcon, "RscId", 0);
            toolDataP->iconTaskId = GetReturnStringPointer (ECInstanceHelper.GetInstanceStringValue (rscIcon, "Owner", String.Empty));
            }

        /// <summary>
        /// A menu item's resource icon (type, id and owner task); nothing changes when the struct is missing.
        /// </summary>
        static void SetRscToolMenuData (ManagedEditMenuData menuData, IECValueContainer rscIcon, bool namedTool)
            {
            if (null == rscIcon)
                return;
            menuData.rscType = (uint) ECInstanceHelper.GetInstanceIntValue (rscIcon, "RscType", 0);
            menuData.iconId = ECInstanceHelper.GetInstanceIntValue (rscIcon, "RscId", 0);
            menuData.iconTask = ECInstanceHelper.GetInstanceStringValue (rscIcon, "Owner", String.Empty);
            }

        /// <summary>
        /// Hides (or shows again) each tool given: index i of every array describes the same tool.
        /// </summary>
        public static void UpdateHiddenToolList (string toolBoxPath, string toolBoxOwnerTask, string[] resourceTaskIds, int[] resourceTypes, int[] resourceIds, bool[] makeHidden)
            {
            for (int i = 0; i < resourceTaskIds.Length; i++)
                mdlDgnLib_setToolHidden (toolBoxPath, toolBoxOwnerTask, resourceTaskIds[i], resourceTypes[i], resourceIds[i], makeHidden[i]);
            }
        }
    }
