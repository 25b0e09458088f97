using Bentley.Internal.MicroStation;
using CadHost;
using Xunit;
using Elements = Bentley.Internal.MicroStation.Elements;

// The element kinds brought in last (B-spline surface), as an add-in reaches them while the host stand-in runs.
public class ElementKindsTests
{
    public ElementKindsTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void ABSplineSurfaceControlNetIsFrozenWhileItsCapabilityIsOff()
    {
        Elements.BSplineSurface surface = new Elements.BSplineSurface();
        Assert.False(surface.IsControlNetFrozen);
        Session.Instance.SetCapability(172, false);
        try
        {
            Assert.True(surface.IsControlNetFrozen);
        }
        finally
        {
            Session.Instance.SetCapability(172, true);
        }
    }
}
