/*
 * Holds a command name and a modified flag; Modified can only be set, not read, from outside the
 * class.
 */
namespace Bentley.Internal.MicroStation
{
    using System.Runtime.InteropServices;

    public class UndoMark
    {
        private string m_OldCommandName;
        private bool m_Modified;

        public bool Modified
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_Modified = value;
            }
        }
    }
}
