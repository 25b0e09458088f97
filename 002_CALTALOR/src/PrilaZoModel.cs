/*
 * Wraps a native model so that C# subclasses can override its virtual methods and native code can
 * call back into them. The public constructor creates a native object owned by this wrapper and
 * then registers callbacks. A callback delegate is created only when a subclass overrides the
 * matching method. The base methods forward straight to native code, while each callback wraps raw
 * pointers, calls the possibly overridden method and hands back any returned wrapper as a raw
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoModel : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// These are the callback delegates given to native code. Keeping them in fields stops the
  /// garbage collector from collecting a delegate that only native code still refers to. A field
  /// stays null when no subclass overrides its method.
  /// </summary>
  private SwigDelegatePrilaZoModel_0 swigDelegate0;
  private SwigDelegatePrilaZoModel_1 swigDelegate1;
  private SwigDelegatePrilaZoModel_2 swigDelegate2;
  private SwigDelegatePrilaZoModel_3 swigDelegate3;
  private SwigDelegatePrilaZoModel_4 swigDelegate4;
  private SwigDelegatePrilaZoModel_5 swigDelegate5;
  private SwigDelegatePrilaZoModel_6 swigDelegate6;
  private SwigDelegatePrilaZoModel_7 swigDelegate7;

  internal PrilaZoModel(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoModel obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoModel() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the native delete, so a second call cannot free the same
  /// object twice.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoModel(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Undefined is pinned at 255 while the rest count up from 0, so industrial is 0 and church is 5.
  /// </summary>
  public enum BLbuildingarchtype {
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_UNDEFINED = 255,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_INDUSTRIAL = 0,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_REGIONAL,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_CLASSICAL,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_MODERN,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_WINDOWLESS,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_VALUE_CHURCH
  }
;

  /// <summary>
  /// SetAttribute sends these as plain ints: 0 for the building id list through 6 for the block id
  /// list.
  /// </summary>
  public enum BLmodelattr {
    BL_MODEL_ATTR_BUILDING_ID_LIST = 0,
    BL_MODEL_ATTR_BUILDING_BASE_POINT_LIST,
    BL_MODEL_ATTR_SHARED_TEXTURES,
    BL_MODEL_ATTR_BUILDING_BLOCK_ARCHTYPE_LIST,
    BL_MODEL_ATTR_BUILDING_BLOCK_ROOF_COLOR_LIST,
    BL_MODEL_ATTR_BUILDING_BLOCK_FACADE_COLOR_LIST,
    BL_MODEL_ATTR_BUILDING_BLOCK_ID_LIST
  }
;

  /// <summary>
  /// Callback signatures used by native code; pointers cross as IntPtr and are converted by the
  /// SwigDirector methods below.
  /// </summary>
  public delegate void SwigDelegatePrilaZoModel_0(int meshesCount, int vertexCount, IntPtr vertexOffset);
  public delegate void SwigDelegatePrilaZoModel_1(int attributeName, int type, IntPtr attrCount, IntPtr values);
  public delegate IntPtr SwigDelegatePrilaZoModel_2();
  public delegate void SwigDelegatePrilaZoModel_3();
  public delegate IntPtr SwigDelegatePrilaZoModel_4();
  public delegate void SwigDelegatePrilaZoModel_5();
  public delegate IntPtr SwigDelegatePrilaZoModel_6();
  public delegate void SwigDelegatePrilaZoModel_7();

  public virtual void Initialize(int meshesCount, int vertexCount, SWIGTYPE_p_double vertexOffset) {
    NatBSDKPINVOKE.PrilaZoModel_Initialize(swigCPtr, meshesCount, vertexCount, SWIGTYPE_p_double.getCPtr(vertexOffset));
  }

  /// <summary>
  /// After the native call, an exception that native code recorded is rethrown as a managed one.
  /// </summary>
  public virtual void SetAttribute(PrilaZoModel.BLmodelattr attributeName, BLvarianttype type, SWIGTYPE_p_signed___int32 attrCount, BLvariant values) {
    NatBSDKPINVOKE.PrilaZoModel_SetAttribute(swigCPtr, (int)attributeName, (int)type, SWIGTYPE_p_signed___int32.getCPtr(attrCount), BLvariant.getCPtr(values));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A zero native pointer comes back as null rather than as an empty wrapper.
  /// </summary>
  public virtual SWIGTYPE_p___int32 GetWritableVertexArray() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoModel_GetWritableVertexArray(swigCPtr);
    SWIGTYPE_p___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p___int32(cPtr, false);
    return ret;
  }

  public virtual void ProcessVertexArray() {
    NatBSDKPINVOKE.PrilaZoModel_ProcessVertexArray(swigCPtr);
  }

  public virtual SWIGTYPE_p___int32 GetWritableTexCoordsArray() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoModel_GetWritableTexCoordsArray(swigCPtr);
    SWIGTYPE_p___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p___int32(cPtr, false);
    return ret;
  }

  public virtual void ProcessTexCoordsArray() {
    NatBSDKPINVOKE.PrilaZoModel_ProcessTexCoordsArray(swigCPtr);
  }

  public virtual PrilaZoMesh GetWritableMesh() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoModel_GetWritableMesh(swigCPtr);
    PrilaZoMesh ret = (cPtr == IntPtr.Zero) ? null : new PrilaZoMesh(cPtr, false);
    return ret;
  }

  public virtual void ProcessMesh() {
    NatBSDKPINVOKE.PrilaZoModel_ProcessMesh(swigCPtr);
  }

  /// <summary>
  /// The chained constructor sets swigCPtr first, which the director hookup needs before it can
  /// register callbacks.
  /// </summary>
  public PrilaZoModel() : this(NatBSDKPINVOKE.new_PrilaZoModel(), true) {
    SwigDirectorConnect();
  }

  /// <summary>
  /// Native code receives all eight delegate slots in a single call; slots for methods that no
  /// subclass overrides are passed as null.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoModel_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("SetAttribute", swigMethodTypes1))
      swigDelegate1 = new SwigDelegatePrilaZoModel_1(SwigDirectorSetAttribute);
    if (SwigDerivedClassHasMethod("GetWritableVertexArray", swigMethodTypes2))
      swigDelegate2 = new SwigDelegatePrilaZoModel_2(SwigDirectorGetWritableVertexArray);
    if (SwigDerivedClassHasMethod("ProcessVertexArray", swigMethodTypes3))
      swigDelegate3 = new SwigDelegatePrilaZoModel_3(SwigDirectorProcessVertexArray);
    if (SwigDerivedClassHasMethod("GetWritableTexCoordsArray", swigMethodTypes4))
      swigDelegate4 = new SwigDelegatePrilaZoModel_4(SwigDirectorGetWritableTexCoordsArray);
    if (SwigDerivedClassHasMethod("ProcessTexCoordsArray", swigMethodTypes5))
      swigDelegate5 = new SwigDelegatePrilaZoModel_5(SwigDirectorProcessTexCoordsArray);
    if (SwigDerivedClassHasMethod("GetWritableMesh", swigMethodTypes6))
      swigDelegate6 = new SwigDelegatePrilaZoModel_6(SwigDirectorGetWritableMesh);
    if (SwigDerivedClassHasMethod("ProcessMesh", swigMethodTypes7))
      swigDelegate7 = new SwigDelegatePrilaZoModel_7(SwigDirectorProcessMesh);
    NatBSDKPINVOKE.PrilaZoModel_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7);
  }

  /// <summary>
  /// Looks up the method on the runtime type by name and exact parameter types, including
  /// non-public instance methods, and reports an override when the declaring type is a subclass of
  /// PrilaZoModel. For a plain PrilaZoModel the lookup finds the base method, which PrilaZoModel
  /// declares itself, so the result is false.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoModel));
    return hasDerivedMethod;
  }

  /// <summary>
  /// A zero vertexOffset becomes null; otherwise it is wrapped before the possibly overridden
  /// Initialize runs.
  /// </summary>
  private void SwigDirectorInitialize(int meshesCount, int vertexCount, IntPtr vertexOffset) {
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize(meshesCount, vertexCount, (vertexOffset == IntPtr.Zero) ? null : new SWIGTYPE_p_double(vertexOffset, false)));
  }

  private void SwigDirectorSetAttribute(int attributeName, int type, IntPtr attrCount, IntPtr values) {
    // Native ints are cast back to the enums. attrCount is wrapped even when it is zero, whereas a
    // zero values pointer becomes null.
    NatBSDKPINVOKE.SwigDirectorCall(() => SetAttribute((PrilaZoModel.BLmodelattr)attributeName, (BLvarianttype)type, new SWIGTYPE_p_signed___int32(attrCount, false), (values == IntPtr.Zero) ? null : new BLvariant(values, false)));
  }

  private IntPtr SwigDirectorGetWritableVertexArray() {
    // Only the raw handle of the wrapper returned by the override goes back to native code.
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
    return NatBSDKPINVOKE.SwigDirectorCall(() => PrilaZoMesh.getCPtr(GetWritableMesh()).Handle);
  }

  private void SwigDirectorProcessMesh() {
    NatBSDKPINVOKE.SwigDirectorCall(() => ProcessMesh());
  }

  /// <summary>
  /// These are the exact parameter lists used to find each overridable method. The last six are
  /// empty because those methods take no arguments.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[]{ typeof(int), typeof(int), typeof(SWIGTYPE_p_double) };
  private static Type[] swigMethodTypes1 = new Type[]{ typeof(PrilaZoModel.BLmodelattr), typeof(BLvarianttype), typeof(SWIGTYPE_p_signed___int32), typeof(BLvariant) };
  private static Type[] swigMethodTypes2 = new Type[]{  };
  private static Type[] swigMethodTypes3 = new Type[]{  };
  private static Type[] swigMethodTypes4 = new Type[]{  };
  private static Type[] swigMethodTypes5 = new Type[]{  };
  private static Type[] swigMethodTypes6 = new Type[]{  };
  private static Type[] swigMethodTypes7 = new Type[]{  };
}
