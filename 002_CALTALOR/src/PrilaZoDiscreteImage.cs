/*
 * Wraps one native discrete image through a handle, forwarding each instance method to a
 * NatBSDKPINVOKE function with that handle first. Load and calculation methods return a BLerror
 * status, and most of them throw any exception the native side left pending instead of returning
 * it. Plain getters return the native value directly. The ownership flag set at construction
 * decides whether Dispose, or the finalizer, deletes the native object. Clone and GetDataLoader
 * hand back wrappers that do not own theirs, and calculation outputs come back through pointer
 * wrappers that the native call writes into.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoDiscreteImage : IDisposable {
  /// <summary>
  /// HandleRef pairs the native pointer with this wrapper, so the wrapper stays reachable while a
  /// native call runs; Dispose replaces it with a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object; Dispose clears it before deleting,
  /// so the delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn records whether disposal should free the native object; the wrappers built by Clone
  /// and GetDataLoader pass false.
  /// </summary>
  internal PrilaZoDiscreteImage(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so passing null where an image or reader is expected
  /// hands the native side a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(PrilaZoDiscreteImage obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose when the wrapper is collected without an explicit Dispose, so an owned native
  /// object is still deleted.
  /// </summary>
  ~PrilaZoDiscreteImage() {
    Dispose();
  }

  /// <summary>
  /// lock(this) serializes concurrent Dispose calls, including one from the finalizer. On a
  /// repeated call the handle is already zero, so only SuppressFinalize runs. A non-owning wrapper
  /// drops its handle without deleting anything.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoDiscreteImage(swigCPtr);
        }
        // From here on, every forwarding method passes a zero handle to the native side.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called for owning and non-owning wrappers alike, so the finalizer never runs after an
      // explicit Dispose.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// A zero result becomes null; otherwise the copy is wrapped without ownership, so disposing it
  /// never deletes the native copy.
  /// </summary>
  public virtual PrilaZoDiscreteImage Clone() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoDiscreteImage_Clone(swigCPtr);
    PrilaZoDiscreteImage ret = (cPtr == IntPtr.Zero) ? null : new PrilaZoDiscreteImage(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Same pattern as Clone: null on a zero pointer, and the returned loader does not own its native
  /// object.
  /// </summary>
  public virtual PrilaZoDataLoader GetDataLoader() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetDataLoader(swigCPtr);
    PrilaZoDataLoader ret = (cPtr == IntPtr.Zero) ? null : new PrilaZoDataLoader(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The reader is passed by handle, so a null reader becomes a null pointer. When the native call
  /// recorded an exception, it is retrieved and thrown here and the status is discarded.
  /// </summary>
  public virtual BLerror GetDataInformation(PrilaZoAttributesReader attributesReader) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_GetDataInformation(swigCPtr, PrilaZoAttributesReader.getCPtr(attributesReader));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The overlay string is forwarded as given; the overload without it calls a separate native
  /// entry point rather than passing a default from here.
  /// </summary>
  public virtual BLerror LoadImageTile(PrilaZoImage image, int zoom, int x, int y, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageTile__SWIG_0(swigCPtr, PrilaZoImage.getCPtr(image), zoom, x, y, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadImageTile(PrilaZoImage image, int zoom, int x, int y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageTile__SWIG_1(swigCPtr, PrilaZoImage.getCPtr(image), zoom, x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadThumbnail(PrilaZoImage image) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadThumbnail(swigCPtr, PrilaZoImage.getCPtr(image));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These four overloads return encoded tile bytes through content instead of filling a
  /// PrilaZoImage; they differ only in whether the length pointer is int or size_t and whether an
  /// overlay is given.
  /// </summary>
  public virtual BLerror LoadImageTile(string format, SWIGTYPE_p_int contentLength, SWIGTYPE_p_p_unsigned_char content, int zoom, int x, int y, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageTile__SWIG_2(swigCPtr, format, SWIGTYPE_p_int.getCPtr(contentLength), SWIGTYPE_p_p_unsigned_char.getCPtr(content), zoom, x, y, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadImageTile(string format, SWIGTYPE_p_int contentLength, SWIGTYPE_p_p_unsigned_char content, int zoom, int x, int y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageTile__SWIG_3(swigCPtr, format, SWIGTYPE_p_int.getCPtr(contentLength), SWIGTYPE_p_p_unsigned_char.getCPtr(content), zoom, x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadImageTile(string format, SWIGTYPE_p_size_t contentLength, SWIGTYPE_p_p_unsigned_char content, int zoom, int x, int y, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageTile__SWIG_4(swigCPtr, format, SWIGTYPE_p_size_t.getCPtr(contentLength), SWIGTYPE_p_p_unsigned_char.getCPtr(content), zoom, x, y, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadImageTile(string format, SWIGTYPE_p_size_t contentLength, SWIGTYPE_p_p_unsigned_char content, int zoom, int x, int y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageTile__SWIG_5(swigCPtr, format, SWIGTYPE_p_size_t.getCPtr(contentLength), SWIGTYPE_p_p_unsigned_char.getCPtr(content), zoom, x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fills image with a width by height area for the point x, y expressed in crs at zoomLevel; the
  /// next overload is the same call without an overlay.
  /// </summary>
  public virtual BLerror LoadImageArea(PrilaZoImage image, double x, double y, string crs, int width, int height, int zoomLevel, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageArea__SWIG_0(swigCPtr, PrilaZoImage.getCPtr(image), x, y, crs, width, height, zoomLevel, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror LoadImageArea(PrilaZoImage image, double x, double y, string crs, int width, int height, int zoomLevel) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadImageArea__SWIG_1(swigCPtr, PrilaZoImage.getCPtr(image), x, y, crs, width, height, zoomLevel);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native status as a BLerror; this call does not consult SWIGPendingException.
  /// </summary>
  public virtual BLerror LoadMetadata() {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_LoadMetadata(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The string getters return whatever the native side yields for the current handle; nothing is
  /// cached, so each call crosses into native code.
  /// </summary>
  public virtual string GetId() {
    string ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetId(swigCPtr);
    return ret;
  }

  public virtual string GetLibCode() {
    string ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetLibCode(swigCPtr);
    return ret;
  }

  public virtual string GetLibCodeExtension() {
    string ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetLibCodeExtension(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Coordinate and orientation getters read one value per native call, so reading several fields
  /// means several separate calls.
  /// </summary>
  public virtual double GetCenterLat() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetCenterLat(swigCPtr);
    return ret;
  }

  public virtual double GetCenterLon() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetCenterLon(swigCPtr);
    return ret;
  }

  public virtual string GetQTreeKey() {
    string ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetQTreeKey(swigCPtr);
    return ret;
  }

  public virtual BLorientation GetOrientation() {
    BLorientation ret = (BLorientation)NatBSDKPINVOKE.PrilaZoDiscreteImage_GetOrientation(swigCPtr);
    return ret;
  }

  public virtual string GetDate() {
    string ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetDate(swigCPtr);
    return ret;
  }

  public virtual double GetGSD() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetGSD(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Rows and columns come straight from the native image; nothing here checks them against a
  /// loaded tile or area.
  /// </summary>
  public virtual int GetImageRows() {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetImageRows(swigCPtr);
    return ret;
  }

  public virtual int GetImageCols() {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetImageCols(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The eight corner getters from GetULx to GetLRy each return one coordinate, read separately per
  /// call.
  /// </summary>
  public virtual double GetULx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetULx(swigCPtr);
    return ret;
  }

  public virtual double GetULy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetULy(swigCPtr);
    return ret;
  }

  public virtual double GetURx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetURx(swigCPtr);
    return ret;
  }

  public virtual double GetURy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetURy(swigCPtr);
    return ret;
  }

  public virtual double GetLLx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetLLx(swigCPtr);
    return ret;
  }

  public virtual double GetLLy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetLLy(swigCPtr);
    return ret;
  }

  public virtual double GetLRx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetLRx(swigCPtr);
    return ret;
  }

  public virtual double GetLRy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetLRy(swigCPtr);
    return ret;
  }

  public virtual double GetCameraLat() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetCameraLat(swigCPtr);
    return ret;
  }

  public virtual double GetCameraLon() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetCameraLon(swigCPtr);
    return ret;
  }

  public virtual double GetBearing() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetBearing(swigCPtr);
    return ret;
  }

  public virtual double GetRoll() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRoll(swigCPtr);
    return ret;
  }

  public virtual double GetDeclin() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetDeclin(swigCPtr);
    return ret;
  }

  public virtual double GetAlt() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetAlt(swigCPtr);
    return ret;
  }

  public virtual double GetElevation() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetElevation(swigCPtr);
    return ret;
  }

  public virtual double GetFPx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetFPx(swigCPtr);
    return ret;
  }

  public virtual double GetFPy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetFPy(swigCPtr);
    return ret;
  }

  public virtual double GetFocalLen() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetFocalLen(swigCPtr);
    return ret;
  }

  /// <summary>
  /// GetK1 to GetK3 read three separate native values, one per call.
  /// </summary>
  public virtual double GetK1() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetK1(swigCPtr);
    return ret;
  }

  public virtual double GetK2() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetK2(swigCPtr);
    return ret;
  }

  public virtual double GetK3() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetK3(swigCPtr);
    return ret;
  }

  public virtual double GetPPx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPPx(swigCPtr);
    return ret;
  }

  public virtual double GetPPy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPPy(swigCPtr);
    return ret;
  }

  public virtual double GetOmega() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetOmega(swigCPtr);
    return ret;
  }

  public virtual double GetPhi() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPhi(swigCPtr);
    return ret;
  }

  public virtual double GetKappa() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetKappa(swigCPtr);
    return ret;
  }

  /// <summary>
  /// GetExt0 through GetExt8 read nine separate native values, one per call.
  /// </summary>
  public virtual double GetExt0() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt0(swigCPtr);
    return ret;
  }

  public virtual double GetExt1() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt1(swigCPtr);
    return ret;
  }

  public virtual double GetExt2() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt2(swigCPtr);
    return ret;
  }

  public virtual double GetExt3() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt3(swigCPtr);
    return ret;
  }

  public virtual double GetExt4() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt4(swigCPtr);
    return ret;
  }

  public virtual double GetExt5() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt5(swigCPtr);
    return ret;
  }

  public virtual double GetExt6() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt6(swigCPtr);
    return ret;
  }

  public virtual double GetExt7() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt7(swigCPtr);
    return ret;
  }

  public virtual double GetExt8() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetExt8(swigCPtr);
    return ret;
  }

  /// <summary>
  /// These four getters return native int values unchanged.
  /// </summary>
  public virtual int GetPFLID() {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPFLID(swigCPtr);
    return ret;
  }

  public virtual int GetPFLHCOV() {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPFLHCOV(swigCPtr);
    return ret;
  }

  public virtual int GetPFLVCOV() {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPFLVCOV(swigCPtr);
    return ret;
  }

  public virtual int GetPFLINTVL() {
    int ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetPFLINTVL(swigCPtr);
    return ret;
  }

  public virtual double GetRMSx() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRMSx(swigCPtr);
    return ret;
  }

  public virtual double GetRMSy() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRMSy(swigCPtr);
    return ret;
  }

  public virtual double GetRMSz() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRMSz(swigCPtr);
    return ret;
  }

  public virtual double GetRMSo() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRMSo(swigCPtr);
    return ret;
  }

  public virtual double GetRMSp() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRMSp(swigCPtr);
    return ret;
  }

  public virtual double GetRMSk() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetRMSk(swigCPtr);
    return ret;
  }

  /// <summary>
  /// FLAGS arrives as a single byte; no bits are interpreted here.
  /// </summary>
  public virtual byte GetFLAGS() {
    byte ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetFLAGS(swigCPtr);
    return ret;
  }

  public virtual string GetImageNameOrg() {
    string ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetImageNameOrg(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns a pointer wrapper built from the native result rather than a managed integer;
  /// GetFlightLine and GetShootId follow the same pattern.
  /// </summary>
  public virtual SWIGTYPE_p_signed___int32 GetUtmZone() {
    SWIGTYPE_p_signed___int32 ret = new SWIGTYPE_p_signed___int32(NatBSDKPINVOKE.PrilaZoDiscreteImage_GetUtmZone(swigCPtr), true);
    return ret;
  }

  public virtual bool GetUtmNorth() {
    bool ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetUtmNorth(swigCPtr);
    return ret;
  }

  public virtual SWIGTYPE_p_signed___int32 GetFlightLine() {
    SWIGTYPE_p_signed___int32 ret = new SWIGTYPE_p_signed___int32(NatBSDKPINVOKE.PrilaZoDiscreteImage_GetFlightLine(swigCPtr), true);
    return ret;
  }

  public virtual SWIGTYPE_p_signed___int32 GetShootId() {
    SWIGTYPE_p_signed___int32 ret = new SWIGTYPE_p_signed___int32(NatBSDKPINVOKE.PrilaZoDiscreteImage_GetShootId(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The camera value is marshalled as a single char.
  /// </summary>
  public virtual char GetCamera() {
    char ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetCamera(swigCPtr);
    return ret;
  }

  public virtual double GetSelectedPixelX() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetSelectedPixelX(swigCPtr);
    return ret;
  }

  public virtual double GetSelectedPixelY() {
    double ret = NatBSDKPINVOKE.PrilaZoDiscreteImage_GetSelectedPixelY(swigCPtr);
    return ret;
  }

  /// <summary>
  /// TransformPoints casts this to int, so the declared order fixes the codes sent: BL_TO_WORLD is
  /// 0, BL_TO_DISCRETE_IMAGE is 1 and BL_TO_DISCRETE_IMAGE_3D is 2.
  /// </summary>
  public enum BLtransformationDirection {
    BL_TO_WORLD,
    BL_TO_DISCRETE_IMAGE,
    BL_TO_DISCRETE_IMAGE_3D
  }

  /// <summary>
  /// inoutPoints is a single buffer holding numPoints points on entry, which the native call
  /// overwrites with the results. direction picks the conversion and crs names the world side. The
  /// status is returned without checking for a pending native exception.
  /// </summary>
  public virtual BLerror TransformPoints(int numPoints, SWIGTYPE_p_double inoutPoints, BLtransformationDirection direction, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_TransformPoints(swigCPtr, numPoints, SWIGTYPE_p_double.getCPtr(inoutPoints), (int)direction, crs);
    return ret;
  }

  /// <summary>
  /// outArea is written by the native call; read it after the call returns, using the BLerror to
  /// tell whether the native side succeeded.
  /// </summary>
  public virtual BLerror CalculateArea(SWIGTYPE_p_double outArea, int numPoints, SWIGTYPE_p_double pointsInPixels) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateArea(swigCPtr, SWIGTYPE_p_double.getCPtr(outArea), numPoints, SWIGTYPE_p_double.getCPtr(pointsInPixels));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror CalculateLength(SWIGTYPE_p_double outLength, int numPoints, SWIGTYPE_p_double pointsInPixels) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateLength(swigCPtr, SWIGTYPE_p_double.getCPtr(outLength), numPoints, SWIGTYPE_p_double.getCPtr(pointsInPixels));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes into outHeight for the two points x1, y1 and x2, y2.
  /// </summary>
  public virtual BLerror CalculateHeight(SWIGTYPE_p_double outHeight, double x1, double y1, double x2, double y2) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateHeight(swigCPtr, SWIGTYPE_p_double.getCPtr(outHeight), x1, y1, x2, y2);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes into outBearing for the segment from inix, iniy to dstx, dsty.
  /// </summary>
  public virtual BLerror CalculateBearing(SWIGTYPE_p_double outBearing, double inix, double iniy, double dstx, double dsty) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateBearing(swigCPtr, SWIGTYPE_p_double.getCPtr(outBearing), inix, iniy, dstx, dsty);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same output pattern as above, but for a single point x, y.
  /// </summary>
  public virtual BLerror CalculateHeightMeasuringAngle(SWIGTYPE_p_double outHeight, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateHeightMeasuringAngle(swigCPtr, SWIGTYPE_p_double.getCPtr(outHeight), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual BLerror CalculateElevation(SWIGTYPE_p_double elevationInMeters, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateElevation(swigCPtr, SWIGTYPE_p_double.getCPtr(elevationInMeters), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike the other calculation methods, numPoints is passed as a pointer, so the native call can
  /// read or update the count alongside points.
  /// </summary>
  public virtual BLerror CalculateGroundLength(SWIGTYPE_p_double lengthInMeters, SWIGTYPE_p_int numPoints, SWIGTYPE_p_double points, double inix, double iniy, double dstx, double dsty) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.PrilaZoDiscreteImage_CalculateGroundLength(swigCPtr, SWIGTYPE_p_double.getCPtr(lengthInMeters), SWIGTYPE_p_int.getCPtr(numPoints), SWIGTYPE_p_double.getCPtr(points), inix, iniy, dstx, dsty);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These limits are read from the native library when the type is initialized, so a failure there
  /// surfaces as a TypeInitializationException on first use of the class.
  /// </summary>
  public readonly static int FENTAFEN_DISCRETE_IMAGE_ID_MAX_LENGTH = NatBSDKPINVOKE.PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_ID_MAX_LENGTH_get();
  public readonly static int FENTAFEN_DISCRETE_IMAGE_DATE_MAX_LENGTH = NatBSDKPINVOKE.PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_DATE_MAX_LENGTH_get();
  public readonly static int FENTAFEN_DISCRETE_IMAGE_LIBCODE_MAX_LENGTH = NatBSDKPINVOKE.PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_LIBCODE_MAX_LENGTH_get();
  public readonly static int FENTAFEN_DISCRETE_IMAGE_LIBCODE_EXTENSION_MAX_LENGTH = NatBSDKPINVOKE.PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_LIBCODE_EXTENSION_MAX_LENGTH_get();
  public readonly static int FENTAFEN_DISCRETE_IMAGE_IMAGENAME_MAX_LENGTH = NatBSDKPINVOKE.PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_IMAGENAME_MAX_LENGTH_get();
}
