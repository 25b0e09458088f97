/*
 * Exposes selection-set queries to the expression engine. The static predicates wrap native
 * selection calls and turn their integer results into booleans or counts. PublishSymbols registers
 * them under a Selection namespace in a caller-supplied global context, so expressions can call
 * them by short names.
 */
using System.Runtime.InteropServices;

using Bentley.ECObjects.Expressions;


namespace Bentley.Internal.MicroStation
{
public partial class SelectionSetSymbols
{
    /// <summary>
    /// True only when the native query returns exactly 1, so any other nonzero result reads as
    /// inactive.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsSelectionActive ()
    {
        return (1 == Module1.mdlSelect_isActive () ? true : false);
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static bool IsSingleElementSelectionActive ()
    {
        // Activity is checked first, so an inactive selection yields false without asking for a
        // count. With an active selection of 3 elements, the count test fails and the result is
        // false.
        if (0 == Module1.mdlSelect_isActive ())
            return false;

        return (1 == Module1.mdlSelect_numSelected () ? true : false);
    }

    public static int NumElementsSelected ()
    {
        return Module1.mdlSelect_numSelected ();
    }

    [return: MarshalAs (UnmanagedType.U1)]
    public static unsafe bool SelectionContainsElementInOverlayFile ()
    {
        // Looks at the file behind the active model reference and reports whether the native
        // overlay test returns exactly 1.
        Bentley.DgnFile *   dgnFile = Module1.mdlModelRef_getDgnFile (Module1.mdlModelRef_getActive ());
        return (1 == Module1.dgnFileObj_isOverlay (dgnFile));
    }

    public static void PublishSymbols(ref ECContext globalContext)
    {
        // Symbols go into a fresh child context, and only the namespace symbol wrapping it is
        // added to the global context, so expressions reach these methods as members of Selection.
        ECContext context = new ECContext();
        NamespaceSymbol selectionSymbol = new NamespaceSymbol("Selection", context);
        globalContext.AddSymbol(selectionSymbol);

        // Each registration pairs the name seen by expressions with the name of a static method on
        // this class, identified through this type identifier. The two names can differ, as
        // IsActive binding to IsSelectionActive shows.
        TypeIdentifier typeId = new TypeIdentifier(typeof(SelectionSetSymbols));

        context.AddSymbol(new StaticMethodSymbol("IsActive", typeId, "IsSelectionActive"));
        context.AddSymbol(new StaticMethodSymbol("NumElementsSelected", typeId, "NumElementsSelected"));
        context.AddSymbol(new StaticMethodSymbol("ContainsSingleElement", typeId, "IsSingleElementSelectionActive"));
        context.AddSymbol(new StaticMethodSymbol("ContainsText", typeId, "SelectionContainsText"));
        context.AddSymbol(new StaticMethodSymbol("ContainsPath", typeId, "SelectionContainsLinear"));
        context.AddSymbol(new StaticMethodSymbol("SupportsCurveEdit", typeId, "SelectionSupportsCurveEdit"));
        context.AddSymbol(new StaticMethodSymbol("ContainsFillableArea", typeId, "SelectionContainsFillableArea"));
        context.AddSymbol(new StaticMethodSymbol("AllowsScaling", typeId, "SelectionAllowsScaling"));
        context.AddSymbol(new StaticMethodSymbol("AllowsUngroup", typeId, "SelectionAllowsUngroup"));
        context.AddSymbol(new StaticMethodSymbol("ContainsReferencedElement", typeId, "SelectionContainsReferencedElement"));
        context.AddSymbol(new StaticMethodSymbol("ContainsElementType", typeId, "SelectionContainsSpecifiedElementType"));
        context.AddSymbol(new StaticMethodSymbol("ContainsElementDescription", typeId, "SelectionContainsElementWithDescription"));
        context.AddSymbol(new StaticMethodSymbol("ContainsEditableText", typeId, "SelectionContainsEditableText"));
        context.AddSymbol(new StaticMethodSymbol("ContainsElementFromCategory", typeId, "SelectionContainsElementFromCategory"));
        context.AddSymbol(new StaticMethodSymbol("ContainsElementOnLevel", typeId, "SelectionContainsElementOnLevel"));
        context.AddSymbol(new StaticMethodSymbol("OnlyContainsActiveModelElements", typeId, "SelectionOnlyContainsActiveModelElements"));
        context.AddSymbol(new StaticMethodSymbol("ContainsHandlerClass", typeId, "SelectionContainsSpecifiedHandlerClassType"));
        context.AddSymbol(new StaticMethodSymbol("GetHandlerClass", typeId, "GetHandlerClassType"));
        context.AddSymbol(new StaticMethodSymbol("GetElementLevelName", typeId, "GetElementLevelName"));
        context.AddSymbol(new StaticMethodSymbol("IsClipVolumeElement", typeId, "SelectionIsClipVolumeElement"));
        context.AddSymbol(new StaticMethodSymbol("ContainsCallout", typeId, "SelectionContainsCallout"));
        context.AddSymbol(new StaticMethodSymbol("ContainsCalloutWithSavedView", typeId, "SelectionContainsCalloutWithSavedView"));
        context.AddSymbol(new StaticMethodSymbol("ContainsElementInOverlayFile", typeId, "SelectionContainsElementInOverlayFile"));
    }
}

}
