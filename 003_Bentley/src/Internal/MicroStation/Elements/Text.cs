/*
 * Wraps a native text element for editing. StyleName resolves a style name to an id and applies
 * that style through the base class. SetTextParamOverrides merges an override parameter block into
 * a target block one field at a time, each keyed by a bit in overrideflags. Size-like values are
 * multiplied by a common factor as they are merged. When the target carries a text style id, each
 * applied override also sets its own bit in the target's overrideflags plus flags bit 262144.
 */
using Bentley.Geometry;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.MicroStation;
using Bentley.MicroStation.Exceptions;
using Bentley.MicroStation.Internal.Element;
using Bentley.MicroStation.Interfaces;
using Bentley.MicroStation.Interfaces.Symbology;
using Bentley.MicroStation.Internal.Element.Interop;
using Bentley.MicroStation.Interfaces.Measurement;
using Bentley.MicroStation.Internal.Text;
using Bentley.MicroStation.Text;

namespace Bentley.Internal.MicroStation.Elements
{
    public class Text : Element, IElementRotation
    {

        private TextBlock m_iDocument;
        private double m_documentLastModified;

        internal unsafe Text(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        public Text()
        {
        }

        /// <summary>
        /// Has no getter; the value is only turned into a style id and applied.
        /// </summary>
        public string StyleName
        {
            set
            {
                uint textStyleIdFromName = base.GetTextStyleIdFromName(value);
                base.SetTextStyleByID(textStyleIdFromName);
            }
        }

        /// <summary>
        /// Updates textParamR and scaleR in place; overrideTextParamR and overrideScaleR are only
        /// read. For text with style id 0, a block just copies its value and marks nothing.
        /// </summary>
        private unsafe void SetTextParamOverrides(textParamWide* textParamR, ref DPoint2d scaleR, textParamWide* overrideTextParamR, ref DPoint2d overrideScaleR)
        {
            // The factor is scaleScaleFactor when flags bit 268435456 is set and 1.0 otherwise.
            // With a factor of 2 and an override y scale of 0.5, scaleR.y becomes 1.0.
            double num = ((((int)textParamR->flags & 268435456) != 0) ? textParamR->scaleScaleFactor : 1.0);
            if ((overrideTextParamR->overrideflags & 8) != 0)
            {
                scaleR.y = overrideScaleR.y * num;
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 8;
                }
            }
            if ((overrideTextParamR->overrideflags & 4) != 0)
            {
                scaleR.x = overrideScaleR.x * num;
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 4;
                }
            }
            if ((overrideTextParamR->overrideflags & 1) != 0)
            {
                textParamR->font = overrideTextParamR->font;
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 1;
                }
            }
            if ((overrideTextParamR->overrideflags & 512) != 0)
            {
                textParamR->width = overrideTextParamR->width;
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 512;
                }
            }
            if ((overrideTextParamR->overrideflags & 1024) != 0)
            {
                textParamR->width = overrideTextParamR->width;
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 1024;
                }
            }
            // Runs when bit 32768 is set or when the override just is nonzero beyond FC_EPSILON. A
            // nonzero just is copied and sets vjust bit 8; otherwise just is zeroed and bit 8 is
            // cleared, because 65527 is every 16-bit bit except 8.
            if ((overrideTextParamR->overrideflags & 32768) != 0 || System.Math.Abs(overrideTextParamR->just) > Math.FC_EPSILON)
            {
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 32768;
                }
                double num2 = System.Math.Abs(overrideTextParamR->just);
                if (num2 > Math.FC_EPSILON)
                {
                    textParamR->just = overrideTextParamR->just;
                    textParamR->vjust |= 8;
                }
                else
                {
                    textParamR->just = Math.FC_ZERO;
                    textParamR->vjust &= 65527;
                }
            }
            if ((overrideTextParamR->overrideflags & 32) != 0)
            {
                textParamR->linespace = overrideTextParamR->linespace * num;
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 32;
                }
            }
            // A nonzero slant sets vjust bit 1 and is stored multiplied by the factor. A slant
            // within FC_EPSILON of zero clears bit 1 and stores zero.
            if ((overrideTextParamR->overrideflags & 64) != 0)
            {
                double num3 = System.Math.Abs(overrideTextParamR->slant);
                if (num3 > Math.FC_EPSILON)
                {
                    textParamR->vjust |= 1;
                    textParamR->slant = num * overrideTextParamR->slant;
                }
                else
                {
                    textParamR->vjust &= 65534;
                    textParamR->slant = Math.FC_ZERO;
                }
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 64;
                }
            }
            // The offset is derived from scaleR.y, so it uses any height override applied above;
            // moving this block before that one would change the result.
            if ((overrideTextParamR->overrideflags & 8192) != 0)
            {
                if ((overrideTextParamR->vjust & 4) != 0)
                {
                    textParamR->vjust |= 4;
                    textParamR->offset = scaleR.y * Math.FC_P01 * num;
                }
                else
                {
                    textParamR->vjust &= 65531;
                    textParamR->offset = Math.FC_ZERO;
                }
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 8192;
                }
            }
            if ((overrideTextParamR->overrideflags & 4096) != 0)
            {
                // Copies only bit 0x10 from the override vjust and keeps the target's other bits.
                // For example, with a target of 0x05 and an override of 0x10, (0x10^0x05)&0x10 =
                // 0x10, and 0x10^0x05 gives 0x15.
                textParamR->vjust = (ushort)((overrideTextParamR->vjust ^ textParamR->vjust) & 0x10 ^ textParamR->vjust);
                if (textParamR->textStyleId != 0)
                {
                    textParamR->flags |= 262144;
                    textParamR->overrideflags |= 4096;
                }
            }
            // The angle is taken only when the target has a style id, and only the 2048 bit is
            // recorded; flags bit 262144 is not set here.
            if ((overrideTextParamR->overrideflags & 2048) != 0 && textParamR->textStyleId != 0)
            {
                textParamR->overrideflags |= 2048;
                textParamR->angle = overrideTextParamR->angle;
            }
        }


        /// <summary>
        /// Text elements report no complex header.
        /// </summary>
        public override bool IsComplexHeader
        {
            get
            {
                return false;
            }
        }
    }
}
