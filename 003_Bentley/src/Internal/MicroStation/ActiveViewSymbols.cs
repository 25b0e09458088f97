/*
 * Exposes facts about the currently selected MicroStation view to an expression evaluator, under a
 * namespace symbol named ActiveView. PublishSymbols builds a child ECContext, wraps it in that
 * namespace, adds the namespace to the caller's global context, and then registers each query as a
 * static method symbol bound to ActiveViewSymbols. The query methods read native view data at
 * evaluation time through the selected view index, so their answers follow whichever view is
 * selected when an expression runs, not when the symbols were published. GetActiveViewFlags fills
 * a caller-supplied flag buffer for that view and turns the native status into a BentleyStatus
 * code.
 */
using System;
using Bentley.ECObjects.Expressions;
using Bentley.Ustn;

namespace Bentley.Internal.MicroStation
    {
    /// <summary>
    /// Expression symbols that describe the selected view.
    /// </summary>
    public partial class ActiveViewSymbols
        {
        /// <summary>
        /// Get the name of the display style used by the selected view.
        /// </summary>
        /// <returns>the display style name, or an empty string if there is none</returns>
        public static string DisplayStyleName()       
            {
            // The native view and display style data are reached only through raw pointers, which
            // needs an unsafe block.
            unsafe
                {
                // The selected view index is read on every call, so repeated evaluations can
                // return different names as the user changes views.
                ViewInfo*           viewInfo        = (ViewInfo*) dlmSystem.MdlView_GetViewInfo (dlmViewport.MdlWindow_GetSelectedViewIndex());

                // A null ViewInfo skips straight to the empty-string return instead of
                // dereferencing the pointer.
                if (null != viewInfo)
                    {
                    DisplayStyle*       displayStyle    = displayStyles.ViewInfo_GetDisplayStyle (viewInfo);

                    // A view with no display style also falls through to String.Empty.
                    if (null != displayStyle)
                        {
                        IntPtr              displayStyleName;

                        displayStyleName = (IntPtr) displayStyles.String_GetChars (displayStyles.DisplayStyle_GetName (displayStyle));
                        // new String(char*) copies characters up to the first null terminator, so
                        // the returned string does not depend on the native buffer afterwards.
                        return new String ((char*) displayStyleName);
                        }
                    }
                }

            return String.Empty;
            }

        /// <summary>
        /// The caller owns the viewflags buffer, which the native call fills in place for the
        /// selected view.
        /// </summary>
        private static unsafe int GetActiveViewFlags (viewflags* viewFlags)
            {
            // get the flags for the selected window
            long    wasSuccessful   = (0 == dlmView.MdlView_GetFlags (viewFlags, dlmViewport.MdlWindow_GetSelectedViewIndex()) ? 1 : 0);
            // The native call returns 0 on success: 0 gives wasSuccessful 1 and SUCCESS, while any
            // nonzero value gives 0 and ERROR.
            return ((1 == wasSuccessful) ? (int) BentleyStatus.SUCCESS : (int) BentleyStatus.ERROR);
            }

        /// <summary>
        /// Method to pass ActiveView related symbol sets to the expression evaluator.
        /// </summary>
        /// <param name="globalContext">Expression evaluator that the symbols will be registered with.</param>
        public static void PublishSymbols(ref ECContext globalContext)
            {
            // This child context holds only the view queries, so they are grouped under the single
            // ActiveView name rather than being added loosely to the global context.
            ECContext           viewContext         = new ECContext ();
            NamespaceSymbol     viewSymbolSet       = new NamespaceSymbol ("ActiveView", viewContext);
            globalContext.AddSymbol (viewSymbolSet);

            // This type identifier tells each StaticMethodSymbol which class's static methods to
            // bind against.
            TypeIdentifier      asCollectionType    = new TypeIdentifier (typeof (ActiveViewSymbols));

            string  diplayStyleName = "DisplayStyleName";
            // The same string is passed as the symbol name and as the method argument, so each
            // symbol name has to match a static method on ActiveViewSymbols exactly, spelling
            // included.
            viewContext.AddSymbol (new StaticMethodSymbol(diplayStyleName, asCollectionType, diplayStyleName));

            string  cameraOn        = "UseCamera";
            viewContext.AddSymbol (new StaticMethodSymbol (cameraOn, asCollectionType, cameraOn));

            string  fill            = "ShowFill";
            viewContext.AddSymbol (new StaticMethodSymbol (fill, asCollectionType, fill));

            string  acs             = "ShowACSTriad";
            viewContext.AddSymbol (new StaticMethodSymbol (acs, asCollectionType, acs));
    
            string  background      = "ShowBackground";
            viewContext.AddSymbol (new StaticMethodSymbol (background, asCollectionType, background));
  
            // The symbol name is used exactly as written here, so expressions must call it by this
            // spelling.
            string  clip            = "ShowBoundayDisplay";
            viewContext.AddSymbol (new StaticMethodSymbol (clip, asCollectionType, clip));
  
            string  clipBack        = "UseClipBack";
            viewContext.AddSymbol (new StaticMethodSymbol (clipBack, asCollectionType, clipBack));            
            
            string  clipFront       = "UseClipFront";
            viewContext.AddSymbol (new StaticMethodSymbol (clipFront, asCollectionType, clipFront));  
            
            string  clipVolume      = "UseClipVolume";
            viewContext.AddSymbol (new StaticMethodSymbol (clipVolume, asCollectionType, clipVolume));

            string  constrClass     = "ShowConstructionClass";
            viewContext.AddSymbol (new StaticMethodSymbol (constrClass, asCollectionType, constrClass));
  
            string  dimClass        = "ShowDimensionClass";
            viewContext.AddSymbol (new StaticMethodSymbol (dimClass, asCollectionType, dimClass));
  
            string  datafields      = "ShowDataFields";
            viewContext.AddSymbol (new StaticMethodSymbol (datafields, asCollectionType, datafields));
  
            string  displaySet      = "UseDisplaySet";
            viewContext.AddSymbol (new StaticMethodSymbol (displaySet, asCollectionType, displaySet));
  
            string  fastCells       = "ShowFastCells";
            viewContext.AddSymbol (new StaticMethodSymbol (fastCells, asCollectionType, fastCells));
  
            string  fastCurves       = "ShowFastCurves";
            viewContext.AddSymbol (new StaticMethodSymbol (fastCurves, asCollectionType, fastCurves));
  
            string  grid       = "ShowGrid";
            viewContext.AddSymbol (new StaticMethodSymbol (grid, asCollectionType, grid));
  
            string  levelOverrides       = "UseLevelOverrides";
            viewContext.AddSymbol (new StaticMethodSymbol (levelOverrides, asCollectionType, levelOverrides));
  
            string  lineStyles       = "ShowLineStyles";
            viewContext.AddSymbol (new StaticMethodSymbol (lineStyles, asCollectionType, lineStyles));
  
            string  lineWeights       = "ShowLineWeight";
            viewContext.AddSymbol (new StaticMethodSymbol (lineWeights, asCollectionType, lineWeights));
  
            string  patternBumpMaps       = "ShowPatternBumpMaps";
            viewContext.AddSymbol (new StaticMethodSymbol (patternBumpMaps, asCollectionType, patternBumpMaps));
  
            string  defaultLight       = "UseDefaultLighting";
            viewContext.AddSymbol (new StaticMethodSymbol (defaultLight, asCollectionType, defaultLight));
  
            string  showTags       = "ShowTags";
            viewContext.AddSymbol (new StaticMethodSymbol (showTags, asCollectionType, showTags));
  
            string  showText       = "ShowText";
            viewContext.AddSymbol (new StaticMethodSymbol (showText, asCollectionType, showText));
  
            string  textNodes       = "ShowTextNodes";
            viewContext.AddSymbol (new StaticMethodSymbol (textNodes, asCollectionType, textNodes));
  
            string  transp       = "ShowTransparency";
            viewContext.AddSymbol (new StaticMethodSymbol (transp, asCollectionType, transp));
  
            // To add a query, write the static method and register it here with the identical
            // string, following the same pattern as the lines above.
            string  clipVolElm       = "UsesClipVolumeElement";
            viewContext.AddSymbol (new StaticMethodSymbol (clipVolElm, asCollectionType, clipVolElm));  
            }
        }
    }
