/*
 * Static passthroughs, each returning the flag of the same name from
 * MstnPlatformNET.ActiveViewSymbols. Nothing is cached, so every call asks again and reflects
 * whatever the underlying call returns at that moment. Each method is attributed the same way so
 * callers across interop see a one-byte boolean.
 */
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
    {
    /// <summary>The published view symbols: the newer generation's ActiveViewSymbols read the selected view's flags.</summary>
    public partial class ActiveViewSymbols
        {
        /// <summary>
        /// Where a result crosses to native code, it is marshalled as a single byte rather than the
        /// default four-byte BOOL; each method here carries the same attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseDisplaySet () { return MstnPlatformNET.ActiveViewSymbols.UseDisplaySet (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseCamera () { return MstnPlatformNET.ActiveViewSymbols.UseCamera (); }
        /// <summary>
        /// Like the others, this forwards straight to the same-named member and adds no logic of
        /// its own.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowFill () { return MstnPlatformNET.ActiveViewSymbols.ShowFill (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowACSTriad () { return MstnPlatformNET.ActiveViewSymbols.ShowACSTriad (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowBackground () { return MstnPlatformNET.ActiveViewSymbols.ShowBackground (); }
        /// <summary>
        /// The method name matches the member it forwards to exactly, so callers bind to it under
        /// this spelling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowBoundayDisplay () { return MstnPlatformNET.ActiveViewSymbols.ShowBoundayDisplay (); }
        /// <summary>
        /// UseClipBack and UseClipFront are separate flags, each read from its own member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseClipBack () { return MstnPlatformNET.ActiveViewSymbols.UseClipBack (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseClipFront () { return MstnPlatformNET.ActiveViewSymbols.UseClipFront (); }
        /// <summary>
        /// This flag is distinct from UsesClipVolumeElement below; each forwards to its own member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseClipVolume () { return MstnPlatformNET.ActiveViewSymbols.UseClipVolume (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowConstructionClass () { return MstnPlatformNET.ActiveViewSymbols.ShowConstructionClass (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowDimensionClass () { return MstnPlatformNET.ActiveViewSymbols.ShowDimensionClass (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowDataFields () { return MstnPlatformNET.ActiveViewSymbols.ShowDataFields (); }
        /// <summary>
        /// ShowFastCells and ShowFastCurves read two independent flags.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowFastCells () { return MstnPlatformNET.ActiveViewSymbols.ShowFastCells (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowFastCurves () { return MstnPlatformNET.ActiveViewSymbols.ShowFastCurves (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowGrid () { return MstnPlatformNET.ActiveViewSymbols.ShowGrid (); }
        /// <summary>
        /// Reports whether level overrides apply, as returned by the underlying member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseLevelOverrides () { return MstnPlatformNET.ActiveViewSymbols.UseLevelOverrides (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowLineStyles () { return MstnPlatformNET.ActiveViewSymbols.ShowLineStyles (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowLineWeight () { return MstnPlatformNET.ActiveViewSymbols.ShowLineWeight (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowPatternBumpMaps () { return MstnPlatformNET.ActiveViewSymbols.ShowPatternBumpMaps (); }
        /// <summary>
        /// Returns the underlying lighting flag unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UseDefaultLighting () { return MstnPlatformNET.ActiveViewSymbols.UseDefaultLighting (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowTags () { return MstnPlatformNET.ActiveViewSymbols.ShowTags (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowText () { return MstnPlatformNET.ActiveViewSymbols.ShowText (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowTextNodes () { return MstnPlatformNET.ActiveViewSymbols.ShowTextNodes (); }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ShowTransparency () { return MstnPlatformNET.ActiveViewSymbols.ShowTransparency (); }
        /// <summary>
        /// Unlike UseClipVolume, this forwards to UsesClipVolumeElement.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool UsesClipVolumeElement () { return MstnPlatformNET.ActiveViewSymbols.UsesClipVolumeElement (); }
        }
    }
