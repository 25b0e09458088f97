// Stand-in for the CAD host's native core: the functions the older-generation wrappers reach as
// NativeMethods.X (design file objects, model iterators, named tables, document properties of each design file).
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public enum DocumentProperty { Author, Comments, Company, CreateDate, CustomerName, Editor, Keywords, LastSavedBy, Manager, NumberOfSessions, PlotDate, SaveDate, Subject, Title }
public enum DocumentPropertySet { SummaryInformation, DocumentSummaryInformation }
public enum DgnIndexTable { Level, Textstyle, Linestyle, Dimstyle }

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        // document properties, per design file (by name)
        static readonly Dictionary<string, Dictionary<string, string>> s_documentProperties = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        internal static Bentley.DgnFile* mdlModelRef_getDgnFile(void* modelRef) { return global::Module1.mdlModelRef_getDgnFile(modelRef); }
        internal static Bentley.DgnFile* mdlDgnFileObj_getMasterFile() { return global::Module1.dgnFileObj_getActive(); }
        /// <summary>
        /// Does nothing in this stub, so the file object stays as it was; the host releases the
        /// caller's reference to the design file here.
        /// </summary>
        internal static void msDgnFile_release(void* file) { }
        internal static char* dgnFileObj_wGetName(void* file) { return global::Module1.dgnFileObj_wGetName(file); }
        internal static char* dgnFileObj_getHistoryRevision(void* file) { string number = global::Module1.DesignHistoryRevision(file); return null == number ? null : (char*)Marshal.StringToHGlobalUni(number); }
        /// <summary>
        /// Returns 0 for every file and rights mask and sends no message to the destination, unlike
        /// the host, which returns 0 only when the file grants the rights asked for.
        /// </summary>
        internal static int mdlDgnFileObj_checkRights(void* file, uint rightsMask, MessageDestination destination) { return 0; }

        // The design file has one model; a model iterator gives its one index item, then none.
        internal static DgnIndexIterator* mdlModelIterator_create(void* file) { return NewIterator(1); }
        internal static DgnIndexIterator* mdlModelIterator_createConstant(void* file) { return NewIterator(1); }

        internal static void mdlModelIterator_free(void* iterator) { Marshal.FreeHGlobal((IntPtr)iterator); }
        /// <summary>
        /// The cellsOnly flag is ignored here, so the iterator still gives its one model, whereas
        /// the host then skips models that cannot be placed as cells.
        /// </summary>
        internal static void mdlModelIterator_setAcceptCellsOnly(void* iterator, int cellsOnly) { }
        internal static DgnIndexItem* mdlModelIterator_getFirst(void* iterator) { return dgnIndexIterator_getNext(iterator); }
        internal static DgnIndexItem* mdlModelIterator_getNext(void* iterator) { return dgnIndexIterator_getNext(iterator); }
        internal static DgnIndexItem* mdlModelIterator_getCurrent(void* iterator) { return (DgnIndexItem*)iterator; }

        // Named tables: the design file's levels and named line styles (name, description, element id); no text
        // styles, dimension styles or shared cell definitions. A table iterator is its own item.
        static readonly Dictionary<IntPtr, Queue<object[]>> s_tableIterators = new Dictionary<IntPtr, Queue<object[]>>();
        static readonly Dictionary<IntPtr, object[]> s_tableItems = new Dictionary<IntPtr, object[]>();
        internal static DgnIndexIterator* dgnFileObj_createIndexIterator(void* file, DgnIndexTable table)
        {
            if (null != global::Module1.Remote) return (DgnIndexIterator*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file, table);
            DgnIndexIterator* iterator = NewIterator(0);
            s_tableIterators[(IntPtr)iterator] = new Queue<object[]>(global::Module1.TableEntries(table));
            return iterator;
        }
        internal static DgnIndexIterator* dgnFileObj_createSharedCellDefIterator(void* file) { return NewIterator(0); }
        internal static DgnIndexItem* dgnIndexIterator_getNext(void* iterator)
        {
            if (null != global::Module1.Remote) return (DgnIndexItem*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator);
            Queue<object[]> entries;
            if (s_tableIterators.TryGetValue((IntPtr)iterator, out entries))
            {
                if (0 == entries.Count)
                    return null;
                s_tableItems[(IntPtr)iterator] = entries.Dequeue();
                return (DgnIndexItem*)iterator;
            }
            int* left = (int*)iterator;
            if (0 == *left)
                return null;
            --*left;
            return (DgnIndexItem*)iterator;
        }
        internal static void dgnIndexIterator_free(void* iterator)
        {
            if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator); return; }
            s_tableIterators.Remove((IntPtr)iterator);
            s_tableItems.Remove((IntPtr)iterator);
            Marshal.FreeHGlobal((IntPtr)iterator);
        }
        static char* s_empty = (char*)Marshal.StringToHGlobalUni("");
        static object[] Item(void* item) { if (null != global::Module1.Remote) return (object[])global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)item); object[] entry; return s_tableItems.TryGetValue((IntPtr)item, out entry) ? entry : null; }
        internal static char* dgnIndexItem_getName(void* item) { if (null != global::Module1.Remote) return (char*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)item); object[] e = Item(item); return null == e ? s_empty : (char*)Marshal.StringToHGlobalUni((string)e[0]); }
        internal static char* dgnIndexItem_getDescription(void* item) { if (null != global::Module1.Remote) return (char*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)item); object[] e = Item(item); return null == e ? s_empty : (char*)Marshal.StringToHGlobalUni((string)e[1]); }
        internal static ulong dgnIndexItem_getElementId(void* item) { if (null != global::Module1.Remote) return (ulong)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)item); object[] e = Item(item); return null == e ? 0 : (ulong)e[2]; }

        static DgnIndexIterator* NewIterator(int count)
        {
            int* p = (int*)Marshal.AllocHGlobal(8);
            *p = count;
            return (DgnIndexIterator*)p;
        }

        internal static string dgnFileObj_getDocumentProperty(void* file, DocumentProperty property, DocumentPropertySet set)
        {
            if (null != global::Module1.Remote) return (string)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file, property, set);
            Dictionary<string, string> properties;
            string value;
            return s_documentProperties.TryGetValue(global::Module1.DesignFileName(file), out properties) && properties.TryGetValue(property.ToString(), out value) ? value : "";
        }

        internal static void dgnFileObj_saveDocumentProperty(void* file, DocumentProperty property, DocumentPropertySet set, string value)
        {
            if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file, property, set, value); return; }
            string name = global::Module1.DesignFileName(file);
            if (!s_documentProperties.ContainsKey(name))
                s_documentProperties[name] = new Dictionary<string, string>();
            s_documentProperties[name][property.ToString()] = value;
        }
    }
}
