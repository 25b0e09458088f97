using System;
using System.Runtime.InteropServices;
using System.Collections;
using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.ApplicationBlocks;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Element type corresponding to a brep type element in MicroStation.
    /// </summary>
    public partial class Brep : ComplexElement, IElementRotation, IElementScale, IElementVolume
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe Brep(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Returns true if this brep is a valid brep type element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* el)
        {
            return (0 != Module1.mdlElement_attributePresent(el, 21038, 0));
        }

        /// <summary>
        ///  Gets the number of distinct attachments on the faces list of this Brep geometry.
        /// </summary>
        public virtual int GetFaceAttachmentCount()
        {
            ArrayList faceAttachmentList = this.FaceAttachmentList;

            int count = 0;

            if (null != faceAttachmentList)
                count = faceAttachmentList.Count;

            return count;
        }

        /// <summary>
        ///  Gets the name of the distinct attachment located at the given index in the fece attachment list.
        /// </summary>
        /// <param name="index">
        ///  index into the face attachment list (between 0 and GetFaceAttachmentCount()-1
        /// </param>
        public virtual String GetFaceAttachment(int index)
        {
            ArrayList faceAttachmentList = this.FaceAttachmentList;

            if ((0 <= index) && ((faceAttachmentList.Count > index)))
            {
                return (String)faceAttachmentList[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///  Gets the number of faces count on the face counts list that have same over faces attachment index in the FaceAttachmentList.
        /// </summary>
        /// <param name="index">
        ///  index into the Facet attachment list (between 0 and GetFaceAttachmentCount()-1).
        /// </param>
        public virtual int GetFaceAttachmentCountAtIndex(int index)
        {
            ArrayList faceAttachmentCountList = this.FaceAttachmentCountList;

            if ((0 <= index) && ((faceAttachmentCountList.Count > index)))
            {
                return int.Parse(faceAttachmentCountList[index].ToString());
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///  Gets the list of distinct face attachment names, building the attachment table on first use.
        /// </summary>
        public virtual ArrayList FaceAttachmentList
        {
            get
            {
                if (null == m_faceAttachmentList)
                {
                    CreateFaceAttachmentTable();
                }
                return m_faceAttachmentList;
            }
        }

        /// <summary>
        ///  Get the Face Attachment Count List. 
        /// </summary>
        public virtual ArrayList FaceAttachmentCountList
        {
            get
            {
                if (null == m_faceAttachmentCount)
                {
                    CreateFaceAttachmentTable();
                }
                return m_faceAttachmentCount;
            }
        }

        #endregion

        #region Element Overrides

        /// <summary>
        /// Transforms the element descriptor about the given origin.
        /// </summary>
        /// <param name="origin">
        ///  Origin of the transformation in world coordinates
        /// </param>
        /// <param name="transform">
        ///  The transformation to apply
        /// </param>
        /// <param name="descr">
        ///  The element descriptor to transform
        /// </param>
        private unsafe void ApplyTransform(_dPoint3d* origin, transform* transform, msElementDescr* descr)
        {
            Module1.mdlCurrTrans_begin();

            Module1.mdlCurrTrans_identity();
            Module1.mdlCurrTrans_translateOriginWorld(origin);
            Module1.mdlElmdscr_transform(descr, transform);

            Module1.mdlCurrTrans_end();
        }

        #endregion
    }
}
