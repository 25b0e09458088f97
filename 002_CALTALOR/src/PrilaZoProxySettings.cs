/*
 * Wraps native proxy settings that native code queries for the proxy server and for authorization
 * text. The public constructor creates an owned native object, then registers a callback for each
 * of GetProxyServer and GetProxyAuthorization that a subclass overrides. Native queries then reach
 * the override through the private SwigDirector methods, with the scheme converted from int back
 * to the enum. Dispose deletes the native object only when it is owned, and zeroes the pointer so
 * later calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoProxySettings : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoProxySettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoProxySettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoProxySettings() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoProxySettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// These numbers travel to native code as ints through the casts in GetProxyAuthorization and
  /// SwigDirectorGetProxyAuthorization, so they must stay as listed.
  /// </summary>
  public enum BLAuthenticationScheme {
    BL_PROXY_SETTINGS_NO_AUTHENTICATION_SCHEME = 0,
    BL_PROXY_SETTINGS_BASIC_AUTHENTICATION_SCHEME = 1,
    BL_PROXY_SETTINGS_DIGEST_AUTHENTICATION_SCHEME = 2,
    BL_PROXY_SETTINGS_PASSPORT_AUTHENTICATION_SCHEME = 3,
    BL_PROXY_SETTINGS_NTLM_AUTHENTICATION_SCHEME = 4,
    BL_PROXY_SETTINGS_NEGOTIATE_AUTHENTICATION_SCHEME = 5
  }

  /// <summary>
  /// Without an override, the call goes to the native implementation through the wrapped pointer.
  /// </summary>
  public virtual string GetProxyServer() {
    string ret = NatBSDKPINVOKE.PrilaZoProxySettings_GetProxyServer(swigCPtr);
    return ret;
  }

  public virtual string GetProxyAuthorization(PrilaZoProxySettings.BLAuthenticationScheme scheme, string realm) {
    string ret = NatBSDKPINVOKE.PrilaZoProxySettings_GetProxyAuthorization(swigCPtr, (int)scheme, realm);
    return ret;
  }

  public PrilaZoProxySettings() : this(NatBSDKPINVOKE.new_PrilaZoProxySettings(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("GetProxyServer", swigMethodTypes0))
      swigDelegate0 = new SwigDelegatePrilaZoProxySettings_0(SwigDirectorGetProxyServer);
    if (SwigDerivedClassHasMethod("GetProxyAuthorization", swigMethodTypes1))
      swigDelegate1 = new SwigDelegatePrilaZoProxySettings_1(SwigDirectorGetProxyAuthorization);
    // A null delegate is passed for any method the subclass leaves alone.
    NatBSDKPINVOKE.PrilaZoProxySettings_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // The check is true only when the found method is declared in a type derived from
    // PrilaZoProxySettings, which means an override exists.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(PrilaZoProxySettings));
    return hasDerivedMethod;
  }

  private string SwigDirectorGetProxyServer() {
    return NatBSDKPINVOKE.SwigDirectorCall(() => GetProxyServer());
  }

  private string SwigDirectorGetProxyAuthorization(int scheme, string realm) {
    // Example: native scheme 2 arrives as DIGEST_AUTHENTICATION_SCHEME before the override runs.
    return NatBSDKPINVOKE.SwigDirectorCall(() => GetProxyAuthorization((PrilaZoProxySettings.BLAuthenticationScheme)scheme, realm));
  }

  public delegate string SwigDelegatePrilaZoProxySettings_0();
  public delegate string SwigDelegatePrilaZoProxySettings_1(int scheme, string realm);

  private SwigDelegatePrilaZoProxySettings_0 swigDelegate0;
  private SwigDelegatePrilaZoProxySettings_1 swigDelegate1;

  /// <summary>
  /// An empty type list makes GetMethod match the parameterless GetProxyServer.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] {  };
  private static Type[] swigMethodTypes1 = new Type[] { typeof(PrilaZoProxySettings.BLAuthenticationScheme), typeof(string) };
}
