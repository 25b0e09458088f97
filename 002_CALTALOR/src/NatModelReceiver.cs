/*
 * Wraps a native model-receiver object that native code fills in stages. The stages are
 * initialization with mesh and vertex counts, named attributes, writable vertex and
 * texture-coordinate buffers each followed by a process call, and per-mesh receivers. Calls from
 * managed code forward the native pointer and convert enums to int through NatBSDKPINVOKE. Calls
 * from native code come back through eight optional delegates that route to subclass overrides.
 * Ownership follows the creator: the public constructor owns and deletes its native object, while
 * wrappers around returned pointers only borrow.
 */
using System;
using System.Runtime.InteropServices;

public class NatModelReceiver : IDisposable {
  /// <summary>
  /// Native pointer wrapped in HandleRef so this object stays reachable during each native call;
  /// zero once disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Set only for wrappers that must delete their native object; cleared before deletion.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal NatModelReceiver(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatModelReceiver obj) {
    // Maps a null wrapper to a zero handle, which native code receives as a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatModelReceiver() {
    Dispose();
  }

  public virtual void Dispose() {
    // Under the lock the first call deletes an owned object and zeroes the pointer, so later calls
    // from Dispose or the finalizer do nothing harmful.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatModelReceiver(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Initialize(int meshesCount, int vertexCount, string vertexOffset) {
    NatBSDKPINVOKE.NatModelReceiver_Initialize(swigCPtr, meshesCount, vertexCount, vertexOffset);
  }

  public virtual void SetAttribute(PrilaZoModel.BLmodelattr attributeName, BLvarianttype type, string valuesarray) {
    // Both enums cross the boundary as plain ints, and the director callback casts them back the
    // same way.
    NatBSDKPINVOKE.NatModelReceiver_SetAttribute(swigCPtr, (int)attributeName, (int)type, valuesarray);
  }

  public virtual SWIGTYPE_p___int32 GetWritableVertexArray() {
    // The buffer pointer is wrapped without ownership; disposing or dropping the wrapper does not
    // free native memory, and a zero pointer yields null.
    IntPtr cPtr = NatBSDKPINVOKE.NatModelReceiver_GetWritableVertexArray(swigCPtr);
    SWIGTYPE_p___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p___int32(cPtr, false);
    return ret;
  }

  public virtual void ProcessVertexArray() {
    NatBSDKPINVOKE.NatModelReceiver_ProcessVertexArray(swigCPtr);
  }

  public virtual SWIGTYPE_p___int32 GetWritableTexCoordsArray() {
    // Same non-owning wrapping as the vertex buffer; the matching process call follows separately.
    IntPtr cPtr = NatBSDKPINVOKE.NatModelReceiver_GetWritableTexCoordsArray(swigCPtr);
    SWIGTYPE_p___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p___int32(cPtr, false);
    return ret;
  }

  public virtual void ProcessTexCoordsArray() {
    NatBSDKPINVOKE.NatModelReceiver_ProcessTexCoordsArray(swigCPtr);
  }

  public virtual NatMeshReceiver GetWritableMesh() {
    IntPtr cPtr = NatBSDKPINVOKE.NatModelReceiver_GetWritableMesh(swigCPtr);
    // The mesh wrapper is created with ownership false, so its Dispose never deletes the native
    // mesh.
    NatMeshReceiver ret = (cPtr == IntPtr.Zero) ? null : new NatMeshReceiver(cPtr, false);
    return ret;
  }

  public virtual void ProcessMesh() {
    NatBSDKPINVOKE.NatModelReceiver_ProcessMesh(swigCPtr);
  }

  /// <summary>
  /// Creates and owns the native object, then registers callbacks; the order matters because
  /// registration uses the pointer.
  /// </summary>
  public NatModelReceiver() : this(NatBSDKPINVOKE.new_NatModelReceiver(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // Each check leaves its delegate null unless a subclass overrides that exact signature, so
    // native code only calls back where an override exists.
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatModelReceiver_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("SetAttribute", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateNatModelReceiver_1(SwigDirectorSetAttribute);
    if (SwigDerivedClassHasMethod("GetWritableVertexArray", swigMethodTypes2))
      swigDelegate2 = new SwigDelegateNatModelReceiver_2(SwigDirectorGetWritableVertexArray);
    if (SwigDerivedClassHasMethod("ProcessVertexArray", swigMethodTypes3))
      swigDelegate3 = new SwigDelegateNatModelReceiver_3(SwigDirectorProcessVertexArray);
    if (SwigDerivedClassHasMethod("GetWritableTexCoordsArray", swigMethodTypes4))
      swigDelegate4 = new SwigDelegateNatModelReceiver_4(SwigDirectorGetWritableTexCoordsArray);
    if (SwigDerivedClassHasMethod("ProcessTexCoordsArray", swigMethodTypes5))
      swigDelegate5 = new SwigDelegateNatModelReceiver_5(SwigDirectorProcessTexCoordsArray);
    if (SwigDerivedClassHasMethod("GetWritableMesh", swigMethodTypes6))
      swigDelegate6 = new SwigDelegateNatModelReceiver_6(SwigDirectorGetWritableMesh);
    if (SwigDerivedClassHasMethod("ProcessMesh", swigMethodTypes7))
      swigDelegate7 = new SwigDelegateNatModelReceiver_7(SwigDirectorProcessMesh);
    // All eight delegates go to native code in one call, and their fields keep them from being
    // collected while native code may call them.
    NatBSDKPINVOKE.NatModelReceiver_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // The most-derived matching method is found by exact parameter types. Its declaring type is a
    // subclass only when a derived class overrides it; otherwise it is NatModelReceiver and the
    // result is false.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatModelReceiver));
    return hasDerivedMethod;
  }

  private void SwigDirectorInitialize(int meshesCount, int vertexCount, string vertexOffset) {
    // SwigDirectorCall runs the managed override on behalf of native code and passes its result
    // back.
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize(meshesCount, vertexCount, vertexOffset));
  }

  private void SwigDirectorSetAttribute(int attributeName, int type, string valuesarray) {
    // Reverses the int conversion done in SetAttribute, so the override sees the enum types.
    NatBSDKPINVOKE.SwigDirectorCall(() => SetAttribute((PrilaZoModel.BLmodelattr)attributeName, (BLvarianttype)type, valuesarray));
  }

  private IntPtr SwigDirectorGetWritableVertexArray() {
    // A null buffer from the override reaches native code as IntPtr.Zero via getCPtr.
    return NatBSDKPINVOKE.SwigDirectorCall(() => SWIGTYPE_p___int32.getCPtr(GetWritableVertexArray()).Handle);
  }

  private void SwigDirectorProcessVertexArray() {
    NatBSDKPINVOKE.SwigDirectorCall(() => ProcessVertexArray());
  }

  private IntPtr SwigDirectorGetWritableTexCoordsArray() {
    return NatBSDKPINVOKE.SwigDirectorCall(() => SWIGTYPE_p___int32.getCPtr(GetWritableTexCoordsArray()).Handle);
  }

  private void SwigDirectorProcessTexCoordsArray() {
    NatBSDKPINVOKE.SwigDirectorCall(() => ProcessTexCoordsArray());
  }

  private IntPtr SwigDirectorGetWritableMesh() {
    // A null mesh from the override is returned to native code as IntPtr.Zero.
    return NatBSDKPINVOKE.SwigDirectorCall(() => NatMeshReceiver.getCPtr(GetWritableMesh()).Handle);
  }

  private void SwigDirectorProcessMesh() {
    NatBSDKPINVOKE.SwigDirectorCall(() => ProcessMesh());
  }

  /// <summary>
  /// These delegate shapes carry only ints, strings and raw pointers, matching what the native side
  /// passes.
  /// </summary>
  public delegate void SwigDelegateNatModelReceiver_0(int meshesCount, int vertexCount, string vertexOffset);
  public delegate void SwigDelegateNatModelReceiver_1(int attributeName, int type, string valuesarray);
  public delegate IntPtr SwigDelegateNatModelReceiver_2();
  public delegate void SwigDelegateNatModelReceiver_3();
  public delegate IntPtr SwigDelegateNatModelReceiver_4();
  public delegate void SwigDelegateNatModelReceiver_5();
  public delegate IntPtr SwigDelegateNatModelReceiver_6();
  public delegate void SwigDelegateNatModelReceiver_7();

  /// <summary>
  /// These fields hold the registered delegates for the object's lifetime; unregistered ones stay
  /// null.
  /// </summary>
  private SwigDelegateNatModelReceiver_0 swigDelegate0;
  private SwigDelegateNatModelReceiver_1 swigDelegate1;
  private SwigDelegateNatModelReceiver_2 swigDelegate2;
  private SwigDelegateNatModelReceiver_3 swigDelegate3;
  private SwigDelegateNatModelReceiver_4 swigDelegate4;
  private SwigDelegateNatModelReceiver_5 swigDelegate5;
  private SwigDelegateNatModelReceiver_6 swigDelegate6;
  private SwigDelegateNatModelReceiver_7 swigDelegate7;

  /// <summary>
  /// The types must equal the override parameter lists exactly for the reflection lookup in
  /// SwigDerivedClassHasMethod.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(int), typeof(int), typeof(string) };
  /// <summary>
  /// Enum types here, not int, because the public SetAttribute takes enums.
  /// </summary>
  private static Type[] swigMethodTypes1 = new Type[] { typeof(PrilaZoModel.BLmodelattr), typeof(BLvarianttype), typeof(string) };
  private static Type[] swigMethodTypes2 = new Type[] {  };
  private static Type[] swigMethodTypes3 = new Type[] {  };
  private static Type[] swigMethodTypes4 = new Type[] {  };
  private static Type[] swigMethodTypes5 = new Type[] {  };
  private static Type[] swigMethodTypes6 = new Type[] {  };
  private static Type[] swigMethodTypes7 = new Type[] {  };
}
