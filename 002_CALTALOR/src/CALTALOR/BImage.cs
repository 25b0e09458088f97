/*
 * Declares an abstract image target that is set up with a pixel format and size, then handled one
 * numbered line at a time.
 */
namespace CALTALOR {

internal abstract class BImage
{
  public enum BLimageformat
  {
    BL_GRAYSCALE = 1,
    BL_RGB = 3,
    BL_RGBA = 4
  }
  public abstract void Initialize(BLimageformat imageFormat, int width, int height);
  public abstract byte[] GetWritableLine(int lineNumber);
  public abstract void ScanLine(int lineNumber);
}

} /* namespace CALTALOR */
