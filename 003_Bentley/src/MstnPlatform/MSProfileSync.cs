using System;

namespace Bentley.MstnPlatform
{
/// <summary>
/// Static class that holds the flag determining whether Profile Sync should be used during logins.
/// </summary>
/// <group>Framework</group> 
    public class MSProfileSync
    {
        /// <summary>
        /// Gets or sets the flag determining whether Profile Sync should be used when logging in.
        /// </summary>
        /// <returns>
        /// True if profile sync should be used when logging in, otherwise false.
        /// </returns>
        public static Boolean Enable
        {
            get { return false; }
            set { }
        }
    }
}
