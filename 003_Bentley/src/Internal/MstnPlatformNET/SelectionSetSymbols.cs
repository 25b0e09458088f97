/*
 * Exposes the state of the current element selection, and details about a named boundary taken
 * from it, to the expression language. Each query is a static method that reads live state through
 * the MicroStation wrapper calls or through GetNamedBoundaryFromGraphElement. PublishSymbols binds
 * these methods into a "Selection" namespace by method name. The named-boundary queries each look
 * the boundary up again on every call, so their answers follow the current selection rather than a
 * cached one. Several methods return bool marked as a one-byte unmanaged value, so native callers
 * read true or false as a single byte.
 */
using Bentley.DgnPlatformNET;
using Bentley.ECObjects.Expressions;
using Bentley.ECObjects.Expressions.Symbols;
using Bentley.Internal.MstnPlatformNET.Utilities;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SLTHKernel;

// Encapsulates "Named Boundaries" Symbols since NamedView ECPlugin uses them.

namespace Bentley.Internal.MstnPlatformNET
    {
    public partial class SelectionSetSymbols
        {
        /// <summary>
        /// Starts as true and changes only through ItemsInView; PublishSymbols copies whatever
        /// value it holds at the moment of publishing.
        /// </summary>
        private static bool s_itemsInView = true;

        //---------------------------------------------------------------
        public static bool ItemsInView
            {
            // The getter and setter both carry the one-byte bool marshalling, matching the other
            // exposed bool methods.
            [return: MarshalAs(UnmanagedType.U1)]
            get 
                { 
                return s_itemsInView; 
                }

            [param:MarshalAs(UnmanagedType.U1)]
            set
                {
                // Setting this after PublishSymbols has run does not change the already published
                // AreItemsInView value, because that symbol received a copy of the bool.
                s_itemsInView = value;
                }
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSelectionActive ()
            {
            // Reports only whether a selection set is active, not how many elements it holds.
            return (true == MicroStationDLLWrapper.mdlSelect.IsActive()) ? true : false;
            } 

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSelectionActiveAndLockEnabled ()
            {
            // The && short-circuits, so the Lock capability is queried only when a selection is
            // active; an inactive selection returns false without checking the capability.
            return ((true == MicroStationDLLWrapper.mdlSelect.IsActive()) && (true == MicroStationDLLWrapper.mdlCapability.IsEnabled ((UInt32)MicroStationDLLWrapper.CapabilityCode.Lock))) 
                   ? true : false;
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSingleElementSelectionActive ()
            {
            // True only when a selection is active and holds exactly one element; zero or two and
            // more selected elements give false.
            return ((MicroStationDLLWrapper.mdlSelect.IsActive ()) && (1 == MicroStationDLLWrapper.mdlSelect.NumSelected ())) ? true : false;
            }

        //---------------------------------------------------------------
        public static int NumElementsSelected ()
            {
            // Returns the wrapper's raw count without first checking whether a selection is
            // active.
            return MicroStationDLLWrapper.mdlSelect.NumSelected ();
            }

        //---------------------------------------------------------------
        private static string GetHandlerClassName (Bentley.DgnPlatform.Handler handler)
            {
            // The unsafe block is needed because the wrapper returns a native character pointer,
            // which is copied into a managed string here.
            unsafe
                {
                // The runtime type name can begin with a "class " or "struct " keyword prefix,
                // which is removed below.
                string className = new string (MicroStationDLLWrapper.mdlSystem.GetTypeName (handler.GetRTTypeId ()));

                // Remove the word "class" or "struct" at the beginning of the string.
                if (className.StartsWith ("class "))
                    className = className.Substring (6);
                else if (className.StartsWith ("struct "))
                    className = className.Substring (7);

                // Example: "class Foo" loses its six characters to give "Foo", "struct Bar" loses
                // seven to give "Bar", and a name with neither prefix comes back unchanged.
                return className;
                }
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SelectionIsNamedBoundary()
            {
            // True whenever the boundary lookup yields any element, so this answers the same
            // question as the null check in the other boundary methods.
            return (GetNamedBoundaryFromGraphElement () == null) ? false : true;
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsNamedBoundaryInGroup()
            {
            // The boundary is looked up afresh, so this always matches the current selection.
            var boundaryElem = GetNamedBoundaryFromGraphElement();

            if (null != boundaryElem)
                {
                // Being in a group is decided only by whether FindNamedBoundaryGroup finds a
                // parent group for the boundary.
                Bentley.DgnPlatformNET.NamedBoundaryGroup parentGrp = Bentley.DgnPlatformNET.NamedBoundaryGroup.FindNamedBoundaryGroup (boundaryElem);

                if (null != parentGrp)
                    return true;
                }

            // Reached both when the selection holds no named boundary and when the boundary has no
            // parent group, so callers cannot tell these two cases apart.
            return false;
            }

        //---------------------------------------------------------------
        public static string GetNamedBoundaryName()
            {
            // Uses the same lookup as SelectionIsNamedBoundary, so the two methods agree on
            // whether a boundary is present.
            var boundaryElem = GetNamedBoundaryFromGraphElement ();

            // The name is wrapped in double quotes, so a boundary named Zone A is returned as
            // "Zone A" with the quote characters included.
            if (null != boundaryElem)
                return ("\"" + boundaryElem.Name + "\"");

            // An empty string, without quotes, marks the case where no named boundary is selected.
            return string.Empty;
            }

        //---------------------------------------------------------------
        public static string GetNamedBoundaryParentGroupName ()
            {
            // Repeats the lookup and the group search of IsNamedBoundaryInGroup, but returns the
            // group's name instead of a flag.
            var boundaryElem = GetNamedBoundaryFromGraphElement ();

            if (null != boundaryElem)
                {
                // Unlike GetNamedBoundaryName, the group name found here is returned without added
                // quotes.
                Bentley.DgnPlatformNET.NamedBoundaryGroup parentGrp = Bentley.DgnPlatformNET.NamedBoundaryGroup.FindNamedBoundaryGroup (boundaryElem);

                if (null != parentGrp)
                    return parentGrp.Name;
                }

            // Empty both when no boundary is selected and when the boundary belongs to no group.
            return string.Empty;
            }

        //---------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SelectionContainsElementInOverlayFile()
            {
            unsafe
                {
                // The answer comes from the DGN file of the active model reference, obtained
                // through GetActive, and not from a scan of the selected elements.
                return (true == MicroStationDLLWrapper.mdlModelRef.GetDgnFile (MicroStationDLLWrapper.mdlModelRef.GetActive()).IsOverlayFile ()) ? true : false;
                }
            }

        //---------------------------------------------------------------
        // Monikers:
        //   - SELECTION.
        //---------------------------------------------------------------
        public static void PublishSymbols (ref ECContext globalContext)
            {
            // The selection symbols live in their own context, which is reached from the global
            // context through the namespace below.
            ECContext selectionContext = new ECContext();
            // Expressions reach every symbol added to selectionContext under the prefix Selection.
            NamespaceSymbol selectionNamespace = new NamespaceSymbol("Selection", selectionContext);
            // globalContext is only added to here; passing it by ref does not replace the caller's
            // context.
            globalContext.AddSymbol(selectionNamespace);

            // The type identifier tells each StaticMethodSymbol which class holds the method named
            // in its third argument.
            TypeIdentifier selectionIdentifier = new TypeIdentifier(typeof(SelectionSetSymbols));

            // NamedView ECPlugin actually calls into MicroStation in the context in which it executes. Thus we need
            // symbols for Named Selection calls as well.
            selectionContext.AddSymbol(new StaticMethodSymbol("IsActive", selectionIdentifier, "IsSelectionActive"));
            // The first argument is the name that expressions use and the third is the method name
            // on this class; the method name is a plain string, so the compiler does not check it
            // when a method is renamed.
            selectionContext.AddSymbol(new StaticMethodSymbol("NumElementsSelected", selectionIdentifier, "NumElementsSelected"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsSingleElement", selectionIdentifier, "IsSingleElementSelectionActive"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsText", selectionIdentifier, "SelectionContainsText"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsPath", selectionIdentifier, "SelectionContainsLinear"));
            selectionContext.AddSymbol(new StaticMethodSymbol("SupportsCurveEdit", selectionIdentifier, "SelectionSupportsCurveEdit"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsFillableArea", selectionIdentifier, "SelectionContainsFillableArea"));
            selectionContext.AddSymbol(new StaticMethodSymbol("AllowsScaling", selectionIdentifier, "SelectionAllowsScaling"));
            selectionContext.AddSymbol(new StaticMethodSymbol("AllowsUngroup", selectionIdentifier, "SelectionAllowsUngroup"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsReferencedElement", selectionIdentifier, "SelectionContainsReferencedElement"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsElementType", selectionIdentifier, "SelectionContainsSpecifiedElementType"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsElementDescription", selectionIdentifier, "SelectionContainsElementWithDescription"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsEditableText", selectionIdentifier, "SelectionContainsEditableText"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsElementFromCategory", selectionIdentifier, "SelectionContainsElementFromCategory"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsElementOnLevel", selectionIdentifier, "SelectionContainsElementOnLevel"));
            selectionContext.AddSymbol(new StaticMethodSymbol("OnlyContainsActiveModelElements", selectionIdentifier, "SelectionOnlyContainsActiveModelElements"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsHandlerClass", selectionIdentifier, "SelectionContainsSpecifiedHandlerClassType"));
            selectionContext.AddSymbol(new StaticMethodSymbol("GetHandlerClass", selectionIdentifier, "GetHandlerClassType"));
            selectionContext.AddSymbol(new StaticMethodSymbol("GetElementLevelName", selectionIdentifier, "GetElementLevelName"));
            selectionContext.AddSymbol(new StaticMethodSymbol("IsClipVolumeElement", selectionIdentifier, "SelectionIsClipVolumeElement"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsCallout", selectionIdentifier, "SelectionContainsCallout"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsCalloutWithSavedView", selectionIdentifier, "SelectionContainsCalloutWithSavedView"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsElementInOverlayFile", selectionIdentifier, "SelectionContainsElementInOverlayFile"));
            selectionContext.AddSymbol(new StaticMethodSymbol("IsActiveAndLockEnabled", selectionIdentifier, "IsSelectionActiveAndLockEnabled"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsTable", selectionIdentifier, "SelectionContainsTable"));
            selectionContext.AddSymbol(new StaticMethodSymbol("ContainsNamedBoundary", selectionIdentifier, "SelectionIsNamedBoundary"));
            selectionContext.AddSymbol(new StaticMethodSymbol("GetBoundaryNameFromGraphElem", selectionIdentifier, "GetNamedBoundaryName"));
            selectionContext.AddSymbol(new StaticMethodSymbol("GetBoundaryParentGroupName", selectionIdentifier, "GetNamedBoundaryParentGroupName"));
            selectionContext.AddSymbol(new StaticMethodSymbol("BoundaryInGroup", selectionIdentifier, "IsNamedBoundaryInGroup"));
            
            bool ii = SelectionSetSymbols.s_itemsInView;
            // A ValueSymbol holds a fixed value, so AreItemsInView reports the setting as it was
            // when PublishSymbols ran.
            selectionContext.AddSymbol (new ValueSymbol ("AreItemsInView", ii));

            string subSelectIfs = "IsElementReferencedFromBimFile";
            // The same string serves both as the expression name and as the target method name.
            selectionContext.AddSymbol(new StaticMethodSymbol(subSelectIfs, selectionIdentifier, subSelectIfs));            

            string ifBentleyProduct = "IsProductBentleyView";
            // As above, the symbol name and the method name are the same string, so renaming
            // either one changes both.
            selectionContext.AddSymbol(new StaticMethodSymbol(ifBentleyProduct, selectionIdentifier, ifBentleyProduct));            
            }
        }
    }    
