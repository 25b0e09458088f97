using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a native texture loader. It can clone itself, load a texture from an image or from a
/// formatted byte buffer, report a hash code and a multiresolution flag, and expose a native length
/// constant. Every call forwards the native pointer through NatBSDKPINVOKE. Instances are built
/// only from native pointers.
/// </summary>
public class PrilaZoTextureLoader : IDisposable {
  /// <summary>
  /// Native pointer held in a HandleRef; zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal PrilaZoTextureLoader(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoTextureLoader obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoTextureLoader() {
    Dispose();
  }

  public virtual void Dispose() {
    // Under the lock only the first call deletes an owned object, and the zero pointer stops any
    // repeat.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoTextureLoader(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual PrilaZoTextureLoader Clone() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoTextureLoader_Clone(swigCPtr);
    // The clone is wrapped with ownership false, so its Dispose does not delete the native clone;
    // a zero pointer gives null.
    PrilaZoTextureLoader ret = (cPtr == IntPtr.Zero) ? null : new PrilaZoTextureLoader(cPtr, false);
    return ret;
  }

  public virtual BLerror LoadTexture(PrilaZoImage image, int quality) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoTextureLoader_LoadTexture__SWIG_0(swigCPtr, PrilaZoImage.getCPtr(image), quality);
    // Any pending native error is thrown before the status code is returned.
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadTexture(string format, SWIGTYPE_p_size_t contentLength, SWIGTYPE_p_p_unsigned_char content, int quality) {
    // The length and content are passed as raw native pointers, and the result is cast to BLerror.
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoTextureLoader_LoadTexture__SWIG_1(swigCPtr, format, SWIGTYPE_p_size_t.getCPtr(contentLength), SWIGTYPE_p_p_unsigned_char.getCPtr(content), quality);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void HashCode(string outHashCode) {
    NatBSDKPINVOKE.PrilaZoTextureLoader_HashCode(swigCPtr, outHashCode);
  }

  public virtual bool Multiresolution() {
    bool ret = NatBSDKPINVOKE.PrilaZoTextureLoader_Multiresolution(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Read from native code once, when the type is first initialized.
  /// </summary>
  public readonly static int HASH_CODE_MAX_LENGTH = NatBSDKPINVOKE.PrilaZoTextureLoader_HASH_CODE_MAX_LENGTH_get();
}
