// Stand-in for the CAD host's native core: the native structs and functions that the newer generation's
// Module1 glue (003_Bentley/src/Module1.cs) reaches through pointers.
using System;
using System.Runtime.InteropServices;

public struct ListUnit { }
public struct LinkWord { }
public struct OpaqueHandle { }
public struct DgnIndexerBasedScope { }
public struct TextRange { }
public struct LabelValue { }
public struct Command { }
public enum MSInputQueuePos { INPUTQ_HEAD = 0, INPUTQ_EOQ = 1 }

internal unsafe partial class Module1
{
    // ---- native memory: blocks, constructors and destructors of records the managed layer only passes along
    static Bentley.MstnPlatform.ExternalMacrosParticipator* externalMacrosParticipator;
    internal static void* AllocateBlock(ulong size) { return @new(size); }
    internal static void FreeBlock(void* p, ulong size) { delete(p, size); }
    internal static void FreeContextNode(long node) { if (0 != node) Marshal.FreeHGlobal((IntPtr)node); }
    internal static Bentley.MstnPlatform.ExternalMacrosParticipator* ConstructExternalMacrosParticipator(Bentley.MstnPlatform.ExternalMacrosParticipator* p) { return p; }
    internal static Bentley.DgnIndexer.MstnIndexQueryHandler* ConstructMstnIndexQueryHandler(Bentley.DgnIndexer.MstnIndexQueryHandler* p) { return p; }
    internal static Bentley.MstnPlatform.ResetData* ConstructResetData(Bentley.MstnPlatform.ResetData* p) { return p; }
    internal static std.ClassNode* ConstructClassNode(std.ClassNode* p, std._Node_type type, std._Node_flags flags) { *(long*)p = 0L; return p; }
    internal static std.FlagNode* ConstructFlagNode(std.FlagNode* p, std._Node_flags flags) { *(long*)p = 0L; return p; }
    internal static void DestroyHandlerRecord(Bentley.NativeRecord01* d) { }
    internal static void DestroyDisplayStyleRecords(Bentley.Bstdcxx.NativeRecord89* d) { }
    internal static void ReleaseRefCounted(Bentley.RefCountedBase* d) { }
    internal static void DestroySheetDef(Bentley.DgnPlatform.SheetDef* d) { }
    internal static void DestroyNamedExpressionMap(std.NamedExpressionMap* d) { }
    internal static void DestroyKeywordMap(std.KeywordMap* d) { }
    internal static void InitStdEntryBase(std.EntryRecordBase* d, std.EntryKey* key, std.EntryValue* value) { }
    internal static void ReleaseStdNodeBase(std.NodeRecordBase* d) { }
    internal static void DestroyExpressionEntryMembers(Bentley.Internal.MstnPlatformNET.ExpressionEntry* d) { }
    internal static void DestroyEntryRecord(Bentley.NativeRecord27* d) { }
    internal static void DestroyStyleCollection(Bentley.NativeRecord12* d) { }
    internal static void DestroyBstdFaMembers(Bentley.Bstdcxx.NativeRecord110* d) { }
    internal static void DestroyBstdPvMembers(Bentley.Bstdcxx.NativeRecord104* d) { }
    internal static void DestroyWString(Bentley.WString* d) { }
    internal static void DestroyNativeBlock(Bentley.NativeBlock* d) { }
    internal static void AppendHudMarkerDescription(Bentley.DgnPlatform.HUDMarkerTreeNode* node, Bentley.WString* description, char* delimiter) { }
    internal static void InitHudMarkerCategoryBase(Bentley.DgnPlatform.HUDMarkerCategory* d) { }

    // ---- a node queue: the head in the first eight bytes, each node's next in its first eight bytes
    internal static void DeleteNodeChain(long head, long stop)
    {
        while (0 != head && head != stop)
        {
            long next = *(long*)head;
            Marshal.FreeHGlobal((IntPtr)head);
            head = next;
        }
    }
    internal static void AppendQueueNode(std.NodeQueue* queue, std._Node_base* node)
    {
        if (null == node)
            return;
        long* link = (long*)queue;
        while (0 != *link)
            link = (long*)*link;
        *link = (long)node;
    }

