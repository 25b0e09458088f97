/*
 * Wraps a native shape-receiver object through NatBSDKPINVOKE. Native code initializes it with a
 * shape type, vertex count and color components, sets named attributes, and asks for a writable
 * vertex-index buffer. An instance from the public constructor owns and deletes its native object
 * and registers up to three callback delegates for subclass overrides. Instances built from
 * returned pointers only borrow.
 */
using System;
using System.Runtime.InteropServices;

public class NatShapeReceiver : IDisposable {
  /// <summary>
  /// Native address inside a HandleRef, which keeps this wrapper reachable during native calls;
  /// zeroed on Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for the owning wrapper; reset before the native delete so deletion happens at most
  /// once.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal NatShapeReceiver(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatShapeReceiver obj) {
    // Null becomes a zero handle so null can be forwarded to native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatShapeReceiver() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock orders Dispose against the finalizer; after the first pass the zero pointer makes
    // further calls no-ops apart from suppressing finalization.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatShapeReceiver(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Initialize(PrilaZoShape.BLshapetype shapeType, int vertexCount, string colorComponents) {
    // The shape-type enum is passed as its int value; SwigDirectorInitialize casts it back.
    NatBSDKPINVOKE.NatShapeReceiver_Initialize(swigCPtr, (int)shapeType, vertexCount, colorComponents);
  }

  public virtual void SetAttribute(PrilaZoShape.BLshapeattr attributeName, BLvarianttype type, string valuesarray) {
    NatBSDKPINVOKE.NatShapeReceiver_SetAttribute(swigCPtr, (int)attributeName, (int)type, valuesarray);
  }

  public virtual SWIGTYPE_p_signed___int32 GetWritableVertexesIndexes() {
    IntPtr cPtr = NatBSDKPINVOKE.NatShapeReceiver_GetWritableVertexesIndexes(swigCPtr);
    // The index buffer is wrapped without ownership, and a zero pointer gives null.
    SWIGTYPE_p_signed___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_signed___int32(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Creates and owns the native shape, then connects callbacks using that pointer.
  /// </summary>
  public NatShapeReceiver() : this(NatBSDKPINVOKE.new_NatShapeReceiver(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // A delegate is created only when a subclass overrides the method, and the others reach native
    // code as null.
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatShapeReceiver_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("SetAttribute", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateNatShapeReceiver_1(SwigDirectorSetAttribute);
    if (SwigDerivedClassHasMethod("GetWritableVertexesIndexes", swigMethodTypes2))
      swigDelegate2 = new SwigDelegateNatShapeReceiver_2(SwigDirectorGetWritableVertexesIndexes);
    // The stored delegate fields keep the callbacks alive while native code holds them.
    NatBSDKPINVOKE.NatShapeReceiver_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // Without an override, the declaring type is NatShapeReceiver itself, so IsSubclassOf returns
    // false.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatShapeReceiver));
    return hasDerivedMethod;
  }

  private void SwigDirectorInitialize(int shapeType, int vertexCount, string colorComponents) {
    // Restores the enum from the int sent by native code before calling the override.
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize((PrilaZoShape.BLshapetype)shapeType, vertexCount, colorComponents));
  }

  private void SwigDirectorSetAttribute(int attributeName, int type, string valuesarray) {
    NatBSDKPINVOKE.SwigDirectorCall(() => SetAttribute((PrilaZoShape.BLshapeattr)attributeName, (BLvarianttype)type, valuesarray));
  }

  private IntPtr SwigDirectorGetWritableVertexesIndexes() {
    // A null result from the override returns IntPtr.Zero to native code.
    return NatBSDKPINVOKE.SwigDirectorCall(() => SWIGTYPE_p_signed___int32.getCPtr(GetWritableVertexesIndexes()).Handle);
  }

  public delegate void SwigDelegateNatShapeReceiver_0(int shapeType, int vertexCount, string colorComponents);
  public delegate void SwigDelegateNatShapeReceiver_1(int attributeName, int type, string valuesarray);
  public delegate IntPtr SwigDelegateNatShapeReceiver_2();

  private SwigDelegateNatShapeReceiver_0 swigDelegate0;
  private SwigDelegateNatShapeReceiver_1 swigDelegate1;
  private SwigDelegateNatShapeReceiver_2 swigDelegate2;

  /// <summary>
  /// The types must match the override signatures exactly, including the enum types, for the lookup
  /// to find the override.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(PrilaZoShape.BLshapetype), typeof(int), typeof(string) };
  private static Type[] swigMethodTypes1 = new Type[] { typeof(PrilaZoShape.BLshapeattr), typeof(BLvarianttype), typeof(string) };
  private static Type[] swigMethodTypes2 = new Type[] {  };
}
