/*
 * Wraps a native image-list object behind a handle: the public constructor creates and owns it,
 * then registers a callback so native code can reach a C# override of AddDiscreteImage. Calls from
 * C# go to the native function through the stored handle, and Dispose or the finalizer releases an
 * owned native object at most once.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoDiscreteImageListW : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Records whether this wrapper must free the native object, and ties the pointer to this wrapper
  /// so it stays alive during native calls.
  /// </summary>
  internal PrilaZoDiscreteImageListW(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoDiscreteImageListW obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoDiscreteImageListW() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Zeroing the handle makes later calls, including the finalizer's, do nothing; an unowned
      // pointer is dropped without being deleted.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoDiscreteImageListW(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual int AddDiscreteImage(int discreteImage) {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImageListW_AddDiscreteImage(swigCPtr, discreteImage);
    return ret;
  }

  public delegate int SwigDelegatePrilaZoDiscreteImageListW_0(int discreteImage);

  private SwigDelegatePrilaZoDiscreteImageListW_0 swigDelegate0;

  /// <summary>
  /// The delegate is made only when a subclass overrides AddDiscreteImage; otherwise null is
  /// passed, and the field keeps a set delegate reachable.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("AddDiscreteImage", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoDiscreteImageListW_0(SwigDirectorAddDiscreteImage);
    NatBSDKPINVOKE.PrilaZoDiscreteImageListW_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoDiscreteImageListW));
    return hasDerivedMethod;
  }

  private int SwigDirectorAddDiscreteImage(int discreteImage) {
    return NatBSDKPINVOKE.SwigDirectorCall(() => AddDiscreteImage(discreteImage));
  }

  public PrilaZoDiscreteImageListW() : this(NatBSDKPINVOKE.new_PrilaZoDiscreteImageListW(), true) {
    SwigDirectorConnect();
  }

  // parameter list the director would use to look up a C# override
  private static Type[] swigMethodTypes0 = new Type[] { typeof(int) };
}
