using System.Runtime.InteropServices;
using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.ApplicationBlocks;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Element type corresponding to a Feature Solid.
    /// </summary>
    public class FeatureSolid : Brep
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe FeatureSolid(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Returns true if this element is a valid FeatureSolid type element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* el)
        {
            return (0 != Module1.mdlElement_attributePresent(el, 21033, 0));
        }

        #endregion
    }
}
