/*
 * Mirrors native element structures in managed form for interop. ElementHeader and Properties are
 * laid out sequentially with 2-byte packing, and each packs several small fields into a 16-bit
 * word that properties read and write by mask and shift. Every setter clears its own bits and
 * stores only the bits of the value that fit, leaving neighbouring fields untouched. In most cases
 * Properties exposes the same bits under two names, so writing either name changes what both read.
 */
using System;


using System.Runtime.InteropServices;



namespace Bentley.Internal.MicroStation.Interop
	{
	/// <summary>
	/// With Pack = 2 the fields fall at offsets 0, 2, 4, 8, 12, 16 and 24, so the struct is 32
	/// bytes. Changing the order or type of any field would shift these offsets away from the
	/// native layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct ElementHeader
	    {
	    public UInt16 type;
        public UInt16 flags;
        public UInt32 elementSize;
        public UInt32 attrOffset;
        public UInt32 level;
        public UInt64 uniqueId;
        public double lastModified;

        #region flags

        /// <summary>
        /// Bits 0 to 4; the setter keeps only the low five bits of value.
        /// </summary>
        public UInt16 reserved
            {
            get { return (ushort) ((this.flags) & 0x001F); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x001F)) | ((value) & 0x001F))); }
            }

        /// <summary>
        /// Single-bit fields such as this one follow one pattern: the getter masks and shifts the
        /// bit down to 0 or 1, and the setter shifts value up and masks it, so any even value
        /// clears the bit.
        /// </summary>
        public UInt16 hasExtension
            {
            get { return (ushort) (((this.flags) & 0x0020) >> 5); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x0020)) | (((value) << 5) & 0x0020))); }
            }

        /// <summary>
        /// Three bits, 6 to 8, hold values 0 to 7. Setting 9 stores (9 &lt;&lt; 6) &amp; 0x1C0 =
        /// 0x40, which reads back as 1.
        /// </summary>
        public UInt16 archive
            {
            get { return (ushort) (((this.flags) & 0x01C0) >> 6); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x01C0)) | (((value) << 6) & 0x01C0))); }
            }

        public UInt16 deletedCmplxHdr
            {
            get { return (ushort) (((this.flags) & 0x0200) >> 9); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x0200)) | (((value) << 9) & 0x0200))); }
            }

        public UInt16 nonModel
            {
            get { return (ushort) (((this.flags) & 0x0400) >> 10); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x0400)) | (((value) << 10) & 0x0400))); }
            }

        public UInt16 locked
            {
            get { return (ushort) (((this.flags) & 0x0800) >> 11); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x0800)) | (((value) << 11) & 0x0800))); }
            }

        public UInt16 isGraphics
            {
            get { return (ushort) (((this.flags) & 0x1000) >> 12); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x1000)) | (((value) << 12) & 0x1000))); }
            }

        public UInt16 isComplexHeader
            {
            get { return (ushort) (((this.flags) & 0x2000) >> 13); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x2000)) | (((value) << 13) & 0x2000))); }
            }

        public UInt16 complex
            {
            get { return (ushort) (((this.flags) & 0x4000) >> 14); }
            set { this.flags = (ushort) ((((this.flags) & ~(0x4000)) | (((value) << 14) & 0x4000))); }
            }

        /// <summary>
        /// Bit 15. The setter clears the bit and XORs in value &lt;&lt; 15, and the ushort cast
        /// drops anything above bit 15, so only the lowest bit of value is stored. For example, 3
        /// gives 0x18000, which is truncated to 0x8000 and reads back as 1.
        /// </summary>
        public UInt16 deleted
            {
            get { return (ushort) ((this.flags) >> 15); }
            set { this.flags = (ushort) (((this.flags) & 0x7FFF) ^ ((value) << 15)); }
            }
        #endregion
	    }
        
    /// <summary>
    /// Wraps one 16-bit word of element property bits. Because this is a value type, setting a
    /// property on a copy leaves the original word unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct Properties
        {
        UInt16 props;

        #region props

        /// <summary>
        /// Bits 0 to 3, shared with ElementClass. Values above 15 are reduced to their low four
        /// bits, so 18 is stored as 2.
        /// </summary>
        public UInt16 elementClass
            {
            get { return (ushort) ((props) & 0x0F); }
            set { props = (ushort)((((props) & ~(0x0F)) | ((value) & 0x0F))); }
            }

        public UInt16 ElementClass
            {
            get { return (ushort) ((props) & 0x0F); }
            set { props = (ushort)((((props) & ~(0x0F)) | ((value) & 0x0F))); }
            }

        /// <summary>
        /// Bits 4 and 5; only the low two bits of value are kept.
        /// </summary>
        public UInt16 Reserved1
            {
            get { return (ushort)(((props) & 0x30) >> 4); }
            set { props = (ushort)((((props) & ~(0x30)) | (((value) << 4) & 0x30))); }
            }


        /// <summary>
        /// Bit 6, shared with NotTransformable.
        /// </summary>
        public UInt16 noTransform
            {
            get { return (ushort)(((props) & 0x40) >> 6); }
            set { props = (ushort)((((props) & ~(0x40)) | (((value) << 6) & 0x40))); }
            }
        public UInt16 NotTransformable
            {
            get { return (ushort)(((props) & 0x40) >> 6); }
            set { props = (ushort)((((props) & ~(0x40)) | (((value) << 6) & 0x40))); }
            }


        /// <summary>
        /// Bit 7, shared with Invisible.
        /// </summary>
        public UInt16 invisible
            {
            get { return (ushort)(((props) & 0x80) >> 7); }
            set { props = (ushort)((((props) & ~(0x80)) | (((value) << 7) & 0x80))); }
            }
        public UInt16 Invisible
            {
            get { return (ushort)(((props) & 0x80) >> 7); }
            set { props = (ushort)((((props) & ~(0x80)) | (((value) << 7) & 0x80))); }
            }

        /// <summary>
        /// Write-only access to bit 8; no property reads it back.
        /// </summary>
        public UInt16 Reserved2
            {
            set { props = (ushort)((((props) & ~(0x100)) | (((value) << 8) & 0x100))); }
            }

        /// <summary>
        /// Reads and writes bit 9, the same bit as IsNew.
        /// </summary>
        public UInt16 n // new
            {
            get { return (ushort)(((props) & 0x0200) >> 9); }
            set { props = (ushort)((((props) & ~(0x0200)) | (((value) << 9) & 0x0200))); }
            }
        public UInt16 IsNew // new
            {
            get { return (ushort)(((props) & 0x0200) >> 9); }
            set { props = (ushort)((((props) & ~(0x0200)) | (((value) << 9) & 0x0200))); }
            }

        /// <summary>
        /// Reads and writes bit 10, the same bit as IsModified.
        /// </summary>
        public UInt16 m // modified
            {
            get { return (ushort)(((props) & 0x0400) >> 10); }
            set { props = (ushort)((((props) & ~(0x0400)) | (((value) << 10) & 0x0400))); }
            }
        public UInt16 IsModified // modified
            {
            get { return (ushort)(((props) & 0x0400) >> 10); }
            set { props = (ushort)((((props) & ~(0x0400)) | (((value) << 10) & 0x0400))); }
            }

        /// <summary>
        /// Bit 11, shared with Is3d.
        /// </summary>
        public UInt16 is3d
            {
            get { return (ushort)(((props) & 0x0800) >> 11); }
            set { props = (ushort)((((props) & ~(0x0800)) | (((value) << 11) & 0x0800))); }
            }
        public UInt16 Is3d
            {
            get { return (ushort)(((props) & 0x0800) >> 11); }
            set { props = (ushort)((((props) & ~(0x0800)) | (((value) << 11) & 0x0800))); }
            }


        /// <summary>
        /// Reads and writes bit 12, the same bit as IsScreenRelative; p and s likewise share bits
        /// 13 and 14 with IsPlanar and IsNotSnappable.
        /// </summary>
        public UInt16 r  // screen relative
            {
            get { return (ushort)(((props) & 0x1000) >> 12); }
            set { props = (ushort)((((props) & ~(0x1000)) | (((value) << 12) & 0x1000))); }
            }
        public UInt16 IsScreenRelative  // screen relative
            {
            get { return (ushort)(((props) & 0x1000) >> 12); }
            set { props = (ushort)((((props) & ~(0x1000)) | (((value) << 12) & 0x1000))); }
            }

        public UInt16 p // planar
            {
            get { return (ushort)(((props) & 0x2000) >> 13); }
            set { props = (ushort)((((props) & ~(0x2000)) | (((value) << 13) & 0x2000))); }
            }
        public UInt16 IsPlanar // planar
            {
            get { return (ushort)(((props) & 0x2000) >> 13); }
            set { props = (ushort)((((props) & ~(0x2000)) | (((value) << 13) & 0x2000))); }
            }

        public UInt16 s // not snappable
            {
            get { return (ushort)(((props) & 0x4000) >> 14); }
            set { props = (ushort)((((props) & ~(0x4000)) | (((value) << 14) & 0x4000))); }
            }
        public UInt16 IsNotSnappable // not snappable
            {
            get { return (ushort)(((props) & 0x4000) >> 14); }
            set { props = (ushort)((((props) & ~(0x4000)) | (((value) << 14) & 0x4000))); }
            }


        /// <summary>
        /// Bit 15, shared with IsSolid. As with ElementHeader.deleted, the XOR and the ushort
        /// truncation mean the setter stores only the lowest bit of value.
        /// </summary>
        public UInt16 h // solid
            {
            get { return (ushort)(((props) >> 15)); }
            set { props = (ushort)(((props) & 0x7FFF) ^ ((value) << 15)); }
            }
        public UInt16 IsSolid // solid
            {
            get { return (ushort)(((props) >> 15)); }
            set { props = (ushort)(((props) & 0x7FFF) ^ ((value) << 15)); }
            }
        #endregion
        }
    }
