using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Represents a shared cell definition element in MicroStation.
    /// </summary>
    public class SharedCellDefinition : ComplexElement
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe SharedCellDefinition(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// set true to mark this element as annotation, false otherwise
        /// </summary>
        public unsafe bool IsAnnotation
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mdlSharedCellDef_setIsAnnotation(Module1.bou(EditHandle), value ? 1 : 0);
            }
        }
        #endregion
    }
}
