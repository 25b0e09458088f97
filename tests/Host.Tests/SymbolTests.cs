/*
 * Checks the host's expression symbol sets in two ways. The first test changes host state through
 * key-ins, the COM application and the platform API, then reads that state back by evaluating
 * expressions with the expression key-in and comparing the printed text. The second test reflects
 * over every registered symbol provider and collects each published static method symbol whose
 * backing type has no public static method of that name. It then requires that collection to match
 * the LeftOut list exactly. The constructor starts the host and opens a design file; xUnit builds
 * a new instance for each test, so this setup runs before every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bentley.ECObjects.Expressions;
using CadHost;
using Xunit;
using Com = Bentley.Interop.MicroStationDGN;

// The symbol sets' published methods, evaluated through the host's expression key-in against what the host's key-ins
// (its design-file commands, which the host's window joins) and the API set.
public class SymbolTests
{
    public SymbolTests()
    {
        Host.Start();
        // Each test opens the design file again before its checks, so the level, selection and
        // element steps below run against a newly opened file.
        Host.Keyin("newfile symbols.dgn");
    }

    /// <summary>
    /// The COM application object is used to build elements and read the active settings, alongside
    /// the key-ins.
    /// </summary>
    static Com.Application App { get { return Bentley.MicroStation.InteropServices.Utilities.ComApp; } }

    /// <summary>
    /// The result is taken from the newest host message, which echoes the expression, then ": ",
    /// then the value. Stripping that prefix leaves only the value: "X: True" becomes "True". If
    /// the key-in printed nothing new, the older last message comes back unchanged.
    /// </summary>
    static string Evaluate(string expression)
    {
        Host.Keyin("expression evaluate " + expression);
        return Host.Messages.Last().Replace(expression + ": ", "");
    }

    [Fact]
    public void SymbolsOfEachSetReadTheStateTheHostAndTheApiSet()
    {
        Assert.Equal("True", Evaluate("[Session]Session.IsV8DgnFile() And Not Session.IsDwgFile()"));
        // The setter's printed result is ignored. Reading the value back through the getter shows
        // that both use the same justification state.
        Evaluate("[Session]Session.SetTextElementJustification(7)");
        Assert.Equal("7", Evaluate("[Session]Session.GetTextElementJustification()"));

        // The key-in makes Roads the active level, and the line below is put on that active level.
        // This lets the selection checks find an element on level Roads.
        DesignKeyins.Run("active level Roads 1 3");
        Com.Point3d[] points = { new Com.Point3d(), new Com.Point3d { X = 1, Y = 1 } };
        Com.LineElement line = App.CreateLineElement1(null, ref points);
        line.Level = App.ActiveSettings.Level;
        App.ActiveModelReference.AddElement(line);
        // Selecting all takes the one line added to this file. That is why ContainsPath is
        // expected to be true and ContainsText false.
        DesignKeyins.Run("select all");
        Assert.Equal("True", Evaluate("[Selection]Selection.ContainsPath() And Not Selection.ContainsText() And Selection.ContainsElementOnLevel(\"Roads\")"));
        Assert.Equal("Roads", Evaluate("[Selection]Selection.GetElementLevelName()"));

        // Switching the lock through the platform API both ways shows that ActiveLock reads the
        // current state each time it is evaluated.
        Bentley.MstnPlatformNET.Locks.SnapLockEnabled = true;
        Assert.Equal("True", Evaluate("[ActiveLock]ActiveLock.SnapLockEnabled()"));
        Bentley.MstnPlatformNET.Locks.SnapLockEnabled = false;
        Assert.Equal("False", Evaluate("[ActiveLock]ActiveLock.SnapLockEnabled()"));

        // The grid is switched off and then on, so a symbol that always answered the same value
        // would fail one of the two checks.
        DesignKeyins.Run("set grid off");
        Assert.Equal("False", Evaluate("[ActiveView]ActiveView.ShowGrid()"));
        DesignKeyins.Run("set grid on");
        Assert.Equal("True", Evaluate("[ActiveView]ActiveView.ShowGrid() And ActiveView.ShowText()"));
    }

    // Published methods that no file of 003 holds and whose rule no file shows (see the README's named expressions), in
    // the order the sets publish them, after the name of their set.
    static readonly string[] LeftOut = string.Join(" ",
        "Session: IsBentleyView ActiveWorkflow ActiveWorkflowName IsCustomTaskAvailable ActiveCommandKeyin ActiveModelIs3dPrintingModel",
        "IsVectorIconProcessingAllowed IsDotNetDialogOpen IsNamedToolBoxOpen IsToolBoxOpen IsMdlDialogOpen GetSnapModeMenuMark IsUndoActive",
        "IsRedoActive UndoCommandString RedoCommandString IsContextualTabSetKeyActive IsUIItemStateEnabled IsUIItemStateVisible",
        "IsUIItemStateChecked GetUIItemStateMenuMark IsSheetIndexReadOnly ActiveAnnotationScaleString ActiveAcsDescription",
        "ActiveFileAllowsExports ActiveFileAllowsPrinting ActiveFileIsScratch ActiveFileIsAConfiguredDgnlib IsUserLoggedIn",
        "IsConnectClientEnabled IsComponentsCenterOptionVisible EnableVariableEditTool EditParametricCellInPlaceActivate",
        "EditParametricCellInPlaceDeactivate IsRemoveAssociatedVariable EditGraphicalCellActivate EditGraphicalCellDeactivate",
        "EditSharedCellActivate IsNewVersionOfComponentCenterInstalled IsRefreshCell IsProjectWiseSessionAvailable IsPlaceAgainCell",
        "Selection: SelectionSupportsCurveEdit SelectionAllowsScaling SelectionAllowsUngroup SelectionContainsReferencedElement",
        "SelectionContainsElementWithDescription SelectionContainsEditableText SelectionContainsElementFromCategory",
        "SelectionOnlyContainsActiveModelElements SelectionContainsSpecifiedHandlerClassType GetHandlerClassType",
        "SelectionIsClipVolumeElement SelectionContainsCallout SelectionContainsCalloutWithSavedView SelectionContainsTable",
        "IsElementReferencedFromBimFile IsProductBentleyView",
        "ActiveTable: BordersMatchAll BordersMatchOutside BordersMatchInside InsideBordersItemEnabled BordersMatchTop BordersMatchBottom",
        "BordersMatchLeft BordersMatchRight BordersMatchInsideHorizontal InsideHorizontalBordersItemEnabled BordersMatchInsideVertical",
        "InsideVerticalBordersItemEnabled HasTitleRow HasHeaderRow HasTotalRow HasSummaryRow HasFirstColumn HasLastColumn CanMergeCells",
        "CanSplitCells CanDeleteRows CanDeleteColumns HasDataSource IsReportWithSelectedElements IsLeftJustified IsRightJustified",
        "IsCenterJustified IsAlignedTop IsAlignedCenter IsAlignedBottom IsTextHorizontal IsTextRotateRight IsTextRotateLeft IsTextVerical",
        "IsMarginsNormal IsMarginsNone IsMarginsNarrow IsMarginsWide",
        "Workspace: IsReadOnlyWorkspace IsWorkSetConnectedWithUserLoggedIn GetUsrName").Split(' ');

    [Fact]
    public void EveryPublishedMethodOfTheRegisteredSetsIsThere()
    {
        // Overloads are matched by name alone, so any one public static method with the symbol's
        // name satisfies it. Each missing entry is written as "Space.Method".
        List<string> missing = new List<string>();
        // Distinct keeps a provider that is registered more than once from being published and
        // checked twice. Without it, the missing list would contain duplicate names.
        foreach (IECSymbolProvider provider in ECSymbolProviderManager.GlobalSymbolProviderManager.Providers.Distinct())
        {
            // A new context for each provider keeps each provider's namespaces apart, so one
            // provider's symbols cannot end up under another's namespace.
            ECContext context = new ECContext();
            provider.PublishSymbols(context);
            foreach (NamespaceSymbol space in context.Symbols.OfType<NamespaceSymbol>())
                foreach (StaticMethodSymbol symbol in space.Context.Symbols.OfType<StaticMethodSymbol>())
                    if (null == symbol.Type.Type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == symbol.MethodName))
                        missing.Add(space.Name + "." + symbol.MethodName);
        }
        List<string> leftOut = new List<string>();
        string set = null;
        foreach (string name in LeftOut)
            if (name.EndsWith(":")) set = name.TrimEnd(':'); else leftOut.Add(set + "." + name);
        // The comparison is order-sensitive. The missing list follows provider, namespace and
        // symbol order, so LeftOut must list its names in that order. A method that becomes
        // implemented, or a new one that is missing, fails the test.
        Assert.Equal(leftOut, missing);
    }
}
