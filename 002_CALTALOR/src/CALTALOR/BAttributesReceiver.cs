/*
 * Declares the callback contract for receiving named attribute values, where each typed overload
 * takes a variable name and an array of values.
 */
namespace CALTALOR {

public abstract class BAttributesReceiver
{
  public abstract void SetAttribute(string varname, bool[] value);
  public abstract void SetAttribute(string varname, byte[] value);
  public abstract void SetAttribute(string varname, int[] value);
  public abstract void SetAttribute(string varname, double[] value);
  public abstract void SetAttribute(string varname, string[] value);
}

} /* namespace CALTALOR */
