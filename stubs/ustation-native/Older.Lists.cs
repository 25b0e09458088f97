// Stand-in for the CAD host's native core: list models (the host's tabular list data) and the colour books,
// line styles, fonts and scales that the older generation's enumerators list from them; the design file's named
// table entries and its levels' line styles; the active model's reference attachments and their iterators.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host.Tests")]

public struct listModel { }
public struct listRow { }
public struct ColorBookList { }
public struct ColorBook { }
public struct scaleiterator { }
namespace Bentley.Ustn.Text { public struct Font { } }
namespace std { public struct wstring { } }

internal unsafe partial class Module1
{
    /// <summary>A list model: its rows, each a native handle to its cells (strings or numbers).</summary>
    internal sealed class ListData { public readonly List<IntPtr> Rows = new List<IntPtr>(); }
    static readonly Dictionary<IntPtr, ListData> s_lists = new Dictionary<IntPtr, ListData>();
    static readonly Dictionary<IntPtr, object[]> s_rows = new Dictionary<IntPtr, object[]>();

    internal static listModel* NewListModel(IEnumerable<object[]> rows)
    {
        IntPtr handle = Marshal.AllocHGlobal(8);
        ListData list = new ListData();
        foreach (object[] cells in rows)
        {
            IntPtr row = Marshal.AllocHGlobal(8);
            s_rows[row] = cells;
            list.Rows.Add(row);
        }
        s_lists[handle] = list;
        return (listModel*)handle;
    }
    internal static object ListCell(void* row, int index) { if (null != Remote) return InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)row, index); return s_rows[(IntPtr)row][index]; }

    internal static listRow* mdlListModel_getNextRow(listModel* model, listRow* row)
    {
        if (null != Remote) return (listRow*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)model, (IntPtr)row);
        List<IntPtr> rows = s_lists[(IntPtr)model].Rows;
        int next = null == row ? 0 : rows.IndexOf((IntPtr)row) + 1;
        return next < rows.Count ? (listRow*)rows[next] : null;
    }
    internal static int mdlListModel_getRowIndex(listModel* model, listRow* row) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)model, (IntPtr)row); return s_lists[(IntPtr)model].Rows.IndexOf((IntPtr)row); }
    internal static int mdlListModel_getRowCount(listModel* model) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)model); return s_lists[(IntPtr)model].Rows.Count; }
    internal static void mdlListModel_destroy(listModel* model, int freeRows)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)model, freeRows); return; }
        foreach (IntPtr row in s_lists[(IntPtr)model].Rows)
        {
            s_rows.Remove(row);
            Marshal.FreeHGlobal(row);
        }
        s_lists.Remove((IntPtr)model);
        Marshal.FreeHGlobal((IntPtr)model);
    }

    // ---- colour books: name, then (name, r, g, b) per entry
    internal static readonly Dictionary<string, object[][]> ColorBooks = new Dictionary<string, object[][]>
    {
        { "Basic", new[] { new object[] { "Red", 255, 0, 0 }, new object[] { "Green", 0, 255, 0 }, new object[] { "Blue", 0, 0, 255 } } },
        { "Greys", new[] { new object[] { "Black", 0, 0, 0 }, new object[] { "White", 255, 255, 255 } } },
    };
    static readonly Dictionary<IntPtr, IntPtr> s_colorBookLists = new Dictionary<IntPtr, IntPtr>();
    static readonly Dictionary<IntPtr, object[][]> s_openBooks = new Dictionary<IntPtr, object[][]>();
    /// <summary>
    /// Only the two books of the fixed ColorBooks table are listed, whereas the host lists the
    /// colour books its configuration and design libraries provide.
    /// </summary>
    internal static ColorBookList* colorBookList_construct(ColorBookList* list)
    {
        if (null != Remote) return (ColorBookList*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)list);
        List<object[]> rows = new List<object[]>();
        foreach (string name in ColorBooks.Keys)
            rows.Add(new object[] { name });
        s_colorBookLists[(IntPtr)list] = (IntPtr)NewListModel(rows);
        return list;
    }
    internal static listModel* colorBookList_getListModel(ColorBookList* list) { if (null != Remote) return (listModel*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)list); return (listModel*)s_colorBookLists[(IntPtr)list]; }
    internal static void colorBookList_destroy(ColorBookList* list, int free)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)list, free); return; }
        mdlListModel_destroy(colorBookList_getListModel(list), 1);
        s_colorBookLists.Remove((IntPtr)list);
        if (0 != free)
            delete(list);
    }
    internal static object[] ColorBook_entry(ColorBook* book, int index) { if (null != Remote) return (object[])InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)book, index); return s_openBooks[(IntPtr)book][index]; }
    /// <summary>The first colour book entry (book, name) whose colour is the RGB value (0xRRGGBB), or null.</summary>
    internal static string[] ColorBook_findEntry(int rgb)
    {
        foreach (KeyValuePair<string, object[][]> book in ColorBooks)
            foreach (object[] entry in book.Value)
                if (((int)entry[1] << 16 | (int)entry[2] << 8 | (int)entry[3]) == rgb)
                    return new[] { book.Key, (string)entry[0] };
        return null;
    }
    internal static int colorBook_getEntryCount(ColorBook* book) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)book); return null == book ? 0 : s_openBooks[(IntPtr)book].Length; }
    /// <summary>Checks an entry index of a book (0 when it names an entry).</summary>
    internal static int colorBook_checkEntryIndex(ColorBook* book, int a, int b, int index) { return index >= 0 && index < colorBook_getEntryCount(book) ? 0 : 1; }
    internal static void colorBook_destroy(ColorBook* book, int free)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)book, free); return; }
        s_openBooks.Remove((IntPtr)book);
        if (0 != free)
            Marshal.FreeHGlobal((IntPtr)book);
    }

    // ---- line styles: the eight line codes, then the named styles (name, number)
    internal static readonly List<object[]> LineStyles = new List<object[]>
    {
        new object[] { "0", 0 }, new object[] { "1", 1 }, new object[] { "2", 2 }, new object[] { "3", 3 },
        new object[] { "4", 4 }, new object[] { "5", 5 }, new object[] { "6", 6 }, new object[] { "7", 7 },
        new object[] { "Dash Dot", 100 }, new object[] { "Border", 101 },
    };
    /// <summary>
    /// The modelRef argument is ignored. The list is always built from the fixed LineStyles table,
    /// with only the line codes 0-7 when allowCustom is 0. The host, by contrast, lists the styles
    /// that its line style resources and the design file define.
    /// </summary>
    internal static listModel* mdlLineStyle_getStyleListModel(void* modelRef, int allowCustom)
    {
        if (null != Remote) return (listModel*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, allowCustom);
        return NewListModel(LineStyles.FindAll(s => 0 != allowCustom || (int)s[1] < 8));
    }

    /// <summary>The entries of a named table of the design file (name, description, element id): its levels by id, its
    /// named line styles (the line codes 0-7 are no table entries); the other tables are empty.</summary>
    internal static List<object[]> TableEntries(DgnIndexTable table)
    {
        List<object[]> entries = new List<object[]>();
        if (DgnIndexTable.Level == table)
            foreach (KeyValuePair<string, uint> level in s_levelNames.OrderBy(l => l.Value))
                entries.Add(new object[] { level.Key, "", (ulong)level.Value });
        else if (DgnIndexTable.Linestyle == table)
            foreach (object[] style in LineStyles.FindAll(l => (int)l[1] >= 8))
                entries.Add(new object[] { (string)style[0], "", (ulong)(int)style[1] });
        return entries;
    }

    /// <summary>The level's line style number (solid, 0, until one is set).</summary>
    internal static int mdlLevel_getElementStyle(void* modelRef, uint levelId) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, levelId); return Level(levelId).Style; }
    internal static int mdlLevel_setElementStyle(void* modelRef, uint levelId, int style) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, levelId, style); Level(levelId).Style = style; return 0; }

    // ---- fonts: (name, type, number, present, hidden); type as MstnFontType
    internal static readonly List<object[]> Fonts = new List<object[]>
    {
        new object[] { "STANDARD", 0, 0, true, false }, new object[] { "Arial", 1, 1, true, false },
        new object[] { "bigfont", 2, 2, false, false }, new object[] { "Hidden", 1, 3, true, true },
    };
    static readonly List<IntPtr> s_fonts = new List<IntPtr>();
    /// <summary>
    /// Fonts come only from the fixed four-entry Fonts table, and each is handed out as an
    /// eight-byte block kept in s_fonts. The host builds its font list from its installed font
    /// resources instead.
    /// </summary>
    internal static Bentley.Ustn.Text.Font* Font(int index)
    {
        if (null != Remote) return (Bentley.Ustn.Text.Font*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), index);
        while (s_fonts.Count < Fonts.Count)
            s_fonts.Add(Marshal.AllocHGlobal(8));
        return index >= 0 && index < Fonts.Count ? (Bentley.Ustn.Text.Font*)s_fonts[index] : null;
    }
    static object[] FontData(void* font) { if (null != Remote) return (object[])InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)font); return Fonts[s_fonts.IndexOf((IntPtr)font)]; }
    internal static std.wstring* font_getNameP(Bentley.Ustn.Text.Font* font) { if (null != Remote) return (std.wstring*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)font); return (std.wstring*)Marshal.StringToHGlobalUni((string)FontData(font)[0]); }
    internal static char* wstring_c_str(std.wstring* text) { return (char*)text; }
    internal static bool font_isFacePresent(Bentley.Ustn.Text.Font* font) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)font); return (bool)FontData(font)[3]; }
    internal static int font_getFontType(Bentley.Ustn.Text.Font* font) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)font); return (int)FontData(font)[1]; }
    internal static bool font_isHidden(Bentley.Ustn.Text.Font* font) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)font); return (bool)FontData(font)[4]; }
    internal static Bentley.Ustn.Text.Font* font_getFromNumber(ushort number, MSDgnFile* file) { return Font(Fonts.FindIndex(f => (int)f[2] == number)); }
    internal static Bentley.Ustn.Text.Font* font_resolveAbstractFontNumber(ushort number, MSDgnFile* file)
    {
        Bentley.Ustn.Text.Font* font = font_getFromNumber(number, file);
        return null != font ? font : Font(0);
    }
    /// <summary>The fonts whose type bit (1 &lt;&lt; type) is in the filter, in number order.</summary>
    internal static int font_getFontList(List<IntPtr> fonts, MSDgnFile* file, uint typeFilter)
    {
        for (int i = 0; i < Fonts.Count; i++)
            if (0 != (typeFilter & (1u << (int)Fonts[i][1])))
                fonts.Add((IntPtr)Font(i));
        return 0;
    }
}

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        // ---- scales: the named scales of the host's scale list
        internal static readonly string[] ScaleNames = { "Full Size 1 = 1", "Half Size 1 = 2", "1:100" };
        internal static readonly double[] ScaleValues = { 1.0, 0.5, 0.01 };
        static readonly Dictionary<IntPtr, int> s_scaleIterators = new Dictionary<IntPtr, int>();
        /// <summary>
        /// Scales come from the fixed three-entry ScaleNames and ScaleValues tables, whereas the
        /// host's scale list comes from its configurable scale definitions.
        /// </summary>
        internal static scaleiterator* mdlScaleIterator_create()
        {
            if (null != global::Module1.Remote) return (scaleiterator*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod());
            IntPtr iterator = Marshal.AllocHGlobal(8);
            s_scaleIterators[iterator] = -1;
            return (scaleiterator*)iterator;
        }
        internal static void mdlScaleIterator_reset(scaleiterator* iterator) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator); return; } s_scaleIterators[(IntPtr)iterator] = -1; }
        /// <summary>Moves to the next scale: its index, or -1 past the end.</summary>
        internal static int mdlScaleIterator_getNext(scaleiterator* iterator)
        {
            if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator);
            int index = s_scaleIterators[(IntPtr)iterator] + 1;
            s_scaleIterators[(IntPtr)iterator] = index;
            return index < ScaleNames.Length ? index : -1;
        }
        internal static void mdlScaleIterator_free(scaleiterator* iterator)
        {
            if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator); return; }
            s_scaleIterators.Remove((IntPtr)iterator);
            Marshal.FreeHGlobal((IntPtr)iterator);
        }
    }
}

