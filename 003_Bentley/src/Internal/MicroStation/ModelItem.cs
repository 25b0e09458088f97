/*
 * Wraps a native model index item pointer and reads its model ID, extended model type and cell
 * type through mdlModelItem calls on each access. The class never frees the pointer, so the native
 * item must outlive the wrapper.
 */
namespace Bentley.Internal.MicroStation
{
    using System;

    public class ModelItem
    {
        private unsafe DgnIndexItem* m_modelItem;

        public unsafe ModelItem(IntPtr modelItem)
        {
            this.m_modelItem = (DgnIndexItem*) modelItem.ToPointer();
        }

        internal unsafe ModelItem(DgnIndexItem* modelItem)
        {
            this.m_modelItem = modelItem;
        }

        public unsafe int ModelID =>
            Module1.mdlModelItem_getModelID(this.m_modelItem);

        /// <summary>
        /// Casts the native value to ModelReference.ModelTypeExtended by number.
        /// </summary>
        public unsafe ModelReference.ModelTypeExtended ModelTypeExtended =>
            (ModelReference.ModelTypeExtended) Module1.mdlModelItem_getExtendedModelType(this.m_modelItem);

        public unsafe int CellType =>
            Module1.mdlModelItem_getCellType(this.m_modelItem);
    }
}
