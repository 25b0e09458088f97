/*
 * Wraps a native bitmap serializer. It receives an image format and size through Initialize, then
 * image data one line at a time through SetLine. A subclass can override either method: the public
 * constructor creates a native object that this wrapper owns and registers a callback for each
 * overridden method. The shims run each override through SwigDirectorCall. Calls on the base class
 * forward to the native implementation with this wrapper's handle.
 */
using System;
using System.Runtime.InteropServices;

public class NatBitmapSerializer : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal NatBitmapSerializer(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatBitmapSerializer obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatBitmapSerializer() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatBitmapSerializer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Initialize(int imageFormat, int width, int height) {
    NatBSDKPINVOKE.NatBitmapSerializer_Initialize(swigCPtr, imageFormat, width, height);
  }

  public virtual void SetLine(int lineNumber, SWIGTYPE_p_unsigned_char line) {
    NatBSDKPINVOKE.NatBitmapSerializer_SetLine(swigCPtr, lineNumber, SWIGTYPE_p_unsigned_char.getCPtr(line));
  }

  public NatBitmapSerializer() : this(NatBSDKPINVOKE.new_NatBitmapSerializer(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Initialize", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatBitmapSerializer_0(SwigDirectorInitialize);
    if (SwigDerivedClassHasMethod("SetLine", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateNatBitmapSerializer_1(SwigDirectorSetLine);
    // A method that is not overridden leaves its delegate null, and null is passed in that slot.
    NatBSDKPINVOKE.NatBitmapSerializer_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatBitmapSerializer));
    return hasDerivedMethod;
  }

  /// <summary>
  /// The three ints arrive unchanged from native code, and an exception from the override is held
  /// pending rather than thrown here.
  /// </summary>
  private void SwigDirectorInitialize(int imageFormat, int width, int height) {
    NatBSDKPINVOKE.SwigDirectorCall(() => Initialize(imageFormat, width, height));
  }

  private void SwigDirectorSetLine(int lineNumber, IntPtr line) {
    // A zero pointer reaches the override as null; any other pointer is wrapped with the ownership
    // argument false.
    NatBSDKPINVOKE.SwigDirectorCall(() => SetLine(lineNumber, (line == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(line, false)));
  }

  public delegate void SwigDelegateNatBitmapSerializer_0(int imageFormat, int width, int height);
  public delegate void SwigDelegateNatBitmapSerializer_1(int lineNumber, IntPtr line);

  private SwigDelegateNatBitmapSerializer_0 swigDelegate0;
  private SwigDelegateNatBitmapSerializer_1 swigDelegate1;

  private static Type[] swigMethodTypes0 = new Type[] { typeof(int), typeof(int), typeof(int) };
  /// <summary>
  /// GetMethod searches with exactly these types. A subclass method with other parameter types is
  /// not an override, so the base's SetLine is found and no callback is registered.
  /// </summary>
  private static Type[] swigMethodTypes1 = new Type[] { typeof(int), typeof(SWIGTYPE_p_unsigned_char) };
}
