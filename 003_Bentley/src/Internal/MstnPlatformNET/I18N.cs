/*
 * Looks up strings from the "ustation" resources of the executing assembly, creating the
 * ResourceManager on first use and reusing it afterwards. Unknown keys return null.
 */
using System.Text;
using System.Resources;
using System.Reflection;

namespace Bentley.Internal.MstnPlatformNET
{
public sealed class I18N
    {
    private static ResourceManager s_ResourceManager;
    private I18N () {}

    public static string GetString (string key)
        {
        if (null == s_ResourceManager)
            s_ResourceManager = new ResourceManager ("ustation", Assembly.GetExecutingAssembly());
        return s_ResourceManager.GetString(key);
        }
    }


}
