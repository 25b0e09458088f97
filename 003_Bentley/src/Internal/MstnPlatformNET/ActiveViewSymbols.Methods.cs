/*
 * Exposes display flags of the selected view as one-byte bool functions for native callers. Every
 * public bool method but UseDisplaySet hands a selector lambda to ActiveViewFlag, which fetches
 * the view's ViewFlags through GetActiveViewFlags and applies the selector. UseDisplaySet asks the
 * session symbols instead, and DisplayStyleName forwards to the older generation's class of the
 * same name.
 */
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
   {
   /// <summary>The published view symbols: each reads one display flag of the selected view (false with no view on).</summary>
   public partial class ActiveViewSymbols
      {
      /// <summary>The name of the display style of the selected view (the older generation's).</summary>
      public static string DisplayStyleName ()
         {
         // Forwards unchanged, so both generations report the same display style name.
         return Bentley.Internal.MicroStation.ActiveViewSymbols.DisplayStyleName ();
         }

      /// <summary>
      /// The selector picks one field of the fetched flags, so adding a new symbol needs only a new
      /// lambda and no new native call.
      /// </summary>
      static unsafe bool ActiveViewFlag (System.Func<Bentley.DgnPlatform.ViewFlags, bool> flag)
         {
         // Filled by GetActiveViewFlags through its address and read only when that call reports
         // success.
         Bentley.DgnPlatform.ViewFlags viewFlags;
         // A nonzero status short-circuits to false before the selector runs, so flags the call
         // did not fill are never read.
         return 0 == GetActiveViewFlags (&viewFlags) && flag (viewFlags);
         }

      /// <summary>
      /// UseDisplaySet reads the session's display set state, not a view flag, so the
      /// GetActiveViewFlags status plays no part in its answer.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseDisplaySet () { return SessionSymbols.IsDisplaySetActive (); }
      /// <summary>
      /// U1 marshals each result as a single byte, which is what the native side expects for a bool
      /// here.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseCamera () { return ActiveViewFlag (flags => flags.camera); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowFill () { return ActiveViewFlag (flags => flags.fill); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowACSTriad () { return ActiveViewFlag (flags => flags.acs); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowBackground () { return ActiveViewFlag (flags => flags.background); }
      /// <summary>
      /// Reads the boundary flag of the view.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowBoundayDisplay () { return ActiveViewFlag (flags => flags.boundary); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseClipBack () { return ActiveViewFlag (flags => flags.clipBack); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseClipFront () { return ActiveViewFlag (flags => flags.clipFront); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseClipVolume () { return ActiveViewFlag (flags => flags.clipVolume); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowConstructionClass () { return ActiveViewFlag (flags => flags.constructions); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowDimensionClass () { return ActiveViewFlag (flags => flags.dimensions); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowDataFields () { return ActiveViewFlag (flags => flags.dataFields); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowFastCells () { return ActiveViewFlag (flags => flags.fastCells); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowFastCurves () { return ActiveViewFlag (flags => flags.fastCurves); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowGrid () { return ActiveViewFlag (flags => flags.grid); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseLevelOverrides () { return ActiveViewFlag (flags => flags.levelOverrides); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowLineStyles () { return ActiveViewFlag (flags => flags.lineStyles); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowLineWeight () { return ActiveViewFlag (flags => flags.lineWeights); }
      /// <summary>
      /// Reads the patterns flag; no separate bump map flag is consulted.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowPatternBumpMaps () { return ActiveViewFlag (flags => flags.patterns); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UseDefaultLighting () { return ActiveViewFlag (flags => flags.defaultLighting); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowTags () { return ActiveViewFlag (flags => flags.tags); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowText () { return ActiveViewFlag (flags => flags.text); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowTextNodes () { return ActiveViewFlag (flags => flags.textNodes); }
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool ShowTransparency () { return ActiveViewFlag (flags => flags.transparency); }
      /// <summary>
      /// Reads clipVolumeElement, a different flag from the clipVolume that UseClipVolume reads, so
      /// the two can disagree.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool UsesClipVolumeElement () { return ActiveViewFlag (flags => flags.clipVolumeElement); }
      }
   }
