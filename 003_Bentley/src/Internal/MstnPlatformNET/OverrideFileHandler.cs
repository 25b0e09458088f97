using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    ///  Handler for file overrides
    /// </summary>
    public class OverrideFileHandler
    {
        static IList<IOverrideFileNotification> s_fileReplacementNotificationList = new List<IOverrideFileNotification>();


        /// <summary>
        ///  Register a file replacement listener
        /// </summary>
        /// <param name="notifier">New notification object</param>
        public static void RegisterFileOverrideListener(IOverrideFileNotification notifier)
        {
            s_fileReplacementNotificationList.Add(notifier);
        }

        /// <summary>
        ///  UnRegister a file replacement listener
        /// </summary>
        /// <param name="notifier">New notification object</param>
        public static void UnRegisterFileOverrideListener(IOverrideFileNotification notifier)
        {
            if( s_fileReplacementNotificationList.Contains(notifier) )
                s_fileReplacementNotificationList.Remove(notifier);
        }
    }
}
