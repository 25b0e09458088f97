/*
 * Wraps a native image object: the public constructor creates and owns it, then connects callbacks
 * for Initialize, GetWritableLine and ScanLine so native code can reach C# subclass overrides.
 * Each base virtual method forwards to a native function through the stored handle. Each callback
 * runs the matching virtual method through SwigDirectorCall, turning ints into the enum and
 * pointer wrappers back into raw pointers. Dispose frees the native object only when this wrapper
 * owns it.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoImage : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoImage(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoImage obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoImage() {
    Dispose();
  }

  /// <summary>
  /// The lock and the zeroed handle make repeated Dispose calls, including the finalizer's, free
  /// the native object at most once.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoImage(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum BLimageformat {
    BL_GRAYSCALE = 1,
    BL_RGB = 3,
    BL_RGBA = 4
  }

  public PrilaZoImage() : this(NatBSDKPINVOKE.new_PrilaZoImage(), true) {
    SwigDirectorConnect();
  }

  /// <summary>
  /// The enum's numeric value is passed as the int components argument; for example, BL_RGB is sent
  /// as 3.
  /// </summary>
  public virtual void Initialize(PrilaZoImage.BLimageformat components, int width, int height) {
    NatBSDKPINVOKE.PrilaZoImage_Initialize(swigCPtr, (int)components, width, height);
  }

  public virtual SWIGTYPE_p_unsigned_char GetWritableLine(int lineNumber) {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoImage_GetWritableLine(swigCPtr, lineNumber);
    // A zero pointer becomes null; otherwise the returned wrapper only holds the pointer and never
    // frees the line memory.
    SWIGTYPE_p_unsigned_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
    return ret;
  }

  public virtual void ScanLine(int lineNumber) {
    NatBSDKPINVOKE.PrilaZoImage_ScanLine(swigCPtr, lineNumber);
  }

  public delegate void SwigDelegatePrilaZoImage_0(int components, int width, int height);
  public delegate IntPtr SwigDelegatePrilaZoImage_1(int lineNumber);
  public delegate void SwigDelegatePrilaZoImage_2(int lineNumber);

  private SwigDelegatePrilaZoImage_0 swigDelegate0;
  private SwigDelegatePrilaZoImage_1 swigDelegate1;
  private SwigDelegatePrilaZoImage_2 swigDelegate2;

  /// <summary>
  /// Each delegate is made only if the runtime type declares its own override; unset ones reach
  /// native code as null, and the fields keep set ones reachable.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoImage_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("GetWritableLine", swigMethodTypes1))
      swigDelegate1 = new SwigDelegatePrilaZoImage_1(SwigDirectorGetWritableLine);
    if (SwigDerivedClassHasMethod("ScanLine", swigMethodTypes2))
      swigDelegate2 = new SwigDelegatePrilaZoImage_2(SwigDirectorScanLine);
    NatBSDKPINVOKE.PrilaZoImage_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoImage));
    return hasDerivedMethod;
  }

  private void SwigDirectorInitialize(int components, int width, int height) {
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize((PrilaZoImage.BLimageformat)components, width, height));
  }

  private IntPtr SwigDirectorGetWritableLine(int lineNumber) {
    // An override that returns null yields IntPtr.Zero here, because getCPtr maps null to a zero
    // handle.
    return NatBSDKPINVOKE.SwigDirectorCall(() => SWIGTYPE_p_unsigned_char.getCPtr(GetWritableLine(lineNumber)).Handle);
  }

  private void SwigDirectorScanLine(int lineNumber) {
    NatBSDKPINVOKE.SwigDirectorCall(() => ScanLine(lineNumber));
  }

  // parameter list the director would use to look up a C# override
  private static Type[] swigMethodTypes0 = new Type[] { typeof(PrilaZoImage.BLimageformat), typeof(int), typeof(int) };
  private static Type[] swigMethodTypes1 = new Type[] { typeof(int) };
  private static Type[] swigMethodTypes2 = new Type[] { typeof(int) };
}
