/*
 * Wraps a native attributes-reader object with one operation that forwards a named, typed
 * attribute with a count pointer and a variant value to native code. Instances come only from
 * native pointers, and ownership is decided by the creator.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoAttributesReader : IDisposable {
  /// <summary>
  /// Native address in a HandleRef; zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal PrilaZoAttributesReader(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoAttributesReader obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoAttributesReader() {
    Dispose();
  }

  public virtual void Dispose() {
    // The first call deletes an owned object and zeroes the pointer; later calls do nothing more.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoAttributesReader(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void SetAttribute(string attributeName, BLvarianttype type, SWIGTYPE_p_signed___int32 attrCount, BLvariant values) {
    NatBSDKPINVOKE.PrilaZoAttributesReader_SetAttribute(swigCPtr, attributeName, (int)type, SWIGTYPE_p_signed___int32.getCPtr(attrCount), BLvariant.getCPtr(values));
    // Errors raised inside the native call are queued and thrown here as managed exceptions right
    // after it returns.
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
  }

}
