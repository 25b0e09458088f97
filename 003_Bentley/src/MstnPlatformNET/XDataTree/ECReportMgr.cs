/*
 * Declares an empty report manager that has only a parameterless constructor.
 */
using Bentley.MstnPlatformNET;
namespace Bentley.MstnPlatformNET.XDataTree
  {
  public class ECReportMgr
    {
    public ECReportMgr ()
      {
      }
    }
  }
