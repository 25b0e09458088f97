/*
 * Members the dynamic view settings wrapper calls that its file does not hold: display style names and
 * the HUD marker categories, from the host (NativeMethods).
 */
using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.General
{
}

namespace Bentley.Internal.MicroStation
{
    public unsafe partial class DynamicViewSettings
    {
        /// <summary>The name of the display style of that index, or an empty string for none.</summary>
        private string GetDisplayStyleName(int index)
        {
            string name = NativeMethods.DisplayStyle_GetName(index);
            return null == name ? String.Empty : name;
        }

        /// <summary>The index of the display style of that name, or -1 for none.</summary>
        private int GetDisplayStyleIndexByName(string name)
        {
            return NativeMethods.DisplayStyle_FindByName(name);
        }

        private void FillTreeViewChildren(TreeNodeCollection treeNodes, HUDMarkerCategory* category)
        {
            int count = NativeMethods.HUDMarkerCategory_GetChildCount(category);
            for (int i = 0; i < count; i++)
            {
                HUDMarkerCategory* child = NativeMethods.HUDMarkerCategory_GetChild(category, i);
                TreeNode node = treeNodes.Add(NativeMethods.HUDMarkerCategory_GetName(child));
                FillTreeViewChildren(node.Nodes, child);
            }
        }
    }
}
