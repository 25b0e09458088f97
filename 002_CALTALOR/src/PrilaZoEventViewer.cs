/*
 * Wraps a native event viewer so managed code can call it and, by subclassing, receive its
 * callbacks. An instance holds a native pointer and an ownership flag. Dispose deletes the native
 * object only when it is owned, then zeroes the pointer, so repeated or finalizer calls do
 * nothing. The public constructor creates an owned native object and then registers director
 * callbacks. For IsEventTypeEnabled and NotifyEvent, native calls are routed through the private
 * SwigDirector methods to a subclass override, but only when the subclass overrides that method.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoEventViewer : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoEventViewer(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls can be given a null pointer for a
  /// missing object.
  /// </summary>
  internal static HandleRef getCPtr(PrilaZoEventViewer obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoEventViewer() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared and the pointer zeroed under the lock, so a second Dispose, for
          // example from the finalizer, never reaches the native delete again.
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoEventViewer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum BLeventtype {
    BL_EVENT_TYPE_TRACE_DEBUG = 0,
    BL_EVENT_TYPE_TRACE_INFO = 1,
    BL_EVENT_TYPE_TRACE_WARN = 2,
    BL_EVENT_TYPE_TRACE_ERROR = 3,
    BL_EVENT_TYPE_IO_EXCEPTION = 4
  }

  public enum BLeventcode {
    BL_EVENT_CODE_GENERIC = 0,
    /// <summary>
    /// Values follow on from 0, so IO_CONNECTION_FAILED is 1 and IO_CONNECTION_RESTABLISHED is 2,
    /// which is the int the native side receives.
    /// </summary>
    BL_EVENT_CODE_IO_CONNECTION_FAILED,
    BL_EVENT_CODE_IO_CONNECTION_RESTABLISHED
  }

  public virtual bool IsEventTypeEnabled(PrilaZoEventViewer.BLeventtype eventType) {
    bool ret = NatBSDKPINVOKE.PrilaZoEventViewer_IsEventTypeEnabled(swigCPtr, (int)eventType);
    return ret;
  }

  public virtual void NotifyEvent(PrilaZoEventViewer.BLeventtype eventType, PrilaZoEventViewer.BLeventcode eventCode, string message) {
    NatBSDKPINVOKE.PrilaZoEventViewer_NotifyEvent(swigCPtr, (int)eventType, (int)eventCode, message);
  }

  public PrilaZoEventViewer() : this(NatBSDKPINVOKE.new_PrilaZoEventViewer(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // A delegate is created only for a method the subclass overrides; otherwise its field stays
    // null and null is what the connect call passes for it.
    if (SwigDerivedClassHasMethod("IsEventTypeEnabled", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoEventViewer_0(SwigDirectorIsEventTypeEnabled);
    if (SwigDerivedClassHasMethod("NotifyEvent", swigMethodTypes1))
      swigDelegate1 = new SwigDelegatePrilaZoEventViewer_1(SwigDirectorNotifyEvent);
    NatBSDKPINVOKE.PrilaZoEventViewer_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // Example: on a plain PrilaZoEventViewer, GetMethod finds the base method, whose declaring
    // type is not a subclass of itself, so this gives false; an override in a derived class gives
    // true.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoEventViewer));
    return hasDerivedMethod;
  }

  private bool SwigDirectorIsEventTypeEnabled(int eventType) {
    // The native int is cast back to the enum before the virtual call reaches the override.
    return NatBSDKPINVOKE.SwigDirectorCall(() => IsEventTypeEnabled((PrilaZoEventViewer.BLeventtype)eventType));
  }

  private void SwigDirectorNotifyEvent(int eventType, int eventCode, string message) {
    NatBSDKPINVOKE.SwigDirectorCall(() => NotifyEvent((PrilaZoEventViewer.BLeventtype)eventType, (PrilaZoEventViewer.BLeventcode)eventCode, message));
  }

  public delegate bool SwigDelegatePrilaZoEventViewer_0(int eventType);
  public delegate void SwigDelegatePrilaZoEventViewer_1(int eventType, int eventCode, string message);

  /// <summary>
  /// Kept in fields so the delegates handed to native code stay reachable as long as this object
  /// is.
  /// </summary>
  private SwigDelegatePrilaZoEventViewer_0 swigDelegate0;
  private SwigDelegatePrilaZoEventViewer_1 swigDelegate1;

  /// <summary>
  /// These exact parameter types select the overload that GetMethod checks for an override.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(PrilaZoEventViewer.BLeventtype) };
  private static Type[] swigMethodTypes1 = new Type[] { typeof(PrilaZoEventViewer.BLeventtype), typeof(PrilaZoEventViewer.BLeventcode), typeof(string) };
}
