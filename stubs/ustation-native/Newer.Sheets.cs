// Stand-in for the CAD host's native core: the sheet functions the newer generation's sheet definition
// calls. The host's one model is a sheet (it has a sheet cell header) when its model type is Sheet.
internal static unsafe class SheetApi
{
    internal static bool HasSheetCellHeader(Bentley.DgnPlatform.DgnModel* model)
    {
        return DgnModelType.Sheet == (DgnModelType)Module1.mdlModelRef_getModelType(model);
    }
}
