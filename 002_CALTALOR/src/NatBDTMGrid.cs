/*
 * Wraps a native grid object whose three virtual methods, Initialize, GetWritableDTMRow and
 * ProcessDTMRow, can each be overridden in managed code. The public constructor creates a native
 * object that this wrapper owns, and connects a callback for each method the runtime type
 * overrides; the others stay null. Each callback shim runs its override through SwigDirectorCall,
 * so an exception is held as pending instead of crossing native frames. GetWritableDTMRow returns
 * a pointer wrapper that does not own the row, and the shim hands its raw handle back to native
 * code.
 */
using System;
using System.Runtime.InteropServices;

public class NatBDTMGrid : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal NatBDTMGrid(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatBDTMGrid obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatBDTMGrid() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatBDTMGrid(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Initialize(int resolution, int dtmCovering) {
    NatBSDKPINVOKE.NatBDTMGrid_Initialize(swigCPtr, resolution, dtmCovering);
  }

  public virtual SWIGTYPE_p___int32 GetWritableDTMRow() {
    IntPtr cPtr = NatBSDKPINVOKE.NatBDTMGrid_GetWritableDTMRow(swigCPtr);
    // The wrapper is built with the ownership argument false, and a zero pointer becomes null.
    SWIGTYPE_p___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p___int32(cPtr, false);
    return ret;
  }

  public virtual void ProcessDTMRow() {
    NatBSDKPINVOKE.NatBDTMGrid_ProcessDTMRow(swigCPtr);
  }

  public NatBDTMGrid() : this(NatBSDKPINVOKE.new_NatBDTMGrid(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatBDTMGrid_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("GetWritableDTMRow", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateNatBDTMGrid_1(SwigDirectorGetWritableDTMRow);
    if (SwigDerivedClassHasMethod("ProcessDTMRow", swigMethodTypes2))
      swigDelegate2 = new SwigDelegateNatBDTMGrid_2(SwigDirectorProcessDTMRow);
    // All three delegates go in one call, in the order 0, 1, 2 that matches swigMethodTypes0 to
    // swigMethodTypes2.
    NatBSDKPINVOKE.NatBDTMGrid_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatBDTMGrid));
    return hasDerivedMethod;
  }

  private void SwigDirectorInitialize(int resolution, int dtmCovering) {
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize(resolution, dtmCovering));
  }

  private IntPtr SwigDirectorGetWritableDTMRow() {
    // If an exception is already pending, or the override throws, SwigDirectorCall returns
    // default(IntPtr), which is IntPtr.Zero, to native code.
    return NatBSDKPINVOKE.SwigDirectorCall(() => SWIGTYPE_p___int32.getCPtr(GetWritableDTMRow()).Handle);
  }

  private void SwigDirectorProcessDTMRow() {
    NatBSDKPINVOKE.SwigDirectorCall(() => ProcessDTMRow());
  }

  public delegate void SwigDelegateNatBDTMGrid_0(int resolution, int dtmCovering);
  public delegate IntPtr SwigDelegateNatBDTMGrid_1();
  public delegate void SwigDelegateNatBDTMGrid_2();

  /// <summary>
  /// These fields keep the delegates reachable while native code may still call them.
  /// </summary>
  private SwigDelegateNatBDTMGrid_0 swigDelegate0;
  private SwigDelegateNatBDTMGrid_1 swigDelegate1;
  private SwigDelegateNatBDTMGrid_2 swigDelegate2;

  private static Type[] swigMethodTypes0 = new Type[] { typeof(int), typeof(int) };
  private static Type[] swigMethodTypes1 = new Type[] {  };
  private static Type[] swigMethodTypes2 = new Type[] {  };
}
