using System;
using System.Runtime.InteropServices;
using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.ApplicationBlocks;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    /// SmartSolids as defined by MicroStation Brep
    /// </summary>
    public class SmartSolid : Brep
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe SmartSolid(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true if this brep is a valid brep type element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* el)
        {
            return (0 != Module1.mdlElement_attributePresent(el, 21038, 0));
        }

        #endregion

        #region Element Overrides

        /// <summary>
        /// Gets the number of assignments.This method differs from GetMaterialAttachCount
        /// in that it could return more than one when materials are attached to different 
        /// faces of the solid.
        /// </summary>
        public override int GetAssignmentsCount()
        {
            return 1;
        }

        /// <summary>
        /// Returns the Material attachment information of this element.
        /// </summary>
        /// <param name="materialName">(out) Material name.</param>
        /// <param name="paletteName">(out) Palette name in which the material is defined.</param>
        /// <param name="index">
        /// index of the attachment to query valid only for elements with at least 2 attachments.
        /// </param>
        /// <returns>Material ID.</returns>
        public override int GetMaterialAssignment(out String materialName, 
                                                  out String paletteName, 
                                                  int index)
        {
            return base.GetMaterialAssignment(out materialName, out paletteName, index);
        }
        #endregion
    }
}
