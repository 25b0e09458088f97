/*
 * Looks up localized strings through one ResourceManager for base name "ustation" in the executing
 * assembly, created on the first GetString call and reused after that.
 */
using System;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Reflection;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Creates and manages a ResourceManager for localized strings.
    /// </summary>
    public sealed class I18N
    {
        private static ResourceManager      s_ResourceManager = null;

        private I18N()
        {
        }

        public static String GetString( String key )
        {
            if ( null == s_ResourceManager )
            {
                s_ResourceManager = new ResourceManager( "ustation",
                                                 Assembly.GetExecutingAssembly() );
            }
            return s_ResourceManager.GetString(key);
        }
    }
}
