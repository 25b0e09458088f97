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
