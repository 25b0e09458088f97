/*
 * Wraps a native mesh-receiver object so managed code can call it, and so native code can call
 * back into managed overrides. Each call forwards the held native pointer to a NatBSDKPINVOKE
 * entry point. An instance built by the public constructor owns its native object and deletes it
 * on Dispose or finalization, while one built from a pointer returned by native code only borrows
 * it. The public constructor also hands native code a callback delegate for each virtual method
 * that a subclass overrides.
 */
using System;
using System.Runtime.InteropServices;

public class NatMeshReceiver : IDisposable {
  /// <summary>
  /// The HandleRef keeps this wrapper reachable for the duration of each native call; it becomes
  /// zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object; it is cleared before deletion so a
  /// repeated Dispose cannot delete twice.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal NatMeshReceiver(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatMeshReceiver obj) {
    // A null wrapper becomes a zero handle, so callers can pass null straight through to native
    // code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatMeshReceiver() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock orders a Dispose call racing the finalizer. The first call releases and zeroes the
    // pointer, and later calls only suppress finalization.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatMeshReceiver(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Initialize(int shapesCount, NatTextureLoaderReceiver textureLoader) {
    NatBSDKPINVOKE.NatMeshReceiver_Initialize(swigCPtr, shapesCount, NatTextureLoaderReceiver.getCPtr(textureLoader));
  }

  public virtual NatShapeReceiver GetWritableShape() {
    IntPtr cPtr = NatBSDKPINVOKE.NatMeshReceiver_GetWritableShape(swigCPtr);
    // The shape is wrapped without ownership, so disposing it leaves the native shape alive; a
    // zero pointer becomes null.
    NatShapeReceiver ret = (cPtr == IntPtr.Zero) ? null : new NatShapeReceiver(cPtr, false);
    return ret;
  }

  public virtual void ProcessShape() {
    NatBSDKPINVOKE.NatMeshReceiver_ProcessShape(swigCPtr);
  }

  /// <summary>
  /// The native object is created and owned before the director hookup, which needs the pointer to
  /// exist.
  /// </summary>
  public NatMeshReceiver() : this(NatBSDKPINVOKE.new_NatMeshReceiver(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatMeshReceiver_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("GetWritableShape", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateNatMeshReceiver_1(SwigDirectorGetWritableShape);
    if (SwigDerivedClassHasMethod("ProcessShape", swigMethodTypes2))
      swigDelegate2 = new SwigDelegateNatMeshReceiver_2(SwigDirectorProcessShape);
    // Slots for methods not overridden stay null. The delegate fields keep the passed delegates
    // alive while native code holds them.
    NatBSDKPINVOKE.NatMeshReceiver_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // GetMethod with exact parameter types finds the most-derived declaration. If no subclass
    // overrides the method, DeclaringType is NatMeshReceiver itself and IsSubclassOf is false; an
    // override in class Foo : NatMeshReceiver gives Foo and true.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatMeshReceiver));
    return hasDerivedMethod;
  }

  private void SwigDirectorInitialize(int shapesCount, IntPtr textureLoader) {
    // The native texture-loader pointer is wrapped without ownership, and zero is passed on as
    // null.
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize(shapesCount, (textureLoader == IntPtr.Zero) ? null : new NatTextureLoaderReceiver(textureLoader, false)));
  }

  private IntPtr SwigDirectorGetWritableShape() {
    // A null result from the override is returned to native code as IntPtr.Zero through getCPtr.
    return NatBSDKPINVOKE.SwigDirectorCall(() => NatShapeReceiver.getCPtr(GetWritableShape()).Handle);
  }

  private void SwigDirectorProcessShape() {
    NatBSDKPINVOKE.SwigDirectorCall(() => ProcessShape());
  }

  public delegate void SwigDelegateNatMeshReceiver_0(int shapesCount, IntPtr textureLoader);
  public delegate IntPtr SwigDelegateNatMeshReceiver_1();
  public delegate void SwigDelegateNatMeshReceiver_2();

  private SwigDelegateNatMeshReceiver_0 swigDelegate0;
  private SwigDelegateNatMeshReceiver_1 swigDelegate1;
  private SwigDelegateNatMeshReceiver_2 swigDelegate2;

  /// <summary>
  /// These arrays must match the override signatures exactly, or the reflection lookup finds a
  /// different or no method.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(int), typeof(NatTextureLoaderReceiver) };
  private static Type[] swigMethodTypes1 = new Type[] {  };
  private static Type[] swigMethodTypes2 = new Type[] {  };
}