public struct modelRefIterator { }

internal unsafe partial class Module1
{
    // ---- reference attachments of the active model: each a model ref of its own, on a design file of its own
    internal static readonly List<IntPtr> References = new List<IntPtr>();
    static readonly Dictionary<IntPtr, IntPtr> s_referenceFiles = new Dictionary<IntPtr, IntPtr>();
    static readonly Dictionary<IntPtr, IntPtr> s_referenceFileNames = new Dictionary<IntPtr, IntPtr>();

    /// <summary>Attaches the design file to the active model: the attachment's model ref.</summary>
    internal static Bentley.Ustn.DgnModelRef* AttachReference(string fileName)
    {
        if (null != Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), fileName);
        IntPtr modelRef = Marshal.AllocHGlobal(16), file = Marshal.AllocHGlobal(16);
        s_referenceFiles[modelRef] = file;
        s_referenceFileNames[file] = Marshal.StringToHGlobalUni(fileName);
        References.Add(modelRef);
        foreach (var function in Registered<Bentley.Internal.MicroStation.MdlReferenceAttachedDelegate>(SYSTEM_REFERENCE_ATTACHED))
            function((Bentley.Ustn.DgnModelRef*)modelRef, 0);  // a new attachment
        foreach (var function in Registered<Bentley.Internal.MstnPlatformNET.MdlReferenceAttachedDelegate>(SYSTEM_REFERENCE_ATTACHED))
            function((Bentley.DgnPlatform.DgnModelRef*)modelRef, 0);
        return (Bentley.Ustn.DgnModelRef*)modelRef;
    }
    internal static bool IsReference(void* modelRef) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); return References.Contains((IntPtr)modelRef); }
    /// <summary>The design file name of a design file: an attached one's, else the active one's ("" with none).</summary>
    internal static string DesignFileName(void* file) { return new string(dgnFileObj_wGetName(file)); }
}

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        // ---- reference iterators: the attachments of the active model, in the order they were attached
        static readonly Dictionary<IntPtr, KeyValuePair<IntPtr, int>> s_modelRefIterators = new Dictionary<IntPtr, KeyValuePair<IntPtr, int>>();
        /// <summary>
        /// The iteratorType and depth arguments are ignored. Only the direct attachments of the
        /// active model are listed, and any other model ref lists none. The host, by contrast,
        /// iterates according to the type flags and follows nested attachments down to the given
        /// depth.
        /// </summary>
        internal static int mdlModelRefIterator_create(modelRefIterator** iterator, void* modelRef, int iteratorType, int depth)
        {
            if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator, (IntPtr)modelRef, iteratorType, depth);
            *iterator = (modelRefIterator*)Marshal.AllocHGlobal(8);
            s_modelRefIterators[(IntPtr)(*iterator)] = new KeyValuePair<IntPtr, int>((IntPtr)modelRef, -1);
            return 0;
        }
        internal static Bentley.Ustn.DgnModelRef* mdlModelRefIterator_getNext(modelRefIterator* iterator)
        {
            if (null != global::Module1.Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator);
            KeyValuePair<IntPtr, int> at = s_modelRefIterators[(IntPtr)iterator];
            s_modelRefIterators[(IntPtr)iterator] = new KeyValuePair<IntPtr, int>(at.Key, at.Value + 1);
            return mdlModelRefIterator_getCurrent(iterator);
        }
        internal static Bentley.Ustn.DgnModelRef* mdlModelRefIterator_getCurrent(modelRefIterator* iterator)
        {
            if (null != global::Module1.Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator);
            KeyValuePair<IntPtr, int> at = s_modelRefIterators[(IntPtr)iterator];
            List<IntPtr> references = at.Key == (IntPtr)global::Module1.mdlModelRef_getActive() ? global::Module1.References : new List<IntPtr>();
            return at.Value >= 0 && at.Value < references.Count ? (Bentley.Ustn.DgnModelRef*)references[at.Value] : null;
        }
        internal static void mdlModelRefIterator_free(modelRefIterator** iterator)
        {
            if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator); return; }
            s_modelRefIterators.Remove((IntPtr)(*iterator));
            Marshal.FreeHGlobal((IntPtr)(*iterator));
            *iterator = null;
        }
    }
}
