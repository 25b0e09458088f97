/*
 * Reports whether a native element descriptor forms a closed element by turning the native integer
 * result into a Boolean.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.MicroStation;
using Bentley.GeometryNET;
using Bentley.Ustn;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    /// Support routines for closed elements such as shapes and ellipses.
    /// </summary>
    public class ClosedElementImpl
    {
        internal static double TOLERANCE = .0001;


        #region private methods
        /// <summary>
        /// The private constructor prevents instances, so callers reach only the static members.
        /// </summary>
        private ClosedElementImpl () {}

        [return:MarshalAs(UnmanagedType.U1)]
        internal static unsafe Boolean IsClosedElement(msElementDescr *descr)
        {
            // Any nonzero native result counts as closed; zero counts as open.
            return (RefUtil.mdlElmdscr_isClosed(descr) != 0);
        }

        #endregion // private methods
    }
}
