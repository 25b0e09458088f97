/*
 * Wraps a solid element that supports rotation, scaling and volume, and gives indexed access to
 * its face attachments. FaceAttachmentList and FaceAttachmentCountList build both lists on first
 * use by calling CreateFaceAttachmentTable. The three Get methods read through those properties
 * and range-check the index. IsValid tests a raw native element for attribute 0x522E.
 * ApplyTransform transforms an element descriptor inside a native current-transform begin/end
 * pair.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.Internal.MicroStation.Wrappers;
    using Bentley.Internal.MicroStation.Xml;
    using Bentley.Geometry;
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [Guid("8C742A68-ACE9-11d4-AD0C-009027DDB799"), ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), CLSCompliant(false)]
    public partial class Brep : ComplexElement, IElementRotation, IElementScale, IElementVolume
    {
        /// <summary>
        /// A null value here means the table has not been built yet, and the properties below then
        /// call CreateFaceAttachmentTable. The Get methods read both lists at the same index.
        /// </summary>
        private ArrayList m_faceAttachmentList;
        private ArrayList m_faceAttachmentCount;
        private double m_volume;
        private double m_surfaceArea;
        private double m_lastMeasurementTaken;

        [ComVisible(false)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* el)
        {
            // Returns true only when the native lookup for attribute 0x522E reports a nonzero
            // result. SmartSolid.IsValid makes the same test.
            if (0 == NativeMethods.mdlElement_attributePresent(el, 0x522E, 0))
            {
                return false;
            }
            return true;
        }

        [ComVisible(false)]
        public virtual int GetFaceAttachmentCount()
        {
            ArrayList faceAttachmentList = this.FaceAttachmentList;
            if (null != faceAttachmentList)
            {
                return faceAttachmentList.Count;
            }
            return 0;
        }

        [ComVisible(false)]
        public virtual string GetFaceAttachment(int index)
        {
            ArrayList faceAttachmentList = this.FaceAttachmentList;
            // An index outside 0..Count-1 returns null rather than throwing.
            if ((0 <= index) && (faceAttachmentList.Count > index))
            {
                return (string) faceAttachmentList[index];
            }
            return null;
        }

        [ComVisible(false)]
        public virtual int GetFaceAttachmentCountAtIndex(int index)
        {
            ArrayList faceAttachmentCountList = this.FaceAttachmentCountList;
            if ((0 <= index) && (faceAttachmentCountList.Count > index))
            {
                // Entries are read as objects and converted back to int through their string form.
                // An entry whose text is not an integer therefore makes int.Parse throw.
                return int.Parse(faceAttachmentCountList[index].ToString());
            }
            return 0;
        }

        [CLSCompliant(false), ComVisible(false)]
        public virtual ArrayList FaceAttachmentList
        {
            get
            {
                if (null == this.m_faceAttachmentList)
                {
                    this.CreateFaceAttachmentTable();
                }
                return this.m_faceAttachmentList;
            }
        }

        [ComVisible(false)]
        public virtual ArrayList FaceAttachmentCountList
        {
            get
            {
                if (null == this.m_faceAttachmentCount)
                {
                    this.CreateFaceAttachmentTable();
                }
                return this.m_faceAttachmentCount;
            }
        }

        private unsafe void ApplyTransform(_dPoint3d* origin, transform* transform, msElementDescr* descr)
        {
            // The descriptor transform runs between mdlCurrTrans_begin and mdlCurrTrans_end, after
            // the current transform is set to identity and translated to origin. Cell uses the
            // same sequence.
            NativeMethods.mdlCurrTrans_begin();
            NativeMethods.mdlCurrTrans_identity();
            NativeMethods.mdlCurrTrans_translateOriginWorld(origin);
            NativeMethods.mdlElmdscr_transform(descr, transform);
            NativeMethods.mdlCurrTrans_end();
        }
    }
}
