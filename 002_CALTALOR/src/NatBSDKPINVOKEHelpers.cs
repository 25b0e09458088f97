using System;
using System.Runtime.InteropServices;

internal partial class NatBSDKPINVOKE {

  // The module exports no SWIG exception or string callbacks to register, so these helpers hold nothing
  // and SWIGPendingException.Pending stays false unless managed code sets an exception.
  protected class SWIGExceptionHelper {
  }

  protected class SWIGStringHelper {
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
