/*
 * Wraps a native texture loader and exposes its methods as direct calls into native code. It has
 * only the internal constructor, so a wrapper is always built around an existing pointer.
 * LoadTexture converts the native result to BLerror and rethrows any exception left pending during
 * the call.
 */
using System;
using System.Runtime.InteropServices;

public class NatTextureLoaderReceiver : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal NatTextureLoaderReceiver(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatTextureLoaderReceiver obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatTextureLoaderReceiver() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatTextureLoaderReceiver(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual NatTextureLoaderReceiver Clone() {
    IntPtr cPtr = NatBSDKPINVOKE.NatTextureLoaderReceiver_Clone(swigCPtr);
    // The clone is owned by the new wrapper, so disposing or finalizing that wrapper deletes the
    // native copy; a zero pointer yields null.
    NatTextureLoaderReceiver ret = (cPtr == IntPtr.Zero) ? null : new NatTextureLoaderReceiver(cPtr, true);
    return ret;
  }

  public virtual BLerror LoadTexture(PrilaZoImage image, int quality) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.NatTextureLoaderReceiver_LoadTexture__SWIG_0(swigCPtr, PrilaZoImage.getCPtr(image), quality);
    // This surfaces an exception that SwigDirectorCall stored during the native call. Retrieve
    // clears it, so the next call starts with nothing pending.
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string HashCode() {
    string ret = NatBSDKPINVOKE.NatTextureLoaderReceiver_HashCode(swigCPtr);
    return ret;
  }

  public virtual bool Multiresolution() {
    bool ret = NatBSDKPINVOKE.NatTextureLoaderReceiver_Multiresolution(swigCPtr);
    return ret;
  }

  public delegate IntPtr SwigDelegateNatTextureLoaderReceiver_0();
  public delegate int SwigDelegateNatTextureLoaderReceiver_1(IntPtr image, int quality);
  public delegate int SwigDelegateNatTextureLoaderReceiver_2(string format, IntPtr contentLength, IntPtr content, int quality);
  public delegate string SwigDelegateNatTextureLoaderReceiver_3();
  public delegate bool SwigDelegateNatTextureLoaderReceiver_4();
}
