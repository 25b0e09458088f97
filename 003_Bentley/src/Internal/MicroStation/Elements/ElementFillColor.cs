/*
 * Extends the element color with fill state: fill flags, gradient angle, tint, shift, mode,
 * gradient flags and a list of gradient key colors. SetGradientKeyColors deep-copies the keys and
 * switches the color type to gradient fill. Equals compares color source and type, then only the
 * fields that type uses, and only when the source is the element itself. Clone copies every field
 * into a fresh instance, including a deep copy of the keys. The key count and the key array are
 * stored separately, so the count can be set without any keys.
 */
using System;
namespace Bentley.Internal.MicroStation.Elements
{
    public class ElementFillColor : ElementColor
    {
        private FillFlags m_fillFlags;
        private double m_gradientAngle;
        private double m_tint;
        private double m_shift;
        private GradientFlags m_gradientFlags;
        private GradientMode m_gradientMode;
        /// <summary>
        /// Number of keys in use. SetGradientKeyColors sets it together with m_keys, but
        /// NumGradientKeys can also write it alone, so it need not match m_keys.Length.
        /// </summary>
        private int m_activeColorKeys;
        private GradientKeyColor[] m_keys;
        /// <summary>
        /// Keeps whatever supported color types the base sets up and adds gradient fill to them.
        /// </summary>
        public ElementFillColor(byte colorSource, byte colorType, byte colorIndex, byte red, byte green, byte blue, string colorBook, string colorName, ModelReference modelRef) : base(colorSource, colorType, colorIndex, red, green, blue, colorBook, colorName, modelRef) { m_supportedColorTypes |= ColorSupport.ColorSupportGradientFill; }
        /// <summary>
        /// Copies the given color into a fill color that supports gradient fill, background index
        /// and use-last index; the gradient fields keep their default values.
        /// </summary>
        public ElementFillColor(ElementColor elementColor) : base(ColorSupport.ColorSupportGradientFill | ColorSupport.ColorSupportBackgroundIndex | ColorSupport.ColorSupportUseLastIndex, elementColor) { }
        public ElementFillColor(ColorSupport supportedColorTypes) : base(supportedColorTypes) { }
        public ElementFillColor() : base(ColorSupport.ColorSupportGradientFill | ColorSupport.ColorSupportBackgroundIndex | ColorSupport.ColorSupportUseLastIndex) { }
        public override bool Equals(object obj)
        {
            ElementFillColor fillColor = obj as ElementFillColor;
            if (null == fillColor)
                return false;

            ColorSource source = m_colorSource;
            if (source != fillColor.m_colorSource)
                return false;

            ColorType type = m_colorType;
            if (type != fillColor.m_colorType)
                return false;
            
            // Values are compared only for element-sourced colors; for any other source, matching
            // source and type is enough. Fill flags are not compared for any source or type.
            if (ColorSource.ColorSourceElement == source)
                {
                if (ColorType.ColorTypeIndexed == type)
                    {
                    if (m_colorIndex != fillColor.m_colorIndex)
                        return false;
                    }
                else if (ColorType.ColorTypeGrayscale == type)
                    {
                    if (m_grayscaleIndex != fillColor.m_grayscaleIndex)
                        return false;
                    }
                else if (ColorType.ColorTypeRGB == type)
                    {
                    if (!(m_rgb.R == fillColor.m_rgb.R && m_rgb.G == fillColor.m_rgb.G && m_rgb.B == fillColor.m_rgb.B))
                        return false;
                    }
                else if (ColorType.ColorTypeColorBook == type)
                    {           
                    // Book and name must each be null on both sides or set on both sides before
                    // the string comparisons run; for example, a book that is null on one side and
                    // set on the other returns false.
                    if (((null == m_colorBook) != (null == fillColor.m_colorBook)) || ((null == m_colorName) != (null == fillColor.m_colorName)))
                        return false;
                    if (null != m_colorBook && !m_colorBook.Equals(fillColor.m_colorBook))
                        return false;
                    if (null != m_colorName && !m_colorName.Equals(fillColor.m_colorName))
                        return false;
                    }
                else if (type == ColorType.ColorTypeGradientFill)
                    {                    
                    int numKeys;
                    if ((numKeys = m_activeColorKeys) != fillColor.m_activeColorKeys)
                        return false;
                    
                    // Walks the first numKeys slots of both arrays, so both need at least numKeys
                    // entries. A pair is compared only when both keys are non-null, so a null on
                    // either side counts as a match.
                    for (int index = 0; index < numKeys; ++index)
                        {
                        GradientKeyColor myKey, theirKey;
                        myKey = m_keys[index];
                        theirKey = fillColor.m_keys[index];

                        if (null != myKey && null != theirKey)
                            {
                            if (myKey.Location != theirKey.Location)
                                return false;
                            if (myKey.Red != theirKey.Red)
                                return false;
                            if (myKey.Green != theirKey.Green)
                                return false;
                            if (myKey.Blue != theirKey.Blue)
                                return false;
                            }
                        }
                                     
                    // Gradient settings are checked after the keys, with exact equality on the
                    // double angle, tint and shift.
                    if (m_gradientMode != fillColor.m_gradientMode)
                        return false;
                    if (m_gradientAngle != fillColor.m_gradientAngle)
                        return false;
                    if (m_tint != fillColor.m_tint)
                        return false;
                    if (m_shift != fillColor.m_shift)
                        return false;
                    if (m_gradientFlags != fillColor.m_gradientFlags)
                        return false;
                    }
                }
                       
            return true;
            }
        public override string ToString()
            {
            return Format();
            }
        public FillFlags FillFlags { get { return m_fillFlags; } set { m_fillFlags = value; } }
        public double GradientTint { get { return m_tint; } set { m_tint = value; } }
        public double GradientShift { get { return m_shift; } set { m_shift = value; } }
        public double GradientAngle { get { return m_gradientAngle; } set { m_gradientAngle = value; } }
        public GradientFlags GradientFlags { get { return m_gradientFlags; } set { m_gradientFlags = value; } }
        public GradientMode GradientMode { get { return m_gradientMode; } set { m_gradientMode = value; } }
        public int NumGradientKeys { get { return m_activeColorKeys; } set { m_activeColorKeys = value; } }
        /// <summary>
        /// Bounds the index by the array length rather than the active key count. Returns null when
        /// no keys were set or the index is past the end; a negative index throws.
        /// </summary>
        public ElementColor GetGradientKey(int index)
            {
            GradientKeyColor[] keys = m_keys;
            if (null == keys)
                return null;
            if (index >= keys.Length)
                return null;
            return m_keys[index];
            }
        /// <summary>
        /// Indexes the array directly, so it throws when no keys were set or keyNum is out of
        /// range, where GetGradientKey would return null.
        /// </summary>
        public GradientKeyColor GetGradientKeyColor(int keyNum)
            {
                   
            return m_keys[keyNum];
            }

