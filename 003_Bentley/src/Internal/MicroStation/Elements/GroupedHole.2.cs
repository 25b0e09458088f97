/*
 * A Cell variant that is always renderable and sends material reads and writes to its first child.
 * GetMaterialInfo and SetMaterial each look only at the first element the children iterator
 * yields, so later children are neither read nor changed. Its children report that they cannot
 * take material attachments, while the grouped hole itself takes Cell's answer.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Wrappers;
    using Bentley.Internal.MicroStation.Xml;
    using Bentley.Ustn.Element;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [Guid("63EEB811-317F-4b0d-BE69-B7C5749E25F2"), CLSCompliant(false), ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    public class GroupedHole : Cell
    {
        internal unsafe GroupedHole(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        public override bool IsRenderable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Replaces Cell's scan of the children, so the result is true even when there are
                // no children.
                return true;
            }
        }

        [ComVisible(false)]
        public override int GetMaterialInfo(ref string materialName, ref string paletteName)
        {
            IIterator childrenIterator = base.GetChildrenIterator();
            if ((null != childrenIterator) && childrenIterator.MoveNextElement())
            {
                Element currentElement = childrenIterator.CurrentElement;
                if (null != currentElement)
                {
                    // Only the first child is consulted, and its return value is passed back
                    // unchanged.
                    return currentElement.GetMaterialInfo(ref materialName, ref paletteName);
                }
            }
            // 0x8000 is returned when there is no iterator, no first child, or the first child is
            // null.
            return 0x8000;
        }

        [ComVisible(false)]
        public override void SetMaterial(string materialName, string palette, ulong templateId)
        {
            IIterator childrenIterator = base.GetChildrenIterator();
            if ((null != childrenIterator) && childrenIterator.MoveNextElement())
            {
                Element currentElement = childrenIterator.CurrentElement;
                // A first child that is not renderable is left untouched and no later child is
                // tried, so the call changes nothing in that case.
                if ((null != currentElement) && currentElement.IsRenderable)
                {
                    currentElement.SetMaterial(materialName, palette, templateId);
                }
            }
        }

        [ComVisible(false)]
        public override bool CanHaveMaterialAttachment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Defers to Cell, which returns false.
                return base.CanHaveMaterialAttachment;
            }
        }

        [ComVisible(false)]
        public override bool ChildrenCanHaveMaterialAttachments
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }
    }
}
