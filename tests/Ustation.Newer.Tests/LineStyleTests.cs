using System;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// The newer generation's line style: its number from the host's style table by name, from its level, or as made.
public class LineStyleTests
{
    public LineStyleTests() { CadHost.Host.Start(); }

    [Fact]
    public void LineStylesReadTheirNumberAndOnlyLineCodesAreNotCustom()
    {
        Assert.False(new LineStyle(IntPtr.Zero, 3).IsCustom);
        Assert.True(new LineStyle(IntPtr.Zero, 8).IsCustom);
        Assert.False(new LineStyle(IntPtr.Zero, new Bentley.DgnPlatformNET.LevelHandle()).IsCustom);

        var model = new Bentley.DgnPlatformNET.DgnModelRef();
        Assert.Equal(100, new LineStyle(model, "Dash Dot").GetNumber(false));
        Assert.True(new LineStyle(model, "Dash Dot").IsCustom);
        Assert.Equal(0x7FFFFF00, new LineStyle(model, "No Such Style").GetNumber(false));
    }
}
