/*
 * Joins the assembly root name and the MDL task ID with a comma, uppercases the pair under the
 * invariant culture and hashes it into a file-system-safe MD5 string.
 */
using System;
using System.Linq;

using Bentley.General;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>	Derives file-system-safe identifiers from assembly names and MDL task IDs.	</summary>

    class DerivativeSecurity
    {
        /// <summary>	Fold assembly name and mdl task identifier.	</summary>
        /// 
        /// <param name="assemblyRootName">	Name of the assembly root.	</param>
        /// <param name="mdlTaskID">       	Identifier for the MDL task.	</param>
        /// 
        /// <returns>	A string.	</returns>

        public static string FoldAssemblyNameAndMdlTaskID(string assemblyRootName, string mdlTaskID)
        {
            var fullString = String.Format("{0},{1}", assemblyRootName, mdlTaskID);
            // For example, Tool with t1 and tool with T1 both become TOOL,T1, so they give the
            // same hash.
            return Hash.FileSystemSafeMD5String(fullString.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
