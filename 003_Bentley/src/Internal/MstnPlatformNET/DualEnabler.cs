/*
 * Makes yes/no checks about the active table, the active view, the clipboard and design history
 * callable by name from ECObjects expressions. Each class has a PublishSymbols method that follows
 * the same steps. It creates its own ECContext and wraps it in a NamespaceSymbol named
 * ActiveTable, ActiveView, Clipboard or DesignHistory. It adds that namespace to the caller's
 * global context, then registers StaticMethodSymbol entries that bind an expression name to a
 * static method of the class. The clipboard checks query the native module on every call, and the
 * design history checks all funnel through one helper that takes a numeric code.
 */
namespace Bentley.Internal.MstnPlatformNET
   {
   public partial class ActiveTableSymbols
      {
       /// <summary>
       /// The MarshalAs U1 attribute makes the bool return cross to native callers as a single byte
       /// rather than the default four-byte Win32 BOOL. Every check method in this document carries
       /// it, so keep it on any new check that native code may call. This check always returns
       /// true, whatever the active table holds.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool NoBordersItemEnabled ()
           {
            return true;
            }
       /// <summary>
       /// Returns a constant true like the other border item checks, so nothing about the active
       /// table can make this answer false.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool AllBordersItemEnabled ()
           {
            return true;
            }
       /// <summary>
       /// Returns a constant true, so the outside-borders answer never varies.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool OutsideBordersItemEnabled()
           {
            return true;
            }
       /// <summary>
       /// Returns a constant true; the top border check reads no table state.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool TopBordersItemEnabled()
            {
            return true;
            }
       /// <summary>
       /// Returns a constant true; it has the same shape as the top border check.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool BottomBordersItemEnabled()
           {
            return true;
            }
       /// <summary>
       /// Returns a constant true, as the right border check below also does.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool LeftBordersItemEnabled()
           {
            return true;
            }
       /// <summary>
       /// Returns a constant true; it is the last of the shown item checks that do so.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool RightBordersItemEnabled()
           {
            return true;
            }
       /// <summary>
       /// This is the only shown check in this class that returns false, so an expression calling
       /// BordersMatchNone always sees false.
       /// </summary>
       [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
       public static bool BordersMatchNone()
           {
            return false;
           }
      /// <summary>
      /// Builds the ActiveTable namespace. globalContext only receives the new namespace symbol
      /// through AddSymbol and is not replaced. Run this while the global context is being
      /// assembled, before any expression that names ActiveTable is evaluated.
      /// </summary>
      public static void PublishSymbols(ref Bentley.ECObjects.Expressions.ECContext globalContext)
          {
            // Using a fresh context keeps this class's names apart from the global names and from
            // the other namespaces, so a name such as IsAlignedTop cannot clash with a name
            // elsewhere.
            Bentley.ECObjects.Expressions.ECContext tableContext = new Bentley.ECObjects.Expressions.ECContext();

            Bentley.ECObjects.Expressions.NamespaceSymbol tableNamespace = new Bentley.ECObjects.Expressions.NamespaceSymbol("ActiveTable", tableContext);
            // The namespace is attached before its context is filled. The AddSymbol calls below
            // all write into tableContext, the same object that was handed to the namespace
            // constructor.
            globalContext.AddSymbol(tableNamespace);                                                      

            // Every StaticMethodSymbol below binds through this type identifier. Each third
            // argument must therefore name a public static method of ActiveTableSymbols, which may
            // be declared in any part of this partial class.
            Bentley.ECObjects.Expressions.TypeIdentifier tableType = new Bentley.ECObjects.Expressions.TypeIdentifier (typeof(ActiveTableSymbols));
            // Each pair of lines declares the name that expressions use and binds it to a method.
            // Here the first and third arguments are separate literals, so renaming a method means
            // changing the third argument, while the first can keep the old expression name.
            var bordersMatchNone = "BordersMatchNone";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchNone, tableType, "BordersMatchNone"));
            var noBordersItemEnabled = "NoBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(noBordersItemEnabled, tableType, "NoBordersItemEnabled"));
            var bordersMatchAll = "BordersMatchAll";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchAll, tableType, "BordersMatchAll"));
            var allBordersItemEnabled = "AllBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(allBordersItemEnabled, tableType, "AllBordersItemEnabled"));
            var bordersMatchOutside = "BordersMatchOutside";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchOutside, tableType, "BordersMatchOutside"));
            var outsideBordersItemEnabled = "OutsideBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(outsideBordersItemEnabled, tableType, "OutsideBordersItemEnabled"));
            var bordersMatchInside = "BordersMatchInside";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchInside, tableType, "BordersMatchInside"));
            var insideBordersItemEnabled = "InsideBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(insideBordersItemEnabled, tableType, "InsideBordersItemEnabled"));
            var bordersMatchTop = "BordersMatchTop";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchTop, tableType, "BordersMatchTop"));
            var topBordersItemEnabled = "TopBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(topBordersItemEnabled, tableType, "TopBordersItemEnabled"));
            var bordersMatchBottom = "BordersMatchBottom";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchBottom, tableType, "BordersMatchBottom"));
            var bottomBordersItemEnabled = "BottomBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bottomBordersItemEnabled, tableType, "BottomBordersItemEnabled"));
            var bordersMatchLeft = "BordersMatchLeft";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchLeft, tableType, "BordersMatchLeft"));
            var leftBordersItemEnabled = "LeftBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(leftBordersItemEnabled, tableType, "LeftBordersItemEnabled"));
            var bordersMatchRight = "BordersMatchRight";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchRight, tableType, "BordersMatchRight"));
            var rightBordersItemEnabled = "RightBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(rightBordersItemEnabled, tableType, "RightBordersItemEnabled"));
            var bordersMatchInsideHorizontal = "BordersMatchInsideHorizontal";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchInsideHorizontal, tableType, "BordersMatchInsideHorizontal"));
            var insideHorizontalBordersItemEnabled = "InsideHorizontalBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(insideHorizontalBordersItemEnabled, tableType, "InsideHorizontalBordersItemEnabled"));
            var bordersMatchInsideVertical = "BordersMatchInsideVertical";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(bordersMatchInsideVertical, tableType, "BordersMatchInsideVertical"));
            var insideVerticalBordersItemEnabled = "InsideVerticalBordersItemEnabled";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(insideVerticalBordersItemEnabled, tableType, "InsideVerticalBordersItemEnabled"));
            var hasTitleRow = "HasTitleRow";
            // The row and column queries from here down follow the same pattern. Expressions see
            // the first string, and the class must provide a static method named by the third
            // string.
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasTitleRow, tableType, "HasTitleRow"));
            var hasHeaderRow = "HasHeaderRow";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasHeaderRow, tableType, "HasHeaderRow"));
            var hasTotalRow = "HasTotalRow";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasTotalRow, tableType, "HasTotalRow"));
            var hasSummaryRow = "HasSummaryRow";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasSummaryRow, tableType, "HasSummaryRow"));
            var hasFirstColumn = "HasFirstColumn";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasFirstColumn, tableType, "HasFirstColumn"));
            var hasLastColumn = "HasLastColumn";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasLastColumn, tableType, "HasLastColumn"));
            var canMergeCells = "CanMergeCells";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canMergeCells, tableType, "CanMergeCells"));
            var canSplitCells = "CanSplitCells";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canSplitCells, tableType, "CanSplitCells"));
            var canDeleteRows = "CanDeleteRows";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canDeleteRows, tableType, "CanDeleteRows"));
            var canDeleteColumns = "CanDeleteColumns";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canDeleteColumns, tableType, "CanDeleteColumns"));
            var hasDataSource = "HasDataSource";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasDataSource, tableType, "HasDataSource"));
            var isReportWithSelectedElements = "IsReportWithSelectedElements";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isReportWithSelectedElements, tableType, "IsReportWithSelectedElements"));
            var isLeftJustified = "IsLeftJustified";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isLeftJustified, tableType, "IsLeftJustified"));
            var isRightJustified = "IsRightJustified";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isRightJustified, tableType, "IsRightJustified"));
            var isCenterJustified = "IsCenterJustified";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isCenterJustified, tableType, "IsCenterJustified"));
            var isAlignedTop = "IsAlignedTop";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isAlignedTop, tableType, "IsAlignedTop"));
            var isAlignedCenter = "IsAlignedCenter";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isAlignedCenter, tableType, "IsAlignedCenter"));
            var isAlignedBottom = "IsAlignedBottom";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isAlignedBottom, tableType, "IsAlignedBottom"));
            var isTextHorizontal = "IsTextHorizontal";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isTextHorizontal, tableType, "IsTextHorizontal"));
            var isTextRotateRight = "IsTextRotateRight";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isTextRotateRight, tableType, "IsTextRotateRight"));
            var isTextRotateLeft = "IsTextRotateLeft";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isTextRotateLeft, tableType, "IsTextRotateLeft"));
            // The symbol and the method are both spelled IsTextVerical, so expressions must use
            // exactly that spelling and the bound method must carry it too.
            var isTextVerical = "IsTextVerical";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isTextVerical, tableType, "IsTextVerical"));
            var isMarginsNormal = "IsMarginsNormal";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isMarginsNormal, tableType, "IsMarginsNormal"));
            var isMarginsNone = "IsMarginsNone";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isMarginsNone, tableType, "IsMarginsNone"));
            var isMarginsNarrow = "IsMarginsNarrow";
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isMarginsNarrow, tableType, "IsMarginsNarrow"));
            var isMarginsWide = "IsMarginsWide";
            // This is the last table registration. A new table check needs both a static method on
            // this class and a matching registration here, or expressions cannot reach it.
            tableContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isMarginsWide, tableType, "IsMarginsWide"));
            }
         }

   public partial class ActiveViewSymbols
      {
      /// <summary>
      /// Fills *viewFlags for whichever view mdlWindow_getSelectedViewIndex reports, reading that
      /// index afresh on every call. It then maps the native status: any nonzero status gives 32768
      /// and a zero status gives 0. The pointer must refer to a writable ViewFlags for the length
      /// of the call. The method is private and is not registered below, so expressions cannot call
      /// it.
      /// </summary>
      static unsafe int GetActiveViewFlags
                 (
                 Bentley.DgnPlatform.ViewFlags* viewFlags
                 )
         {
         // The selected view index is passed straight through with no range check, and the flags
         // are written before the status is compared with 0.
         if (0 != global::Module1.mdlView_getFlags(viewFlags, global::Module1.mdlWindow_getSelectedViewIndex()))
            {
            return 32768;
            }
         else
            {
            return 0;
            }
         }
      /// <summary>
      /// Builds the ActiveView namespace in the same way as the table symbols. It creates a new
      /// context, attaches a namespace symbol to globalContext, then adds one StaticMethodSymbol
      /// per view check.
      /// </summary>
      public static void PublishSymbols(ref Bentley.ECObjects.Expressions.ECContext globalContext)
          {
            Bentley.ECObjects.Expressions.ECContext viewContext = new Bentley.ECObjects.Expressions.ECContext();

            Bentley.ECObjects.Expressions.NamespaceSymbol viewNamespace = new Bentley.ECObjects.Expressions.NamespaceSymbol("ActiveView", viewContext);
            globalContext.AddSymbol(viewNamespace);

            // Binds every view symbol to ActiveViewSymbols, so each third argument below must
            // match a public static method name on that class.
            Bentley.ECObjects.Expressions.TypeIdentifier viewType = new Bentley.ECObjects.Expressions.TypeIdentifier(typeof(Bentley.Internal.MstnPlatformNET.ActiveViewSymbols));
            var displayStyleName = "DisplayStyleName";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(displayStyleName, viewType, "DisplayStyleName"));
            var useCamera = "UseCamera";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useCamera, viewType, "UseCamera"));
            var showFill = "ShowFill";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showFill, viewType, "ShowFill"));
            var showACSTriad = "ShowACSTriad";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showACSTriad, viewType, "ShowACSTriad"));
            var showBackground = "ShowBackground";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showBackground, viewType, "ShowBackground"));
            // ShowBoundayDisplay is used verbatim as both the symbol name and the method name, so
            // expressions and the bound method must share this spelling.
            var showBoundayDisplay = "ShowBoundayDisplay";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showBoundayDisplay, viewType, "ShowBoundayDisplay"));
            var useClipBack = "UseClipBack";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useClipBack, viewType, "UseClipBack"));
            var useClipFront = "UseClipFront";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useClipFront, viewType, "UseClipFront"));
            var useClipVolume = "UseClipVolume";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useClipVolume, viewType, "UseClipVolume"));
            var showConstructionClass = "ShowConstructionClass";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showConstructionClass, viewType, "ShowConstructionClass"));
            var showDimensionClass = "ShowDimensionClass";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showDimensionClass, viewType, "ShowDimensionClass"));
            var showDataFields = "ShowDataFields";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showDataFields, viewType, "ShowDataFields"));
            var useDisplaySet = "UseDisplaySet";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useDisplaySet, viewType, "UseDisplaySet"));
            var showFastCells = "ShowFastCells";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showFastCells, viewType, "ShowFastCells"));
            var showFastCurves = "ShowFastCurves";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showFastCurves, viewType, "ShowFastCurves"));
            var showGrid = "ShowGrid";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showGrid, viewType, "ShowGrid"));
            var useLevelOverrides = "UseLevelOverrides";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useLevelOverrides, viewType, "UseLevelOverrides"));
            var showLineStyles = "ShowLineStyles";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showLineStyles, viewType, "ShowLineStyles"));
            var showLineWeight = "ShowLineWeight";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showLineWeight, viewType, "ShowLineWeight"));
            var showPatternBumpMaps = "ShowPatternBumpMaps";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showPatternBumpMaps, viewType, "ShowPatternBumpMaps"));
            var useDefaultLighting = "UseDefaultLighting";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(useDefaultLighting, viewType, "UseDefaultLighting"));
            var showTags = "ShowTags";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showTags, viewType, "ShowTags"));
            var showText = "ShowText";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showText, viewType, "ShowText"));
            var showTextNodes = "ShowTextNodes";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showTextNodes, viewType, "ShowTextNodes"));
            var showTransparency = "ShowTransparency";
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(showTransparency, viewType, "ShowTransparency"));
            var usesClipVolumeElement = "UsesClipVolumeElement";
            // This is the final view symbol. Adding a view check means adding a static method to
            // this class and a registration here.
            viewContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(usesClipVolumeElement, viewType, "UsesClipVolumeElement"));
            }
      }

   /// <summary>
   /// Unlike the other classes here this one is not partial. Its three checks call the native
   /// module on each evaluation and keep no results between calls.
   /// </summary>
   public class ClipboardSymbols
      {
      /// <summary>
      /// Copy is reported valid only when both the rights check and the copy menu check pass. For
      /// example, a zero rights status with a nonzero menu result gives true, and any other
      /// combination gives false.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static unsafe bool IsCopyValid ()
         {
         // mdlModelRef_checkAllRights signals success with 0, so hasRights is true only for a zero
         // status. The value 2u and MESSAGE_DEST_None are passed unchanged, and IsCutValid passes
         // the same pair, so copy and cut ask for the same rights.
         bool hasRights = 0 == global::Module1.mdlModelRef_checkAllRights
                        (
                        global::Module1.mdlModelRef_getActive(),
                        2u,
                        global::MessageDestination.MESSAGE_DEST_None
                        );
         // The menu call always runs, even when hasRights is false, because both results are
         // stored before the && is evaluated. Moving this call into the return expression would
         // let short-circuiting skip it whenever the rights check fails.
         bool canCopy = 0 != global::Module1.mdlClipboard_makeNewCopyMenu();
         return hasRights && canCopy;
         }
      /// <summary>
      /// Same shape as IsCopyValid, except that the second native call is
      /// mdlClipboard_makeNewCutMenu.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static unsafe bool IsCutValid()
          {
         bool hasRights = 0 == global::Module1.mdlModelRef_checkAllRights
                        (
                        global::Module1.mdlModelRef_getActive(),
                        2u,
                        global::MessageDestination.MESSAGE_DEST_None
                        );
         // A nonzero result means the cut can proceed. As with copy, this call runs whatever
         // hasRights holds.
         bool canCut = 0 != global::Module1.mdlClipboard_makeNewCutMenu();
         return hasRights && canCut;
         }
      /// <summary>
      /// Returns the native result directly, with no rights check. Paste can therefore be reported
      /// valid for a model in which copy and cut are not.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool IsPasteValid ()
          {
         return global::Module1.mdlClipboard_checkForWantedPasteFormats();
         }
      /// <summary>
      /// Builds the Clipboard namespace with three symbols, following the same order of steps as
      /// the other PublishSymbols methods.
      /// </summary>
      public static void PublishSymbols(ref Bentley.ECObjects.Expressions.ECContext globalContext)
          {
            Bentley.ECObjects.Expressions.ECContext clipboardContext = new Bentley.ECObjects.Expressions.ECContext();

            Bentley.ECObjects.Expressions.NamespaceSymbol clipboardNamespace = new Bentley.ECObjects.Expressions.NamespaceSymbol("Clipboard", clipboardContext);
            globalContext.AddSymbol(clipboardNamespace);

            Bentley.ECObjects.Expressions.TypeIdentifier clipboardType = new Bentley.ECObjects.Expressions.TypeIdentifier(typeof(Bentley.Internal.MstnPlatformNET.ClipboardSymbols));
            // Here one variable serves as both the expression name and the method name, so the two
            // cannot drift apart. With isCopyValid set to "IsCopyValid", the expression name
            // IsCopyValid binds to the method IsCopyValid.
            var isCopyValid = "IsCopyValid";
            clipboardContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isCopyValid, clipboardType, isCopyValid));
            var isCutValid = "IsCutValid";
            clipboardContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isCutValid, clipboardType, isCutValid));
            var isPasteValid = "IsPasteValid";
            clipboardContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(isPasteValid, clipboardType, isPasteValid));
            }
      }

   public partial class DesignHistorySymbols
      {
      /// <summary>
      /// Each check in this class forwards a fixed integer code to
      /// maintainDesignHistoryUtilitiesOnPulldownMenu and returns its bool unchanged. This one
      /// passes 9. The codes in use are 1, 3, 4, 6, 8, 9, 11, 12 and 14, one per method, so a new
      /// check must use the code the helper expects for it.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool HasHistory ()
         {
         return    maintainDesignHistoryUtilitiesOnPulldownMenu (9);
         }
      /// <summary>
      /// Passes 1. The code alone separates this check from the others, so changing it makes
      /// CanCreate answer for a different item.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanCreate ()
         {
         return    maintainDesignHistoryUtilitiesOnPulldownMenu (1);
         }
      /// <summary>
      /// Passes 3 to the shared helper.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanDelete ()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(3);
         }
      /// <summary>
      /// Returns the helper's answer for code 12 and does nothing beyond that call.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool EnableAuditTrail()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(12);
         }
      /// <summary>
      /// Passes 6 to the shared helper.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanRetire()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(6);
         }
      /// <summary>
      /// Passes 8 to the shared helper.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanSetVersion()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(8);
         }
      /// <summary>
      /// Passes 11 to the shared helper.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanManageHistoryTags()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(11);
         }
      /// <summary>
      /// Passes 4 to the shared helper.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanCommit()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(4);
         }
      /// <summary>
      /// Passes 14, the highest code in use here.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public static bool CanCheckForChanges()
          {
         return maintainDesignHistoryUtilitiesOnPulldownMenu(14);
         }
      /// <summary>
      /// Registers the symbols in a different order from the method declarations above. Each name
      /// binds by its method-name string, so order does not change which method a name reaches.
      /// </summary>
      public static void PublishSymbols(ref Bentley.ECObjects.Expressions.ECContext globalContext)
          {
            Bentley.ECObjects.Expressions.ECContext historyContext = new Bentley.ECObjects.Expressions.ECContext();

            Bentley.ECObjects.Expressions.NamespaceSymbol historyNamespace = new Bentley.ECObjects.Expressions.NamespaceSymbol("DesignHistory", historyContext);
            globalContext.AddSymbol(historyNamespace);

            Bentley.ECObjects.Expressions.TypeIdentifier historyType = new Bentley.ECObjects.Expressions.TypeIdentifier(typeof(Bentley.Internal.MstnPlatformNET.DesignHistorySymbols));
            var hasHistory = "HasHistory";
            // The shared variable ties the expression name to the method name, as in the clipboard
            // registrations.
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(hasHistory, historyType, hasHistory));
            var canCreate = "CanCreate";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canCreate, historyType, canCreate));
            var canCommit = "CanCommit";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canCommit, historyType, canCommit));
            var canDelete = "CanDelete";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canDelete, historyType, canDelete));
            var canRetire = "CanRetire";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canRetire, historyType, canRetire));
            var enableAuditTrail = "EnableAuditTrail";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(enableAuditTrail, historyType, enableAuditTrail));
            var canSetVersion = "CanSetVersion";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canSetVersion, historyType, canSetVersion));
            var canManageHistoryTags = "CanManageHistoryTags";
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canManageHistoryTags, historyType, canManageHistoryTags));
            var canCheckForChanges = "CanCheckForChanges";
            // This is the last of nine DesignHistory symbols, one for each check method above.
            historyContext.AddSymbol(new Bentley.ECObjects.Expressions.StaticMethodSymbol(canCheckForChanges, historyType, canCheckForChanges));
            }
      }
   }
