/*
 * Passes each published selection query on to the static method of the same name in
 * MstnPlatformNET.SelectionSetSymbols and returns its result as is. The class keeps no state of
 * its own, so the calls can come in any order.
 */
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{

/// <summary>The published selection symbols whose methods stand in the newer generation's SelectionSetSymbols.</summary>
public partial class SelectionSetSymbols
{
    /// <summary>
    /// The bool result is marshalled as a one-byte value (U1) rather than the default four-byte
    /// Win32 BOOL, so a native caller reading one byte gets the right answer.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    public static bool SelectionContainsText () { return MstnPlatformNET.SelectionSetSymbols.SelectionContainsText (); }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool SelectionContainsLinear () { return MstnPlatformNET.SelectionSetSymbols.SelectionContainsLinear (); }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool SelectionContainsFillableArea () { return MstnPlatformNET.SelectionSetSymbols.SelectionContainsFillableArea (); }

    /// <summary>
    /// The element type goes through as a plain int, with no check against the host's element
    /// types.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    public static bool SelectionContainsSpecifiedElementType (int elementType) { return MstnPlatformNET.SelectionSetSymbols.SelectionContainsSpecifiedElementType (elementType); }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool SelectionContainsElementOnLevel (string levelName) { return MstnPlatformNET.SelectionSetSymbols.SelectionContainsElementOnLevel (levelName); }

    /// <summary>
    /// No MarshalAs is needed here because the result is a string, not a bool.
    /// </summary>
    public static string GetElementLevelName () { return MstnPlatformNET.SelectionSetSymbols.GetElementLevelName (); }
}

}
