// Stand-in for the CAD host's native core: the text block engine behind Bentley.MicroStation.Text. A text block
// holds its characters (a carriage return ends a paragraph, a line feed ends a line), the run properties of each
// character, the properties of each paragraph and its own block properties. Carets are character positions.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Bentley.Ustn.Text;

public struct DisplayPath { }
public struct textEDField { }

/// <summary>The text parameters of a text element (the fields the text wrapper merges overrides into).</summary>
public struct textParamWide
{
    public uint flags, overrideflags, textStyleId, font;
    public ushort vjust;
    public double scaleScaleFactor, width, just, linespace, slant, offset, angle;
}

namespace Bentley.Ustn.Text
{
    public struct TextBlock { public enum TextBlockType { Dgn = 0, DwgMText = 1, DwgDText = 2 } }
    public struct Caret { }
    public struct Paragraph { }
    public struct RunProperties { }
    public struct TextStringProperties { }
    public struct TextBlockProperties { }
    public struct ParagraphProperties { }
    public enum MSTextError { Success = 0, Error = 1 }
    public enum LangCodePage { Unicode = 1200 }
    public enum OriginType { }
    public enum DescriptorSide { }
    public enum Justification { }
    public enum FullJustificationType { }
    public enum LineSpacingType { }
    public enum CharacterSpacingType { }
    public enum ProcessLevel { }
}

internal unsafe partial class Module1
{
    internal sealed class RunProps
    {
        public IntPtr Font;
        public bool Bold, Slant, Underline, Overline, Vertical, Italics;
        public double SlantAngle;
        public uint Color, TextStyle;
        public RunProps Copy() { return (RunProps)MemberwiseClone(); }
    }

    internal sealed class ParaProps
    {
        public int Justification, LineSpacingType = 1, FullJustification, CharacterSpacingType;
        public double LineSpacing, FirstLineIndent, ParagraphIndent, CharacterSpacing;
        public double[] TabStops = new double[0];
        public bool JustificationOverride, LineSpacingOverride, LineSpacingTypeOverride, FullJustificationOverride;
        public ParaProps Copy() { return (ParaProps)MemberwiseClone(); }
    }

    internal sealed class TextBlockData
    {
        public readonly StringBuilder Text = new StringBuilder();
        public readonly List<IntPtr> RunOf = new List<IntPtr>();
        public readonly List<IntPtr> Runs = new List<IntPtr>();
        public readonly List<ParaProps> Paragraphs = new List<ParaProps> { new ParaProps() };
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public IntPtr Cache;
        public int Dirty;

        public T Get<T>(string name) { object value; return Values.TryGetValue(name, out value) ? (T)value : default(T); }
        public int ParagraphAt(int pos)
        {
            int paragraph = 0;
            for (int i = 0; i < pos && i < Text.Length; i++)
                if ('\r' == Text[i])
                    paragraph++;
            return paragraph;
        }
    }

    static readonly Dictionary<IntPtr, TextBlockData> s_textBlocks = new Dictionary<IntPtr, TextBlockData>();
    static readonly Dictionary<IntPtr, RunProps> s_runProps = new Dictionary<IntPtr, RunProps>();
    static readonly Dictionary<IntPtr, KeyValuePair<IntPtr, int>> s_carets = new Dictionary<IntPtr, KeyValuePair<IntPtr, int>>();
    static readonly Dictionary<IntPtr, KeyValuePair<IntPtr, int>> s_paragraphs = new Dictionary<IntPtr, KeyValuePair<IntPtr, int>>();

