/*
 * Wraps a native LiDAR object that accepts points one at a time. Managed calls go to native code
 * through NatBSDKPINVOKE, and any pending native error is rethrown. When a subclass overrides
 * AddLiDARPoint, the public constructor registers a delegate so points pushed from native code
 * reach that override. The public constructor owns and deletes its native object.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoLiDAR : IDisposable {
  /// <summary>
  /// HandleRef holding the native pointer; zeroed on Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal PrilaZoLiDAR(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoLiDAR obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoLiDAR() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock and the zero check make a second Dispose or a later finalizer skip the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoLiDAR(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void AddLiDARPoint(PrilaZoLiDARPoint point) {
    NatBSDKPINVOKE.PrilaZoLiDAR_AddLiDARPoint(swigCPtr, PrilaZoLiDARPoint.getCPtr(point));
    // A native-side error recorded during the call is thrown here as a managed exception.
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
  }

  public PrilaZoLiDAR() : this(NatBSDKPINVOKE.new_PrilaZoLiDAR(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("AddLiDARPoint", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoLiDAR_0(SwigDirectorAddLiDARPoint);
    // A null delegate is passed when AddLiDARPoint is not overridden.
    NatBSDKPINVOKE.PrilaZoLiDAR_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // True only when a derived class declares AddLiDARPoint with a PrilaZoLiDARPoint parameter.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoLiDAR));
    return hasDerivedMethod;
  }

  private void SwigDirectorAddLiDARPoint(IntPtr point) {
    // The point from native code is wrapped without ownership and without a zero check, so the
    // override can receive a wrapper around a zero pointer.
    NatBSDKPINVOKE.SwigDirectorCall(() => AddLiDARPoint(new PrilaZoLiDARPoint(point, false)));
  }

  public delegate void SwigDelegatePrilaZoLiDAR_0(IntPtr point);

  private SwigDelegatePrilaZoLiDAR_0 swigDelegate0;

  private static Type[] swigMethodTypes0 = new Type[] { typeof(PrilaZoLiDARPoint) };
}
