/*
 * Checks each selection symbol's answer when nothing is selected, with the host started before
 * each test. Every yes-or-no symbol reads false and the count reads 0. Both boundary names come
 * back as the empty string, not null.
 */
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// The selection symbols (Selection.X of named expressions) as the host stand-in runs with nothing selected.
public class SelectionTests
{
    public SelectionTests() { CadHost.Host.Start(); }

    [Fact]
    public void WithNothingSelectedTheSelectionSymbolsFindNoElementAndNoNamedBoundary()
    {
        Assert.False(SelectionSetSymbols.IsSelectionActive());
        Assert.False(SelectionSetSymbols.IsSelectionActiveAndLockEnabled());
        Assert.Equal(0, SelectionSetSymbols.NumElementsSelected());
        Assert.False(SelectionSetSymbols.SelectionIsNamedBoundary());
        Assert.False(SelectionSetSymbols.IsNamedBoundaryInGroup());
        Assert.Equal(string.Empty, SelectionSetSymbols.GetNamedBoundaryName());
        Assert.Equal(string.Empty, SelectionSetSymbols.GetNamedBoundaryParentGroupName());
        Assert.False(SelectionSetSymbols.SelectionContainsElementInOverlayFile());
    }
}
