/*
 * Tests whether an element header describes a point cell from its type code and two display
 * property bits; the private constructor leaves only the static method.
 */
namespace Bentley.Internal.MicroStation.Interop {
    using System.Runtime.InteropServices;
    using Bentley.MicroStation.Interop;
    
    
    #pragma warning disable 1591
    
    internal class MdlCell {
        
        private MdlCell() {
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPointCell(ref MSElement  hdr) {
            // True only for type 1, 2, 34 or 35 with bit s clear and bit r set; type 2 with s=0
            // and r=1 passes, type 3 never does.
            return (((hdr.ehdr.type == 1) 
                        || ((hdr.ehdr.type == 2) || ((hdr.ehdr.type == 34) || (hdr.ehdr.type == 35)))) 
                        && ((hdr.hdr.dhdr.props.b.s == 0) && (hdr.hdr.dhdr.props.b.r != 0)));
        }
    }
    
    #pragma warning restore 1591
}
