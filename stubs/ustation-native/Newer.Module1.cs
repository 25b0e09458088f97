// Stand-in for the CAD host's native core: the native records the newer generation's callback relays
// (Module1.cs) name only through pointers, and the native helpers those relays call. Records that carry a
// managed object keep its GCHandle value in an 8-byte slot, so the handle survives on 64-bit.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial struct OpaqueHandle { long m_slot; }
public partial struct TextRange { long m_slot; }
public partial struct ListUnit { long m_slot; }
public partial struct LabelValue { long m_slot; }
public partial struct LinkWord { long m_slot; }
public partial struct DgnIndexerBasedScope { }
public enum MSInputQueuePos { INPUTQ_EOQ = 1 }

namespace msclr.interop.details { public partial struct ContextNode { long m_slot; } }

namespace std
{
    public partial struct DigitTraits { }
    public partial struct NodeQueue { long m_head; }
    public partial struct _Node_base { }
    public partial struct ClassNode { }
    public partial struct FlagNode { }
    public enum _Node_type { _N_class = 0 }
    public enum _Node_flags { _Fl_none = 0 }
    public partial struct NamedExpressionMap { }
    public partial struct KeywordMap { }
    public partial struct EntryRecord { }
    public partial struct EntryRecordBase { }
    public partial struct EntryKey { }
    public partial struct EntryValue { }
    public partial struct NodeRecord { }
    public partial struct NodeRecordBase { }
}

namespace Bentley
{
    public partial struct BeXmlNode { }
    public partial struct Point2d { }
    public partial struct WPrintfString { }
    public partial struct NativeBlock { }
    public partial struct RefCountedBase { }
    public partial struct NativeRecord01 { }
    public partial struct NativeRecord12 { }
    public partial struct NativeRecord27 { }
    public partial struct NativeRecord58 { }
}

namespace Bentley.Bstdcxx
{
    public partial struct NativeRecord80 { }
    public partial struct NativeRecord89 { }
    /// <summary>A vector of native design files (begin, end and capacity pointers over DgnFile pointers).</summary>
    public unsafe partial struct NativeRecord97 { public IntPtr* begin; public IntPtr* end; public IntPtr* capacity; }
    public partial struct NativeRecord104 { }
    public partial struct NativeRecord110 { }
}

namespace Bentley.ECN
{
    public partial struct RefCountedRecordA { }
    public partial struct RefCountedRecordB { }
    public enum SchemaMatchType { }
}

namespace Bentley.DgnPlatform
{
    public partial struct HUDMarkerTreeNode { }
    public partial struct Viewport { }
    public partial struct DisplayStyleList { }
    public partial struct SchemaInfo { }
    public partial struct DetailingSymbolStyleCollection { }
    public partial struct SheetDef { }
}

namespace Bentley.MstnPlatform
{
    public partial struct ResetData { }
    public partial struct ViewModelData { }
    public partial struct MacroEventCollector { }
    public partial struct ScopedBlockHandle { }
}

namespace Bentley.MstnPlatformNET
{
    public partial struct InteropSessionMonitor { }
    public partial struct InteropNamedBoundaryEventHandler { }
}

namespace Bentley.MstnPlatformNET.Internal
{
    public partial struct MarkupHUDMarkerCategory { }
}

namespace Bentley.MstnPlatformNET.XDataTree
{
    public partial struct ManagedKeyTipProvider { }
    public partial struct XDataTreeSessionMonitor { }
}

namespace Bentley.Internal.MstnPlatformNET
{
    public partial struct FeatureNotificationHandler { }
    public partial struct ExtractedSheetDef { }
    public partial struct CollectNamedExpressions { }
    public partial struct CollectKeywords { }
    public partial struct ExpressionEntry { }
}

internal unsafe partial class Module1
{
    static Bentley.MstnPlatform.ExternalMacrosParticipator* externalMacrosParticipator;
    // the host stand-in plays no macros, so playback is never active and no macro event is pending
    static bool macroEventFlag;
    static int pendingInputValue;
    static bool IsMacroPlaybackActive() { return false; }
    static bool IsNamedExpressionEvaluationBlocked() { return false; }

    /// <summary>Input is pending while the host's key-in queue holds any.</summary>
    static bool HasPendingInput()
    {
        lock (KeyinQueue)
            return 0 != KeyinQueue.Count;
    }

    internal static uint mdlSystem_getTicks() { return (uint)Environment.TickCount; }

    static void* AllocateBlock(ulong size) { return @new(size); }
    static void FreeBlock(void* block, ulong size) { delete(block, size); }

    /// <summary>Frees the block a context node holds (its address, 0 for none).</summary>
    static void FreeContextNode(long block)
    {
        if (0L != block)
            delete((void*)block);
    }

    /// <summary>The managed design files of a native vector of design files (each named by its native pointer).</summary>
    static System.Collections.Generic.IEnumerable<Bentley.DgnPlatformNET.DgnFile> ToDgnFileList(Bentley.Bstdcxx.NativeRecord97* vector)
    {
        var files = new System.Collections.Generic.List<Bentley.DgnPlatformNET.DgnFile>();
        for (IntPtr* file = vector->begin; file < vector->end; file++)
            files.Add(Bentley.DgnPlatformNET.DgnFile.GetDgnFile(*file));
        return files;
    }

