/*
 * Turns drawing locks on or off by passing 1 or 0, together with a fixed lock id, to
 * mossSettings_setLock. The locks the ActiveLock symbols read also read their state back with
 * mdlParams_getLock. Each setter has its own hard-coded id that does not depend on the setter's position
 * in the class.
 */
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET
{
  public static class Locks
  {
    private static void setLock([MarshalAs(UnmanagedType.U1)] bool value, int lockID)
    {
      Module1.mossSettings_setLock(value ? 1 : 0, lockID);
    }

    /// <summary>Represents Pattern association lock state (a flag of the host's terminal control block)</summary>
    public static unsafe bool PatternAssociationLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != (((*(int*)((byte*)Module1.tcb + 16)) >> 0x1c) & 1); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        int* flags = (int*)((byte*)Module1.tcb + 16);
        *flags = *flags ^ ((((value ? 1 : 0) << 0x1c) ^ *flags) & 0x10000000);
      }
    }

    /// <summary>Represents Association lock state</summary>
    public static bool AssociationLockEnabled
    {
      // Example: setting AssociationLockEnabled to true sends (1, 500), and setting it to false
      // sends (0, 500). The other setters follow the same pattern with their own ids.
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(500); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 500);
      }
    }

    /// <summary>Represents Snap lock state</summary>
    public static bool SnapLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(501); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 501);
      }
    }

    /// <summary>Represents Grid lock state</summary>
    public static bool GridLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(502); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 502);
      }
    }

    /// <summary>Represents Unit lock state</summary>
    public static bool UnitLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(503); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 503);
      }
    }

    /// <summary>Represents Angle lock state</summary>
    public static bool AngleLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(505); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 505);
      }
    }

    /// <summary>Represents Text Node lock state</summary>
    public static bool TextNodeLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(506); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 506);
      }
    }

    /// <summary>Represents Axis lock state</summary>
    public static bool AxisLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(507); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 507);
      }
    }

    /// <summary>Represents Annotation Scale lock state</summary>
    public static bool AnnotationScaleLockEnabled
    {
      // Ids don't follow declaration order (this one is 520 and the next is 508), so check each id
      // against its own setter, not against its neighbours.
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(520); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 520);
      }
    }

    /// <summary>Represents Scale lock state</summary>
    public static bool ScaleLockEnabled
    {
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 508);
      }
    }

    /// <summary>Represents Graphic Group lock state</summary>
    public static bool GraphicGroupLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(509); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 509);
      }
    }

    /// <summary>Represents Fence overlap lock state</summary>
    public static bool FenceOverlap
    {
      // FenceOverlap, FenceClip and FenceVoid lack the LockEnabled suffix but work the same way,
      // with ids 511, 512 and 513.
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 511);
      }
    }

    /// <summary>Represents Fence clip lock state</summary>
    public static bool FenceClip
    {
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 512);
      }
    }

    /// <summary>Represents Fence void lock state</summary>
    public static bool FenceVoid
    {
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 513);
      }
    }

    /// <summary>Represents Cell Stretch lock state</summary>
    public static bool CellStretchLockEnabled
    {
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 514);
      }
    }

    /// <summary>Represents Construction lock state</summary>
    public static bool ConstructionPlaneLockEnabled
    {
      // ConstructionPlaneLockEnabled and ConstructionSnapLockEnabled use separate ids, 521 and
      // 522, so each one toggles independently.
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(521); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 521);
      }
    }

    /// <summary>Represents All Annotation Scale lock state</summary>
    public static bool ShowAllAnnotationScaleLockEnabled
    {
      // This id, 524, differs from the 520 used by AnnotationScaleLockEnabled, so the two settings
      // are set separately.
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 524);
      }
    }

    /// <summary>Represents Construction Snap lock state</summary>
    public static bool ConstructionSnapLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(522); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 522);
      }
    }

    /// <summary>Represents Isometric lock state</summary>
    public static bool IsometricLockEnabled
    {
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(517); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 517);
      }
    }

    /// <summary>Represents Depth lock state</summary>
    public static bool DepthLockEnabled
    {
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 518);
      }
    }

    /// <summary>Represents Level lock state</summary>
    public static bool LevelLockEnabled
    {
      // LevelLockEnabled uses 510, between 509 for GraphicGroupLockEnabled and 511 for
      // FenceOverlap. If two properties shared one id, both would change the same lock.
      [return: MarshalAs(UnmanagedType.U1)] get { return 0 != Module1.mdlParams_getLock(510); }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 510);
      }
    }

    /// <summary>Represents Shared cells lock state</summary>
    public static bool SharedCells
    {
      // Assigning the same value twice sends the same call again, because this class stores
      // nothing between calls.
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        Module1.mossSettings_setLock(value ? 1 : 0, 523);
      }
    }
  }
}
