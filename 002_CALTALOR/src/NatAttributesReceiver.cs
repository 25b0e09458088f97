/*
 * Wraps a native attribute receiver so that a managed subclass can handle its SetAttribute
 * callbacks. The public constructor creates a native object that this wrapper owns, then registers
 * a callback only when the runtime type overrides SetAttribute. Native code then calls
 * SwigDirectorSetAttribute, which casts the integer type back to BLvarianttype and runs the
 * override under SwigDirectorCall. Calling SetAttribute on the base class forwards to the native
 * implementation instead.
 */
using System;
using System.Runtime.InteropServices;

public class NatAttributesReceiver : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal NatAttributesReceiver(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatAttributesReceiver obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatAttributesReceiver() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatAttributesReceiver(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void SetAttribute(string attributeName, BLvarianttype type, string valuesarray) {
    NatBSDKPINVOKE.NatAttributesReceiver_SetAttribute(swigCPtr, attributeName, (int)type, valuesarray);
  }

  public NatAttributesReceiver() : this(NatBSDKPINVOKE.new_NatAttributesReceiver(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // Without an override, swigDelegate0 stays null, and null is what director_connect receives.
    if (SwigDerivedClassHasMethod("SetAttribute", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatAttributesReceiver_0(SwigDirectorSetAttribute);
    NatBSDKPINVOKE.NatAttributesReceiver_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // This is true only when the method found is declared in a subclass. The base class's own
    // SetAttribute gives false, so a subclass that does not override it is not hooked.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatAttributesReceiver));
    return hasDerivedMethod;
  }

  private void SwigDirectorSetAttribute(string attributeName, int type, string valuesarray) {
    NatBSDKPINVOKE.SwigDirectorCall(() => SetAttribute(attributeName, (BLvarianttype)type, valuesarray));
  }

  public delegate void SwigDelegateNatAttributesReceiver_0(string attributeName, int type, string valuesarray);

  /// <summary>
  /// Held in a field so the delegate is not collected while native code keeps a pointer to it.
  /// </summary>
  private SwigDelegateNatAttributesReceiver_0 swigDelegate0;

  private static Type[] swigMethodTypes0 = new Type[] { typeof(string), typeof(BLvarianttype), typeof(string) };
}
