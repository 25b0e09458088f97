// Stand-in for the CAD host's native core: the functions the older-generation wrappers reach as
// NativeMethods.X (design file objects, model iterators, named tables, document properties).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public enum DocumentProperty { Author, Comments, Company, CreateDate, CustomerName, Editor, Keywords, LastSavedBy, Manager, NumberOfSessions, PlotDate, SaveDate, Subject, Title }
public enum DocumentPropertySet { SummaryInformation, DocumentSummaryInformation }
public enum DgnIndexTable { Level, Textstyle, Linestyle, Dimstyle }

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        static readonly Dictionary<string, string> s_documentProperties = new Dictionary<string, string>();

        internal static Bentley.DgnFile* mdlModelRef_getDgnFile(void* modelRef) { return global::Module1.mdlModelRef_getDgnFile(modelRef); }
        internal static Bentley.DgnFile* mdlDgnFileObj_getMasterFile() { return global::Module1.dgnFileObj_getActive(); }
        internal static void msDgnFile_release(void* file) { }
        internal static char* dgnFileObj_wGetName(void* file) { return global::Module1.dgnFileObj_wGetName(file); }
        internal static char* dgnFileObj_getHistoryRevision(void* file) { return null; }
        internal static int mdlDgnFileObj_checkRights(void* file, uint rightsMask, MessageDestination destination) { return 0; }

        // The design file has one model; a model iterator gives its one index item, then none.
        internal static DgnIndexIterator* mdlModelIterator_create(void* file) { return NewIterator(1); }
        internal static DgnIndexIterator* mdlModelIterator_createConstant(void* file) { return NewIterator(1); }

        internal static void mdlModelIterator_free(void* iterator) { Marshal.FreeHGlobal((IntPtr)iterator); }
        internal static void mdlModelIterator_setAcceptCellsOnly(void* iterator, int cellsOnly) { }
        internal static DgnIndexItem* mdlModelIterator_getFirst(void* iterator) { return dgnIndexIterator_getNext(iterator); }
        internal static DgnIndexItem* mdlModelIterator_getNext(void* iterator) { return dgnIndexIterator_getNext(iterator); }
        internal static DgnIndexItem* mdlModelIterator_getCurrent(void* iterator) { return (DgnIndexItem*)iterator; }

        // Named tables of the stand-in design file are empty.
        internal static DgnIndexIterator* dgnFileObj_createIndexIterator(void* file, DgnIndexTable table) { return NewIterator(0); }
        internal static DgnIndexIterator* dgnFileObj_createSharedCellDefIterator(void* file) { return NewIterator(0); }
        internal static DgnIndexItem* dgnIndexIterator_getNext(void* iterator)
        {
            int* left = (int*)iterator;
            if (0 == *left)
                return null;
            --*left;
            return (DgnIndexItem*)iterator;
        }
        internal static void dgnIndexIterator_free(void* iterator) { Marshal.FreeHGlobal((IntPtr)iterator); }
        static char* s_empty = (char*)Marshal.StringToHGlobalUni("");
        internal static char* dgnIndexItem_getName(void* item) { return s_empty; }
        internal static char* dgnIndexItem_getDescription(void* item) { return s_empty; }
        internal static ulong dgnIndexItem_getElementId(void* item) { return 0; }

        static DgnIndexIterator* NewIterator(int count)
        {
            int* p = (int*)Marshal.AllocHGlobal(8);
            *p = count;
            return (DgnIndexIterator*)p;
        }

        internal static string dgnFileObj_getDocumentProperty(void* file, DocumentProperty property, DocumentPropertySet set)
        {
            string value;
            return s_documentProperties.TryGetValue(property.ToString(), out value) ? value : "";
        }

        internal static void dgnFileObj_saveDocumentProperty(void* file, DocumentProperty property, DocumentPropertySet set, string value)
        {
            s_documentProperties[property.ToString()] = value;
        }
    }
}