    // ---- strings and file vectors (a WString points at its characters; a file vector holds its begin and end)
    internal static char* GetWideChars(Bentley.Bstdcxx.NativeRecord80* s) { return (char*)s; }
    internal static System.Collections.Generic.IEnumerable<Bentley.DgnPlatformNET.DgnFile> ToDgnFileList(Bentley.Bstdcxx.NativeRecord97* vector)
    {
        var files = new System.Collections.Generic.List<Bentley.DgnPlatformNET.DgnFile>();
        for (IntPtr* file = vector->begin; file < vector->end; file++)
            files.Add(Bentley.DgnPlatformNET.DgnFile.GetDgnFile(*file));
        return files;
    }

    // ---- input, macros, dialogs
    static bool macroEventFlag;
    static int pendingInputValue;
    internal static bool HasPendingInput() { return false; }
    internal static bool IsMacroPlaybackActive() { return false; }
    internal static void mdlDialog_callModalOpenHandler(char* windowTitle) { }
    internal static uint mdlSystem_getTicks() { return (uint)Environment.TickCount; }
    internal static int mdlInput_sendSynchronizedReset(MSInputQueuePos pos, long userData) { return 0; }
    internal static bool IsNamedExpressionEvaluationBlocked() { return false; }
    internal static Bentley.BentleyStatus ParseKeyinDataXml(Bentley.MstnPlatform.KeyinData* d, Bentley.BeXmlNode* parent) { return Bentley.BentleyStatus.ERROR; }
}

namespace msclr.interop.details { public struct ContextNode { } }

namespace Bentley
{
    public struct BeXmlNode { }
    public struct WPrintfString { }
    public struct Point2d { }
    public struct NativeBlock { }
    public struct RefCountedBase { }
    public struct NativeRecord01 { }
    public struct NativeRecord12 { }
    public struct NativeRecord27 { }
    public struct NativeRecord58 { }
}

namespace Bentley.Bstdcxx
{
    public struct NativeRecord80 { }
    public struct NativeRecord89 { }
    public unsafe struct NativeRecord97 { public System.IntPtr* begin; public System.IntPtr* end; }
    public struct NativeRecord104 { }
    public struct NativeRecord110 { }
}

namespace Bentley.ECN
{
    public struct RefCountedRecordA { }
    public struct RefCountedRecordB { }
    public enum SchemaMatchType { Identical = 0, Exact = 1, LatestCompatible = 2, Latest = 3 }
}

namespace Bentley.DgnPlatform
{
    public struct Viewport { }
    public struct SchemaInfo { }
    public struct DisplayStyleList { }
    public struct DetailingSymbolStyleCollection { }
    public struct HUDMarkerTreeNode { }
    public struct SheetDef { }
}

namespace Bentley.MstnPlatform
{
    public struct ResetData { }
    public struct ViewModelData { }
    public struct ScopedBlockHandle { }
    public struct MacroEventCollector { }
}

namespace Bentley.MstnPlatformNET
{
    public struct InteropSessionMonitor { }
    public struct InteropNamedBoundaryEventHandler { }
}

namespace Bentley.MstnPlatformNET.Internal { public struct MarkupHUDMarkerCategory { } }

namespace Bentley.MstnPlatformNET.XDataTree
{
    public struct XDataTreeSessionMonitor { }
    public struct ManagedKeyTipProvider { }
}

namespace Bentley.Internal.MstnPlatformNET
{
    public struct FeatureNotificationHandler { }
    public struct ExtractedSheetDef { }
    public struct ExpressionEntry { }
    public struct CollectNamedExpressions { }
    public struct CollectKeywords { }
}

namespace std
{
    public struct NodeQueue { }
    public struct EntryRecord { }
    public struct EntryRecordBase { }
    public struct NodeRecord { }
    public struct NodeRecordBase { }
    public struct EntryKey { }
    public struct EntryValue { }
    public struct DigitTraits { }
    public struct NamedExpressionMap { }
    public struct KeywordMap { }
    public struct ClassNode { }
    public struct FlagNode { }
    public struct _Node_base { }
    public enum _Node_type { _N_class = 0 }
    public enum _Node_flags { _Fl_none = 0 }
}
