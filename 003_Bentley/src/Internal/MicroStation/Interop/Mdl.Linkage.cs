/*
 * Reads and writes the length field packed into the first 16 bits of a linkage header. Both
 * methods act only when bit 0x1000 is set, and bit 0x4000 selects a scaled form whose power-of-two
 * unit sits in bits 8 to 11 and whose count sits in the low byte; SetWords encodes a length that
 * GetWords decodes to at least that value.
 */
namespace Bentley.Internal.MicroStation.Interop {
    using System.Diagnostics;
    using Bentley.MicroStation.Interop;

    #pragma warning disable 1591
    
    internal class MdlLinkage {
        
        private MdlLinkage() {
        }
        
        public static unsafe int GetWords(global::LinkageHeader* linkHdrP) {
            ushort linkHeader = *(ushort*)linkHdrP;

            if ((linkHeader & 0x1000) != 0)
            {
                // Scaled form: for header 0x5203 the unit is 1 << 2 = 4 and the count is 3, giving
                // 12.
                if ((linkHeader & 0x4000) != 0)
                {
                    // really bytes
                    int BytesPerWord = (1 << ((linkHeader >> 8) & 0xf));
                    return (BytesPerWord * (linkHeader & 0xff));
                }
                else
                {
                    // true words
                    return ((linkHeader & 0xff) + 1);
                }
            }

            // Without bit 0x1000 the length is always 4, whatever the other bits hold.
            return 4;
        }
        
        public static unsafe int SetWords(global::LinkageHeader* linkHdrP, int wordLength) {
            ushort* headerP = (ushort*)linkHdrP;

            // Otherwise it returns 32768 with the header unchanged; 0 means the header was
            // written.
            if (((*headerP & 0x1000) != 0) && (wordLength > 0) && (wordLength < 65535))
            {
                int wordCount;
                int wordTypeShift = 0;
                wordCount = wordLength;

                // Halves the count, rounding up, until it fits in a byte: 1000 becomes 500, then
                // 250, so the shift is 2.
                if (wordLength > 256 && wordLength > 255)
                    do
                    {
                        wordTypeShift++;
                        wordCount = (wordCount + 1) / 2;
                    } while (wordCount > (0xff));

                // Up to 256 the byte wraps to wordLength - 1 (10 becomes 9, 256 becomes 255), and
                // GetWords adds the 1 back.
                if (wordTypeShift == 0)
                {
                    *(byte*)linkHdrP = (byte)(wordLength + 255);
                    *headerP &= 0xBFFF;   // Clear byte-count flag
                }
                else
                {
                    int bytesInWord = 1 << wordTypeShift;

                    // Rounds up against the unit: 1000 over 4 gives 250, which decodes to 1000;
                    // 1001 gives 251, which decodes to 1004.
                    wordCount = (wordLength + bytesInWord - 1) / bytesInWord;

                    // The lines after this store the count in the first byte, then set bit 0x4000
                    // and put the shift in bits 8 to 11, keeping bit 0x1000.
                    System.Diagnostics.Debug.Assert(wordCount < 256);

                    *(byte*)linkHdrP = (byte)wordCount;
                    *headerP =
                        (ushort)((((wordTypeShift & 0xf) | 0x40) << 8) | (*headerP & 0xF0FF));
                }

                return 0;
            }

            return 32768;
        }
    }
    
    #pragma warning restore 1591
}
