using System;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class UndoMark
    {
        /// <summary>Opens an undo group named after cmdString: the current command name is kept and replaced until Clear.</summary>
        public unsafe UndoMark(string cmdString, bool modified)
        {
            m_OldCommandName = new string(Module1.mdlState_getCurrentCommandName());
            m_Modified = modified;
            Module1.mdlState_setCurrentCommandName(cmdString);
            Module1.mdlUndo_startGroup();
        }

        /// <summary>Closes the undo group (marking it when something was modified) and restores the command name.</summary>
        public void Clear()
        {
            Module1.mdlUndo_endGroup();
            if (m_Modified)
                Module1.mdlUndo_mark();
            Module1.mdlState_setCurrentCommandName(m_OldCommandName);
        }
    }
}
