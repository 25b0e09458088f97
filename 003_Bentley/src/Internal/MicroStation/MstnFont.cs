/*
 * Wraps a native Font pointer and forwards name, presence, type and visibility queries to native
 * font functions. MstnFonts offers static helpers that fill a caller's list with fonts or turn a
 * font number into an MstnFont for a given file. Equality is identity of the native pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.Ustn.Text;
using System.Runtime.InteropServices;
using static Module1;

namespace Bentley.Internal.MicroStation
{
    public partial class MstnFont
    {
        private unsafe Font* m_font;

        public unsafe MstnFont(Bentley.Ustn.Text.Font* font)
        {
            m_font = font;
        }

        public unsafe string GetName()
        {
            // Copies the native wide string into a new managed string.
            return new string( wstring_c_str( (std.wstring*) font_getNameP( m_font ) ) );
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPresent()
        {
            return font_isFacePresent( m_font );
        }

        /// <summary>
        /// Hides object.GetType with the same signature, so code that calls GetType on an MstnFont
        /// variable gets the font type, not the runtime Type.
        /// </summary>
        public unsafe MstnFontType GetType()
        {
            return (MstnFontType)font_getFontType(m_font);
        }

        public unsafe System.UInt32 GetFontPtr()
        {
            // On a 64-bit process the pointer is truncated to its low 32 bits.
            return (System.UInt32)m_font;
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsHidden()
        {
            return font_isHidden( m_font );
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(System.Object obj)
        {
            if (obj == null)
                return false;

            // Inside this class base.GetType() is object.GetType(), the runtime type; different
            // types fall back to reference equality.
            if (base.GetType() != obj.GetType())
                return base.Equals(obj);

            // Two wrappers are equal when they hold the same native font pointer.
            return (m_font == (obj as MstnFont).m_font) ? true : false;
        }
    }

    public partial class MstnFonts
    {
        private MstnFonts()
        {
        }

        /// <summary>
        /// Get the font list.
        /// </summary>
        /// <param name="fontList"> A list object to be populated with the fonts in the list</param>
        /// <param name="dgnFileIntPtr">The DgnFileP, typically obtained from ActiveModelReference.DgnFileIntPtr</param>
        public static void GetFontList( List<MstnFont> fontList, IntPtr dgnFileIntPtr )
        {
            // Passes 27u to the three-argument overload, where GetBigFontList passes 20u; the
            // fonts are added to the caller's list.
            GetFontList( fontList, dgnFileIntPtr, 27u );
            return;
        }
        
        // Gets MicroStation Font From Font Number.
        // Aligns with mdlText_setFontByNumber.
        public static unsafe MstnFont GetFontFromNumber( UInt32 fontNumber, IntPtr dgnFileIntPtr )
        {
            // fontNumber is narrowed to ushort, so 65537 looks up font 1; if no font is found,
            // null is returned.
            Font* pFont = font_getFromNumber( (ushort)fontNumber, (MSDgnFile*)dgnFileIntPtr.ToPointer() );

            if ( null == pFont )
                return null;

            return new MstnFont( pFont );
        }

        // Gets MicroStation Font From Font Number.
        // Aligns with mdlText_setFontByNumber.
        public static unsafe MstnFont ResolveFontNumber( UInt32 fontNumber, IntPtr dgnFileIntPtr )
        {
            // Wraps the native result without a null check, so it always returns an object.
            return new MstnFont( font_resolveAbstractFontNumber( (ushort)fontNumber, (MSDgnFile*)dgnFileIntPtr.ToPointer() ) );
        }

        public static void GetBigFontList( List<MstnFont> fontList, IntPtr dgnFilePtr )
        {
            GetFontList( fontList, dgnFilePtr, 20u );
            return;
        }
    }
}
