using System;
using System.Runtime.InteropServices;

internal partial class NatBSDKPINVOKE {

  // The module exports no SWIG exception or string callbacks to register, so these helpers hold nothing;
  // SWIGPendingException holds what a director's managed override threw (see SwigDirectorCall).
  protected class SWIGExceptionHelper {
  }

  protected class SWIGStringHelper {
  }

  // Every director shim calls its override through these: an exception must not unwind through the native frames
  // (their lock would stay held), so it is kept pending, the native call returns normally and its wrapper throws it.
  // Once one is pending, the call's further callbacks are skipped (their results are the defaults).
  internal static void SwigDirectorCall(Action call) {
    if (!SWIGPendingException.Pending)
      try { call(); } catch (Exception e) { SWIGPendingException.Set(e); }
  }

  internal static T SwigDirectorCall<T>(Func<T> call) {
    if (!SWIGPendingException.Pending)
      try { return call(); } catch (Exception e) { SWIGPendingException.Set(e); }
    return default(T);
  }

  public class SWIGPendingException {
    [ThreadStatic]
    private static Exception pendingException = null;
    private static int numExceptionsPending = 0;

    public static bool Pending {
      get {
        bool pending = false;
        if (numExceptionsPending > 0)
          if (pendingException != null)
            pending = true;
        return pending;
      } 
    }

    public static void Set(Exception e) {
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException.ToString() + ")", e);
      pendingException = e;
      lock(typeof(NatBSDKPINVOKE)) {
        numExceptionsPending++;
      }
    }

    public static Exception Retrieve() {
      Exception e = null;
      if (numExceptionsPending > 0) {
        if (pendingException != null) {
          e = pendingException;
          pendingException = null;
          lock(typeof(NatBSDKPINVOKE)) {
            numExceptionsPending--;
          }
        }
      }
      return e;
    }
  }
}
