using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.ApplicationBlocks;
using Bentley.Internal.MicroStation.Geometry;
using Bentley.Internal.Exceptions;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  A ComplexElement type whose ComplexHeader contains Note place information.
    /// </summary>
    public class Note : ComplexElement
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe Note(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Returns true if the specified element is a valid Note element.
        /// </summary>
        /// <param name="el">
        ///  A pointer to an ElemHandle object.
        /// </param>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(ElemHandle* el)
        {
            return Module1.mdlNote_isNote(el) ? true : false;
        }

        #endregion
    }
}
