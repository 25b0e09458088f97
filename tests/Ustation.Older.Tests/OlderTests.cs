using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Elements = Bentley.Internal.MicroStation.Elements;
using CadHost;
using Xunit;

// The older generation's API as a loaded add-in calls it, while the host stand-in runs in-process.
public class OlderTests
{
    public OlderTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void SessionSettingsAndLocksReadBackWhatWasSet()
    {
        Host.NewDesignFile("j35.dgn");
        Assert.EndsWith("j35.dgn", Session.Instance.GetActiveFileName());
        Session.Instance.SetCapability(7, false);
        Assert.False(Session.Instance.IsCapabilityEnabled(7));

        Settings.AngleMode = (AngleModeType)2;
        Locks.TrueScaleCells = true;
        Locks.AnnotationScaleLockEnabled = true;
        Assert.Equal((AngleModeType)2, Settings.AngleMode);
        Assert.True(Locks.TrueScaleCells);
        Assert.True(Settings.UseAnnotationScale);
    }

    [Fact]
    public void LevelsColourBooksLineStylesFontsAndScalesAreListed()
    {
        ModelReference model = ModelReference.Active;
        Level level = new Level(model, (LevelID)Settings.GetLevelIdFromName("Default"));
        level.IsLocked = true;
        Assert.True(new Level(model, (LevelID)64u).IsLocked);

        List<string> books = new List<string>();
        using (ColorBookEnumerator e = new ColorBookEnumerator())
            while (e.MoveNext())
                books.Add(e.Current.Name);
        Assert.Equal(new[] { "Basic", "Greys" }, books);

        List<bool> custom = new List<bool>();
        using (LineStyleEnumerator e = new LineStyleEnumerator(model, level, true))
            while (e.MoveNext())
                custom.Add(e.Current.IsCustom);
        Assert.Equal(10, custom.Count);
        Assert.Equal(new[] { false, true }, new[] { custom[7], custom[8] });
        Assert.True(new LineStyle(model, "Border").IsCustom);

        List<MstnFont> fonts = new List<MstnFont>();
        MstnFonts.GetFontList(fonts, model.DgnFileIntPtr);
        Assert.Equal(new[] { "STANDARD", "Arial", "Hidden" }, fonts.Select(f => f.GetName()));
        Assert.True(fonts[2].IsHidden());
        Assert.Equal("bigfont", MstnFonts.ResolveFontNumber(2, model.DgnFileIntPtr).GetName());

        List<double> scales = new List<double>();
        using (ScaleEnumerator e = new ScaleEnumerator())
            while (e.MoveNext())
                scales.Add(e.Current.Value);
        Assert.Equal(new[] { 1.0, 0.5, 0.01 }, scales);
    }

    [Fact]
    public void ModelsAndTheirIteratorsReadBackTheActiveModel()
    {
        ModelReference model = ModelReference.Active;
        model.ExtendedType = (int)ModelReference.ModelTypeExtended.DrawingExtended;
        Assert.Equal((int)ModelReference.ModelTypeExtended.DrawingExtended, ModelReference.Active.ExtendedType);
        Assert.Equal(ModelReference.ModelType.Normal, model.Type);
        model.ExtendedType = 0;

        using (ModelIterator models = DgnFileObject.GetMasterFile().CreateModelIterator())
        {
            Assert.Equal(model.ID, models.GetFirst().ModelID);
            Assert.Null(models.GetNext());
        }
        Assert.Throws<InvalidOperationException>(() => new ReferenceAttachment(model.DgnModelRefIntPtr));
    }

    [Fact]
    public void ElementsAreCreatedReadModifiedAndVisited()
    {
        Elements.Line line = new Elements.Line();
        line.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(3, 4, 0) });
        Elements.Line read = Assert.IsType<Elements.Line>(Elements.Element.FromElementID((ulong)line.ElementID, IntPtr.Zero));
        Assert.Equal(5.0, read.Length);

        read.SetPoints(new[] { new DPoint3d(6, 8, 0) }, 0, 1, 1);
        Assert.Equal(10.0, ((Elements.Line)Elements.Element.ElementFactory(line.ElementRef, line.ModelRef)).Length);
        Assert.Throws<Bentley.MicroStation.Exceptions.InvalidArgumentException>(() => read.GetLength(1, 1));

        Elements.Shape shape = new Elements.Shape();
        shape.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(1, 0, 0), new DPoint3d(1, 1, 0), new DPoint3d(0, 0, 0) });
        Elements.List elements = new Elements.List();
        elements.Add(read);
        elements.Add(Elements.Element.FromElementID((ulong)shape.ElementID, IntPtr.Zero));
        elements.Add(line);
        List<int> counts = new List<int>();
        Elements.Visitor.VisitElements(e =>
        {
            counts.Add(((Elements.PointStringBase)e).PointCount);
            return e is Elements.Shape ? Elements.Visitor.VisitAction.Stop : Elements.Visitor.VisitAction.Resume;
        }, elements);
        Assert.Equal(new[] { 2, 4 }, counts);
    }
}