    internal static TextBlockData Block(void* block) { return s_textBlocks[(IntPtr)block]; }
    internal static RunProps Run(void* runProperties) { return s_runProps[(IntPtr)runProperties]; }
    static int Pos(Caret* caret) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)caret); return s_carets[(IntPtr)caret].Value; }
    internal static int CaretPos(Caret* caret) { return Pos(caret); }
    static void SetPos(Caret* caret, int pos) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)caret, pos); return; } s_carets[(IntPtr)caret] = new KeyValuePair<IntPtr, int>(s_carets[(IntPtr)caret].Key, pos); }

    /// <summary>The block's run properties equal to the given ones (the active text settings when null), added when new.</summary>
    static IntPtr RunIndex(TextBlockData block, RunProperties* runProperties)
    {
        // A null runProperties gives default run properties with the first font of the Fonts
        // table, not the host's active text settings.
        RunProps props = null == runProperties ? new RunProps { Font = (IntPtr)Font(0) } : Run(runProperties);
        foreach (IntPtr run in block.Runs)
        {
            RunProps r = s_runProps[run];
            if (r.Font == props.Font && r.Bold == props.Bold && r.Slant == props.Slant && r.Underline == props.Underline && r.Overline == props.Overline
                && r.Vertical == props.Vertical && r.Italics == props.Italics && r.SlantAngle == props.SlantAngle && r.Color == props.Color && r.TextStyle == props.TextStyle)
                return run;
        }
        IntPtr handle = Marshal.AllocHGlobal(8);
        s_runProps[handle] = props.Copy();
        block.Runs.Add(handle);
        return handle;
    }

    static void Insert(TextBlockData block, int pos, string text, RunProperties* runProperties)
    {
        IntPtr run = RunIndex(block, runProperties);
        int paragraph = block.ParagraphAt(pos);
        block.Text.Insert(pos, text);
        for (int i = 0; i < text.Length; i++)
        {
            block.RunOf.Insert(pos + i, run);
            if ('\r' == text[i])
                block.Paragraphs.Insert(++paragraph, block.Paragraphs[paragraph - 1].Copy());
        }
        block.Dirty = Math.Min(block.Dirty, pos);
    }

    static void Append(void* block, string text, RunProperties* runProperties) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)block, text, (IntPtr)runProperties); return; } Insert(Block(block), Block(block).Text.Length, text, runProperties); }

    // ---- blocks
    static Bentley.Ustn.Text.TextBlock* NewBlock(Bentley.Ustn.Text.TextBlock* buffer, TextBlockData data)
    {
        s_textBlocks[(IntPtr)buffer] = data;
        return buffer;
    }
    internal static Bentley.Ustn.Text.TextBlock* textBlock_construct(Bentley.Ustn.Text.TextBlock* buffer, Bentley.DgnCache* cache)
    {
        if (null != Remote) return (Bentley.Ustn.Text.TextBlock*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)buffer, (IntPtr)cache);
        return NewBlock(buffer, new TextBlockData { Cache = (IntPtr)cache });
    }
    /// <summary>A block read from a text element.</summary>
    internal static Bentley.Ustn.Text.TextBlock* textBlock_construct(Bentley.Ustn.Text.TextBlock* buffer, Bentley.Ustn.Element.ElemHandle* elemHandle)
    {
        if (null != Remote) return (Bentley.Ustn.Text.TextBlock*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)buffer, (IntPtr)elemHandle);
        // Only a block that this code stored on the element is copied back. Any other text element
        // gives an empty block, whereas the host reads the text from the element's own data.
        TextBlockData data = new TextBlockData { Cache = (IntPtr)s_activeCache };
        ElementData element = ElementOf(elemHandle->ElementRef);
        if (null != element && null != element.Text)
            CopyBlock((TextBlockData)element.Text, data);
        return NewBlock(buffer, data);
    }
    static void CopyBlock(TextBlockData from, TextBlockData to)
    {
        to.Text.Append(from.Text.ToString());
        to.RunOf.AddRange(from.RunOf);
        to.Runs.AddRange(from.Runs);
        to.Paragraphs.Clear();
        foreach (ParaProps paragraph in from.Paragraphs)
            to.Paragraphs.Add(paragraph.Copy());
        foreach (KeyValuePair<string, object> value in from.Values)
            to.Values[value.Key] = value.Value;
    }
    /// <summary>The id of the design file's text style of that name: the design file holds no text styles (0, none).</summary>
    internal static uint mdlTextStyle_getIdFromName(Bentley.DgnFile* file, string name) { return 0; }
    internal static void mdlText_setTextStyleId(void* element, uint textStyleId) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, textStyleId); return; } ElementOf(element).TextStyle = textStyleId; }
    internal static void TextBlock_free(Bentley.Ustn.Text.TextBlock* block) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)block); return; } s_textBlocks.Remove((IntPtr)block); }

    /// <summary>Writes the block as a new text element (a text node when it has more than one line) into the handle.</summary>
    internal static int textBlock_toElement(Bentley.Ustn.Text.TextBlock* block, Bentley.Ustn.Element.EditElemHandle* handle, Bentley.Ustn.DgnModelRef* modelRef, Bentley.Ustn.Element.ElemHandle* template)
    {
        // No layout is run. The element gets a copy of the block's characters and properties, and
        // its type (7 for a text node, 17 for a text element) follows from the break count alone.
        // The host also computes the text's geometry.
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)block, (IntPtr)handle, (IntPtr)modelRef, (IntPtr)template);
        TextBlockData data = Block(block);
        if (0 == data.Text.Length)
            return (int)MSTextError.Error;
        TextBlockData copy = new TextBlockData { Cache = data.Cache };
        CopyBlock(data, copy);
        bool node = data.Get<bool>("ForceTextNode") || 1 < textBlock_getLineCount(block, null, null);
        ElementData element = null == template ? new ElementData() : ElementOf(template->ElementRef).Copy();
        element.Type = node ? 7 : 17;
        element.Text = copy;
        handle->ElementRef = null;
        handle->ModelRef = null == modelRef ? s_activeModel : modelRef;
        handle->ElementDescrPP = NewDescriptor(element);
        return 0;
    }

    // ---- block properties
    static void Set(void* block, string name, object value) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)block, name, value); return; } Block(block).Values[name] = value; }
    /// <summary>
    /// Block properties are only stored by name and read back. None of them changes how the text is
    /// laid out, because this code does no layout at all.
    /// </summary>
    internal static void textBlock_setVertical(void* b, bool v) { Set(b, "Vertical", v); }
    internal static void textBlock_setVerticalOverride(void* b, bool v) { Set(b, "VerticalOverride", v); }
    internal static void textBlock_setFittedLength(void* b, double v) { Set(b, "FittedLength", v); }
    internal static void textBlock_setMaxUnitsPerLine(void* b, ushort v) { Set(b, "MaxUnitsPerLine", v); }
    internal static void textBlock_setMaxUnitsPerLineOverride(void* b, bool v) { Set(b, "MaxUnitsPerLineOverride", v); }
    internal static void textBlock_setLineBreakLength(void* b, double v) { Set(b, "LineBreakLength", v); }
    internal static void textBlock_setPrimaryOriginType(void* b, OriginType v) { Set(b, "OriginType", v); }
    internal static void textBlock_setAlongDisplayPath(void* b, DisplayPath* v) { Set(b, "AlongDisplayPath", (IntPtr)v); }
    internal static void textBlock_setDescrOffset(void* b, double v) { Set(b, "DescrOffset", v); }
    internal static void textBlock_setDescrSide(void* b, DescriptorSide v) { Set(b, "DescrSide", v); }
    internal static void textBlock_setDescrDistance(void* b, double v) { Set(b, "DescrDistance", v); }
    internal static void textBlock_setViewIndependent(void* b, bool v) { Set(b, "ViewIndependent", v); }
    internal static void textBlock_setNodeNumber(void* b, uint v) { Set(b, "NodeNumber", v); }
    internal static void textBlock_setUpsideDown(void* b, bool v) { Set(b, "UpsideDown", v); }
    internal static void textBlock_setUpsideDownOverride(void* b, bool v) { Set(b, "UpsideDownOverride", v); }
    internal static void textBlock_setBackwards(void* b, bool v) { Set(b, "Backwards", v); }
    internal static void textBlock_setBackwardsOverride(void* b, bool v) { Set(b, "BackwardsOverride", v); }
    internal static void textBlock_setV7Compatible(void* b, bool v) { Set(b, "V7Compatible", v); }
    internal static void textBlock_setForceTextNode(void* b, bool v) { Set(b, "ForceTextNode", v); }
    internal static void textBlock_setType(void* b, Bentley.Ustn.Text.TextBlock.TextBlockType v) { Set(b, "Type", v); }
    internal static int textBlock_setAnnotationScale(void* b, double v) { Set(b, "AnnotationScale", v); return 0; }
    internal static int textBlock_setApplyAnnotationScale(void* b, bool v) { Set(b, "ApplyAnnotationScale", v); return 0; }
    internal static void textBlock_setNodeJustification(void* b, Justification v) { Set(b, "NodeJustification", v); }
    internal static void textBlock_setProcessLevel(void* b, ProcessLevel v) { Set(b, "ProcessLevel", v); }
    internal static void textBlock_setNodeProperties(void* b, RunProperties* v) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)v); return; } Set(b, "NodeProperties", Run(v).Copy()); }
    /// <summary>Takes the block properties of another block.</summary>
    internal static void textBlock_setProperties(void* b, TextBlockProperties* properties)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)properties); return; }
        foreach (KeyValuePair<string, object> value in Block(properties).Values)
            Block(b).Values[value.Key] = value.Value;
    }
    internal static bool textBlock_isVertical(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("Vertical"); }
    internal static double textBlock_getFittedLength(void* b) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<double>("FittedLength"); }
    internal static ushort textBlock_getMaxUnitsPerLine(void* b) { if (null != Remote) return (ushort)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<ushort>("MaxUnitsPerLine"); }
    internal static double textBlock_getLineBreakLength(void* b) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<double>("LineBreakLength"); }
    internal static OriginType textBlock_getPrimaryOriginType(void* b) { if (null != Remote) return (OriginType)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<OriginType>("OriginType"); }
    internal static bool textBlock_getForceTextNode(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("ForceTextNode"); }
    internal static bool textBlock_isViewIndependent(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("ViewIndependent"); }
    internal static uint textBlock_getNodeNumber(void* b) { if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<uint>("NodeNumber"); }
    internal static bool textBlock_isUpsideDown(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("UpsideDown"); }
    internal static bool textBlock_isBackwards(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("Backwards"); }
    internal static bool textBlock_isV7Compatible(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("V7Compatible"); }
    internal static Bentley.Ustn.Text.TextBlock.TextBlockType textBlock_getType(void* b) { if (null != Remote) return (Bentley.Ustn.Text.TextBlock.TextBlockType)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<Bentley.Ustn.Text.TextBlock.TextBlockType>("Type"); }
    internal static double textBlock_getAnnotationScale(void* b) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); object v; return Block(b).Values.TryGetValue("AnnotationScale", out v) ? (double)v : 1.0; }
    internal static bool textBlock_getApplyAnnotationScale(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<bool>("ApplyAnnotationScale"); }
    internal static Justification textBlock_getNodeJustification(void* b) { if (null != Remote) return (Justification)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return Block(b).Get<Justification>("NodeJustification"); }
    internal static Bentley.DgnCache* textBlock_getDgnCache(void* b) { if (null != Remote) return (Bentley.DgnCache*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return (Bentley.DgnCache*)Block(b).Cache; }
    /// <summary>
    /// No layout is done here: processing only moves Dirty to the end of the text. The host, by
    /// contrast, lays the characters out into lines and glyphs.
    /// </summary>
    internal static int textBlock_process(void* b) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); Block(b).Dirty = Block(b).Text.Length; return 0; }
    internal static int textBlock_reprocess(void* b) { return textBlock_process(b); }
    internal static void textBlock_reset(void* b) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return; } Block(b).Dirty = 0; }
    internal static void textBlock_clear(void* b)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return; }
        TextBlockData block = Block(b);
        block.Text.Clear();
        block.RunOf.Clear();
        block.Runs.Clear();
        block.Paragraphs.RemoveRange(1, block.Paragraphs.Count - 1);
        block.Dirty = 0;
    }
    internal static bool textBlock_isEmpty(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return 0 == Block(b).Text.Length; }
    /// <summary>Complex: more than one run property set, or breaks and tabs.</summary>
    internal static bool textBlock_isComplexText(void* b) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); TextBlockData block = Block(b); return 1 < block.Runs.Count || block.Text.ToString().IndexOfAny(new[] { '\r', '\n', '\t' }) >= 0; }

    // ---- run properties of the block
    internal static uint textBlock_getRunPropertiesCount(void* b) { if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b); return (uint)Block(b).Runs.Count; }
    internal static RunProperties* textBlock_getRunProperties(void* b, uint index) { if (null != Remote) return (RunProperties*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, index); return index < Block(b).Runs.Count ? (RunProperties*)Block(b).Runs[(int)index] : null; }
    internal static int textBlock_replaceRunProperties(void* b, RunProperties* properties, uint* index)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)properties, (IntPtr)index);
        TextBlockData block = Block(b);
        if (*index >= block.Runs.Count)
            return (int)MSTextError.Error;
        s_runProps[block.Runs[(int)*index]] = Run(properties).Copy();
        return 0;
    }

    // ---- content
    internal static void textBlock_appendText(void* b, char* chars, int count, RunProperties* properties, textEDField* fields, int fieldCount) { Append(b, new string(chars, 0, count), properties); }
    internal static void textBlock_appendText(void* b, ushort* chars, int count, RunProperties* properties, textEDField* fields, int fieldCount) { textBlock_appendText(b, (char*)chars, count, properties, fields, fieldCount); }
    internal static void textBlock_appendCarriageReturns(void* b, int count, RunProperties* properties) { Append(b, new string('\r', count), properties); }
    internal static void textBlock_appendLineFeeds(void* b, int count, RunProperties* properties) { Append(b, new string('\n', count), properties); }
    internal static void textBlock_appendTabs(void* b, int count, RunProperties* properties) { Append(b, new string('\t', count), properties); }
    /// <summary>
    /// The width argument is ignored. A single figure-space character is appended, so fixed spaces
    /// of any width look alike here, unlike in the host.
    /// </summary>
    internal static void textBlock_appendFixedSpace(void* b, double width, RunProperties* properties) { Append(b, "\u2007", properties); }
    /// <summary>
    /// The field text is appended as plain characters and the modelRef and flags arguments are
    /// ignored. No field is created or evaluated, as the host would do.
    /// </summary>
    internal static void textBlock_appendField(void* b, RunProperties* properties, char* field, Bentley.Ustn.DgnModelRef* modelRef, int flags) { Append(b, new string(field), properties); }
    /// <summary>
    /// The codePage argument is ignored, and the characters are always taken as UTF-16.
    /// </summary>
    internal static int textBlock_insertText(void* b, Caret* caret, char* text, int count, LangCodePage codePage, RunProperties* properties)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)caret, (IntPtr)text, count, codePage, (IntPtr)properties);
        Insert(Block(b), Pos(caret), new string(text, 0, count), properties);
        SetPos(caret, Pos(caret) + count);
        return 0;
    }
    internal static void textBlock_deleteText(void* b, Caret* start, Caret* end)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)start, (IntPtr)end); return; }
        TextBlockData block = Block(b);
        int from = Pos(start), to = Pos(end);
        int paragraph = block.ParagraphAt(from);
        for (int i = to - 1; i >= from; i--)
            if ('\r' == block.Text[i])
                block.Paragraphs.RemoveAt(paragraph + 1);
        block.Text.Remove(from, to - from);
        block.RunOf.RemoveRange(from, to - from);
        block.Dirty = Math.Min(block.Dirty, from);
        SetPos(end, from);
    }
    /// <summary>Finds the text between the carets; on success the offset carets enclose the match.</summary>
    internal static int textBlock_findText(void* b, bool* changeable, Caret* start, Caret* end, char* search, LangCodePage codePage, bool regularExpression, bool wholeWords, bool matchCase, Caret* startOffset, Caret* stopOffset)
    {
        // The codePage argument is ignored, and changeable is always set to true when a match is
        // found.
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)changeable, (IntPtr)start, (IntPtr)end, (IntPtr)search, codePage, regularExpression, wholeWords, matchCase, (IntPtr)startOffset, (IntPtr)stopOffset);
        TextBlockData block = Block(b);
        string pattern = regularExpression ? new string(search) : Regex.Escape(new string(search));
        if (wholeWords)
            pattern = @"\b" + pattern + @"\b";
        int from = Pos(start);
        Match match = new Regex(pattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase).Match(block.Text.ToString(0, Pos(end)), from);
        if (!match.Success)
            return (int)MSTextError.Error;
        SetPos(startOffset, match.Index);
        SetPos(stopOffset, match.Index + match.Length);
        if (null != changeable)
            *changeable = true;
        return 0;
    }
    internal static int textBlock_getCharCount(void* b, Caret* start, Caret* end) { return Pos(end) - Pos(start); }
    /// <summary>
    /// Lines are counted only from carriage returns and line feeds. Text is never wrapped at
    /// LineBreakLength or MaxUnitsPerLine, as the host's layout would wrap it.
    /// </summary>
    internal static int textBlock_getLineCount(void* b, Caret* start, Caret* end)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)start, (IntPtr)end);
        TextBlockData block = Block(b);
        int from = null == start ? 0 : Pos(start), to = null == end ? block.Text.Length : Pos(end);
        int lines = 1;
        for (int i = from; i < to; i++)
            if ('\r' == block.Text[i] || '\n' == block.Text[i])
                lines++;
        return lines;
    }

    // ---- paragraph properties over the paragraphs between two carets
    static void Paragraphs(void* b, Caret* start, Caret* end, Action<ParaProps> set)
    {
        TextBlockData block = Block(b);
        for (int i = block.ParagraphAt(Pos(start)); i <= block.ParagraphAt(Pos(end)); i++)
            set(block.Paragraphs[i]);
    }
    static ParaProps ParagraphAt(void* b, Caret* caret) { return Block(b).Paragraphs[Block(b).ParagraphAt(Pos(caret))]; }
    internal static void textBlock_setLineSpacingType(void* b, LineSpacingType v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.LineSpacingType = (int)v); }
    internal static void textBlock_setLineSpacingTypeOverride(void* b, bool v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.LineSpacingTypeOverride = v); }
    internal static void textBlock_setLineSpacing(void* b, double v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.LineSpacing = v); }
    internal static void textBlock_setLineSpacingOverride(void* b, bool v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.LineSpacingOverride = v); }
    internal static void textBlock_setJustification(void* b, Justification v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.Justification = (int)v); }
    internal static void textBlock_setJustificationOverride(void* b, bool v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.JustificationOverride = v); }
    internal static void textBlock_setFullJustificationType(void* b, FullJustificationType v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.FullJustification = (int)v); }
    internal static void textBlock_setFullJustificationOverride(void* b, bool v, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, v, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => p.FullJustificationOverride = v); }
    internal static void textBlock_setIndentation(void* b, double first, double indent, int tabCount, double* tabs, Caret* s, Caret* e)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, first, indent, tabCount, (IntPtr)tabs, (IntPtr)s, (IntPtr)e); return; }
        double[] tabStops = new double[tabCount];
        for (int i = 0; i < tabCount; i++)
            tabStops[i] = tabs[i];
        Paragraphs(b, s, e, p => { p.FirstLineIndent = first; p.ParagraphIndent = indent; p.TabStops = tabStops; });
    }
    internal static void textBlock_setCharacterSpacing(void* b, double spacing, CharacterSpacingType type, Caret* s, Caret* e) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, spacing, type, (IntPtr)s, (IntPtr)e); return; } Paragraphs(b, s, e, p => { p.CharacterSpacing = spacing; p.CharacterSpacingType = (int)type; }); }
    /// <summary>Takes the properties of a paragraph (a Paragraph from a caret) for the paragraphs between the carets.</summary>
    internal static void textBlock_setParagraphProperties(void* b, ParagraphProperties* properties, Caret* s, Caret* e)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)properties, (IntPtr)s, (IntPtr)e); return; }
        KeyValuePair<IntPtr, int> source = s_paragraphs[(IntPtr)properties];
        ParaProps from = s_textBlocks[source.Key].Paragraphs[source.Value];
        TextBlockData block = Block(b);
        for (int i = block.ParagraphAt(Pos(s)); i <= block.ParagraphAt(Pos(e)); i++)
            block.Paragraphs[i] = from.Copy();
    }
    internal static Justification textBlock_getJustification(void* b, Caret* c) { if (null != Remote) return (Justification)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)c); return (Justification)ParagraphAt(b, c).Justification; }
    internal static LineSpacingType textBlock_getLineSpacingType(void* b, Caret* c) { if (null != Remote) return (LineSpacingType)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)c); return (LineSpacingType)ParagraphAt(b, c).LineSpacingType; }
    internal static double textBlock_getLineSpacing(void* b, Caret* c) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)c); return ParagraphAt(b, c).LineSpacing; }

    // ---- carets
    static Caret* NewCaret(void* b, Caret* buffer, int pos)
    {
        if (null != Remote) return (Caret*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)buffer, pos);
        s_carets[(IntPtr)buffer] = new KeyValuePair<IntPtr, int>((IntPtr)b, pos);
        return buffer;
    }
    internal static Caret* textBlock_getBeginningCaret(void* b, Caret* buffer) { return NewCaret(b, buffer, 0); }
    internal static Caret* textBlock_getEndCaret(void* b, Caret* buffer) { if (null != Remote) return (Caret*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)buffer); return NewCaret(b, buffer, Block(b).Text.Length); }
    internal static Bentley.Ustn.Text.TextBlock* caret_getTextBlock(Caret* caret) { if (null != Remote) return (Bentley.Ustn.Text.TextBlock*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)caret); return (Bentley.Ustn.Text.TextBlock*)s_carets[(IntPtr)caret].Key; }
    internal static void textBlock_moveCaretToDirtyCaret(void* b, Caret* caret) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)caret); return; } SetPos(caret, Math.Min(Block(b).Dirty, Block(b).Text.Length)); }
    internal static void textBlock_moveDirtyCaretToCaret(void* b, Caret* caret) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)b, (IntPtr)caret); return; } Block(b).Dirty = Pos(caret); }
    internal static void Caret_free(Caret* caret) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)caret); return; } s_carets.Remove((IntPtr)caret); }
    internal static TextBlockData CaretBlock(Caret* caret) { return s_textBlocks[s_carets[(IntPtr)caret].Key]; }

    /// <summary>Moves the caret past the next character that ends a unit (or to the end).</summary>
    internal static void MoveCaretPast(Caret* caret, Predicate<int> endsUnit)
    {
        TextBlockData block = CaretBlock(caret);
        int pos = Pos(caret);
        while (pos < block.Text.Length && !endsUnit(pos))
            pos++;
        SetPos(caret, Math.Min(pos + 1, block.Text.Length));
    }

    internal static Bentley.Ustn.Text.Paragraph* ParagraphHandle(Caret* caret)
    {
        if (null != Remote) return (Bentley.Ustn.Text.Paragraph*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)caret);
        TextBlockData block = CaretBlock(caret);
        if (Pos(caret) >= block.Text.Length)
            return null;
        IntPtr handle = Marshal.AllocHGlobal(8);
        s_paragraphs[handle] = new KeyValuePair<IntPtr, int>(s_carets[(IntPtr)caret].Key, block.ParagraphAt(Pos(caret)));
        return (Bentley.Ustn.Text.Paragraph*)handle;
    }
    internal static ParaProps ParagraphOf(Bentley.Ustn.Text.Paragraph* paragraph)
    {
        KeyValuePair<IntPtr, int> at = s_paragraphs[(IntPtr)paragraph];
        return s_textBlocks[at.Key].Paragraphs[at.Value];
    }
}

