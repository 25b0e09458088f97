using System;

using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Class that represents the MRU queue, enabling managed code to get the count of items in it.
    /// </summary>
    public class MRUQueue
        {
        //Count as an Int
        public Int32 Count() 
            { 
            int count = (int)DgnFile.GetMRUCount();
            GC.KeepAlive (this);
            return count;
            }
        }
    }
