/*
 * Members the dynamic view settings wrapper calls that its file does not hold: display style names and
 * the HUD marker categories, from the host (NativeMethods).
 */
using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.General
{
}

namespace Bentley.Internal.MicroStation.Geometry
{
}

namespace Bentley.Internal.Exceptions
{
}

namespace Bentley.Internal.MicroStation
{
    /// <summary>An element that has dynamic view settings.</summary>
    public interface IDynamicViewSettingsHost
    {
    }

    /// <summary>An element that has a level mask.</summary>
    public interface ILevelMaskHost
    {
    }

    public unsafe partial class DynamicViewSettings
    {
        /// <summary>The states of a dynamic view.</summary>
        public enum DynamicState
        {
            Clip = 0,
        }

        /// <summary>Whether the state is on in the settings.</summary>
        public bool GetStateFromXAttr(DynamicState state)
        {
            return NativeMethods.DynamicViewSettings_getState(m_dvs, (int)state);
        }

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

namespace Bentley.Internal.MicroStation.Elements
{
    public partial class View
    {
        const int OriginPoint = 0, DeltaPoint = 1, CameraPoint = 2;

        private unsafe void GetOrigin(ref Bentley.Geometry.DPoint3d origin) { origin = Module1.mdlView_getPoint(DataKey, OriginPoint); }
        private unsafe void GetDelta(ref Bentley.Geometry.DPoint3d delta) { delta = Module1.mdlView_getPoint(DataKey, DeltaPoint); }
        private unsafe void GetCameraPosition(ref Bentley.Geometry.DPoint3d camera) { camera = Module1.mdlView_getPoint(DataKey, CameraPoint); }
        private unsafe void GetRotation(ref Bentley.Geometry.DMatrix3d rotation) { rotation = Module1.mdlArc_getRotation(DataKey); }

        private unsafe void SetOrigin(ref Bentley.Geometry.DPoint3d origin) { SetPoint(OriginPoint, origin); }
        private unsafe void SetDelta(ref Bentley.Geometry.DPoint3d delta) { SetPoint(DeltaPoint, delta); }
        private unsafe void SetCameraPosition(ref Bentley.Geometry.DPoint3d camera) { SetPoint(CameraPoint, camera); }

        public unsafe void SetRotation(ref Bentley.Geometry.DMatrix3d rotation)
        {
            Bentley.Geometry.DMatrix3d value = rotation;
            Edit(ElementType.ViewElm, element => Module1.mdlView_setRotation((void*)element, value));
        }

        private unsafe void SetPoint(int which, Bentley.Geometry.DPoint3d point)
        {
            Edit(ElementType.ViewElm, element => Module1.mdlView_setPoint((void*)element, which, point));
        }

        /// <summary>The view's dynamic view settings (a copy; the view's design file).</summary>
        public unsafe DynamicViewSettings GetDynamicViewSettings()
        {
            return new DynamicViewSettings(NativeMethods.View_getDynamicViewSettings(DataKey), (Bentley.DgnFile*)DgnFileP);
        }
    }
}
