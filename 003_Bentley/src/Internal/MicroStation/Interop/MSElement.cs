/*
 * Lays out a string linkage as a linkage header followed by a key, a string length and a single
 * byte field for the string itself.
 */
namespace Bentley.Internal.MicroStation.Interop {
    using Bentley.MicroStation.Interop;
    
    #pragma warning disable 1591
    
    internal struct MSStringLinkageData {
        
        public ushort linkageKey;
        
        public uint linkageStringLength;
        
        public byte linkageString;
    }
    
    internal struct MSStringLinkage {
        
        public LinkageHeader header;
        
        public MSStringLinkageData data;
    }
    
    #pragma warning restore 1591
}
