using System;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.DgnPlatformNET.Elements;
using Bentley.Collections;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Class to help manage symbology styles on MicroStation Designs
    /// </summary>
    public class MstnDetailingSymbolStyleHelper
    {
        /// <summary>
        /// String that denotes the active level
        /// </summary>
        public static string ACTIVELEVELSTRING { get { return "*"; } }

        /**
        * A member function that tells CNE to update any symbology styles as needed
        * @bsimethod
        */
        public static void UpdateLocalDetailingSymbolStyles()
        {
            MstnNativeMethods.UpdateDetailingSymbolStyles();
            return;
        }
    }
}
