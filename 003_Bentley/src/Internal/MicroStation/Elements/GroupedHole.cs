using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.MicroStation;
using Bentley.Internal.MicroStation;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Element type corresponding to groupedhole element in MicroStation.
    /// </summary>
    public class GroupedHole : Cell
    {
        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe GroupedHole(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        /// <summary>
        /// Returns true if this element is renderable.
        /// </summary>
        public override bool IsRenderable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }

        /// <summary>
        /// Returns the material name attached to this element.
        /// </summary>
        /// <param name="materialName">(out) Material name.</param>
        /// <param name="paletteName">(out) Palette name in which the material is defined.</param>
        /// <returns>Material ID</returns>
        public override int GetMaterialInfo(out String materialName, out String paletteName)
        {
            IIterator iter = this.GetChildrenIterator();
            if (null != iter)
            {
                if (iter.MoveNextElement())
                {
                    Element child = iter.CurrentElement;
                    if (null != child)
                    {
                        return child.GetMaterialInfo(out materialName, out paletteName);
                    }
                }
            }
            materialName = null;
            paletteName = null;
            return 32768;
        }

        /// <summary>
        /// Sets the specified material onto this element and its children. 
        /// The function also ensures the presence of the material palette.
        /// </summary>
        /// <param name="materialName">Name of the material.</param>
        /// <param name="palette">palette file.</param>
        /// <param name="templateId">unique identifier of this material assignment. we can find the material inside a parametric constrainst by specifying this id</param>
        public override void SetMaterial(String materialName, String palette, UInt64 templateId)
        {
            // Set the material on the child element which has the geometry to be rendered.
            IIterator iter = this.GetChildrenIterator();
            if (null != iter)
            {
                if (iter.MoveNextElement())
                {
                    Element child = iter.CurrentElement;
                    if (null != child)
                    {
                        if (child.IsRenderable)
                        {
                            child.SetMaterial(materialName, palette, templateId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if this element allows material assignment on it.
        /// </summary>
        public override bool CanHaveMaterialAttachment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return base.CanHaveMaterialAttachment; }
        }

        /// <summary>
        /// Returns true if this element allows material assignments on its children.
        /// </summary>
        public override bool ChildrenCanHaveMaterialAttachments
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return false; }
        }
    }
}
