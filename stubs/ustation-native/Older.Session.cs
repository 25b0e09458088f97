// Stand-in for the CAD host's native core: the session, lock and settings functions that the older
// generation's Locks and SessionSymbols call. Locks share the settings store that Settings reads back.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static void mossSettings_setLock(int value, int lockId) { Utilities.mdlParams_setLock(value, lockId); }
}
