/*
 * Mirrors the header layout of a complex string element: element and display headers, a component
 * count, then a reserved word.
 */
namespace Bentley.Internal.MicroStation.Interop {
    using Bentley.MicroStation.Interop;
    
    #pragma warning disable 1591
    
    internal struct ComplexString {
        
        public ElementHeader ehdr;
        
        public DisplayHeader dhdr;
        
        public uint componentCount;
        
        public uint reserved;
    }
    
    #pragma warning restore 1591
}
