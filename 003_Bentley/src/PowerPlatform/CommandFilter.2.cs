/*
 * Filters commands passing through the native input queue. A lazily created single instance
 * registers a marshaled callback as input function 1 when enabled and clears it when disabled. The
 * callback rejects commands that MdlCommands.IsCommandAllowed refuses.
 */
using System.Runtime.InteropServices;



namespace Bentley.PowerPlatform
{
internal partial class CommandFilter
{
    Bentley.Internal.MicroStation.InputCommandFilterDelegateUnsafe  m_InputCommandFilterDelegate    = null;

    static CommandFilter                                            m_Instance                      = null;

    private bool m_IsEnabled = false;
    
    private bool IsEnabled
    {
        [return: MarshalAs (UnmanagedType.U1)]
        get
        {
            return m_IsEnabled;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            m_IsEnabled = value;
        }
    }

    internal unsafe void Enable()
    {
        // The flag keeps repeated Enable or Disable calls from registering or clearing the native
        // hook a second time.
        if (!m_IsEnabled)
            {
            Module1.mdlInput_setFunction (1, (void *) m_marshaledDelegate);
            m_IsEnabled = true;
            }
    }

    internal unsafe void Disable()
    {
        if (m_IsEnabled)
            {
            Module1.mdlInput_setFunction (1, null);
            m_IsEnabled = false;
            }
    }


    internal static CommandFilter Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = new CommandFilter ();
            }
            return m_Instance;
        }   
    }

    unsafe private int CommandFilterCallback (inputq_element *queueElementP)
    {
            // Reads the command text from offset 52 and an integer from offset 48 of the queue
            // element. A refused command returns 1, and anything else returns 0.
            if (false == MdlCommands.IsCommandAllowed (new string ((sbyte *)((byte *)queueElementP + 52)), *(int *)((byte *)queueElementP + 48)))
                return 1;

            return 0;
    }
}

}
