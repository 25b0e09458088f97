/*
 * Session members the XDataTree code calls that the session's file does not hold: the active design
 * file and its name, and whether the host has its graphics up.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET
{
    public sealed partial class Session
    {
        /// <summary>The name of the active design file; empty when none is open.</summary>
        public unsafe string GetActiveFileName()
        {
            char* name = (char*)global::Module1.mdlDesign_getActiveFile();
            return null == name ? "" : new string(name);
        }

        /// <summary>The active design file; null when none is open.</summary>
        public unsafe Bentley.DgnPlatformNET.DgnFile GetActiveDgnFile()
        {
            return Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)global::Module1.mdlDesign_getActiveFile());
        }

        public bool IsGraphicsInitialized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return global::Module1.mdlSystem_isGraphicsInitialized(); }
        }
    }
}
