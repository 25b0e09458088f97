/*
 * Static pass-through to the native workspace manager. Each member calls one native function and
 * returns its result converted to a managed type, with no caching on the managed side.
 */
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET.Internal
    {
    public static class WorkSpaceManager
        {
        static public unsafe ConfigurationSource ActiveConfigurationSource
            {
            get
                {
                // The native value is cast straight to the ConfigurationSource enum, and an enum
                // cast does not check that the value is a defined member.
                ConfigurationSource result = unchecked ((ConfigurationSource) Bentley.MstnPlatform.WorkSpaceManager.GetActiveConfigurationSource ());
                return result;
                }
            }
        static public unsafe bool IsChangingWorkSets
            {
            [return: MarshalAsAttribute (UnmanagedType.U1)]
            get
                {
                bool result = (bool) Bentley.MstnPlatform.WorkSpaceManager.IsChangingWorkSets ();
                return result;
                }
            }
        static public unsafe string NoWorkSetName
            {
            get
                {
                // A new managed string is built from the native result on every read.
                string result = new string (Bentley.MstnPlatform.WorkSpaceManager.GetNoWorkSetName ());
                return result;
                }
            }
        [return: MarshalAsAttribute (UnmanagedType.U1)]
        static public bool IsNoWorkSetAllowed ()
            {
            return (bool)Bentley.MstnPlatform.WorkSpaceManager.IsNoWorkSetAllowed ();
            }
        static public unsafe void ClearWorkspaceCollection ()
            {
            Bentley.MstnPlatform.WorkSpaceManager.ClearWorkspaceCollection ();
            }
        }
    }
