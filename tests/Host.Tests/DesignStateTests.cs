/*
 * Checks that the native core answers from state left by host key-ins and COM calls. The
 * constructor starts the host and opens a fresh file for each test. Covered are the selection and
 * its events, reference attachments and named groups, the file object's tables, history and title,
 * level styles, and colour formatting. Several checks pass native pointers through unsafe code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using CadHost;
using Xunit;
using Com = Bentley.Interop.MicroStationDGN;
using Elements = Bentley.Internal.MicroStation.Elements;
using Groups = Bentley.Internal.MicroStation;

// The native core stand-in answers from what the host's key-ins and the COM API did: the selection, reference
// attachments, named groups, the named tables, design history, document properties, level styles and colour books.
public unsafe class DesignStateTests
{
    static Com.Application App { get { return Bentley.MicroStation.InteropServices.Utilities.ComApp; } }

    public DesignStateTests()
    {
        Host.Start();
        Host.Keyin("newfile state.dgn");
    }

    static Com.LineElement AddLine(double x)
    {
        Com.Point3d[] points = { new Com.Point3d { X = x }, new Com.Point3d { X = x + 1, Y = 1 } };
        Com.LineElement line = App.CreateLineElement1(null, ref points);
        App.ActiveModelReference.AddElement(line);
        return line;
    }

    [Fact]
    public void ElementsSelectedThroughTheComApiAreTheSessionsSelectionAndRaiseSelectionChanged()
    {
        Host.Keyin("mdl load TestAddIn");
        AddIn addIn = AddIn.FindAddInByTaskId("TESTADDIN");
        List<string> heard = new List<string>();
        // Each entry is the action, then " at" when FilePosition is nonzero, then " active" for
        // the active model; "New at active" is an example.
        AddIn.SelectionChangedEventHandler handler = (sender, e) => heard.Add(e.Action + (0 == e.FilePosition ? "" : " at") + (e.ModelReference.IsActive ? " active" : ""));
        addIn.SelectionChangedEvent += handler;

        Com.LineElement line = AddLine(0);
        App.ActiveModelReference.SelectElement(line, true);
        Assert.True(Session.Instance.IsSelectionSetActive);
        Assert.Equal(1, Bentley.Internal.MstnPlatformNET.SelectionSetSymbols.NumElementsSelected());
        // Clearing the selection raises the event as SetEmpty.
        Bentley.MstnPlatformNET.Session.ClearSelectionSet();
        Assert.Equal(0, Bentley.Internal.MstnPlatformNET.SelectionSetSymbols.NumElementsSelected());
        App.ActiveModelReference.SelectElement(line, true);
        // Removing a selected element from the model raises Remove for it.
        App.ActiveModelReference.RemoveElement(line);

        addIn.SelectionChangedEvent -= handler;
        // The handler is gone by now, so this selection adds nothing, and the list holds four
        // entries.
        App.ActiveModelReference.SelectElement(AddLine(2), true);
        Host.Keyin("mdl unload TestAddIn");
        Assert.Equal(new[] { "New at active", "SetEmpty active", "New at active", "Remove at active" }, heard);
    }

    [Fact]
    public void AReferenceAttachedByKeyinIsListedAndAGroupListsTheSelectedElements()
    {
        Host.Keyin("reference attach site.dgn");
        modelRefIterator* iterator;
        // The iterator is created into a local and passed by address; the wrapper's using block
        // frees it.
        NativeMethods.mdlModelRefIterator_create(&iterator, ModelReference.Active.DgnModelRefPtr, 0, 0);
        using (ModelRefIterator references = new ModelRefIterator(&iterator))
        {
            ReferenceAttachment reference = references.GetNext();
            Assert.True(reference.IsAttachment);
            Assert.Equal("site.dgn", new DgnFileObject(reference).Filename);
            // The one attachment is the only entry; the next call gives null.
            Assert.Null(references.GetNext());
        }

        Com.LineElement first = AddLine(0), second = AddLine(2);
        App.ActiveModelReference.SelectElement(first, true);
        App.ActiveModelReference.SelectElement(second, true);
        Host.Keyin("group add Walls");
        // The group's element ID is parsed from the host's last message, "element ID n".
        ulong id = ulong.Parse(Regex.Match(Host.Messages.Last(), @"element ID (\d+)").Groups[1].Value);
        Elements.Element groupElement = Elements.Element.FromElementID(id, IntPtr.Zero);
        Groups.NamedGroup group = new Groups.NamedGroup(groupElement.ElementRef, groupElement.ModelRef);
        Assert.Equal(2, group.MemberCount);
        Elements.List members = group.GetMembers();
        Assert.Equal(2, members.Count);
        // Each member belongs to just the one group made above.
        Assert.Equal(1, Groups.NamedGroup.GetContainingGroupsCount((Elements.Element)members[0]));
    }

    [Fact]
    public void TheDesignFileObjectReadsTablesHistoryAndPropertiesOfItsOwnFile()
    {
        App.ActiveDesignFile.AddNewLevel("Walls");
        DgnFileObject file = DgnFileObject.GetMasterFile();
        // Two levels: Default and Walls.
        Assert.Equal(2, file.LevelCount);
        Assert.Equal("Walls", file.GetLevelName(1));
        Assert.Equal(2, file.LineStyleCount);

        Assert.Null(file.HistoryRevision);
        Host.Keyin("history commit first");
        Host.Keyin("history commit second");
        file.Title = "State";
        // The revision counts the two commits, and setting the title afterwards does not add one.
        Assert.Equal("2", file.HistoryRevision);
        Assert.Equal(2, DgnFileObject.GetMasterFile().DesignHistoryObject.DesignHistoryRevisionCount);

        Host.Keyin("newfile other.dgn");
        // A new file starts without history and with an empty title.
        Assert.Null(DgnFileObject.GetMasterFile().HistoryRevision);
        Assert.Equal("", DgnFileObject.GetMasterFile().Title);
    }

    [Fact]
    public void ALevelGivesItsStyleAndABookColorItsBookAndName()
    {
        Host.Keyin("level style Default Border");
        // Level ID 64 is Default here, and the key-in gives it style Border, which reads back as
        // 101.
        Assert.Equal(101, new Level(ModelReference.Active, (LevelID)64u).ElementStyle);

        Assert.Equal("Basic:Red", new Elements.ElementColor(0x1FF0000u, ModelReference.Active.DgnModelRefPtr).Format());
        // A value matching a colour-book entry formats as "book:name"; the other formats as its
        // three components.
        Assert.Equal("1,2,3", new Elements.ElementColor(0x1010203u, ModelReference.Active.DgnModelRefPtr).Format());
    }
}
