/*
 * The session's configuration variables as the older generation reads them. The CAD host keeps its
 * configuration in its environment; a variable's value may name others as $(NAME).
 */
using System.Text.RegularExpressions;

namespace Bentley.Internal.MicroStation
{
    internal static class Environment
    {
        /// <summary>The variable's value with the variables it names expanded; null when it is not defined.</summary>
        public static string ExpandVariable (string name)
        {
            string value = System.Environment.GetEnvironmentVariable (name);
            if (null == value)
                return null;
            return Regex.Replace (value, @"\$\(([^)]+)\)", m => ExpandVariable (m.Groups[1].Value) ?? "");
        }
    }
}
