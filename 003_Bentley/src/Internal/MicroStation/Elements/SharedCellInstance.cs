using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.Geometry;


namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    /// Provides support for the MicroStation CLR programming model for shared cell instances.
    /// </summary>
    public partial class SharedCellInstance : Element, IElementRotation, IElementScale
    {
        //the constructor
        internal unsafe SharedCellInstance(ElemHandle* el, object parent)
            : base(el, parent) { ;}

        private unsafe void SetMatrixColumn(rotMatrix* pMatrixOut, _dPoint3d* pAxisIn, int colIn)
        {
            // The matrix is stored row by row, so the entries of one column are three doubles apart.
            double* pForm = (double*)pMatrixOut;
            pForm[colIn] = pAxisIn->x;
            pForm[3 + colIn] = pAxisIn->y;
            pForm[6 + colIn] = pAxisIn->z;
            return;
        }

        /// <summary>
        /// Sets a boolean indicating whether this cell instance can be an annotation.
        /// </summary>
        public bool CanBeAnnotation
        {
            set
            {
            }
        }

        /// <summary>
        /// Returns true if this instance is an instance of the POINT_DISPLAY shared cell.
        /// </summary>
        public bool IsPointDisplay
        {
            get
            {
                return 0 == string.CompareOrdinal("POINT_DISPLAY", Name);
            }
        }



    }
}
