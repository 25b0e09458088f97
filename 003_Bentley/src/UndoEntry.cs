/*
 * Declares a 4-byte sequential struct that mirrors a native C++ undo entry. Its marshaling hooks
 * copy and destroy entries by forwarding to the native undoEntry_copy and undoEntry_destroy
 * functions.
 */
namespace Bentley
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass, MiscellaneousBits(0x40), DebugInfoInPDB]
    internal struct UndoEntry
    {
        /// <summary>
        /// Both pointers must address native entries, and the copy is done entirely by
        /// undoEntry_copy.
        /// </summary>
        [SpecialName]
        public static unsafe void MarshalCopy(UndoEntry* entry, UndoEntry* other)
        {
            Module1.undoEntry_copy(entry, other);
        }

        [SpecialName]
        public static unsafe void MarshalDestroy(UndoEntry* entry)
        {
            Module1.undoEntry_destroy(entry);
        }
    }
}
