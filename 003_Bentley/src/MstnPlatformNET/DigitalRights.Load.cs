using System;
using System.Reflection;
using Bentley.General.Process;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// Loading an application assembly by its text name. While it loads, the name is the pending dynamic
    /// load, which the add-in loader's assembly resolver looks for in the add-in folders.
    /// </summary>
    public static partial class DigitalRights
    {
        /// <summary>An 8-byte public key token as lower-case hex, as assembly names write it.</summary>
        static unsafe string PublicKeyTokenToHexString(byte* token)
        {
            if (null == token)
                return "null";
            System.Text.StringBuilder hex = new System.Text.StringBuilder(16);
            for (int i = 0; i < 8; i++)
                hex.Append(token[i].ToString("x2"));
            return hex.ToString();
        }

        public static Assembly LoadAssemblyByTextName(string textname, bool isPendingDynamicLoad)
        {
            if (isPendingDynamicLoad)
                PendingDynamicLoad = new ParsedAssemblyName(textname);
            try
            {
                return Assembly.Load(textname);
            }
            finally
            {
                if (isPendingDynamicLoad)
                    PendingDynamicLoad = null;
            }
        }
    }
}
