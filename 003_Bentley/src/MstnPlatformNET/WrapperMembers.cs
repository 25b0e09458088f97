/*
 * Members the newer generation's settings call that their files do not hold: each goes to the host
 * (Module1) as the older generation's settings do.
 */
using System;

namespace Bentley.MstnPlatformNET
{
    public partial class Settings
    {
        /// <summary>The id of the named level in the model (an undo mark first when asked).</summary>
        public static unsafe UInt32 GetLevelIdFromName(String val, void* modelRef, bool setUndoMark)
        {
            if (setUndoMark)
                global::Module1.mdlUndo_mark();
            return global::Module1.mdlLevel_getIdFromName(modelRef, val);
        }

        /// <summary>The active color (raw color index).</summary>
        public static int Color
        {
            get { return global::Utilities.mossSettings_getInt(1); }
            set { global::Utilities.mossSettings_setInt(value, 1); }
        }
    }
}

namespace Bentley.MstnPlatformNET
{
    public sealed partial class Session
    {
        /// <summary>The session of the process (one for all application domains, kept in the singleton map).</summary>
        public static Session Instance
        {
            get
            {
                if (null != s_Instance)
                    return s_Instance;
                s_Instance = Bentley.General.Switchboard.SingletonMap.GetData(s_singletonKey) as Session;
                if (null != s_Instance)
                    return s_Instance;
                s_Instance = new Session();
                Bentley.General.Switchboard.SingletonMap.SetData(s_singletonKey, s_Instance);
                return s_Instance;
            }
        }

        /// <summary>The name of the active design file.</summary>
        public unsafe string GetMasterFileName()
        {
            return new string(global::Module1.dgnFileObj_wGetName(global::Module1.dgnFileObj_getActive()));
        }
    }
}
