using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.ApplicationBlocks;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Element type corresponding to an bsurface element in MicroStation.
    /// </summary>
    public class StandardSurface : Cell
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe StandardSurface(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Returns true if this element is a valid surface type element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(ElemHandle* el)
        {
            return Module1.standardSurface_isValidElement(el);
        }
        #endregion

        #region Properties

        /// <summary>
        ///  determines whether an element allows attachments of
        /// materials, fills, or line styles
        /// </summary>
        public override bool CanHaveMaterialAttachment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }
        #endregion
    }
}
