/*
 * Wraps a pointer to a native variant and records whether this wrapper must free it; Dispose,
 * called directly or from the finalizer, deletes the native object at most once and only when
 * owned.
 */
using System;
using System.Runtime.InteropServices;

public class BLvariant : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal BLvariant(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BLvariant obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BLvariant() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the delete and the handle is zeroed after it, so every
  /// later call does nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_BLvariant(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}
