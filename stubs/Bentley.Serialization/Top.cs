// Stand-in for the CAD host maker's managed library Bentley.Serialization: the dynamic XML serializer's
// table of assembly names to read under another name (the members the top-level files of 003 call).
using System.Collections.Generic;

namespace Bentley.Serialization
{
    public static partial class DynamicXmlSerializer
    {
        static readonly Dictionary<string, string> s_assemblyConversions = new Dictionary<string, string>();

        /// <summary>Types named in assembly <paramref name="from"/> are read from assembly <paramref name="to"/>.</summary>
        public static void AddAssemblyConversion(string from, string to)
        {
            lock (s_assemblyConversions)
                s_assemblyConversions[from] = to;
        }

    }
}
