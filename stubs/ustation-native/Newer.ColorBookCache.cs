// Stand-in for the CAD host's native core: opening one of the host's colour books by name (its entries
// then read as the older generation's colour book functions read them: colorBook_getEntryCount, ColorBook_entry, colorBook_destroy).
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>The open colour book of that name; null when the host has none.</summary>
    internal static ColorBook* ColorBook_open(string name)
    {
        object[][] entries;
        if (!ColorBooks.TryGetValue(name, out entries))
            return null;
        ColorBook* book = (ColorBook*)Marshal.AllocHGlobal(8);
        s_openBooks[(IntPtr)book] = entries;
        return book;
    }
}
