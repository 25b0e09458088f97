/*
 * Wraps a native text block pointer in a disposable managed class and forwards every operation to
 * a matching Module1 function, with m_textBlock always as the first argument. A block is obtained
 * by constructing one in place in freshly allocated native memory, from an element handle
 * (constructor) or a DgnCache (Create), or by wrapping a pointer the caller already holds. Managed
 * enums are cast by number to their native counterparts, and native status codes come back cast to
 * MSTextError. Range and position methods accept Caret wrappers, and a null Caret is replaced by a
 * temporary native caret at the block's beginning or end. The members share only m_textBlock, and
 * no call order is enforced by this class itself.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.Ustn.Text;
using Bentley.Ustn;
using Bentley.Ustn.Element;

namespace Bentley.MicroStation.Text
{
    public partial class TextBlock : IDisposable
    {

        /// <summary>
        /// Native block that every member operates on. Only the constructors assign it. It holds
        /// null when Module1.@new returned null, and in that case every later call passes null
        /// straight to the native function.
        /// </summary>
        private unsafe Bentley.Ustn.Text.TextBlock* m_textBlock;
        /// <summary>
        /// SetType and GetType convert these members by plain numeric cast to and from the native
        /// TextBlockType, so each number here must equal its native value. For example,
        /// TEXTBLOCK_TYPE_DwgDText crosses as 2, and a native value with no member here comes back
        /// as an unnamed Type value.
        /// </summary>
        public enum Type
        {
            TEXTBLOCK_TYPE_Dgn = 0,
            TEXTBLOCK_TYPE_DwgMText = 1,
            TEXTBLOCK_TYPE_DwgDText = 2
        };

        #region Public Methods - Management
        /// <summary>
        /// Allocates a raw native buffer of fixed size and constructs a native text block in place
        /// from the element handle. The constructed flag records whether textBlock_construct
        /// returned. If it threw, the finally block frees the buffer and the exception continues to
        /// the caller. If it returned, the buffer now holds the block and is kept.
        /// </summary>
        public unsafe TextBlock(ElemHandle* elemHandle)
        {
            var buffer = (Bentley.Ustn.Text.TextBlock*)Module1.@new(496);
            bool constructed = false;
            try
            {
                // The ternary skips construction when allocation returned null, leaving
                // m_textBlock null instead of constructing into address zero.
                m_textBlock = (buffer == null) ? null : Module1.textBlock_construct(buffer, elemHandle);
                constructed = true;
            }
            finally
            {
                // This is reached with constructed still false only when textBlock_construct
                // threw. In that case the raw buffer has no owner and is freed here.
                if (!constructed)
                {
                    Module1.delete((void*)buffer);
                }
            }
        }
        #endregion


        #region Public Methods - Write Access

        /// <summary>
        /// Stores the given pointer as is, without allocating, constructing or copying. Create uses
        /// this to hand over the block it has just built.
        /// </summary>
        public unsafe TextBlock(Bentley.Ustn.Text.TextBlock* pTextBlock)
        {
            m_textBlock = pTextBlock;
        }

        /// <summary>
        /// Makes two native calls: one sets the vertical value and the other records whether that
        /// value overrides the one from the text style. SetMaxUnitsPerLine, SetUpsideDown and
        /// SetBackwards use the same value-then-override pair.
        /// </summary>
        public unsafe void SetVertical(bool isVertical, bool overrideFromStyle)
        {
            Module1.textBlock_setVertical(m_textBlock, isVertical);
            Module1.textBlock_setVerticalOverride(m_textBlock, overrideFromStyle);
        }

        public unsafe void SetFittedLength(double fittedLength)
        {
            Module1.textBlock_setFittedLength(m_textBlock, fittedLength);
        }

        /// <summary>
        /// count is a ushort, so values range from 0 to 65535, and each is passed unchanged to the
        /// native setter.
        /// </summary>
        public unsafe void SetMaxUnitsPerLine(ushort count, bool overrideFromStyle)
        {
            Module1.textBlock_setMaxUnitsPerLine(m_textBlock, count);
            Module1.textBlock_setMaxUnitsPerLineOverride(m_textBlock, overrideFromStyle);
        }


        public unsafe void SetLineBreakLength(double lineBreakLength)
        {
            Module1.textBlock_setLineBreakLength(m_textBlock, lineBreakLength);
        }


        /// <summary>
        /// The managed OriginType is converted to the native OriginType by numeric cast, so both
        /// enums must number their members the same way. GetTextPrimaryOriginType reverses the
        /// cast.
        /// </summary>
        public unsafe void SetTextPrimaryOriginType(OriginType primaryOriginType)
        {
            Module1.textBlock_setPrimaryOriginType(m_textBlock, (Bentley.Ustn.Text.OriginType)primaryOriginType);
        }


        /// <summary>
        /// The display path pointer is passed through unchanged. This class neither copies it nor
        /// tracks its lifetime.
        /// </summary>
        public unsafe void SetAlongDisplayPath(global::DisplayPath* pAlongDisplayPath)
        {
            Module1.textBlock_setAlongDisplayPath(m_textBlock, pAlongDisplayPath);
        }


        public unsafe void SetDescrOffset(double offset)
        {
            Module1.textBlock_setDescrOffset(m_textBlock, offset);
        }


        /// <summary>
        /// DescriptorSide crosses to the native enum by numeric cast, like the other enum
        /// parameters in this class.
        /// </summary>
        public unsafe void SetDescrSide(DescriptorSide side)
        {
            Module1.textBlock_setDescrSide(m_textBlock, (Bentley.Ustn.Text.DescriptorSide)side);
        }


        public unsafe void SetDescrDistance(double distance)
        {
            Module1.textBlock_setDescrDistance(m_textBlock, distance);
        }


        public unsafe void SetViewIndependent(bool viewIndependent)
        {
            Module1.textBlock_setViewIndependent(m_textBlock, viewIndependent);
        }


        /// <summary>
        /// Passes the node number through unchanged. GetNodeNumber reads it back through
        /// textBlock_getNodeNumber.
        /// </summary>
        public unsafe void SetNodeNumber(uint nodeNUmber)
        {
            Module1.textBlock_setNodeNumber(m_textBlock, nodeNUmber);
        }


        public unsafe void SetUpsideDown(bool upsideDown, bool overrideFromStyle)
        {
            Module1.textBlock_setUpsideDown(m_textBlock, upsideDown);
            Module1.textBlock_setUpsideDownOverride(m_textBlock, overrideFromStyle);
        }


        public unsafe void SetBackwards(bool backwards, bool overrideFromStyle)
        {
            Module1.textBlock_setBackwards(m_textBlock, backwards);
            Module1.textBlock_setBackwardsOverride(m_textBlock, overrideFromStyle);
        }


        public unsafe void SetV7Compatible(bool V7Compatible)
        {
            Module1.textBlock_setV7Compatible(m_textBlock, V7Compatible);
        }


        public unsafe void SetForceTextNodeFlag(bool forceTextNode)
        {
            Module1.textBlock_setForceTextNode(m_textBlock, forceTextNode);
        }

        /// <summary>
        /// Converts by numeric cast to the native TextBlock.TextBlockType, which relies on the
        /// numbering of the Type enum above.
        /// </summary>
        public unsafe void SetType(Type type)
        {
            Module1.textBlock_setType(m_textBlock, (Bentley.Ustn.Text.TextBlock.TextBlockType)type);
        }

        /// <summary>
        /// Unlike most setters, this one returns the native status, cast to MSTextError, so a
        /// caller can see whether the scale was accepted.
        /// </summary>
        public unsafe MSTextError SetAnnotationScale(double annotationScale)
        {
            return (MSTextError)Module1.textBlock_setAnnotationScale(m_textBlock, annotationScale);
        }

        /// <summary>
        /// Returns the native status code for the flag change, cast to MSTextError, in the same way
        /// as SetAnnotationScale.
        /// </summary>
        public unsafe MSTextError SetApplyAnnotationScaleFlag(bool applyAnnotationScale)
        {
            return (MSTextError)Module1.textBlock_setApplyAnnotationScale(m_textBlock, applyAnnotationScale);
        }

        /// <summary>
        /// Hands the properties pointer to the native block. The block's properties apply to the
        /// whole block, so no caret range is involved.
        /// </summary>
        public unsafe void SetTextBlockProperties(Bentley.Ustn.Text.TextBlockProperties* textblockProperties)
        {
            Module1.textBlock_setProperties(m_textBlock, textblockProperties);
        }

        /// <summary>
        /// Converts the managed caret range to native pointers before applying paragraph
        /// properties. A non-null Caret supplies its m_pPointer directly. A null end or start is
        /// replaced by a temporary native caret taken from the block's own end or beginning. So
        /// SetParagraphProperties(null, null, props) covers the whole block, while
        /// SetParagraphProperties(c, null, props) runs from c to the end.
        /// </summary>
        public unsafe void SetParagraphProperties(Caret pStart, Caret pEnd, Bentley.Ustn.Text.ParagraphProperties* paragraphProperties)
        {
            Bentley.Ustn.Text.Caret* ptrEnd, ptrStart;
            if (pEnd == null)
            {
                // Allocates a temporary native caret and has textBlock_getEndCaret fill it. The
                // pointer that function returns becomes the end of the range. On success the
                // buffer is not deleted here, so it stays valid for the native call at the end of
                // the method.
                var tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    // The flag is still false only when textBlock_getEndCaret threw. Deleting here
                    // frees the raw caret buffer before the exception leaves the method.
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                // The start is resolved in the same way as the end, but from
                // textBlock_getBeginningCaret, so a null start means the first position in the
                // block.
                var tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // The native argument order is properties first, then start, then end. This differs
            // from the managed parameter order, where pStart and pEnd come first.
            Module1.textBlock_setParagraphProperties(m_textBlock, paragraphProperties, ptrStart, ptrEnd);
        }

        /// <summary>
        /// Sets the node-level run properties for the block as a whole. No caret range is taken.
        /// </summary>
        public unsafe void SetTextNodeProperties(Bentley.Ustn.Text.RunProperties* textNodeProperties)
        {
            Module1.textBlock_setNodeProperties(m_textBlock, textNodeProperties);
        }

        /// <summary>
        /// Applies a line spacing type and then a style-override flag, with two separate native
        /// calls over the same logical range. Null carets default to the block's beginning and end,
        /// as in SetParagraphProperties.
        /// </summary>
        public unsafe void SetLineSpacingType(Caret pStart, Caret pEnd, LineSpacingType iType, bool overrideFromStyle)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;
            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // The managed LineSpacingType is cast numerically to the native enum before the range
            // pointers are passed.
            Module1.textBlock_setLineSpacingType(m_textBlock, (Bentley.Ustn.Text.LineSpacingType)iType, ptrStart, ptrEnd);
            // The range is resolved a second time for the override call. A null caret gets a new
            // temporary caret taken after the spacing type has been set, while a caller-supplied
            // Caret reuses the same m_pPointer both times.
            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // Records whether the spacing type just set overrides the text style's value over the
            // freshly resolved range.
            Module1.textBlock_setLineSpacingTypeOverride(m_textBlock, overrideFromStyle, ptrStart, ptrEnd);
        }

        /// <summary>
        /// Same two-step shape as SetLineSpacingType: set the exact spacing over the range,
        /// re-resolve the range, then set the override flag. The locals are named pointerStart and
        /// pointerEnd here, but they play the roles of ptrStart and ptrEnd elsewhere.
        /// </summary>
        public unsafe void SetLineSpacing(Caret pStart, Caret pEnd, double exactLineSpacing, bool overrideFromStyle)
        {

            Bentley.Ustn.Text.Caret* tempEnd, pointerEnd, tempStart, pointerStart;
            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    pointerEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                pointerEnd = pEnd.m_pPointer;
            }


            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    pointerStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                pointerStart = pStart.m_pPointer;
            }
            // exactLineSpacing is passed unchanged. No range check is made in managed code, so the
            // native setter decides what values it accepts.
            Module1.textBlock_setLineSpacing(m_textBlock, exactLineSpacing, pointerStart, pointerEnd);

            // The end is resolved again, so with a null pEnd the override call gets an end caret
            // taken after the spacing change.
            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    pointerEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                pointerEnd = pEnd.m_pPointer;
            }


            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    pointerStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                pointerStart = pStart.m_pPointer;
            }
            // This second native call covers only the override flag. The spacing value was already
            // applied above.
            Module1.textBlock_setLineSpacingOverride(m_textBlock, overrideFromStyle, pointerStart, pointerEnd);
        }

        /// <summary>
        /// Sets justification and then its style-override flag for a caret range. A null start or
        /// end defaults to the block's beginning or end, and the range is resolved separately for
        /// each of the two native calls.
        /// </summary>
        public unsafe void SetJustification(Caret pStart, Caret pEnd, Justification justification, bool overrideFromStyle)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // The Justification value is converted to the native enum by numeric cast, and
            // GetJustification reverses the cast.
            Module1.textBlock_setJustification(m_textBlock, (Bentley.Ustn.Text.Justification)justification, ptrStart, ptrEnd);
            // The range is re-resolved before the override call. With both carets null, this
            // yields fresh beginning and end carets, so the flag again covers the whole block.
            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // Records whether the justification applied above overrides the style, over the same
            // logical range.
            Module1.textBlock_setJustificationOverride(m_textBlock, overrideFromStyle, ptrStart, ptrEnd);
        }
        /// <summary>
        /// The full-justification variant of SetJustification. It follows the same pattern: resolve
        /// the range, set the type, re-resolve the range, then set the override flag.
        /// </summary>
        public unsafe void SetFullJustificationType(Caret pStart, Caret pEnd, FullJustificationType fullJustType, bool overrideFromStyle)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;
            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // FullJustificationType crosses to native by numeric cast.
            Module1.textBlock_setFullJustificationType(m_textBlock, (Bentley.Ustn.Text.FullJustificationType)fullJustType, ptrStart, ptrEnd);

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // The native function here is named textBlock_setFullJustificationOverride, not with a
            // Type suffix. It receives the re-resolved range.
            Module1.textBlock_setFullJustificationOverride(m_textBlock, overrideFromStyle, ptrStart, ptrEnd);
        }

        /// <summary>
        /// Applies first-line indent, paragraph indent and tab stops over a caret range in one
        /// native call, with no separate override step. nTabStops and pTabStops are forwarded
        /// unchanged as a count and pointer pair, so the caller keeps the array valid for the
        /// duration of the call.
        /// </summary>
        public unsafe void SetIndentation(Caret pStart, Caret pEnd, double firstLineIndent, double paragraphIndent, int nTabStops, double* pTabStops)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // The indent values and tab data come first, and the resolved start and end come last.
            Module1.textBlock_setIndentation(m_textBlock, firstLineIndent, paragraphIndent, nTabStops, pTabStops, ptrStart, ptrEnd);
        }

        /// <summary>
        /// Sets character spacing and its type over a caret range. A null caret defaults to the
        /// block's beginning or end. Only one native call is made, so this range is resolved just
        /// once.
        /// </summary>
        public unsafe void SetCharacterSpacing(Caret pStart, Caret pEnd, double spacing, CharacterSpacingType characterSpacingType)
        {
            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // CharacterSpacingType is cast numerically to the native enum. The spacing value is
            // passed unchanged.
            Module1.textBlock_setCharacterSpacing(m_textBlock, spacing, (Bentley.Ustn.Text.CharacterSpacingType)characterSpacingType, ptrStart, ptrEnd);
        }

        /// <summary>
        /// Sets the justification of the text node as a whole through
        /// textBlock_setNodeJustification. No caret range is involved, and GetNodeJustification
        /// reads the value back.
        /// </summary>
        public unsafe void SetNodeJustification(Justification justification, bool overrideFromStyle)
        {
            Module1.textBlock_setNodeJustification(m_textBlock, (Bentley.Ustn.Text.Justification)justification);
        }

        /// <summary>
        /// Runs the native textBlock_process on the block and returns its status as MSTextError.
        /// </summary>
        public unsafe MSTextError Process()
        {
            return (MSTextError)Module1.textBlock_process(m_textBlock);
        }

        /// <summary>
        /// Runs textBlock_reprocess, a different native call from Process, and returns its status
        /// cast to MSTextError.
        /// </summary>
        public unsafe MSTextError Reprocess()
        {
            return (MSTextError)Module1.textBlock_reprocess(m_textBlock);
        }

        /// <summary>
        /// ProcessLevel crosses by numeric cast. This class does not tie the stored level to
        /// Process or Reprocess.
        /// </summary>
        public unsafe void SetProcessLevel(ProcessLevel processLevel)
        {
            Module1.textBlock_setProcessLevel(m_textBlock, (Bentley.Ustn.Text.ProcessLevel)processLevel);
        }


        /// <summary>
        /// Appends nCRs carriage returns at the end of the block, using the given run properties.
        /// The count is passed unchanged, so this method does not check zero or negative values.
        /// </summary>
        public unsafe void AddCarriageReturn(int nCRs, Bentley.Ustn.Text.RunProperties* runProperties)
        {
            Module1.textBlock_appendCarriageReturns(m_textBlock, nCRs, runProperties);
        }


        /// <summary>
        /// Appends line feeds. The count parameter is also named nCRs here, but it is the number of
        /// line feeds passed to textBlock_appendLineFeeds.
        /// </summary>
        public unsafe void AddLineFeed(int nCRs, Bentley.Ustn.Text.RunProperties* runProperties)
        {
            Module1.textBlock_appendLineFeeds(m_textBlock, nCRs, runProperties);
        }


        /// <summary>
        /// Appends nTabs tabs with the given run properties, again with no managed check on the
        /// count.
        /// </summary>
        public unsafe void AddTab(int nTabs, Bentley.Ustn.Text.RunProperties* runProperties)
        {
            Module1.textBlock_appendTabs(m_textBlock, nTabs, runProperties);
        }


        /// <summary>
        /// Appends a single fixed-width space whose width is the value given, formatted with
        /// runProperties.
        /// </summary>
        public unsafe void AddFixedSpace(double width, Bentley.Ustn.Text.RunProperties* runProperties)
        {
            Module1.textBlock_appendFixedSpace(m_textBlock, width, runProperties);
        }


        /// <summary>
        /// The overload for 16-bit character data held as ushort. It and the char overload below
        /// both call textBlock_appendText, and the pointer type selects the native overload.
        /// </summary>
        public unsafe void AddText(ushort* chars, int nChars, Bentley.Ustn.Text.RunProperties* runProperties, textEDField* edgs, int nEDFs)
        {
            Module1.textBlock_appendText(m_textBlock, chars, nChars, runProperties, edgs, nEDFs);
        }


        /// <summary>
        /// The overload for char data. Characters and EDF fields are each passed as a pointer with
        /// a count, and both must stay valid during the call.
        /// </summary>
        public unsafe void AddText(char* chars, int nChars, Bentley.Ustn.Text.RunProperties* runProperties, textEDField* edfs, int nEDFs)
        {
            Module1.textBlock_appendText(m_textBlock, chars, nChars, runProperties, edfs, nEDFs);
        }


        /// <summary>
        /// Appends a field built from fieldString and evaluated against modelRef. A fixed 0 is
        /// passed as the final native argument.
        /// </summary>
        public unsafe void AddField(Bentley.Ustn.Text.RunProperties* runPorperties, char* fieldString, Bentley.Ustn.DgnModelRef* modelRef)
        {
            Module1.textBlock_appendField(m_textBlock, runPorperties, fieldString, modelRef, 0);
        }

        /// <summary>
        /// Inserts nChars characters at a caret. A null caret is replaced by a temporary caret at
        /// the block's beginning, so InsertText(null, ...) inserts at the start of the text. The
        /// native status is returned as MSTextError.
        /// </summary>
        public unsafe MSTextError InsertText(Caret pointer, char* pText, int nChars, Bentley.Ustn.Text.LangCodePage codePage, Bentley.Ustn.Text.RunProperties* runProperties)
        {
            Bentley.Ustn.Text.Caret* tempPointer, ptrPointer;

            if (pointer == null)
            {
                tempPointer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrPointer = (tempPointer == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempPointer));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempPointer);
                    }
                }
            }
            else
            {
                ptrPointer = pointer.m_pPointer;
            }
            // codePage and runProperties are forwarded unchanged along with the resolved insertion
            // position.
            return (MSTextError)Module1.textBlock_insertText(m_textBlock, ptrPointer, pText, nChars, codePage, runProperties);
        }

        /// <summary>
        /// Deletes the text between two carets. A null end or start defaults to the block's end or
        /// beginning, so DeleteText(null, null) covers the whole text from first to last position.
        /// </summary>
        public unsafe void DeleteText(Caret pStart, Caret pEnd)
        {
            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            Module1.textBlock_deleteText(m_textBlock, ptrStart, ptrEnd);
        }


        /// <summary>
        /// Searches for pSearchText and returns the native status. The search range works like the
        /// other methods: a null pStart or pEnd becomes the block's beginning or end. The two
        /// offset carets default differently. A null pStopOffset is filled from the beginning
        /// caret, and a null pStartOffset from the end caret.
        /// </summary>
        public unsafe MSTextError FindText(bool* changeable, Caret pStart, Caret pEnd, char* pSearchText, Bentley.Ustn.Text.LangCodePage codePage, Caret pStartOffset, Caret pStopOffset, bool regularExpression, bool wholeWords, bool matchCase)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            Bentley.Ustn.Text.Caret* tempStartOffset, ptrStartOffset, tempStopOffset, ptrStopOffset;

            if (pStopOffset == null)
            {
                tempStopOffset = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    // The stop offset is resolved first, and with a null argument it is taken from
                    // textBlock_getBeginningCaret.
                    ptrStopOffset = (tempStopOffset == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStopOffset));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStopOffset);
                    }
                }
            }
            else
            {
                ptrStopOffset = pStopOffset.m_pPointer;
            }

            if (pStartOffset == null)
            {
                tempStartOffset = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    // With a null argument, the start offset is taken from textBlock_getEndCaret.
                    ptrStartOffset = (tempStartOffset == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempStartOffset));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStartOffset);
                    }
                }
            }
            else
            {
                ptrStartOffset = pStartOffset.m_pPointer;
            }

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            // The native argument order differs from this method's parameters. It is range, text,
            // code page, then the three match flags, then the two offsets last. changeable is
            // forwarded as a raw bool pointer.
            return (MSTextError)Module1.textBlock_findText(m_textBlock, changeable, ptrStart, ptrEnd, pSearchText, codePage, regularExpression, wholeWords, matchCase, ptrStartOffset, ptrStopOffset);
        }

        /// <summary>
        /// Forwards to textBlock_reset. Clear below forwards to a separate native function,
        /// textBlock_clear.
        /// </summary>
        public unsafe void Reset()
        {
            Module1.textBlock_reset(m_textBlock);
        }


        public unsafe void Clear()
        {
            Module1.textBlock_clear(m_textBlock);
        }


        /// <summary>
        /// This predicate and the ones that follow it are single native reads that return the
        /// current state of the block without changing it.
        /// </summary>
        public unsafe bool IsComplexText()
        {
            return Module1.textBlock_isComplexText(m_textBlock);
        }


        public unsafe bool IsEmpty()
        {
            return Module1.textBlock_isEmpty(m_textBlock);
        }


        public unsafe bool IsVertical()
        {
            return Module1.textBlock_isVertical(m_textBlock);
        }


        public unsafe double GetFittedLength()
        {
            return Module1.textBlock_getFittedLength(m_textBlock);
        }


        public unsafe ushort GetMaxUnitsPerLine()
        {
            return Module1.textBlock_getMaxUnitsPerLine(m_textBlock);
        }


        public unsafe double GetLineBreakLength()
        {
            return Module1.textBlock_getLineBreakLength(m_textBlock);
        }


        public unsafe OriginType GetTextPrimaryOriginType()
        {
            return (OriginType)Module1.textBlock_getPrimaryOriginType(m_textBlock);
        }


        public unsafe bool GetForceTextNodeFlag()
        {
            return Module1.textBlock_getForceTextNode(m_textBlock);
        }


        public unsafe uint GetRunPropertiesCount()
        {
            return Module1.textBlock_getRunPropertiesCount(m_textBlock);
        }


        /// <summary>
        /// The int index is cast to uint, so a negative index wraps around. For example, -1 is
        /// passed as 4294967295. GetRunPropertiesCount gives the count to compare against.
        /// </summary>
        public unsafe Bentley.Ustn.Text.RunProperties* GetRunProperties(int index)
        {
            return Module1.textBlock_getRunProperties(m_textBlock, (uint)index);
        }


        /// <summary>
        /// The index is passed by pointer, so the native function can read it and may also write
        /// through it. The native status is returned as MSTextError.
        /// </summary>
        public unsafe MSTextError ReplaceRunProperties(Bentley.Ustn.Text.RunProperties* runProperties, uint* index)
        {
            return (MSTextError)Module1.textBlock_replaceRunProperties(m_textBlock, runProperties, index);
        }


        public unsafe bool IsViewIndependent()
        {
            return Module1.textBlock_isViewIndependent(m_textBlock);
        }


        public unsafe uint GetNodeNumber()
        {
            return Module1.textBlock_getNodeNumber(m_textBlock);
        }


        public unsafe bool IsUpsideDown()
        {
            return Module1.textBlock_isUpsideDown(m_textBlock);
        }


        public unsafe bool IsBackwards()
        {
            return Module1.textBlock_isBackwards(m_textBlock);
        }


        public unsafe bool IsV7Compatible()
        {
            return Module1.textBlock_isV7Compatible(m_textBlock);
        }


        /// <summary>
        /// Casts the native type value back to the Type enum. This method hides
        /// System.Object.GetType by name, so a call made through a reference typed as object
        /// returns the runtime System.Type instead.
        /// </summary>
        public unsafe TextBlock.Type GetType()
        {
            return (TextBlock.Type)Module1.textBlock_getType(m_textBlock);
        }


        /// <summary>
        /// Reads the scale stored by SetAnnotationScale. GetApplyAnnotationScaleFlag below returns
        /// the matching flag.
        /// </summary>
        public unsafe double GetAnnotationScale()
        {
            return Module1.textBlock_getAnnotationScale(m_textBlock);
        }


        public unsafe bool GetApplyAnnotationScaleFlag()
        {
            return Module1.textBlock_getApplyAnnotationScale(m_textBlock);
        }


        /// <summary>
        /// Counts the lines between two carets. With both carets null, the range runs from the
        /// block's beginning to its end, so the result is the line count for the whole text.
        /// </summary>
        public unsafe int GetLineCount(Caret pStart, Caret pEnd)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            return Module1.textBlock_getLineCount(m_textBlock, ptrStart, ptrEnd);
        }


        /// <summary>
        /// Counts the characters between two carets, using the same null-to-beginning and
        /// null-to-end defaults as GetLineCount.
        /// </summary>
        public unsafe int GetCharCount(Caret pStart, Caret pEnd)
        {

            Bentley.Ustn.Text.Caret* tempEnd, ptrEnd, tempStart, ptrStart;

            if (pEnd == null)
            {
                tempEnd = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrEnd = (tempEnd == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempEnd));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempEnd);
                    }
                }
            }
            else
            {
                ptrEnd = pEnd.m_pPointer;
            }

            if (pStart == null)
            {
                tempStart = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrStart = (tempStart == null) ? null : (Module1.textBlock_getBeginningCaret(m_textBlock, tempStart));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempStart);
                    }
                }
            }
            else
            {
                ptrStart = pStart.m_pPointer;
            }
            return Module1.textBlock_getCharCount(m_textBlock, ptrStart, ptrEnd);
        }


        /// <summary>
        /// Reads the justification at a single caret. A null caret is replaced by the block's end
        /// caret, not its beginning, so GetJustification(null) reports the value at the last
        /// position.
        /// </summary>
        public unsafe Justification GetJustification(Caret pointer)
        {

            Bentley.Ustn.Text.Caret* tempPointer, ptrPointer;

            if (pointer == null)
            {
                tempPointer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrPointer = (tempPointer == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempPointer));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempPointer);
                    }
                }
            }
            else
            {
                ptrPointer = pointer.m_pPointer;
            }
            return (Justification)Module1.textBlock_getJustification(m_textBlock, ptrPointer);
        }


        /// <summary>
        /// Reads the line spacing type at a caret. A null caret defaults to the end caret, as in
        /// GetJustification.
        /// </summary>
        public unsafe LineSpacingType GetLineSpacingType(Caret pPoitner)
        {
            Bentley.Ustn.Text.Caret* tempPointer, ptrPointer;
            if (pPoitner == null)
            {
                tempPointer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrPointer = (tempPointer == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempPointer));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempPointer);
                    }
                }
            }
            else
            {
                ptrPointer = pPoitner.m_pPointer;
            }
            return (LineSpacingType)Module1.textBlock_getLineSpacingType(m_textBlock, ptrPointer);
        }


        /// <summary>
        /// Returns the exact line spacing at a caret, and a null caret again means the block's end.
        /// </summary>
        public unsafe double GetLineSpacing(Caret pointer)
        {

            Bentley.Ustn.Text.Caret* tempPointer, ptrPointer;
            if (pointer == null)
            {
                tempPointer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrPointer = (tempPointer == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempPointer));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempPointer);
                    }
                }
            }
            else
            {
                ptrPointer = pointer.m_pPointer;
            }
            return Module1.textBlock_getLineSpacing(m_textBlock, ptrPointer);
        }


        public unsafe Justification GetNodeJustification()
        {
            return (Justification)Module1.textBlock_getNodeJustification(m_textBlock);
        }


        /// <summary>
        /// Returns the cache pointer held by the native block. This class does not manage the
        /// lifetime of that pointer.
        /// </summary>
        public unsafe DgnCache* GetDgnCache()
        {
            return Module1.textBlock_getDgnCache(m_textBlock);
        }


        /// <summary>
        /// Calls textBlock_moveCaretToDirtyCaret with the resolved caret. When the argument is
        /// null, the caret passed is a temporary end caret that exists only inside this call.
        /// </summary>
        public unsafe void MoveCaretToDirtyCaret(Caret pointer)
        {
            Bentley.Ustn.Text.Caret* tempPointer, ptrPointer;
            if (pointer == null)
            {
                tempPointer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrPointer = (tempPointer == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempPointer));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempPointer);
                    }
                }
            }
            else
            {
                ptrPointer = pointer.m_pPointer;
            }
            Module1.textBlock_moveCaretToDirtyCaret(m_textBlock, ptrPointer);
        }


        /// <summary>
        /// The reverse call, textBlock_moveDirtyCaretToCaret. It resolves a null caret to the
        /// block's end caret in the same way.
        /// </summary>
        public unsafe void MoveDirtyCaretToCaret(Caret pointer)
        {
            Bentley.Ustn.Text.Caret* tempPointer, ptrPointer;
            if (pointer == null)
            {
                tempPointer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
                bool constructed = false;
                try
                {
                    ptrPointer = (tempPointer == null) ? null : (Module1.textBlock_getEndCaret(m_textBlock, tempPointer));
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)tempPointer);
                    }
                }
            }
            else
            {
                ptrPointer = pointer.m_pPointer;
            }
            Module1.textBlock_moveDirtyCaretToCaret(m_textBlock, ptrPointer);
        }


        /// <summary>
        /// Writes the block out through the edit element handle for targetModelRef, with
        /// templateElemHandle passed alongside. The native status is returned as MSTextError.
        /// </summary>
        public unsafe MSTextError ToElement(Bentley.Ustn.Element.EditElemHandle* editElemHandle, Bentley.Ustn.DgnModelRef* targetModelRef, Bentley.Ustn.Element.ElemHandle* templateElemHandle)
        {
            return (MSTextError)Module1.textBlock_toElement(m_textBlock, editElemHandle, targetModelRef, templateElemHandle);
        }


        /// <summary>
        /// Builds a native block from a DgnCache using the same allocate, construct and
        /// delete-on-throw steps as the element-handle constructor, then wraps the result through
        /// the pointer constructor. If allocation returned null, the wrapper holds a null block.
        /// </summary>
        public static unsafe TextBlock Create(DgnCache* cache)
        {
            var buffer = (Bentley.Ustn.Text.TextBlock*)Module1.@new(496);
            bool constructed = false;
            Bentley.Ustn.Text.TextBlock* nativeBlock;
            try
            {
                nativeBlock = (buffer == null) ? null : Module1.textBlock_construct(buffer, cache);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)buffer);
                }
            }
            // nativeBlock is definitely assigned here: either the try block completed, or an
            // exception already left the method after the buffer was freed.
            return new TextBlock(nativeBlock);
        }


        public static unsafe void Delete(Bentley.Ustn.Text.TextBlock* pTextBlock)
        {
        }


        /// <summary>
        /// Each call allocates a new native caret filled by textBlock_getBeginningCaret and returns
        /// a new Caret wrapping it. Two calls therefore yield two distinct native carets at the
        /// same position.
        /// </summary>
        public unsafe Caret Beginning()
        {
            // The temporary buffer is deleted only if textBlock_getBeginningCaret throws. On
            // success the pointer it returns is handed to the Caret wrapper.
            var buffer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
            bool constructed = false;
            Bentley.Ustn.Text.Caret* caret;
            try
            {
                caret = (buffer == null) ? null : Module1.textBlock_getBeginningCaret(m_textBlock, buffer);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)buffer);
                }
            }
            return new Caret(caret);
        }


        /// <summary>
        /// The counterpart of Beginning. It allocates a new native caret through
        /// textBlock_getEndCaret and wraps it in a new Caret.
        /// </summary>
        public unsafe Caret End()
        {
            var buffer = (Bentley.Ustn.Text.Caret*)Module1.@new(20);
            bool constructed = false;
            Bentley.Ustn.Text.Caret* caret;
            try
            {
                caret = (buffer == null) ? null : Module1.textBlock_getEndCaret(m_textBlock, buffer);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)buffer);
                }
            }
            return new Caret(caret);
        }
        #endregion

        /// <summary>
        /// The bool is marshalled as a single byte, because of UnmanagedType.U1. Only a true
        /// argument does anything: the call is forwarded to the bool overload of Perform_Dispose,
        /// passing false. A false argument returns without a call.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            if (b)
            {
                Perform_Dispose(false);
            }
        }

        /// <summary>
        /// Private path that makes the same Perform_Dispose(false) call as Dispose(true).
        /// </summary>
        private void DisposeNative()
        {
            Perform_Dispose(false);
        }

        /// <summary>
        /// Public entry point that calls the bool overload with true instead of false, then stops
        /// the runtime from finalizing this object.
        /// </summary>
        public void Perform_Dispose()
        {
            Perform_Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IDisposable entry point. It runs the Dispose(true) path and then calls
        /// GC.SuppressFinalize, so the runtime skips any finalizer for this instance once it has
        /// been disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
