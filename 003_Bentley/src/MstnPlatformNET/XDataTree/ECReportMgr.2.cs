/*
 * Declares ECReportMgr, a class whose only member is a public parameterless constructor with an
 * empty body, so its instances carry no state.
 */
using System.Xml.Serialization;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using MicroStationDGN = Bentley.MicroStation.InteropServices;
using MSUI = Bentley.ECObjects.UI;
using Bentley.ECObjects;
using Bentley.ECObjects.XML;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public class ECReportMgr
        {
        public ECReportMgr()
            {
            }
        }
    }
