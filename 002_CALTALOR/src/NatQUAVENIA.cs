/*
 * Exposes a native imaging and geodata library to C# as one static class. Each method forwards its
 * arguments to a matching entry point on NatBSDKPINVOKE and hands back the result. Objects such as
 * receivers, serializers, images, grids and point clouds cross the boundary as native pointers
 * taken from each type's getCPtr. Enums cross as ints, and returned ints are cast back to BLerror
 * or BLorientation. Two styles sit side by side: a handle style, where discrete images and data
 * loaders are named by int IDs, and an object style, where CreateNewDataLoader returns a
 * PrilaZoDataLoader. Many wrappers test NatBSDKPINVOKE.SWIGPendingException.Pending after the
 * native call and throw, so callers must handle both a BLerror status and thrown exceptions.
 */
using System;

/// <summary>
/// The class holds no instance state, and its only fields are the three static readonly integers at
/// the end. Every method's result therefore depends on its arguments and on whatever state the
/// native library keeps. Overloads that take fewer trailing parameters do not fill in defaults
/// here. Each one calls its own numbered native entry, such as __SWIG_0 or __SWIG_1, so any default
/// value is chosen on the native side.
/// </summary>
public class NatQUAVENIA {
  /// <summary>
  /// Converts a double to the 32-bit fixed format. The result is not a managed int but a
  /// SWIGTYPE_p___int32 wrapping the native pointer that came back. The caller therefore cannot
  /// read the number directly and has to pass the wrapper to BLfixed32_toBLfloat64 to see it as a
  /// double again. This direction does not test the pending-exception flag.
  /// </summary>
  public static SWIGTYPE_p___int32 BLfloat64_toBLfixed32(double x) {
    SWIGTYPE_p___int32 ret = new SWIGTYPE_p___int32(NatBSDKPINVOKE.BLfloat64_toBLfixed32(x), true);
    return ret;
  }

