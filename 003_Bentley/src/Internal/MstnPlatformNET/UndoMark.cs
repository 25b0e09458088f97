/*
 * Execute opens an UndoMark for cmdString, runs func, stores func's bool result as the mark's
 * Modified flag, and then calls Clear on the mark.
 */
using System;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class UndoMark
    {
        private string m_OldCommandName;
        private bool m_Modified;
        public bool Modified
        {
            set { m_Modified = value; }
        }
        public static void Execute(string cmdString, Func<bool> func)
        {
            UndoMark undoMark = new UndoMark(cmdString, false);
            try
            {
                undoMark.m_Modified = func();
            }
            finally
            {
                undoMark.Clear();
            }
        }
    }
}