        /// <summary>
        /// A numKeys of zero changes nothing and leaves the previous keys and color type. Otherwise
        /// each of the first numKeys entries is copied into a new key, with red, green and blue
        /// cast to byte, so later changes to the caller's array do not reach this object.
        /// keyColorArray needs at least numKeys entries.
        /// </summary>
        public void SetGradientKeyColors(int numKeys, GradientKeyColor[] keyColorArray)
            {
            if (0 != numKeys)
                {
                m_colorType = ColorType.ColorTypeGradientFill;
                m_activeColorKeys = numKeys;
                m_keys = new GradientKeyColor[numKeys];           
                for (int index = 0; index < m_activeColorKeys; ++index)
                {                    
                    m_keys[index] = new GradientKeyColor(keyColorArray[index].Location, (byte) keyColorArray[index].Red, (byte) keyColorArray[index].Green, (byte) keyColorArray[index].Blue);
                    m_keys[index].ColorName = keyColorArray[index].ColorName;
                    m_keys[index].BookName = keyColorArray[index].BookName;
                }
                }            
            }

        /// <summary>
        /// Starts from the parameterless constructor, then overwrites every field, including the
        /// supported color types. The key array is shallow-cloned and each non-null key is then
        /// replaced by its own clone, so the copy shares no key objects with the original.
        /// </summary>
        public override object Clone() 
            {
            ElementFillColor elmColor = new ElementFillColor();

            elmColor.m_colorSource = m_colorSource;
            elmColor.m_colorType = m_colorType;
            elmColor.m_colorIndex = m_colorIndex;
            elmColor.m_grayscaleIndex = m_grayscaleIndex;
            elmColor.m_rgb = m_rgb;
            elmColor.m_colorBook = m_colorBook;
            elmColor.m_colorName = m_colorName;
            elmColor.m_supportedColorTypes = m_supportedColorTypes;
            elmColor.m_fillFlags = m_fillFlags;
            elmColor.m_gradientAngle = m_gradientAngle;
            elmColor.m_tint = m_tint;
            elmColor.m_shift = m_shift;
            elmColor.m_gradientFlags = m_gradientFlags;
            elmColor.m_gradientMode = m_gradientMode;
            elmColor.m_activeColorKeys = m_activeColorKeys;
            
            if (null != m_keys)
                {
                elmColor.m_keys = (GradientKeyColor[])m_keys.Clone();
                for (int index = 0; index < m_keys.Length; ++index)
                    if (null != m_keys[index])
                        elmColor.m_keys[index] = (GradientKeyColor)m_keys[index].Clone();
                }
            
            return elmColor;
            }
        }
    }
