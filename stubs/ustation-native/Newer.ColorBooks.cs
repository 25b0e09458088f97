// Stand-in for the CAD host's native core: the colour book list the newer generation's colour book enumerator walks,
// over the same list models and colour books as the older generation's (Older.Lists.cs).
namespace Bentley.DgnPlatform
{
    public partial struct ColorBookList { }
}
namespace Bentley.MstnPlatform
{
    public partial struct ListModel { }
}

internal unsafe partial class Module1
{
    /// <summary>Builds the list of the host's colour books in the block.</summary>
    internal static Bentley.DgnPlatform.ColorBookList* colorBookList_construct(Bentley.DgnPlatform.ColorBookList* list) { return (Bentley.DgnPlatform.ColorBookList*)colorBookList_construct((ColorBookList*)list); }
    /// <summary>The list model of the colour book list (one row per book, its name in cell 0).</summary>
    internal static Bentley.MstnPlatform.ListModel* colorBookList_getListModel(Bentley.DgnPlatform.ColorBookList* list) { return (Bentley.MstnPlatform.ListModel*)colorBookList_getListModel((ColorBookList*)list); }
    /// <summary>Destroys the colour book list; frees its block when asked.</summary>
    internal static void colorBookList_destroy(Bentley.DgnPlatform.ColorBookList* list, int free) { colorBookList_destroy((ColorBookList*)list, free); }

    internal static int mdlListModel_getRowIndex(Bentley.MstnPlatform.ListModel* model, Bentley.MstnPlatform.ListRow* row) { return mdlListModel_getRowIndex((listModel*)model, (listRow*)row); }
    internal static int mdlListModel_getRowCount(Bentley.MstnPlatform.ListModel* model) { return mdlListModel_getRowCount((listModel*)model); }
    internal static Bentley.MstnPlatform.ListRow* mdlListModel_getNextRow(Bentley.MstnPlatform.ListModel* model, Bentley.MstnPlatform.ListRow* row) { return (Bentley.MstnPlatform.ListRow*)mdlListModel_getNextRow((listModel*)model, (listRow*)row); }
}