namespace Bentley.MicroStation.Text
{
    internal static unsafe class NativeMethods
    {
        static string Text(Bentley.Ustn.Text.Caret* caret) { return Module1.CaretBlock(caret).Text.ToString(); }
        internal static void Caret_moveNextChar(Bentley.Ustn.Text.Caret* caret) { Module1.MoveCaretPast(caret, p => true); }
        internal static void Caret_moveNextParagraph(Bentley.Ustn.Text.Caret* caret) { string text = Text(caret); Module1.MoveCaretPast(caret, p => '\r' == text[p]); }
        /// <summary>
        /// Only explicit breaks end a line here, so lines that the host would create by wrapping
        /// are not seen.
        /// </summary>
        internal static void Caret_moveNextLine(Bentley.Ustn.Text.Caret* caret) { string text = Text(caret); Module1.MoveCaretPast(caret, p => '\r' == text[p] || '\n' == text[p]); }
        /// <summary>Moves to the first character whose run properties differ from the caret's.</summary>
        internal static void Caret_moveNextRun(Bentley.Ustn.Text.Caret* caret)
        {
            Module1.TextBlockData block = Module1.CaretBlock(caret);
            int start = Math.Min(Module1.CaretPos(caret), block.Text.Length);
            Module1.MoveCaretPast(caret, p => p + 1 >= block.Text.Length || block.RunOf[p + 1] != block.RunOf[start]);
        }
        internal static Bentley.Ustn.Text.Paragraph* Caret_getCurrentParagraph(Bentley.Ustn.Text.Caret* caret) { return Module1.ParagraphHandle(caret); }
        internal static bool Caret_isAtBeginning(Bentley.Ustn.Text.Caret* caret) { return 0 == Module1.CaretPos(caret); }
        internal static bool Caret_isAtEnd(Bentley.Ustn.Text.Caret* caret) { return Module1.CaretBlock(caret).Text.Length == Module1.CaretPos(caret); }

