/*
 * Wraps a native task whose Run is forwarded to native code through the held pointer. Dispose,
 * directly or from the finalizer, deletes the native object only when it is owned, then zeroes the
 * pointer so repeated calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoTask : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoTask(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoTask obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoTask() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoTask(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Run() {
    NatBSDKPINVOKE.PrilaZoTask_Run(swigCPtr);
  }
}