    /// <summary>A native wide string is its UTF-16 characters.</summary>
    static char* GetWideChars(Bentley.Bstdcxx.NativeRecord80* text) { return (char*)text; }

    /// <summary>The descriptions of each on-screen marker node, joined by their delimiters.</summary>
    internal static readonly Dictionary<IntPtr, string> HudMarkerDescriptions = new Dictionary<IntPtr, string>();
    static void AppendHudMarkerDescription(Bentley.DgnPlatform.HUDMarkerTreeNode* node, Bentley.WString* description, char* delimiter)
    {
        string text;
        HudMarkerDescriptions[(IntPtr)node] = HudMarkerDescriptions.TryGetValue((IntPtr)node, out text) && 0 != text.Length
            ? text + new string(delimiter) + new string((char*)description)
            : new string((char*)description);
    }
    static void InitHudMarkerCategoryBase(Bentley.DgnPlatform.HUDMarkerCategory* category) { HudMarkerDescriptions.Remove((IntPtr)category); }

    static Bentley.MstnPlatform.ExternalMacrosParticipator* ConstructExternalMacrosParticipator(Bentley.MstnPlatform.ExternalMacrosParticipator* p)
    {
        *p = default(Bentley.MstnPlatform.ExternalMacrosParticipator);
        return p;
    }
    static Bentley.DgnIndexer.MstnIndexQueryHandler* ConstructMstnIndexQueryHandler(Bentley.DgnIndexer.MstnIndexQueryHandler* p)
    {
        *p = new Bentley.DgnIndexer.MstnIndexQueryHandler();
        return p;
    }
    static Bentley.MstnPlatform.ResetData* ConstructResetData(Bentley.MstnPlatform.ResetData* p) { return p; }

    // A node of a native node queue: the next node's address (0 ends the chain), then its type and flags.
    static std.ClassNode* ConstructClassNode(std.ClassNode* p, std._Node_type type, std._Node_flags flags)
    {
        *(long*)p = 0L;
        *(int*)((byte*)p + 8) = (int)type;
        *(int*)((byte*)p + 12) = (int)flags;
        return p;
    }
    static std.FlagNode* ConstructFlagNode(std.FlagNode* p, std._Node_flags flags)
    {
        *(long*)p = 0L;
        *(int*)((byte*)p + 8) = -1;
        *(int*)((byte*)p + 12) = (int)flags;
        return p;
    }
    /// <summary>Appends the node at the end of the queue's chain (a null node, left by a failed allocation, is skipped).</summary>
    static void AppendQueueNode(std.NodeQueue* queue, std._Node_base* node)
    {
        if (null == node)
            return;
        long* link = (long*)queue;
        while (0L != *link)
            link = (long*)*link;
        *link = (long)node;
    }
    /// <summary>Deletes the nodes of a chain from its head up to (not including) the stop node.</summary>
    static void DeleteNodeChain(long head, long stop)
    {
        while (0L != head && stop != head)
        {
            long next = *(long*)head;
            delete((void*)head);
            head = next;
        }
    }

    // records the stand-in keeps no state in: nothing to initialize, destroy or release
    static void DestroyHandlerRecord(Bentley.NativeRecord01* p) { }
    static void DestroyDisplayStyleRecords(Bentley.Bstdcxx.NativeRecord89* p) { }
    static void ReleaseRefCounted(Bentley.RefCountedBase* p) { }
    static void DestroySheetDef(Bentley.DgnPlatform.SheetDef* p) { }
    static void DestroyNamedExpressionMap(std.NamedExpressionMap* p) { }
    static void DestroyKeywordMap(std.KeywordMap* p) { }
    static void InitStdEntryBase(std.EntryRecordBase* p, std.EntryKey* key, std.EntryValue* value) { }
    static void ReleaseStdNodeBase(std.NodeRecordBase* p) { }
    static void DestroyExpressionEntryMembers(Bentley.Internal.MstnPlatformNET.ExpressionEntry* p) { }
    static void DestroyEntryRecord(Bentley.NativeRecord27* p) { }
    static void DestroyStyleCollection(Bentley.NativeRecord12* p) { }
    static void DestroyBstdFaMembers(Bentley.Bstdcxx.NativeRecord110* p) { }
    static void DestroyBstdPvMembers(Bentley.Bstdcxx.NativeRecord104* p) { }
    static void DestroyNativeBlock(Bentley.NativeBlock* p) { }
    static void DestroyWString(Bentley.WString* p) { }

    /// <summary>Reads key-in data from an XML node (the stand-in's nodes carry none): an error without a node.</summary>
    static Bentley.BentleyStatus ParseKeyinDataXml(Bentley.MstnPlatform.KeyinData* data, Bentley.BeXmlNode* node)
    {
        return null == node ? Bentley.BentleyStatus.ERROR : Bentley.BentleyStatus.SUCCESS;
    }

    // the host stand-in's input queue carries key-ins only, and it opens no modal dialogs during playback
    static void mdlInput_sendSynchronizedReset(MSInputQueuePos position, long argument) { }
    static void mdlDialog_callModalOpenHandler(char* windowTitle) { }
}
