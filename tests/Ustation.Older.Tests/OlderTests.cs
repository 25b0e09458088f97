/*
 * Checks the older managed API as a loaded add-in calls it: session state, settings and locks, the
 * level, colour book, line style, font and scale lists, models, elements, text blocks, named
 * expressions, file history, configuration variables, and view, gradient and pattern settings.
 * Many checks write through one object and read back through a new one, which shows the value is
 * stored in the session or design file and not only in the writing object. Tests that use pointers
 * are unsafe and pin each string with fixed before passing it to native text calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Elements = Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.Text;
using CadHost;
using LangCodePage = Bentley.Ustn.Text.LangCodePage;
using MSTextError = Bentley.Ustn.Text.MSTextError;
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
        // A real file in a known folder, so that the folder can be named in a configuration
        // variable.
        string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "older-j35")).FullName;
        System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "j35.dgn"), "");
        Host.NewDesignFile(System.IO.Path.Combine(folder, "j35.dgn"));
        Assert.EndsWith("j35.dgn", Session.Instance.GetActiveFileName());
        // The list is separated by semicolons and holds a file name and a folder; only the folder
        // matches the active file.
        Environment.SetEnvironmentVariable("OLDER_J35_FILES", "none.dgn;" + folder);
        // Variable names are separated by commas here. This test does not set OLDER_UNSET, and the
        // check still succeeds through the second name.
        Assert.True(SessionSymbols.IsActiveFileInCfgVarList("OLDER_UNSET,OLDER_J35_FILES"));
        Assert.True(SessionSymbols.IsActiveFileV8Dgn());
        Assert.False(SessionSymbols.IsProductLicensed(1, "1"));
        System.Windows.Forms.Form dialog = new System.Windows.Forms.Form();
        // Docking registers the panel under olderDialog, which the open check finds, and closing
        // the form removes it again.
        Bentley.Windowing.WindowManager.GetForMicroStation().DockPanel(dialog, "olderDialog", "Older", Bentley.Windowing.DockLocation.Right);
        Assert.True(SessionSymbols.IsDockableDialogOpen("olderDialog"));
        dialog.Close();
        Assert.False(SessionSymbols.IsDockableDialogOpen("olderDialog"));
        Session.Instance.SetCapability(7, false);
        Assert.False(Session.Instance.IsCapabilityEnabled(7));

        Settings.AngleMode = (AngleModeType)2;
        // Turning on the annotation scale lock is expected to show through
        // Settings.UseAnnotationScale.
        Locks.TrueScaleCells = true;
        Locks.AnnotationScaleLockEnabled = true;
        Assert.Equal((AngleModeType)2, Settings.AngleMode);
        Assert.True(Locks.TrueScaleCells);
        Assert.True(Settings.UseAnnotationScale);

        Bentley.ECObjects.Expressions.ECContext symbols = new Bentley.ECObjects.Expressions.ECContext();
        // Both symbol sets are published into one context passed by ref. With nothing selected and
        // no display style on the view, the queries give false, 0 and an empty string.
        SelectionSetSymbols.PublishSymbols(ref symbols);
        ActiveViewSymbols.PublishSymbols(ref symbols);
        Assert.False(SelectionSetSymbols.IsSingleElementSelectionActive());
        Assert.Equal(0, SelectionSetSymbols.NumElementsSelected());
        Assert.Equal(string.Empty, ActiveViewSymbols.DisplayStyleName());
    }

    [Fact]
    public void LevelsColourBooksLineStylesFontsAndScalesAreListed()
    {
        ModelReference model = ModelReference.Active;
        // The level id comes from the name Default. Locking it shows through a new Level with id
        // 64, so Default is level 64 here.
        Level level = new Level(model, (LevelID)Settings.GetLevelIdFromName("Default"));
        level.IsLocked = true;
        Assert.True(new Level(model, (LevelID)64u).IsLocked);
        List<uint> levels = new List<uint>();
        // Only one level exists, so the enumerator yields just 64.
        using (LevelEnumerator e = new LevelEnumerator(model))
            while (e.MoveNext())
                levels.Add((uint)e.Current.Number);
        Assert.Equal(new[] { 64u }, levels);

        Elements.ElementFillColor fill = new Elements.ElementFillColor(0, 1, 0, 10, 20, 30, null, null, model);
        // Format is expected to give 10,20,30, which matches three of the constructor's values.
        Assert.Equal("10,20,30", fill.Format());
        fill.SetGradientKeyColors(2, new[] { new Elements.GradientKeyColor(0, 255, 0, 0), new Elements.GradientKeyColor(1, 0, 0, 255) });
        // Clone copies the key colours too, so the copy equals the original and its second key's
        // blue reads 255.
        Elements.ElementFillColor copy = (Elements.ElementFillColor)fill.Clone();
        Assert.Equal(fill, copy);
        Assert.Equal(255, copy.GetGradientKeyColor(1).Blue);

        List<string> books = new List<string>();
        using (ColorBookEnumerator e = new ColorBookEnumerator())
            while (e.MoveNext())
                books.Add(e.Current.Name);
        Assert.Equal(new[] { "Basic", "Greys" }, books);

        List<bool> custom = new List<bool>();
        using (LineStyleEnumerator e = new LineStyleEnumerator(model, level, true))
            while (e.MoveNext())
                custom.Add(e.Current.IsCustom);
        // Ten line styles are listed for this model and level; the eighth (index 7) is standard,
        // the ninth (index 8) is custom, and Border is custom by name.
        Assert.Equal(10, custom.Count);
        Assert.Equal(new[] { false, true }, new[] { custom[7], custom[8] });
        Assert.True(new LineStyle(model, "Border").IsCustom);

        List<MstnFont> fonts = new List<MstnFont>();
        MstnFonts.GetFontList(fonts, model.DgnFileIntPtr);
        // A hidden font is still listed, and font number 2 resolves to bigfont, not to the list's
        // third entry.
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
    public void TheComApiAndTheManagedLayerWorkOverOneDesignFile()
    {
        Host.NewDesignFile("shared.dgn");
        // The COM API's active file is the same file the managed layer sees, so a level added
        // through COM gets an id through Settings.
        Bentley.Interop.MicroStationDGN.DesignFile file = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile;
        Bentley.Interop.MicroStationDGN.Level roads = file.AddNewLevel("Roads");
        uint id = Settings.GetLevelIdFromName("Roads");
        // A weight set on the managed Level shows through the COM level object.
        new Level(ModelReference.Active, (LevelID)id).ElementWeight = 3;
        Assert.Equal(3, roads.ElementLineWeight);

        Elements.Line line = new Elements.Line();
        // The line runs from (0,0,0) to (3,4,0) on the new level. A scan limited to that level
        // finds only this element, and its second vertex has Y 4.
        line.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(3, 4, 0) });
        line.LevelID = (LevelID)id;
        Bentley.Interop.MicroStationDGN.ElementScanCriteria criteria = new Bentley.Interop.MicroStationDGN.ElementScanCriteriaClass();
        criteria.ExcludeAllLevels();
        criteria.IncludeLevel(roads);
        Bentley.Interop.MicroStationDGN.ElementEnumerator found = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Scan(criteria);
        Assert.True(found.MoveNext());
        Assert.Equal(4, found.Current.AsVertexList().GetVertices()[1].Y);
        Assert.False(found.MoveNext());

        // Deleting the level through COM removes its name, so the lookup then gives 0.
        file.DeleteLevel(roads);
        Assert.Equal(0u, Settings.GetLevelIdFromName("Roads"));
    }

    [Fact]
    public void ModelsAndTheirIteratorsReadBackTheActiveModel()
    {
        ModelReference model = ModelReference.Active;
        // The extended type is written through model and read through ModelReference.Active, so
        // both refer to one model. The plain Type stays Normal, and the extended type is set back
        // to 0 afterwards.
        model.ExtendedType = (int)ModelReference.ModelTypeExtended.DrawingExtended;
        Assert.Equal((int)ModelReference.ModelTypeExtended.DrawingExtended, ModelReference.Active.ExtendedType);
        Assert.Equal(ModelReference.ModelType.Normal, model.Type);
        model.ExtendedType = 0;

        // The master file has this one model: the iterator's first entry has its ID and the next
        // is null.
        using (ModelIterator models = DgnFileObject.GetMasterFile().CreateModelIterator())
        {
            Assert.Equal(model.ID, models.GetFirst().ModelID);
            Assert.Null(models.GetNext());
        }
        // The active model is not a reference attachment, so wrapping its pointer throws.
        Assert.Throws<InvalidOperationException>(() => new ReferenceAttachment(model.DgnModelRefIntPtr));

        Elements.Line line = new Elements.Line();
        line.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(1, 0, 0) });
        // A line is not a named group: it reports no members and GroupLock propagation, and no
        // group contains it.
        NamedGroup notAGroup = new NamedGroup(line.ElementRef, line.ModelRef);
        Assert.Equal(0, notAGroup.MemberCount);
        Assert.Equal(0, notAGroup.GetMembers().Count);
        Assert.Equal(NamedGroup.Propagation.GroupLock, notAGroup.GetForwardPropagation(line));
        Assert.Equal(0, NamedGroup.GetContainingGroupsCount(line));
    }

    [Fact]
    public void ElementsAreCreatedReadModifiedAndVisited()
    {
        Elements.Line line = new Elements.Line();
        line.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(3, 4, 0) });
        // Read back by id, the 3-4 line has length 5, since the square root of 9 plus 16 is 5.
        Elements.Line read = Assert.IsType<Elements.Line>(Elements.Element.FromElementID((ulong)line.ElementID, IntPtr.Zero));
        Assert.Equal(5.0, read.Length);

        // This call replaces the second point with (6,8,0). A new element made from the line's ref
        // then measures 10, so the change reached the stored element.
        read.SetPoints(new[] { new DPoint3d(6, 8, 0) }, 0, 1, 1);
        Assert.Equal(10.0, ((Elements.Line)Elements.Element.ElementFactory(line.ElementRef, line.ModelRef)).Length);
        // GetLength with these arguments is expected to be rejected with InvalidArgumentException.
        Assert.Throws<Bentley.MicroStation.Exceptions.InvalidArgumentException>(() => read.GetLength(1, 1));
        read.LevelID = (LevelID)64u;
        // The level set on the copy read by id shows through yet another copy, so it reached the
        // file.
        Assert.Equal((LevelID)64u, Elements.Element.FromElementID((ulong)line.ElementID, IntPtr.Zero).LevelID);

        Elements.Shape shape = new Elements.Shape();
        shape.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(1, 0, 0), new DPoint3d(1, 1, 0), new DPoint3d(0, 0, 0) });
        Elements.List elements = new Elements.List();
        elements.Add(read);
        elements.Add(Elements.Element.FromElementID((ulong)shape.ElementID, IntPtr.Zero));
        elements.Add(line);
        List<int> counts = new List<int>();
        // The visitor runs for each element in list order until it returns Stop. The line gives 2
        // points, the shape gives 4 and stops the visit, so the third element is never visited.
        Elements.Visitor.VisitElements(e =>
        {
            counts.Add(((Elements.PointStringBase)e).PointCount);
            return e is Elements.Shape ? Elements.Visitor.VisitAction.Stop : Elements.Visitor.VisitAction.Resume;
        }, elements);
        Assert.Equal(new[] { 2, 4 }, counts);
    }

    [Fact]
    public unsafe void TextBlocksHoldParagraphsRunsAndCaretsAndBecomeElements()
    {
        // Two runs of text are joined by a carriage return that counts as one character: 11 + 1 +
        // 6 = 18 characters over 2 lines.
        TextBlock block = TextBlock.Create(ModelReference.Active.DgnCache);
        fixed (char* text = "Hello world")
            block.AddText(text, 11, null, null, 0);
        block.AddCarriageReturn(1, null);
        fixed (char* text = "second")
            block.AddText(text, 6, null, null, 0);
        Caret start = block.Beginning(), end = block.End();
        Assert.Equal(18, block.GetCharCount(start, end));
        Assert.Equal(2, block.GetLineCount(start, end));

        // Justifying at the end caret changes only the last paragraph: the first keeps left-top
        // and the second becomes centre-centre.
        block.SetJustification(end, end, Justification.JUSTIFICATION_CENTER_CENTER, true);
        Caret caret = block.Beginning();
        Assert.Equal(Justification.JUSTIFICATION_LEFT_TOP, caret.GetNextParagraph().GetJustification());
        Assert.Equal(Justification.JUSTIFICATION_CENTER_CENTER, caret.GetNextParagraph().GetJustification());
        // GetNextParagraph moves the caret forward. After the second paragraph it gives null, and
        // the caret is then at the end.
        Assert.Null(caret.GetNextParagraph());
        Assert.True(caret.IsAtEnd());

        // Bold set through one RunProperties wrapper shows through a second wrapper made from the
        // block.
        new RunProperties(block.GetRunProperties(0)).bold = true;
        Assert.True(new RunProperties(block.GetRunProperties(0)).bold);

        Caret from = block.Beginning(), to = block.Beginning();
        fixed (char* word = "WORLD")
        {
            // Only the last flag differs between the two searches, and with it set the upper-case
            // word is not found. On success, from and to mark the match.
            Assert.Equal(MSTextError.Success, block.FindText(null, start, end, word, LangCodePage.Unicode, from, to, false, true, false));
            Assert.Equal(MSTextError.Error, block.FindText(null, start, end, word, LangCodePage.Unicode, from, to, false, true, true));
        }
        // Deleting the five matched characters leaves 13 of the 18.
        block.DeleteText(from, to);
        Assert.Equal(13, block.GetCharCount(block.Beginning(), block.End()));

        Bentley.Ustn.Element.EditElemHandle element;
        // ToElement fills the handle, and adding it to the model is expected to return 0. A block
        // read from the stored element keeps the 13 characters and is complex text.
        Assert.Equal(MSTextError.Success, block.ToElement(&element, null, null));
        Assert.Equal(0, element.AddElementToModel());
        Bentley.Ustn.Element.ElemHandle stored = new Bentley.Ustn.Element.ElemHandle { ElementRef = element.ElementRef, ModelRef = element.ModelRef };
        TextBlock read = new TextBlock(&stored);
        Assert.Equal(13, read.GetCharCount(read.Beginning(), read.End()));
        Assert.True(read.IsComplexText());
        Assert.IsType<Elements.Text>(Elements.Element.ElementFactory((IntPtr)element.ElementRef, (IntPtr)element.ModelRef));
    }

    [Fact]
    public unsafe void NullCaretsSpanTheWholeTextBlock()
    {
        TextBlock block = TextBlock.Create(ModelReference.Active.DgnCache);
        // The \r inside the text splits it into two paragraphs, and 7 characters are counted in
        // all.
        fixed (char* text = "one\rtwo")
            block.AddText(text, 7, null, null, 0);
        Assert.Equal(7, block.GetCharCount(null, null));
        // Null carets stand for the block's beginning and end, so both paragraphs are justified
        // and the delete below empties the block.
        block.SetJustification(null, null, Justification.JUSTIFICATION_CENTER_CENTER, true);
        Caret caret = block.Beginning();
        Assert.Equal(Justification.JUSTIFICATION_CENTER_CENTER, caret.GetNextParagraph().GetJustification());
        Assert.Equal(Justification.JUSTIFICATION_CENTER_CENTER, caret.GetNextParagraph().GetJustification());
        block.DeleteText(null, null);
        Assert.True(block.IsEmpty());
    }

    [Fact]
    public void LineStyleParamsSimilarToLeavesTheComparedParamsAlone()
    {
        LineStyleParams compared = new LineStyleParams { scale = 2.0, startWidth = 3.0 };
        // SimilarTo only reads its argument, so the compared params keep scale 2 and start width
        // 3.
        new LineStyleParams().SimilarTo(compared);
        Assert.Equal(2.0, compared.scale);
        Assert.Equal(3.0, compared.startWidth);
    }

    [Fact]
    public void NamedExpressionsAreLoadedFromXmlStoredAndFound()
    {
        XmlDocument document = new XmlDocument();
        // There are two entries: a complete one with a required symbol set, and one without an
        // Expression element.
        document.LoadXml("<Root><NamedExpression><Name>IsBig</Name><Expression>Scale &gt; 2</Expression>"
            + "<RequiredSymbolSets><SymbolSet>Session</SymbolSet></RequiredSymbolSets></NamedExpression>"
            + "<NamedExpression><Name>NoExpression</Name></NamedExpression></Root>");
        Assert.Equal(0, NamedExpressionManager.LoadExpressionFromXML(document, "/Root"));
        // Names are looked up without regard to case.
        NamedExpression found = NamedExpressionManager.GetExpressionByName("isbig");
        Assert.Equal("Scale > 2", found.Expression);
        Assert.Equal(new[] { "Session" }, found.RequiredSymbolSets.Cast<string>());
        // The entry without an expression is not kept.
        Assert.Null(NamedExpressionManager.GetExpressionByName("NoExpression"));
        // A path that selects no node returns ERROR.
        Assert.Equal((int)Bentley.BentleyStatus.ERROR, NamedExpressionManager.LoadExpressionFromXML(document, "/Missing"));

        // Saving under an existing name replaces that name's expression.
        NamedExpressionManager.SaveToMasterFile(new NamedExpression("IsBig", "replaced", "1 > 0", null));
        Assert.Equal("1 > 0", NamedExpressionManager.GetExpressionByName("IsBig").Expression);

        StringCollection symbolSets = new StringCollection();
        // Leading blanks are skipped, and the comma-separated symbol sets in brackets go into the
        // collection; the text after the brackets is returned.
        Assert.Equal("Active.Level", NamedExpressionManager.GetInlineExpression(" [Session,View]Active.Level", symbolSets));
        Assert.Equal(new[] { "Session", "View" }, symbolSets.Cast<string>());
        // Empty brackets give null.
        Assert.Null(NamedExpressionManager.GetInlineExpression("[]Active.Level", symbolSets));
    }

    [Fact]
    public void FileHistoryListsTheOpenedDesignFilesNewestFirstAndConfigVariablesExpand()
    {
        Host.NewDesignFile("first.dgn");
        Host.NewDesignFile("second.dgn");
        // first.dgn is opened twice but listed once, newest first and ahead of second.dgn, and all
        // the opened files share one folder.
        Host.NewDesignFile("first.dgn");
        FileAccessHistory history = new FileAccessHistory();
        Assert.EndsWith("first.dgn", history.Files[0]);
        Assert.EndsWith("second.dgn", history.Files[1]);
        Assert.Equal(1, history.Folders.Count);
        // Indexing one past the last file gives an empty string rather than throwing.
        Assert.Equal(string.Empty, history.Files[history.Files.Count]);

        Environment.SetEnvironmentVariable("OLDER_TEST_ROOT", "/data");
        // $(NAME) references are replaced when the variable is read expanded, while the unexpanded
        // read returns the text as it was set.
        Environment.SetEnvironmentVariable("OLDER_TEST_DGN", "$(OLDER_TEST_ROOT)/dgn");
        Assert.Equal("/data/dgn", Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("OLDER_TEST_DGN"));
        Assert.Equal("$(OLDER_TEST_ROOT)/dgn", Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetUnexpandedConfigVar("OLDER_TEST_DGN"));
        Assert.False(Bentley.Internal.MicroStation.Interop.MdlConfigVar.IsConfigVarDefined("OLDER_TEST_NONE"));
    }

    [Fact]
    public unsafe void ViewGradientPatternAndDesignFileSettingsReadBackWhatWasSet()
    {
        GradientSettings gradient = new GradientSettings();
        // Settings written through one GradientSettings read back through a new one, so they are
        // kept for the session; two key colours are expected.
        gradient.Active = true;
        gradient.Mode = GradientMode.Spherical;
        gradient.Angle = 45;
        GradientSettings active = new GradientSettings();
        Assert.True(active.Active);
        Assert.Equal(GradientMode.Spherical, active.Mode);
        Assert.Equal(45, active.Angle);
        Assert.Equal(2, active.KeyCount);

        // Both styles start at -1. ForwardSnap is never set and reads true, a -1 forward style
        // reads as an empty name, and "smooth" comes back as Smooth.
        Bentley.Ustn.DynamicViewSettings native = new Bentley.Ustn.DynamicViewSettings { forwardStyle = -1, cutStyle = -1 };
        DynamicViewSettings view = new DynamicViewSettings(&native, null);
        view.ForwardLocate = false;
        view.CutDisplayStyle = "smooth";
        // The copy is built from the first object's native settings, so the values passed through
        // the native struct.
        DynamicViewSettings copy = new DynamicViewSettings(view.DynamicViewSettingsNative(), null);
        Assert.False(copy.ForwardLocate);
        Assert.True(copy.ForwardSnap);
        Assert.Equal("Smooth", copy.CutDisplayStyle);
        Assert.Equal(string.Empty, copy.ForwardDisplayStyle);

        Elements.Shape shape = new Elements.Shape();
        shape.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(2, 0, 0), new DPoint3d(2, 2, 0), new DPoint3d(0, 0, 0) });
        shape.AreaPatternParams = new PatternParams { Name = "brick" };
        Elements.Element read = Elements.Element.FromElementID((ulong)shape.ElementID, IntPtr.Zero);
        // Setting area pattern params makes the stored shape report an associative pattern named
        // brick.
        Assert.True(read.ContainsAssociativePattern);
        Assert.Equal("brick", read.AreaPatternParams.Name);

        DgnFileObject file = DgnFileObject.GetMasterFile();
        file.Title = "Site plan";
        Assert.Equal("Site plan", DgnFileObject.GetMasterFile().Title);
        // The master file is expected to have no design history revisions.
        Assert.Equal(0, file.DesignHistoryObject.DesignHistoryRevisionCount);
    }

    [Fact]
    public void MultilinesKeepTheirPointsAndCaps()
    {
        Elements.Multiline mline = new Elements.Multiline();
        mline.SetPoints(new[] { new DPoint3d(0, 0, 0), new DPoint3d(2, 0, 0), new DPoint3d(2, 2, 0) });
        mline.StartCapOuterArc = true;
        mline.EndCapAngle = 1.5;
        Elements.Multiline read = Assert.IsType<Elements.Multiline>(Elements.Element.FromElementID((ulong)mline.ElementID, IntPtr.Zero));
        DPoint3d moved = new DPoint3d(3, 3, 0);
        // Index 2 is the third point. Read through a new element, the moved point shows in the
        // file, and the caps and cap angle set before are kept.
        read.SetPoint(ref moved, 2);
        Assert.Equal(new DPoint3d(3, 3, 0), ((Elements.Multiline)Elements.Element.ElementFactory(mline.ElementRef, mline.ModelRef)).GetPoints()[2]);
        Assert.True(read.StartCapOuterArc);
        Assert.False(read.StartCapLine);
        Assert.Equal(1.5, read.EndCapAngle);
    }
}
