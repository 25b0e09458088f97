/*
 * The glue the older-generation CommandFilter uses but does not hold: the input filter delegate shape
 * (as the host calls it), the callback wrapped in that delegate and marshaled to the function pointer
 * that Enable registers with the host's input queue; and the assembly's add-in class for the loader.
 */
using System;
using System.Runtime.InteropServices;

// the add-in class of this assembly (the loader looks here before it searches every type)
[assembly: Bentley.MicroStation.AddInClass (ClassName = "Bentley.PowerPlatform.Controller")]

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Delegate method to let managed calling code call the input filter
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int InputCommandFilterDelegateUnsafe (inputq_element* pInputQel);
}

namespace Bentley.PowerPlatform
{
internal partial class CommandFilter
{
    private IntPtr m_marshaledDelegate;

    private unsafe CommandFilter ()
    {
        m_InputCommandFilterDelegate = new Bentley.Internal.MicroStation.InputCommandFilterDelegateUnsafe (CommandFilterCallback);
        m_marshaledDelegate = Marshal.GetFunctionPointerForDelegate (m_InputCommandFilterDelegate);
    }
}
}
