namespace CALTALOR {

public abstract class BDTMGrid
{
  public abstract void Initialize(int resolution, int dtmCovering);
  /**
   * C# had problems passing an Int32[] rowBuffer as a reference. We tried
   * with out, in/out, ref and we get "Bad pointer operand" in mono/linux
   * and unhandled EXCEPTION_ACCESS_VIOLATION in windows. So we have to
   * pay the penalty of an extra array copying.
   */
  public abstract int[] GetWritableDTMRow();
  public abstract void ProcessDTMRow();
}

} /* namespace CALTALOR */
