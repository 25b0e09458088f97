/*
 * Wraps a native receiver of string parameters, so a managed subclass that overrides
 * LoadStringParameter gets each string the native side sends. The public constructor creates a
 * native object that this wrapper owns and connects the callback only when the override exists.
 * The shim runs the override through SwigDirectorCall, so any exception is held pending.
 */
using System;
using System.Runtime.InteropServices;

public class NatStringReceiver : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal NatStringReceiver(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NatStringReceiver obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NatStringReceiver() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_NatStringReceiver(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void LoadStringParameter(string value) {
    // On the base class, this passes the string straight to the native implementation.
    NatBSDKPINVOKE.NatStringReceiver_LoadStringParameter(swigCPtr, value);
  }

  public NatStringReceiver() : this(NatBSDKPINVOKE.new_NatStringReceiver(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("LoadStringParameter", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateNatStringReceiver_0(SwigDirectorLoadStringParameter);
    NatBSDKPINVOKE.NatStringReceiver_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(NatStringReceiver));
    return hasDerivedMethod;
  }

  private void SwigDirectorLoadStringParameter(string value) {
    // While an earlier exception is still pending, the override is not run at all.
    NatBSDKPINVOKE.SwigDirectorCall(() => LoadStringParameter(value));
  }

  public delegate void SwigDelegateNatStringReceiver_0(string value);

  private SwigDelegateNatStringReceiver_0 swigDelegate0;

  /// <summary>
  /// The lookup requires exactly one string parameter; an override with another parameter list is
  /// not hooked.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(string) };
}
