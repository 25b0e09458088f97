/*
 * Sets MicroStation drawing locks and a few cell-related toggles from managed code. Most
 * properties are write-only and pass 1 or 0, together with a fixed lock number, to
 * mossSettings_setLock. Three properties, PatternAssociationLockEnabled, SharedCells and
 * TrueScaleCells, instead read and write single bits of an int at byte offset 16 in the native tcb
 * block, so they can also be read back. The private setLock helper does the same bool-to-int
 * conversion as the inline setters.
 */
namespace Bentley.Internal.MicroStation
{
    using Bentley.Ustn;
    using System.Runtime.InteropServices;

    public static class Locks
    {
        private static void setLock([MarshalAs(UnmanagedType.U1)] bool value, int lockID)
        {
            Module1.mossSettings_setLock(value ? 1 : 0, lockID);
        }

        public static unsafe bool PatternAssociationLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Replaces bit 28 only: x ^ ((new ^ x) & mask) flips the bit only where the new
                // and old values differ. With flags 0x00000003 and value true, (0x10000000 ^ 0x3)
                // & 0x10000000 gives 0x10000000, and XOR yields 0x10000003, so the low bits stay
                // put. Setting a bit that is already set changes nothing.
                int* flags = (int*) ((byte*) Module1.tcb + 16);
                *flags = *flags ^ ((((value ? 1 : 0) << 0x1c) ^ *flags) & 0x10000000);
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Shifts bit 28 down and masks it, so any other bits in the word are ignored.
                return (0 != (((*(int*) ((byte*) Module1.tcb + 16)) >> 0x1c) & 1));
            }
        }

        public static bool AssociationLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // This setter is write-only, so nothing here reads the lock back, and callers must
                // track the value they set themselves.
                Module1.mossSettings_setLock(value ? 1 : 0, 500);
            }
        }

        public static bool SnapLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1f5);
            }
        }

        public static bool GridLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1f6);
            }
        }

        public static bool UnitLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1f7);
            }
        }

        public static bool AngleLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1f9);
            }
        }

        public static bool TextNodeLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1fa);
            }
        }

        public static bool AxisLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1fb);
            }
        }

        public static bool AnnotationScaleLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 520);
            }
        }

        public static bool ScaleLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1fc);
            }
        }

        public static bool GraphicGroupLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1fd);
            }
        }

        public static bool FenceOverlap
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Each fence property sends its own lock number through the same call; nothing in
                // these setters clears the other two.
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1ff);
            }
        }

        public static bool FenceClip
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x200);
            }
        }

        public static bool FenceVoid
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x201);
            }
        }

        public static bool CellStretchLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x202);
            }
        }

        public static bool ConstructionPlaneLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x209);
            }
        }

        public static bool IsometricLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x205);
            }
        }

        public static bool DepthLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x206);
            }
        }

        public static bool LevelLockEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.mossSettings_setLock(value ? 1 : 0, 0x1fe);
            }
        }

        public static unsafe bool SharedCells
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int num;
                if (!value)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                // Same single-bit replacement as PatternAssociationLockEnabled, but on bit 22 with
                // mask 0x400000.
                int* flags = (int*) ((byte*) Module1.tcb + 16);
                *flags = *flags ^ (((num << 0x16) ^ *flags) & 0x400000);
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Reads bit 22 of the same word, ignoring all other bits.
                return (0 != (((*(int*) ((byte*) Module1.tcb + 16)) >> 0x16) & 1));
            }
        }

        public static unsafe bool TrueScaleCells
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int num;
                if (!value)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                // Same single-bit replacement on bit 29, with mask 0x20000000.
                int* flags = (int*) ((byte*) Module1.tcb + 16);
                *flags = *flags ^ (((num << 0x1d) ^ *flags) & 0x20000000);
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Reads bit 29 of the same word.
                return (0 != (((*(int*) ((byte*) Module1.tcb + 16)) >> 0x1d) & 1));
            }
        }
    }
}
