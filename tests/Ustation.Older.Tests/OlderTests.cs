using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Internal.MicroStation;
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
}