        internal static int TextParagraph_getLineSpacingType(Bentley.Ustn.Text.Paragraph* p) { return Module1.ParagraphOf(p).LineSpacingType; }
        internal static double TextParagraph_getLineSpacing(Bentley.Ustn.Text.Paragraph* p) { return Module1.ParagraphOf(p).LineSpacing; }
        internal static int TextParagraph_getParagraphJustification(Bentley.Ustn.Text.Paragraph* p) { return Module1.ParagraphOf(p).Justification; }
        internal static bool TextParagraph_isFullJustification(Bentley.Ustn.Text.Paragraph* p) { return 0 != Module1.ParagraphOf(p).FullJustification; }
        internal static int TextParagraph_getFullJustification(Bentley.Ustn.Text.Paragraph* p) { return Module1.ParagraphOf(p).FullJustification; }

        static Module1.RunProps Run(TextStringProperties* p) { return Module1.Run(p); }
        internal static Font* TextStringProperties_getFont(TextStringProperties* p) { if (null != global::Module1.Remote) return (Font*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return (Font*)Run(p).Font; }
        /// <summary>Sets the font given by its pointer value as the font wrapper hands it out (cut to 32 bits).</summary>
        internal static void TextStringProperties_setFont(TextStringProperties* p, uint font)
        {
            if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, font); return; }
            for (int i = 0; null != Module1.Font(i); i++)
                if ((uint)(long)Module1.Font(i) == font)
                    Run(p).Font = (IntPtr)Module1.Font(i);
        }
        internal static bool TextStringProperties_getBold(TextStringProperties* p) { if (null != global::Module1.Remote) return (bool)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Bold; }
        internal static void TextStringProperties_setBold(TextStringProperties* p, bool v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Bold = v; }
        internal static bool TextStringProperties_getSlant(TextStringProperties* p) { if (null != global::Module1.Remote) return (bool)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Slant; }
        internal static void TextStringProperties_setSlant(TextStringProperties* p, uint v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Slant = 0 != v; }
        internal static void TextStringProperties_setSlant(TextStringProperties* p, double angle) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, angle); return; } Run(p).SlantAngle = angle; }
        internal static double TextStringProperties_getSlantAngle(TextStringProperties* p) { if (null != global::Module1.Remote) return (double)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).SlantAngle; }
        internal static bool TextStringProperties_getUnderline(TextStringProperties* p) { if (null != global::Module1.Remote) return (bool)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Underline; }
        internal static void TextStringProperties_setUnderline(TextStringProperties* p, bool v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Underline = v; }
        internal static bool TextStringProperties_getOverline(TextStringProperties* p) { if (null != global::Module1.Remote) return (bool)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Overline; }
        internal static void TextStringProperties_setOverline(TextStringProperties* p, bool v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Overline = v; }
        internal static bool TextStringProperties_getVertical(TextStringProperties* p) { if (null != global::Module1.Remote) return (bool)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Vertical; }
        internal static void TextStringProperties_setVertical(TextStringProperties* p, bool v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Vertical = v; }
        internal static uint TextStringProperties_getColor(TextStringProperties* p) { if (null != global::Module1.Remote) return (uint)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Color; }
        internal static void TextStringProperties_setColor(TextStringProperties* p, uint v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Color = v; }
        internal static bool TextStringProperties_getItalics(TextStringProperties* p) { if (null != global::Module1.Remote) return (bool)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p); return Run(p).Italics; }
        internal static void TextStringProperties_setItalics(TextStringProperties* p, bool v) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)p, v); return; } Run(p).Italics = v; }
        internal static uint RunProperties_getTextStyleNumber(Bentley.Ustn.Text.RunProperties* p) { return Module1.Run(p).TextStyle; }
    }
}
