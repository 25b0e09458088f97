/*
 * Lets managed code act as an executor for native tasks. The public constructor creates a native
 * executor that this wrapper owns, and registers callbacks for whichever of Execute and
 * CancelAllTasks the runtime type overrides. Native code then hands tasks to the Execute override
 * and requests cancellation through CancelAllTasks. Each shim runs its override under
 * SwigDirectorCall, so exceptions stay pending instead of unwinding through native frames.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoAbstractExecutor : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoAbstractExecutor(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoAbstractExecutor obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoAbstractExecutor() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoAbstractExecutor(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void Execute(PrilaZoTask task) {
    NatBSDKPINVOKE.PrilaZoAbstractExecutor_Execute(swigCPtr, PrilaZoTask.getCPtr(task));
  }

  /// <summary>
  /// On the base class, this forwards to the native executor's own cancellation.
  /// </summary>
  public virtual void CancelAllTasks() {
    NatBSDKPINVOKE.PrilaZoAbstractExecutor_CancelAllTasks(swigCPtr);
  }

  public PrilaZoAbstractExecutor() : this(NatBSDKPINVOKE.new_PrilaZoAbstractExecutor(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Execute", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoAbstractExecutor_0(SwigDirectorExecute);
    if (SwigDerivedClassHasMethod("CancelAllTasks", swigMethodTypes1))
      swigDelegate1 = new SwigDelegatePrilaZoAbstractExecutor_1(SwigDirectorCancelAllTasks);
    // Slots for methods that are not overridden are passed as null.
    NatBSDKPINVOKE.PrilaZoAbstractExecutor_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoAbstractExecutor));
    return hasDerivedMethod;
  }

  private void SwigDirectorExecute(IntPtr task) {
    // A zero pointer reaches the override as null; any other task is wrapped with the ownership
    // argument true.
    NatBSDKPINVOKE.SwigDirectorCall(() => Execute((task == IntPtr.Zero) ? null : new PrilaZoTask(task, true)));
  }

  private void SwigDirectorCancelAllTasks() {
    NatBSDKPINVOKE.SwigDirectorCall(() => CancelAllTasks());
  }

  public delegate void SwigDelegatePrilaZoAbstractExecutor_0(IntPtr task);
  public delegate void SwigDelegatePrilaZoAbstractExecutor_1();

  private SwigDelegatePrilaZoAbstractExecutor_0 swigDelegate0;
  private SwigDelegatePrilaZoAbstractExecutor_1 swigDelegate1;

  /// <summary>
  /// The lookup needs an Execute that takes exactly a PrilaZoTask, because the shim converts the
  /// raw IntPtr into that type before calling the override.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(PrilaZoTask) };
  private static Type[] swigMethodTypes1 = new Type[] {  };
}
