/*
 * Managed handle to a native discrete image list reached through NatBSDKPINVOKE. It frees the
 * native object on Dispose or finalization only when this wrapper owns it. Adding an image
 * forwards both native pointers, and a null image is passed as a zero pointer by getCPtr. Any
 * exception the native side left pending is rethrown here.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoDiscreteImageList : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoDiscreteImageList(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoDiscreteImageList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoDiscreteImageList() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoDiscreteImageList(swigCPtr);
        }
        // Zeroing the handle makes any later Dispose call do nothing.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual int AddDiscreteImage(PrilaZoDiscreteImage discreteImage) {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImageList_AddDiscreteImage(swigCPtr, PrilaZoDiscreteImage.getCPtr(discreteImage));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