  /// <summary>
  /// Reverse of BLfloat64_toBLfixed32. The pointer held by x is extracted with getCPtr and read
  /// natively, and the double that comes back is returned only if no exception was recorded during
  /// the call.
  /// </summary>
  public static double BLfixed32_toBLfloat64(SWIGTYPE_p___int32 x) {
    double ret = NatBSDKPINVOKE.BLfixed32_toBLfloat64(SWIGTYPE_p___int32.getCPtr(x));
    // If the native layer recorded an exception during the call, it is retrieved and thrown here
    // and ret is discarded. Without this line the caller would receive ret with no sign that
    // anything failed. The same two-step pattern, call and then check Pending, recurs throughout
    // the class and must stay directly after the native call.
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same shape as the 32-bit pair but calls the 24-bit native conversion. Both formats share the
  /// SWIGTYPE_p___int32 wrapper, so the type system will not stop a value made here from being
  /// passed to BLfixed32_toBLfloat64. Keep each value paired with the conversion of its own format.
  /// </summary>
  public static SWIGTYPE_p___int32 BLfloat64_toBLfixed24(double x) {
    SWIGTYPE_p___int32 ret = new SWIGTYPE_p___int32(NatBSDKPINVOKE.BLfloat64_toBLfixed24(x), true);
    return ret;
  }

  /// <summary>
  /// Reads a value produced by BLfloat64_toBLfixed24 back as a double. It tests the pending flag,
  /// as its 32-bit counterpart does.
  /// </summary>
  public static double BLfixed24_toBLfloat64(SWIGTYPE_p___int32 x) {
    double ret = NatBSDKPINVOKE.BLfixed24_toBLfloat64(SWIGTYPE_p___int32.getCPtr(x));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native string as marshalled, with no pending-exception check. A native failure
  /// here is reported only through whatever string comes back.
  /// </summary>
  public static string GetCurrentVersion() {
    string ret = NatBSDKPINVOKE.GetCurrentVersion();
    return ret;
  }

  /// <summary>
  /// Passes only the native pointer of eventViewer. The method is void and skips the pending check,
  /// so the caller gets no status and no exception from this wrapper whatever the native side does
  /// with the viewer.
  /// </summary>
  public static void SetEventViewer(PrilaZoEventViewer eventViewer) {
    NatBSDKPINVOKE.SetEventViewer(PrilaZoEventViewer.getCPtr(eventViewer));
  }

  /// <summary>
  /// Sends the proxy settings object by pointer and returns the native status cast to BLerror. C#
  /// lets any int be cast to an enum: if the native side returned a number that BLerror does not
  /// name, the cast still succeeds and yields that raw value. Callers comparing against named
  /// members should allow for this.
  /// </summary>
  public static BLerror ConfigureProxy(PrilaZoProxySettings proxySettings) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.ConfigureProxy(PrilaZoProxySettings.getCPtr(proxySettings));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both cache limits are ints measured in kilobytes and are passed unchanged. For example, a 512
  /// MB memory cache is 512 * 1024 = 524288. The largest expressible limit is int.MaxValue KB, just
  /// under 2 TB. Negative values are not rejected here, and neither are a null directory or a null
  /// executor; their handling is left to the native side.
  /// </summary>
  public static BLerror Initialize(int maxMemCacheSizeInKB, int maxDiskCacheSizeInKB, string diskCacheDirectory, PrilaZoAbstractExecutor executor, bool onlineMode) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.Initialize__SWIG_0(maxMemCacheSizeInKB, maxDiskCacheSizeInKB, diskCacheDirectory, PrilaZoAbstractExecutor.getCPtr(executor), onlineMode);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same as the five-argument overload except that onlineMode is not sent at all. It calls
  /// Initialize__SWIG_1 instead of __SWIG_0, so the mode used in its place is decided natively.
  /// </summary>
  public static BLerror Initialize(int maxMemCacheSizeInKB, int maxDiskCacheSizeInKB, string diskCacheDirectory, PrilaZoAbstractExecutor executor) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.Initialize__SWIG_1(maxMemCacheSizeInKB, maxDiskCacheSizeInKB, diskCacheDirectory, PrilaZoAbstractExecutor.getCPtr(executor));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Object-style counterpart to BDataLoader_Create. A zero native pointer is turned into null, so
  /// callers must null-check before use. The wrapper is built with false as its second constructor
  /// argument, while the fixed-point conversions above pass true.
  /// </summary>
  public static PrilaZoDataLoader CreateNewDataLoader() {
    IntPtr cPtr = NatBSDKPINVOKE.CreateNewDataLoader();
    PrilaZoDataLoader ret = (cPtr == IntPtr.Zero) ? null : new PrilaZoDataLoader(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Returns the native status and also throws if an exception is pending. A caller has to expect
  /// either outcome when shutting the library down.
  /// </summary>
  public static BLerror Release() {
    BLerror ret = (BLerror)NatBSDKPINVOKE.Release();
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Registers a license file by path, using a PrilaZoAttributesReader, whereas
  /// BDataLoader_AddLicenseFile takes a NatAttributesReceiver. The two are separate native entries.
  /// </summary>
  public static BLerror AddLicenseFile(string licenseFilePath, PrilaZoAttributesReader attributesReader) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.AddLicenseFile(licenseFilePath, PrilaZoAttributesReader.getCPtr(attributesReader));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index is a uint, so negative values cannot be expressed here. BDataLoader_GetLicense takes
  /// an int index instead. No pending check is made.
  /// </summary>
  public static string GetLicense(uint licenseIndex) {
    string ret = NatBSDKPINVOKE.GetLicense(licenseIndex);
    return ret;
  }

  /// <summary>
  /// Takes a file name string and returns only a status. Like ClearAllLicenses and
  /// IsFeatureEnabled, it skips the pending-exception check.
  /// </summary>
  public static BLerror RemoveLicenseFile(string licenseFilename) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.RemoveLicenseFile(licenseFilename);
    return ret;
  }

  public static BLerror ClearAllLicenses() {
    BLerror ret = (BLerror)NatBSDKPINVOKE.ClearAllLicenses();
    return ret;
  }

  /// <summary>
  /// Returns BLerror rather than bool. A caller decides whether the feature is on by comparing the
  /// status against the success value, not by a true/false test.
  /// </summary>
  public static BLerror IsFeatureEnabled(string featureStr) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.IsFeatureEnabled(featureStr);
    return ret;
  }

  /// <summary>
  /// Both this and GetDomainName return the native string directly with no status, so an empty or
  /// null result is the only way a failure could show.
  /// </summary>
  public static string GetMachineID() {
    string ret = NatBSDKPINVOKE.GetMachineID();
    return ret;
  }

  public static string GetDomainName() {
    string ret = NatBSDKPINVOKE.GetDomainName();
    return ret;
  }

  /// <summary>
  /// Stores a version string on the native side; GetGoogleApiVersion reads it back. Neither call
  /// returns a status or checks the pending flag.
  /// </summary>
  public static void SetGoogleApiVersion(string pcValue) {
    NatBSDKPINVOKE.SetGoogleApiVersion(pcValue);
  }

  public static string GetGoogleApiVersion() {
    string ret = NatBSDKPINVOKE.GetGoogleApiVersion();
    return ret;
  }

  /// <summary>
  /// Handle-style discrete image API: the image is named by an int ID, not by an object. Clone
  /// returns only a status, so no new ID comes back through this signature.
  /// </summary>
  public static BLerror BDiscreteImage_Clone(int discreteImageID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_Clone(discreteImageID);
    return ret;
  }

  /// <summary>
  /// This class keeps no table of IDs. Whether an ID is still valid after Dispose is judged
  /// entirely by the native side, and nothing here prevents later calls with the same number.
  /// </summary>
  public static BLerror BDiscreteImage_Dispose(int discreteImageID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_Dispose(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Results are delivered through the attributesReceiver object, not the return value, which
  /// carries only the status. A pending exception thrown after the call means the receiver may hold
  /// partial data.
  /// </summary>
  public static BLerror BDiscreteImage_GetDataInformation(int discreteImageID, NatAttributesReceiver attributesReceiver) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_GetDataInformation(discreteImageID, NatAttributesReceiver.getCPtr(attributesReceiver));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Requests one tile addressed by zoom and integer x and y, with an optional overlay name. The
  /// pixels go to bitmapSerializer; the return value is the status alone.
  /// </summary>
  public static BLerror BDiscreteImage_LoadImageTile(int discreteImageID, NatBitmapSerializer bitmapSerializer, int zoom, int x, int y, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_LoadImageTile(discreteImageID, NatBitmapSerializer.getCPtr(bitmapSerializer), zoom, x, y, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same delivery path as LoadImageTile, but with no tile address, so the native side picks the
  /// thumbnail for the whole image.
  /// </summary>
  public static BLerror BDiscreteImage_LoadThumbnail(int discreteImageID, NatBitmapSerializer bitmapSerializer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_LoadThumbnail(discreteImageID, NatBitmapSerializer.getCPtr(bitmapSerializer));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike the tile call, the position is given as double x and y in the named crs. An output size
  /// is given in width and height, and the result is written into a PrilaZoImage rather than a
  /// serializer.
  /// </summary>
  public static BLerror BDiscreteImage_LoadImageArea(int discreteImageID, PrilaZoImage image, double x, double y, string crs, int width, int height, int zoomLevel, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_LoadImageArea(discreteImageID, PrilaZoImage.getCPtr(image), x, y, crs, width, height, zoomLevel, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes only the ID and returns a status, with no receiver and no pending check. Any loaded
  /// metadata has to be read afterwards through the per-field getters below.
  /// </summary>
  public static BLerror BDiscreteImage_LoadMetadata(int discreteImageID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_LoadMetadata(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Points are passed as a single string, and the direction enum is cast to its underlying int
  /// before crossing. Transformed values come back through attributesReceiver.
  /// </summary>
  public static BLerror BDiscreteImage_TransformPoints(int discreteImageID, NatAttributesReceiver attributesReceiver, string pointsAsString, PrilaZoDiscreteImage.BLtransformationDirection direction, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_TransformPoints(discreteImageID, NatAttributesReceiver.getCPtr(attributesReceiver), pointsAsString, (int)direction, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The return slot carries the status, so the area itself can only come back through the outArea
  /// pointer. numPoints is passed by value alongside a pointer to the pixel coordinates. The caller
  /// must keep the memory behind both pointers valid for the duration of the call.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateArea(int discreteImageID, SWIGTYPE_p_double outArea, int numPoints, SWIGTYPE_p_double pointsInPixels) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateArea(discreteImageID, SWIGTYPE_p_double.getCPtr(outArea), numPoints, SWIGTYPE_p_double.getCPtr(pointsInPixels));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same calling shape as CalculateArea: a count by value, a coordinate pointer, and an output
  /// pointer, with the length returned through outLength.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateLength(int discreteImageID, SWIGTYPE_p_double outLength, int numPoints, SWIGTYPE_p_double pointsInPixels) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateLength(discreteImageID, SWIGTYPE_p_double.getCPtr(outLength), numPoints, SWIGTYPE_p_double.getCPtr(pointsInPixels));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes two explicit points as four doubles instead of a point array; the result goes through
  /// outHeight.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateHeight(int discreteImageID, SWIGTYPE_p_double outHeight, double x1, double y1, double x2, double y2) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateHeight(discreteImageID, SWIGTYPE_p_double.getCPtr(outHeight), x1, y1, x2, y2);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// inix and iniy name the start point and dstx and dsty the destination. Swapping the two pairs
  /// changes the inputs sent, so argument order matters.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateBearing(int discreteImageID, SWIGTYPE_p_double outBearing, double inix, double iniy, double dstx, double dsty) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateBearing(discreteImageID, SWIGTYPE_p_double.getCPtr(outBearing), inix, iniy, dstx, dsty);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The elevation is returned through the elevationInMeters pointer, and the method's own return
  /// value is the status.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateElevation(int discreteImageID, SWIGTYPE_p_double elevationInMeters, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateElevation(discreteImageID, SWIGTYPE_p_double.getCPtr(elevationInMeters), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes a single point, unlike CalculateHeight, which takes two. The output pointer is filled
  /// the same way.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateHeightMeasuringAngle(int discreteImageID, SWIGTYPE_p_double outHeight, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateHeightMeasuringAngle(discreteImageID, SWIGTYPE_p_double.getCPtr(outHeight), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Here numPoints is a SWIGTYPE_p_int pointer, while CalculateArea takes the count by value.
  /// Passing it by pointer lets the native side write a count back alongside the points buffer and
  /// the length output.
  /// </summary>
  public static BLerror BDiscreteImage_CalculateGroundLength(int discreteImageID, SWIGTYPE_p_double lengthInMeters, SWIGTYPE_p_int numPoints, SWIGTYPE_p_double points, double inix, double iniy, double dstx, double dsty) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDiscreteImage_CalculateGroundLength(discreteImageID, SWIGTYPE_p_double.getCPtr(lengthInMeters), SWIGTYPE_p_int.getCPtr(numPoints), SWIGTYPE_p_double.getCPtr(points), inix, iniy, dstx, dsty);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// From here through GetCamera, each accessor reads one property of the image named by the ID and
  /// makes a separate native call. None of them tests the pending flag or returns a status, so an
  /// unknown ID is visible only through whatever value comes back.
  /// </summary>
  public static string BDiscreteImage_GetId(int discreteImageID) {
    string ret = NatBSDKPINVOKE.BDiscreteImage_GetId(discreteImageID);
    return ret;
  }

  public static string BDiscreteImage_GetLibCode(int discreteImageID) {
    string ret = NatBSDKPINVOKE.BDiscreteImage_GetLibCode(discreteImageID);
    return ret;
  }

  public static string BDiscreteImage_GetLibCodeExtension(int discreteImageID) {
    string ret = NatBSDKPINVOKE.BDiscreteImage_GetLibCodeExtension(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Latitude and longitude are separate calls, so a caller reading both makes two boundary
  /// crossings and gets no guarantee that both come from one snapshot if native state changes in
  /// between.
  /// </summary>
  public static double BDiscreteImage_GetCenterLat(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetCenterLat(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetCenterLon(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetCenterLon(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Returns a string, the same type the BDataLoader load methods accept as qtreeKey.
  /// </summary>
  public static string BDiscreteImage_GetQTreeKey(int discreteImageID) {
    string ret = NatBSDKPINVOKE.BDiscreteImage_GetQTreeKey(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetGSD(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetGSD(discreteImageID);
    return ret;
  }

  /// <summary>
  /// The native int is cast to BLorientation. As with BLerror, a number that the enum does not name
  /// still passes the cast unchanged.
  /// </summary>
  public static BLorientation BDiscreteImage_GetOrientation(int discreteImageID) {
    BLorientation ret = (BLorientation)NatBSDKPINVOKE.BDiscreteImage_GetOrientation(discreteImageID);
    return ret;
  }

  public static string BDiscreteImage_GetDate(int discreteImageID) {
    string ret = NatBSDKPINVOKE.BDiscreteImage_GetDate(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Rows and columns are separate ints. The pixel count is rows * cols, which for large images can
  /// exceed int.MaxValue if multiplied in int. For example, 50000 * 50000 = 2.5e9, so use long for
  /// that product.
  /// </summary>
  public static int BDiscreteImage_GetImageRows(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetImageRows(discreteImageID);
    return ret;
  }

  public static int BDiscreteImage_GetImageCols(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetImageCols(discreteImageID);
    return ret;
  }

  /// <summary>
  /// The eight accessors through GetLRy return x and y separately for four points. Reading all of
  /// them costs eight native calls, each taking only the ID.
  /// </summary>
  public static double BDiscreteImage_GetULx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetULx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetULy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetULy(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetURx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetURx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetURy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetURy(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetLLx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetLLx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetLLy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetLLy(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetLRx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetLRx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetLRy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetLRy(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Camera position getters, read one coordinate per call like the centre pair above.
  /// </summary>
  public static double BDiscreteImage_GetCameraLat(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetCameraLat(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetCameraLon(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetCameraLon(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Bearing, roll, declination, altitude and elevation each come from their own native entry as a
  /// double.
  /// </summary>
  public static double BDiscreteImage_GetBearing(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetBearing(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetRoll(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRoll(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetDeclin(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetDeclin(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetAlt(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetAlt(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetElevation(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetElevation(discreteImageID);
    return ret;
  }

  /// <summary>
  /// FPx and FPy, focal length, K1 to K3, PPx and PPy are likewise independent double reads with no
  /// status returned.
  /// </summary>
  public static double BDiscreteImage_GetFPx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetFPx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetFPy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetFPy(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetFocalLen(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetFocalLen(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetK1(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetK1(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetK2(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetK2(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetK3(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetK3(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetPPx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetPPx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetPPy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetPPy(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Omega, phi and kappa are three separate reads.
  /// </summary>
  public static double BDiscreteImage_GetOmega(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetOmega(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetPhi(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetPhi(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetKappa(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetKappa(discreteImageID);
    return ret;
  }

  /// <summary>
  /// The nine Ext getters, Ext0 to Ext8, are distinct native calls indexed by name, not by a
  /// parameter. A caller needing all nine makes nine crossings.
  /// </summary>
  public static double BDiscreteImage_GetExt0(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt0(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt1(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt1(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt2(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt2(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt3(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt3(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt4(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt4(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt5(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt5(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt6(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt6(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt7(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt7(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetExt8(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetExt8(discreteImageID);
    return ret;
  }

  /// <summary>
  /// The four PFL getters return ints, unlike the double-valued properties around them.
  /// </summary>
  public static int BDiscreteImage_GetPFLID(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetPFLID(discreteImageID);
    return ret;
  }

  public static int BDiscreteImage_GetPFLHCOV(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetPFLHCOV(discreteImageID);
    return ret;
  }

  public static int BDiscreteImage_GetPFLVCOV(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetPFLVCOV(discreteImageID);
    return ret;
  }

  public static int BDiscreteImage_GetPFLINTVL(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetPFLINTVL(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Six RMS values, each read with its own call.
  /// </summary>
  public static double BDiscreteImage_GetRMSx(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRMSx(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetRMSy(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRMSy(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetRMSz(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRMSz(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetRMSo(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRMSo(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetRMSp(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRMSp(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetRMSk(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetRMSk(discreteImageID);
    return ret;
  }

  /// <summary>
  /// The selected pixel coordinates are doubles, so they can carry sub-pixel positions.
  /// </summary>
  public static double BDiscreteImage_GetSelectedPixelX(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetSelectedPixelX(discreteImageID);
    return ret;
  }

  public static double BDiscreteImage_GetSelectedPixelY(int discreteImageID) {
    double ret = NatBSDKPINVOKE.BDiscreteImage_GetSelectedPixelY(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Returned as a plain int. No bit meanings are defined in this class, so any masking is up to
  /// the caller.
  /// </summary>
  public static int BDiscreteImage_GetFLAGS(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetFLAGS(discreteImageID);
    return ret;
  }

  public static string BDiscreteImage_GetImageNameOrg(int discreteImageID) {
    string ret = NatBSDKPINVOKE.BDiscreteImage_GetImageNameOrg(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Zone number and hemisphere flag come from two calls and should be read together to describe
  /// one zone.
  /// </summary>
  public static int BDiscreteImage_GetUtmZone(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetUtmZone(discreteImageID);
    return ret;
  }

  public static bool BDiscreteImage_GetUtmNorth(int discreteImageID) {
    bool ret = NatBSDKPINVOKE.BDiscreteImage_GetUtmNorth(discreteImageID);
    return ret;
  }

  public static int BDiscreteImage_GetFlightLine(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetFlightLine(discreteImageID);
    return ret;
  }

  public static int BDiscreteImage_GetShootId(int discreteImageID) {
    int ret = NatBSDKPINVOKE.BDiscreteImage_GetShootId(discreteImageID);
    return ret;
  }

  /// <summary>
  /// C# char is a 16-bit UTF-16 code unit, so the native value arrives converted into that type.
  /// </summary>
  public static char BDiscreteImage_GetCamera(int discreteImageID) {
    char ret = NatBSDKPINVOKE.BDiscreteImage_GetCamera(discreteImageID);
    return ret;
  }

  /// <summary>
  /// Handle-style counterpart to CreateNewDataLoader: it returns an int ID that every other
  /// BDataLoader_ method takes as its first argument. There is no null case; any error indication
  /// is carried in the int itself.
  /// </summary>
  public static int BDataLoader_Create() {
    int ret = NatBSDKPINVOKE.BDataLoader_Create();
    return ret;
  }

  /// <summary>
  /// As with BDiscreteImage_Clone, only a status returns.
  /// </summary>
  public static BLerror BDataLoader_Clone(int dataLoaderID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_Clone(dataLoaderID);
    return ret;
  }

  /// <summary>
  /// Releases the loader named by the ID on the native side. C# keeps no record of it.
  /// </summary>
  public static BLerror BDataLoader_Dispose(int dataLoaderID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_Dispose(dataLoaderID);
    return ret;
  }

  /// <summary>
  /// Registers a data source by name with an int priority. Only this one of the data source
  /// mutators tests the pending flag; RemoveDataSource and ClearDataSources return status only.
  /// </summary>
  public static BLerror BDataLoader_AddDataSource(int dataLoaderID, int priority, string name) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_AddDataSource(dataLoaderID, priority, name);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_RemoveDataSource(int dataLoaderID, string name) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_RemoveDataSource(dataLoaderID, name);
    return ret;
  }

  public static BLerror BDataLoader_ClearDataSources(int dataLoaderID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_ClearDataSources(dataLoaderID);
    return ret;
  }

  /// <summary>
  /// Source names are delivered to the NatStringReceiver, not returned.
  /// </summary>
  public static BLerror BDataLoader_GetDataSources(int dataLoaderID, NatStringReceiver dataSourcesReceivers) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataSources(dataLoaderID, NatStringReceiver.getCPtr(dataSourcesReceivers));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// With dataSourceID this calls the __SWIG_0 entry; the single-argument overload below calls
  /// __SWIG_1 and sends no source, so the source used is chosen natively.
  /// </summary>
  public static double BDataLoader_GetDefaultLatitude(int dataLoaderID, string dataSourceID) {
    double ret = NatBSDKPINVOKE.BDataLoader_GetDefaultLatitude__SWIG_0(dataLoaderID, dataSourceID);
    return ret;
  }

  public static double BDataLoader_GetDefaultLatitude(int dataLoaderID) {
    double ret = NatBSDKPINVOKE.BDataLoader_GetDefaultLatitude__SWIG_1(dataLoaderID);
    return ret;
  }

  /// <summary>
  /// Mirrors the default latitude pair: the two-argument form calls __SWIG_0 and the one-argument
  /// form calls __SWIG_1.
  /// </summary>
  public static double BDataLoader_GetDefaultLongitude(int dataLoaderID, string dataSourceID) {
    double ret = NatBSDKPINVOKE.BDataLoader_GetDefaultLongitude__SWIG_0(dataLoaderID, dataSourceID);
    return ret;
  }

  public static double BDataLoader_GetDefaultLongitude(int dataLoaderID) {
    double ret = NatBSDKPINVOKE.BDataLoader_GetDefaultLongitude__SWIG_1(dataLoaderID);
    return ret;
  }

  /// <summary>
  /// The datatype enum is cast to int before crossing, and results land in attributesReceiver.
  /// </summary>
  public static BLerror BDataLoader_GetAvailableData(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string dataSourceID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetAvailableData__SWIG_0(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, dataSourceID);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetAvailableData(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetAvailableData__SWIG_1(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The ten GetDataInformation overloads form three groups. There are two with no location, four
  /// taking a point (x, y, level) and four taking an extent (xMin, yMin, xMax, yMax). Each dropped
  /// trailing argument selects the next numbered entry. For example, a point call with crs but no
  /// date or source resolves to the nine-parameter overload and reaches __SWIG_4.
  /// </summary>
  public static BLerror BDataLoader_GetDataInformation(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, string dataSourceID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_0(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, dataSourceID);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_1(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Point form: x and y are doubles in the given crs, and level is an int passed unchanged. The
  /// omitted-argument variants that follow call __SWIG_3, __SWIG_4 and __SWIG_5.
  /// </summary>
  public static BLerror BDataLoader_GetDataInformation(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level, string crs, string date, string dataSourceID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_2(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, x, y, level, crs, date, dataSourceID);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_3(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, x, y, level, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_4(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, x, y, level, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderID, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double x, double y, int level) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_5(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, x, y, level);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Extent form: the four bounds are sent in the order xMin, yMin, xMax, yMax. Nothing here checks
  /// that xMin &lt;= xMax or yMin &lt;= yMax.
  /// </summary>
  public static BLerror BDataLoader_GetDataInformation(int dataLoaderId, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xMin, double yMin, double xMax, double yMax, string crs, string date, string dataSourceID) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_6(dataLoaderId, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, xMin, yMin, xMax, yMax, crs, date, dataSourceID);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderId, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xMin, double yMin, double xMax, double yMax, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_7(dataLoaderId, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, xMin, yMin, xMax, yMax, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderId, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xMin, double yMin, double xMax, double yMax, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_8(dataLoaderId, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, xMin, yMin, xMax, yMax, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_GetDataInformation(int dataLoaderId, NatAttributesReceiver attributesReceiver, BLdatatype datatype, string layer, BLorientation orientation, double xMin, double yMin, double xMax, double yMax) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDataInformation__SWIG_9(dataLoaderId, NatAttributesReceiver.getCPtr(attributesReceiver), (int)datatype, layer, (int)orientation, xMin, yMin, xMax, yMax);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Loads one keyed tile of a base layer into bitmapSerializer. The four overloads drop date, then
  /// crs, then orientation, and reach __SWIG_0 to __SWIG_3 in that order.
  /// </summary>
  public static BLerror BDataLoader_LoadOrthoBaseLayer(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string baselayer, BLorientation orientation, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoBaseLayer__SWIG_0(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, baselayer, (int)orientation, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoBaseLayer(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string baselayer, BLorientation orientation, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoBaseLayer__SWIG_1(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, baselayer, (int)orientation, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoBaseLayer(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string baselayer, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoBaseLayer__SWIG_2(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, baselayer, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoBaseLayer(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string baselayer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoBaseLayer__SWIG_3(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, baselayer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same four-step overload ladder as LoadOrthoBaseLayer, with an overlay name in place of
  /// baselayer.
  /// </summary>
  public static BLerror BDataLoader_LoadOrthoOverlay(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string overlay, BLorientation orientation, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoOverlay__SWIG_0(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, overlay, (int)orientation, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoOverlay(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string overlay, BLorientation orientation, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoOverlay__SWIG_1(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, overlay, (int)orientation, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoOverlay(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string overlay, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoOverlay__SWIG_2(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, overlay, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoOverlay(int dataLoaderID, NatBitmapSerializer bitmapSerializer, string qtreeKey, string overlay) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoOverlay__SWIG_3(dataLoaderID, NatBitmapSerializer.getCPtr(bitmapSerializer), qtreeKey, overlay);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fills a PrilaZoImage with the area inside the extent, rendered at width by height in the given
  /// crs. The five overloads trim date, styles, baselayer and orientation from the end, one at a
  /// time.
  /// </summary>
  public static BLerror BDataLoader_LoadOrthoArea(int dataLoaderID, PrilaZoImage image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer, string styles, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoArea__SWIG_0(dataLoaderID, PrilaZoImage.getCPtr(image), xMin, yMin, xMax, yMax, crs, width, height, (int)orientation, baselayer, styles, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoArea(int dataLoaderID, PrilaZoImage image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer, string styles) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoArea__SWIG_1(dataLoaderID, PrilaZoImage.getCPtr(image), xMin, yMin, xMax, yMax, crs, width, height, (int)orientation, baselayer, styles);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoArea(int dataLoaderID, PrilaZoImage image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation, string baselayer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoArea__SWIG_2(dataLoaderID, PrilaZoImage.getCPtr(image), xMin, yMin, xMax, yMax, crs, width, height, (int)orientation, baselayer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoArea(int dataLoaderID, PrilaZoImage image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoArea__SWIG_3(dataLoaderID, PrilaZoImage.getCPtr(image), xMin, yMin, xMax, yMax, crs, width, height, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadOrthoArea(int dataLoaderID, PrilaZoImage image, double xMin, double yMin, double xMax, double yMax, string crs, int width, int height) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadOrthoArea__SWIG_4(dataLoaderID, PrilaZoImage.getCPtr(image), xMin, yMin, xMax, yMax, crs, width, height);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Loads a discrete image view centred on point x and y at a zoom level into image. Overloads
  /// drop date, then orientation.
  /// </summary>
  public static BLerror BDataLoader_LoadDiscreteImageArea(int dataLoaderID, PrilaZoImage image, double x, double y, string crs, int width, int height, int zoomLevel, BLorientation orientation, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadDiscreteImageArea__SWIG_0(dataLoaderID, PrilaZoImage.getCPtr(image), x, y, crs, width, height, zoomLevel, (int)orientation, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadDiscreteImageArea(int dataLoaderID, PrilaZoImage image, double x, double y, string crs, int width, int height, int zoomLevel, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadDiscreteImageArea__SWIG_1(dataLoaderID, PrilaZoImage.getCPtr(image), x, y, crs, width, height, zoomLevel, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadDiscreteImageArea(int dataLoaderID, PrilaZoImage image, double x, double y, string crs, int width, int height, int zoomLevel) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadDiscreteImageArea__SWIG_2(dataLoaderID, PrilaZoImage.getCPtr(image), x, y, crs, width, height, zoomLevel);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up an image by its string id and places results in discreteImageList.
  /// </summary>
  public static BLerror BDataLoader_GetDiscreteImage(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, string id) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_GetDiscreteImage(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), id);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Singular form. It fills the same list type as FindDiscreteImages, but through its own native
  /// entries, with overloads dropping date, crs, then orientation.
  /// </summary>
  public static BLerror BDataLoader_FindDiscreteImage(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y, BLorientation orientation, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImage__SWIG_0(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y, (int)orientation, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImage(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y, BLorientation orientation, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImage__SWIG_1(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y, (int)orientation, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImage(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImage__SWIG_2(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImage(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImage__SWIG_3(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Plural form, matching a single point. Its overload ladder mirrors FindDiscreteImage.
  /// </summary>
  public static BLerror BDataLoader_FindDiscreteImages(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y, BLorientation orientation, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImages__SWIG_0(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y, (int)orientation, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImages(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y, BLorientation orientation, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImages__SWIG_1(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y, (int)orientation, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImages(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImages__SWIG_2(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImages(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImages__SWIG_3(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Searches by a rectangular extent instead of a point, with the same trailing-argument ladder.
  /// </summary>
  public static BLerror BDataLoader_FindDiscreteImagesByExtent(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double xMin, double yMin, double xMax, double yMax, BLorientation orientation, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImagesByExtent__SWIG_0(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), xMin, yMin, xMax, yMax, (int)orientation, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImagesByExtent(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double xMin, double yMin, double xMax, double yMax, BLorientation orientation, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImagesByExtent__SWIG_1(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), xMin, yMin, xMax, yMax, (int)orientation, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImagesByExtent(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double xMin, double yMin, double xMax, double yMax, BLorientation orientation) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImagesByExtent__SWIG_2(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), xMin, yMin, xMax, yMax, (int)orientation);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_FindDiscreteImagesByExtent(int dataLoaderID, PrilaZoDiscreteImageListW discreteImageList, double xMin, double yMin, double xMax, double yMax) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_FindDiscreteImagesByExtent__SWIG_3(dataLoaderID, PrilaZoDiscreteImageListW.getCPtr(discreteImageList), xMin, yMin, xMax, yMax);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The location text is sent as is and results go to attributesReceiver. The two-argument form
  /// omits crs and calls __SWIG_1.
  /// </summary>
  public static BLerror BDataLoader_PerformGeoCoding(int dataLoaderID, NatAttributesReceiver attributesReceiver, string location, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_PerformGeoCoding__SWIG_0(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), location, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_PerformGeoCoding(int dataLoaderID, NatAttributesReceiver attributesReceiver, string location) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_PerformGeoCoding__SWIG_1(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), location);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Loader-level elevation lookup in a chosen crs, returned through the elevationInMeters pointer.
  /// Unlike the discrete image version, it is addressed by loader ID.
  /// </summary>
  public static BLerror BDataLoader_CalculateElevation(int dataLoaderID, SWIGTYPE_p_double elevationInMeters, double x, double y, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_CalculateElevation__SWIG_0(dataLoaderID, SWIGTYPE_p_double.getCPtr(elevationInMeters), x, y, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_CalculateElevation(int dataLoaderID, SWIGTYPE_p_double elevationInMeters, double x, double y) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_CalculateElevation__SWIG_1(dataLoaderID, SWIGTYPE_p_double.getCPtr(elevationInMeters), x, y);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Like the discrete image version, numPoints is a pointer, and the optional crs selects __SWIG_0
  /// over __SWIG_1.
  /// </summary>
  public static BLerror BDataLoader_CalculateGroundLength(int dataLoaderID, SWIGTYPE_p_double lengthInMeters, SWIGTYPE_p_int numPoints, SWIGTYPE_p_double points, double inix, double iniy, double dstx, double dsty, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_CalculateGroundLength__SWIG_0(dataLoaderID, SWIGTYPE_p_double.getCPtr(lengthInMeters), SWIGTYPE_p_int.getCPtr(numPoints), SWIGTYPE_p_double.getCPtr(points), inix, iniy, dstx, dsty, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_CalculateGroundLength(int dataLoaderID, SWIGTYPE_p_double lengthInMeters, SWIGTYPE_p_int numPoints, SWIGTYPE_p_double points, double inix, double iniy, double dstx, double dsty) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_CalculateGroundLength__SWIG_1(dataLoaderID, SWIGTYPE_p_double.getCPtr(lengthInMeters), SWIGTYPE_p_int.getCPtr(numPoints), SWIGTYPE_p_double.getCPtr(points), inix, iniy, dstx, dsty);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes a point and an int level, writing results into attributesReceiver, with crs optional.
  /// </summary>
  public static BLerror BDataLoader_PerformReverseGeocoding(int dataLoaderID, NatAttributesReceiver attributesReceiver, double x, double y, int level, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_PerformReverseGeocoding__SWIG_0(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), x, y, level, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_PerformReverseGeocoding(int dataLoaderID, NatAttributesReceiver attributesReceiver, double x, double y, int level) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_PerformReverseGeocoding__SWIG_1(dataLoaderID, NatAttributesReceiver.getCPtr(attributesReceiver), x, y, level);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Despite the prefix it takes no dataLoaderID. It sends only the path and a
  /// NatAttributesReceiver pointer.
  /// </summary>
  public static BLerror BDataLoader_AddLicenseFile(string LicenseFilePath, NatAttributesReceiver attributesReceiver) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_AddLicenseFile(LicenseFilePath, NatAttributesReceiver.getCPtr(attributesReceiver));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index is an int, so a negative number is passed through unchanged, unlike GetLicense,
  /// whose uint rules that out.
  /// </summary>
  public static string BDataLoader_GetLicense(int LisenceIndex) {
    string ret = NatBSDKPINVOKE.BDataLoader_GetLicense(LisenceIndex);
    return ret;
  }

  /// <summary>
  /// Fills dtmGrid for a keyed tile and layer. The three overloads drop date, then crs.
  /// </summary>
  public static BLerror BDataLoader_LoadDTM(int dataLoaderID, NatBDTMGrid dtmGrid, string qtreeKey, string layer, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadDTM__SWIG_0(dataLoaderID, NatBDTMGrid.getCPtr(dtmGrid), qtreeKey, layer, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadDTM(int dataLoaderID, NatBDTMGrid dtmGrid, string qtreeKey, string layer, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadDTM__SWIG_1(dataLoaderID, NatBDTMGrid.getCPtr(dtmGrid), qtreeKey, layer, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadDTM(int dataLoaderID, NatBDTMGrid dtmGrid, string qtreeKey, string layer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadDTM__SWIG_2(dataLoaderID, NatBDTMGrid.getCPtr(dtmGrid), qtreeKey, layer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same key and layer pattern as LoadDTM, but results go to a NatModelReceiver. The four
  /// overloads go down to qtreeKey alone.
  /// </summary>
  public static BLerror BDataLoader_LoadModel(int dataLoaderID, NatModelReceiver model, string qtreeKey, string layer, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadModel__SWIG_0(dataLoaderID, NatModelReceiver.getCPtr(model), qtreeKey, layer, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadModel(int dataLoaderID, NatModelReceiver model, string qtreeKey, string layer, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadModel__SWIG_1(dataLoaderID, NatModelReceiver.getCPtr(model), qtreeKey, layer, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadModel(int dataLoaderID, NatModelReceiver model, string qtreeKey, string layer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadModel__SWIG_2(dataLoaderID, NatModelReceiver.getCPtr(model), qtreeKey, layer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadModel(int dataLoaderID, NatModelReceiver model, string qtreeKey) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadModel__SWIG_3(dataLoaderID, NatModelReceiver.getCPtr(model), qtreeKey);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a string describing native state of this loader, with no status and no pending check.
  /// Read it after a load to see which source served it.
  /// </summary>
  public static string BDataLoader_GetLastDataSourceUsed(int dataLoaderID) {
    string ret = NatBSDKPINVOKE.BDataLoader_GetLastDataSourceUsed(dataLoaderID);
    return ret;
  }

  /// <summary>
  /// Loads a keyed tile into a PrilaZoLiDAR object, with the same four-step overload ladder as
  /// LoadModel.
  /// </summary>
  public static BLerror BDataLoader_LoadLiDAR(int dataLoaderID, PrilaZoLiDAR lidar, string qtreeKey, string layer, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDAR__SWIG_0(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), qtreeKey, layer, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDAR(int dataLoaderID, PrilaZoLiDAR lidar, string qtreeKey, string layer, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDAR__SWIG_1(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), qtreeKey, layer, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDAR(int dataLoaderID, PrilaZoLiDAR lidar, string qtreeKey, string layer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDAR__SWIG_2(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), qtreeKey, layer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDAR(int dataLoaderID, PrilaZoLiDAR lidar, string qtreeKey) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDAR__SWIG_3(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), qtreeKey);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Polygon form: an int count plus a pointer to the coordinates. The pointed-to buffer must stay
  /// valid during the call.
  /// </summary>
  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, int numPoints, SWIGTYPE_p_double points, string layer, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_0(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), numPoints, SWIGTYPE_p_double.getCPtr(points), layer, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, int numPoints, SWIGTYPE_p_double points, string layer, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_1(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), numPoints, SWIGTYPE_p_double.getCPtr(points), layer, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, int numPoints, SWIGTYPE_p_double points, string layer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_2(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), numPoints, SWIGTYPE_p_double.getCPtr(points), layer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, int numPoints, SWIGTYPE_p_double points) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_3(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), numPoints, SWIGTYPE_p_double.getCPtr(points));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Circle form: a centre and a radius. Because both forms share the name, C# picks by parameter
  /// types. A call such as (id, lidar, 5, 6, 7) cannot bind the polygon overload, since 6 is not a
  /// SWIGTYPE_p_double. It binds this circle overload, with each int widened to double.
  /// </summary>
  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, double centerX, double centerY, double radius, string layer, string crs, string date) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_4(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), centerX, centerY, radius, layer, crs, date);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, double centerX, double centerY, double radius, string layer, string crs) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_5(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), centerX, centerY, radius, layer, crs);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, double centerX, double centerY, double radius, string layer) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_6(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), centerX, centerY, radius, layer);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static BLerror BDataLoader_LoadLiDARArea(int dataLoaderID, PrilaZoLiDAR lidar, double centerX, double centerY, double radius) {
    BLerror ret = (BLerror)NatBSDKPINVOKE.BDataLoader_LoadLiDARArea__SWIG_7(dataLoaderID, PrilaZoLiDAR.getCPtr(lidar), centerX, centerY, radius);
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These three values are read from native code once, during the class's static initialization,
  /// no later than the first read of any of them. Managed code never computes them. If a getter
  /// throws, the type initializer fails and later uses of NatQUAVENIA throw
  /// TypeInitializationException.
  /// </summary>
  public readonly static int BLfixed32_scalingFactorShift = NatBSDKPINVOKE.BLfixed32_scalingFactorShift_get();
  public readonly static int BLfixed32_one = NatBSDKPINVOKE.BLfixed32_one_get();
  public readonly static int BLfixed24_one = NatBSDKPINVOKE.BLfixed24_one_get();
}
