/*
 * Describes four pointer-sized handles followed by six 32-bit integers, laid out in declaration
 * order so the struct can be marshaled field for field to a matching unmanaged structure.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET.DotNetShim
    {
    /// <summary>
    /// With sequential layout and default packing, a 64-bit process gets 32 bytes for the four
    /// IntPtr fields plus 24 for the six ints, 56 bytes in all with no trailing padding; a 32-bit
    /// process gets 16 plus 24, or 40 bytes.
    /// </summary>
    [StructLayout (LayoutKind.Sequential)]
    internal struct ForkParams
        {
        /// <summary>
        /// Reordering, adding or retyping any field shifts the offset of every later field, so each
        /// change must mirror the unmanaged definition exactly.
        /// </summary>
        public IntPtr
#pragma warning disable SA1310 // Field names must not contain underscore
            descP;
#pragma warning restore SA1310 // Field names must not contain underscore

        public IntPtr
#pragma warning disable SA1310 // Field names must not contain underscore
            loadInfoP;
#pragma warning restore SA1310 // Field names must not contain underscore

        public IntPtr
#pragma warning disable SA1310 // Field names must not contain underscore
            appFileP;
#pragma warning restore SA1310 // Field names must not contain underscore

        public IntPtr
#pragma warning disable SA1310 // Field names must not contain underscore
            taskIdP;
#pragma warning restore SA1310 // Field names must not contain underscore

        public int
#pragma warning disable SA1310 // Field names must not contain underscore
            applicationType;
#pragma warning restore SA1310 // Field names must not contain underscore

        public int
#pragma warning disable SA1310 // Field names must not contain underscore
            rfHandle;
#pragma warning restore SA1310 // Field names must not contain underscore

        public int
#pragma warning disable SA1310 // Field names must not contain underscore
            rscId;
#pragma warning restore SA1310 // Field names must not contain underscore

        public int
#pragma warning disable SA1310 // Field names must not contain underscore
            messages;
#pragma warning restore SA1310 // Field names must not contain underscore

        public int
#pragma warning disable SA1310 // Field names must not contain underscore
            stubOnly;
#pragma warning restore SA1310 // Field names must not contain underscore

        public int
#pragma warning disable SA1310 // Field names must not contain underscore
            dllAppType;
#pragma warning restore SA1310 // Field names must not contain underscore
        } ;
    }
