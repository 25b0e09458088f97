/*
 * Table scans and document property access go to native code through NativeMethods, using the
 * m_dgnFileObj handle. Each scan gets an iterator and passes it to AddTableEntries, which copies
 * every item into a TableContext in the chosen list.
 */
using System;
using System.Collections;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Reading the design file's named tables (levels, text styles, line styles, dimension styles, shared
    /// cell definitions) into the lists DgnFileObject serves, and its document properties.
    /// </summary>
    public partial class DgnFileObject
    {
        unsafe private void ScanTable(DgnIndexTable table)
        {
            ArrayList target;
            // Level, text style and line style each have their own list; every other table kind,
            // dimension styles included, lands in m_dimstyleArray.
            switch (table)
            {
                case DgnIndexTable.Level: target = m_levelArray; break;
                case DgnIndexTable.Textstyle: target = m_textstyleArray; break;
                case DgnIndexTable.Linestyle: target = m_linestyleArray; break;
                default: target = m_dimstyleArray; break;
            }
            AddTableEntries(target, NativeMethods.dgnFileObj_createIndexIterator(m_dgnFileObj, table));
        }

        unsafe private void ScanSharedCellDefs()
        {
            AddTableEntries(m_sharedcelldefArray, NativeMethods.dgnFileObj_createSharedCellDefIterator(m_dgnFileObj));
        }

        unsafe private static void AddTableEntries(ArrayList target, DgnIndexIterator* iterator)
        {
            // getNext returns null once the items run out, which ends the loop; each item is
            // copied into managed strings before the next call.
            for (DgnIndexItem* item = NativeMethods.dgnIndexIterator_getNext(iterator); null != item; item = NativeMethods.dgnIndexIterator_getNext(iterator))
            {
                TableContext context = new TableContext();
                context.name = new string(NativeMethods.dgnIndexItem_getName(item));
                context.description = new string(NativeMethods.dgnIndexItem_getDescription(item));
                context.elementId = (long)NativeMethods.dgnIndexItem_getElementId(item);
                target.Add(context);
            }
            // The iterator is freed once all items have been read.
            NativeMethods.dgnIndexIterator_free(iterator);
        }

        unsafe private string getDocumentStringProperty(DocumentProperty property, DocumentPropertySet propertySet)
        {
            return NativeMethods.dgnFileObj_getDocumentProperty(m_dgnFileObj, property, propertySet);
        }

        unsafe private void saveDocumentStringProperty(DocumentProperty property, DocumentPropertySet propertySet, string value)
        {
            NativeMethods.dgnFileObj_saveDocumentProperty(m_dgnFileObj, property, propertySet, value);
        }

        unsafe private DateTime getDocumentDateTimeProperty(DocumentProperty property)
        {
            string text = NativeMethods.dgnFileObj_getDocumentProperty(m_dgnFileObj, property, DocumentPropertySet.SummaryInformation);
            // Null or empty text gives DateTime.MinValue; other text is parsed with the invariant
            // culture, so the machine's culture does not change the result.
            return string.IsNullOrEmpty(text) ? DateTime.MinValue : DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Forwards to freeDgnFile.
        /// </summary>
        private void freeDgnFileGC()
        {
            this.freeDgnFile();
        }
    }
}
