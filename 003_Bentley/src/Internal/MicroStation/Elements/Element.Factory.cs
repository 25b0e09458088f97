/*
 * Turns native element refs into managed wrappers and converts element colors between the host's
 * raw integer form and the ElementColor fields. ElementFactory reads the element's type from the
 * ref and builds the matching wrapper around a handle that pairs the ref with its model ref.
 * ElementColor reads a raw value with SetFromRawColor and can attach colour-book names with
 * SetColorBookInfo. GetRawColorIndex packs the fields back into the same raw encoding, and Format
 * gives them as display text.
 */
using System;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using static Module1;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>An element that can carry an area pattern.</summary>
    public interface IAreaPatternHost
    {
        /// <summary>
        /// Shape, ComplexShape, Cell and Ellipse each carry methods of these names that read and
        /// write the pattern through the host.
        /// </summary>
        bool ElementContainsAssociativePattern();
        Bentley.Internal.MicroStation.PatternParams GetPatternParamsFromElement();
        void ApplyPatternParams(Bentley.Internal.MicroStation.PatternParams patternParams);
    }

    /// <summary>
    /// Making the managed wrapper of a native element (the wrapper class of its type, else this base
    /// class), and the element members the wrappers share.
    /// </summary>
    public partial class Element
    {
        /// <summary>
        /// The handle pairs the element ref with its model ref, and every wrapper constructor gets
        /// it with a null parent.
        /// </summary>
        public static unsafe Element ElementFactory(IElementRef* elemRef, DgnModelRef* modelRef)
        {
            // A null ref gives null, not an empty wrapper.
            if (null == elemRef)
                return null;
            ElemHandle elemHandle;
            elemHandle.ElementRef = elemRef;
            elemHandle.ModelRef = modelRef;
            // Some types share a wrapper: Line and LineString both become Line, and Text and
            // TextNode both become Text.
            switch ((ElementType)elementRef_getElementType(elemRef))
            {
                case ElementType.Line:
                case ElementType.LineString: return new Line(&elemHandle, null);
                case ElementType.Shape: return new Shape(&elemHandle, null);
                case ElementType.Curve: return new Curve(&elemHandle, null);
                case ElementType.Multiline: return new Multiline(&elemHandle, null);
                case ElementType.PointString: return new PointString(&elemHandle, null);
                case ElementType.Arc: return new Arc(&elemHandle, null);
                case ElementType.Ellipse: return new Ellipse(&elemHandle, null);
                case ElementType.ComplexString: return new ComplexString(&elemHandle, null);
                case ElementType.ComplexShape: return new ComplexShape(&elemHandle, null);
                case ElementType.Tag: return new Tag(&elemHandle, null);
                case ElementType.Solid: return new Solid(&elemHandle, null);
                case ElementType.Surface: return new Surface(&elemHandle, null);
                case ElementType.Cone: return new Cone(&elemHandle, null);
                case ElementType.Dimension: return new Dimension(&elemHandle, null);
                case ElementType.SharedCellDefinition: return new SharedCellDefinition(&elemHandle, null);
                case ElementType.Cell: return new Cell(&elemHandle, null);
                case ElementType.ViewElm: return new View(&elemHandle, null);
                case ElementType.SharedCellInstance: return new SharedCellInstance(&elemHandle, null);
                case ElementType.ReferenceAttachElm: return new Attachment(&elemHandle, null);
                case ElementType.Text:
                case ElementType.TextNode: return new Text(&elemHandle, null);
                // Any type without a case still gets a usable base Element.
                default: return new Element(&elemHandle, null);
            }
        }

        /// <summary>The element ref as a cache element, or null when it is not cache based.</summary>
        internal static unsafe CacheElem* AsCacheElem(IElementRef* elemRef)
        {
            // Only a cache-based ref may be reinterpreted as a cache element, so any other kind
            // gives null.
            if (null == elemRef || ElementRefType.cacheBased != elementRef_getElementRefType(elemRef))
                return null;
            return (CacheElem*)elemRef;
        }

        public virtual unsafe void SetMaterial(String materialName, String palette, ulong flags)
        {
            // The host's status code goes to the interop exception handler.
            MdlInteropStatus(mdlMaterial_setElementMaterial(m_elemRef, m_modelRef, materialName, palette, flags));
        }

        static void MdlInteropStatus(int status)
        {
            Bentley.MicroStation.Exceptions.MdlInteropException.HandleStatus(status);
        }

        /// <summary>The element's raw color.</summary>
        public unsafe uint Color
        {
            get { return elementRef_getColor(m_elemRef); }
        }
    }

    public partial class ElementColor
    {
        /// <summary>
        /// Bit 24 sits just above the 24 RGB bits, so a flagged RGB value can never equal a plain
        /// index.
        /// </summary>
        const int RgbFlag = 0x1000000;

        /// <summary>Sets this color from a raw color value: an index below 256, else a 24-bit RGB value flagged with 0x1000000.</summary>
        internal unsafe void SetFromRawColor(int rawColor, DgnModelRef* modelRef, bool isFill)
        {
            // For example, 0x1FF8000 has the flag set and gives R 255, G 128, B 0.
            if (0 != (rawColor & RgbFlag))
            {
                m_colorType = ColorType.ColorTypeRGB;
                m_rgb = System.Drawing.Color.FromArgb((rawColor >> 16) & 255, (rawColor >> 8) & 255, rawColor & 255);
            }
            else
            {
                m_colorType = ColorType.ColorTypeIndexed;
                // Only the low 8 bits are kept, so 300 becomes index 44.
                m_colorIndex = rawColor & 255;
            }
        }

        /// <summary>The book and name of the host's colour book entry that the RGB raw color names (a colour-book color), else none.</summary>
        internal unsafe void SetColorBookInfo(int rawColor, DgnModelRef* modelRef)
        {
            // The flag bit is masked off, so the lookup sees only the 24-bit RGB value.
            string[] entry = Module1.ColorBook_findEntry(rawColor & 0xFFFFFF);
            // Both fields are cleared first, so a lookup that finds nothing leaves no book or name
            // behind.
            m_colorBook = null;
            m_colorName = null;
            if (null != entry)
            {
                // The entry holds the book name first and the colour name second.
                BookName = entry[0];
                ColorName = entry[1];
            }
        }

        internal unsafe int GetRawColorIndex(DgnModelRef* modelRef)
        {
            switch (m_colorType)
            {
                case ColorType.ColorTypeRGB:
                case ColorType.ColorTypeColorBook:
                    // A colour-book color is packed from its RGB value like any RGB color: R 255,
                    // G 128, B 0 gives 0x1FF8000, the value SetFromRawColor reads back.
                    return RgbFlag | (m_rgb.R << 16) | (m_rgb.G << 8) | m_rgb.B;
                case ColorType.ColorTypeGrayscale:
                    // A grayscale index is returned without the flag, so it reads back as an
                    // indexed color.
                    return m_grayscaleIndex;
                default:
                    return m_colorIndex;
            }
        }

        public string Format()
        {
            switch (m_colorType)
            {
                case ColorType.ColorTypeRGB:
                    // For example, R 255, G 128, B 0 is written as "255,128,0".
                    return string.Format("{0},{1},{2}", m_rgb.R, m_rgb.G, m_rgb.B);
                case ColorType.ColorTypeColorBook:
                    // A colour-book color is written as book and name joined by a colon.
                    return string.Format("{0}:{1}", m_colorBook, m_colorName);
                case ColorType.ColorTypeGrayscale:
                    return m_grayscaleIndex.ToString();
                default:
                    return m_colorIndex.ToString();
            }
        }
    }
}
