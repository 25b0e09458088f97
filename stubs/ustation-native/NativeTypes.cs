// Stand-in for the CAD host's native core: the native structs that 003 reaches through pointers.
// Opaque handles are empty; records carry only the fields 003 reads or writes.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct mdlDesc { public fixed sbyte taskId[16]; public int id; }
public struct command { public int cmdClass; public int cmdNumber; }
public unsafe struct mdlChildTerminated { public int exitReason; public int exitStatus; public sbyte* taskIdP; }
public unsafe struct changeTrackInfo { public int changeType; public int processNum; public short functionName; public int groupID; }
public unsafe struct msElementDescrH { public Bentley.IElementRef* elementRef; public Bentley.Ustn.DgnModelRef* dgnModelRef; }
public unsafe struct msElementDescr
{
    public msElementDescrH h;
    public long ElementID;
    public uint ComponentPtr;
    public msElementDescr* EhdrP;
    public short ehdrFlags;
    public int IsHeader;
}
public struct referenceFile { public ulong parentElementId; }

public struct CacheElem { }
public struct XAttributeHandle { }
public struct LevelIterator { }
public struct guidialog { }
public struct mswindow { }
public struct DItem_WinFormsControl { }
public struct dialogitemmessage { }
public struct guimanagedglobals { }
public struct sheetDef { }
public struct _point2d { public int x; public int y; }
public struct _bsiRect { }
public struct ee { } internal struct eg { } internal struct ej { } internal struct it { } internal struct iu { }
public struct ha { } internal struct hd { } internal struct he { } internal struct hf { } internal struct hg { }
/// <summary>
/// These enums declare no members, so here a value can come only from a cast number, while the
/// host's own enums of these names define named values.
/// </summary>
public enum dockposition { }
public enum ProcessChangesWhen { }
public enum DgnSaveReasons { }
public enum DgnFileChangesFlag { }
public enum CHANGE_TRACK_Action { }
public enum CHANGE_TRACK_Source { }
public enum SelectionSetAction { }
public enum ElementRefType { cacheBased = 1 }
public enum DgnFileRightsMask { }

namespace Bentley.Ustn
{
    public struct DgnModelRef { }
    public struct GradientSettings { public GradientSymb gradient; }
    public struct MSIndexConnection { }
    public struct MSIndexQueryBuilder { }
    public struct MSIndexQueryResults { }
    public struct VADEditingContext { }
}

namespace Bentley.Ustn.Element
{
    public unsafe struct ElemHandle { public Bentley.IElementRef* ElementRef; public Bentley.Ustn.DgnModelRef* ModelRef; }
    public unsafe struct EditElemDescr { public DisplayHandler* DisplayHandlerP; public msElementDescr* HeaderElementDescrP; }
    public unsafe struct EditElemHandle
    {
        // ElementRef and ModelRef lead, as in ElemHandle: the wrappers read an edit handle as an ElemHandle.
        public Bentley.IElementRef* ElementRef;
        public Bentley.Ustn.DgnModelRef* ModelRef;
        public EditElemDescr* ElementDescrPP;
        /// <summary>Adds the edited (new) element to its model, which takes over the descriptor.</summary>
        public int AddElementToModel() { fixed (EditElemHandle* self = &this) return Module1.AddElementToModel(self); }
    }
    public unsafe struct DisplayHandler
    {
        public static void CreateInEditHandle(EditElemHandle* handle, Bentley.IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            Module1.CreateInEditHandle(handle, elemRef, modelRef);
        }
        public int RewriteElementH(EditElemHandle* handle, bool write) { return Module1.RewriteElement(handle); }
    }
}

namespace Bentley.Ustn.Text
{
    public struct ITextStyleEventHandler { }
    public enum TextStyleEventType { }
}

namespace Bentley.Interop
{
    /// <summary>A string copied to native memory for the length of a call (null stays null).</summary>
    public unsafe struct ScopedString : System.IDisposable
    {
        System.IntPtr m_uni;
        public ScopedString(string text) { m_uni = null == text ? System.IntPtr.Zero : System.Runtime.InteropServices.Marshal.StringToHGlobalUni(text); }
        public static implicit operator ScopedString(string text) { return new ScopedString(text); }
        public static bool operator ==(ScopedString a, ScopedString b) { return a.m_uni == b.m_uni; }
        public static bool operator !=(ScopedString a, ScopedString b) { return a.m_uni != b.m_uni; }
        public override bool Equals(object other) { return other is ScopedString && this == (ScopedString)other; }
        public override int GetHashCode() { return m_uni.GetHashCode(); }
        public char* Uni() { return (char*)m_uni; }
        public void Dispose() { System.Runtime.InteropServices.Marshal.FreeHGlobal(m_uni); m_uni = System.IntPtr.Zero; }
    }
}

namespace Bentley
{
    public struct WString { }
}

// ---- element records (layouts the managed side declares only as members)
public struct Headers { public DisplayHeader dhdr; }
public struct DisplayHeader { public DisplayProperties props; }
public struct DisplayProperties { public DisplayPropertyBits b; }
/// <summary>The display property bits the cell functions read: snappable (s) and relative (r).</summary>
public struct DisplayPropertyBits { public ushort s, r; }
public struct Arc2d { } public struct Arc3d { } public struct Cell_2d { } public struct Cell_3d { }
public struct Ellipse2d { } public struct Ellipse3d { } public struct Cone3d { }
public struct Line_2d { } public struct Line_3d { } public struct LineString2d { } public struct LineString3d { }
public struct viewflags { }
public struct rgbColorDef { public byte red; public byte green; public byte blue; }
public static class FixedBuffers
{
    public unsafe struct ElementBytes { public fixed byte data[256]; }
    public unsafe struct MultilineReservedBytes { public fixed byte data[8]; }
    public unsafe struct Quaternion { public fixed double data[4]; }
    public unsafe struct TagValue { public fixed byte data[8]; }
    public unsafe struct TextChars { public fixed byte data[256]; }
}
public enum ResultMessageDestination { NONE = 0 }
[Flags] public enum ColorSupport { ColorSupportIndexed = 1, ColorSupportRGB = 2, ColorSupportColorBook = 4, ColorSupportGradientFill = 8, ColorSupportBackgroundIndex = 16, ColorSupportUseLastIndex = 32 }
public enum ColorSource { ColorSourceElement = 0 }
public enum ColorType { ColorTypeIndexed = 0, ColorTypeRGB = 1, ColorTypeColorBook = 2, ColorTypeGradientFill = 3, ColorTypeGrayscale = 4 }

namespace PInvoke.UstnComplex
{
    public struct patternParams { }
}

namespace PInvoke.UstnGeometryCore
{
    public struct DPoint3d { public double x, y, z; }
}

namespace Bentley
{
    public struct DgnCache { }
}
public struct RevisionInfoVector { }
namespace Bentley
{
    public unsafe partial struct DgnFile
    {
        internal static char* FILENAML(DgnFile* file) { return (char*)file; }
    }
    public struct IElementRef { }
}
public struct DgnIndexIterator { }
public struct DgnIndexItem { }
public enum TextStyleProperty { OrientationASCII = 0 }
public enum TextStylePropertyMask { Underline = 1, Vertical = 2, Fraction = 3 }
public partial struct ActiveSettings { }
namespace Bentley.Bstdcxx
{
    public struct NativeRecord86 { }
}
