using System;
using System.Runtime.InteropServices;
using Bentley.MicroStation;
using System.Drawing;
using Bentley.Ustn;

namespace Bentley.Internal.MicroStation.Elements
{
    using Color = System.Drawing.Color;
	/// <summary>
	/// This represents an element's color.
	/// </summary>
	public partial class ElementColor : ICloneable
	{
		#region "protected members"
		private protected ColorSource m_colorSource;
		private protected ColorType m_colorType;
		private protected int m_colorIndex;
		private protected int m_grayscaleIndex;
		private protected Color m_rgb;
		private protected String m_colorBook;
		private protected String m_colorName;
		private protected Boolean m_byLevelButtonFlag;
		internal ColorSupport m_supportedColorTypes;
		#endregion "protected members"

        /// <summary>
        /// Constructs an ElementColor object based on a color index.
        /// </summary>
        /// <param name="colorIndex">(In) An index corresponding to an element.</param>
        /// <param name="modelRef">(In) The colors model</param>
		public unsafe ElementColor(UInt32 colorIndex, DgnModelRef* modelRef)
		{
			// Init all attributes to an independent color.
			m_colorIndex = 0;
			m_grayscaleIndex = (int)colorIndex;
			m_rgb = System.Drawing.Color.FromArgb(0, 0, 0);
			m_colorBook = null;
			m_colorName = null;
			m_byLevelButtonFlag = true;
			m_supportedColorTypes = ColorSupport.ColorSupportColorBook | ColorSupport.ColorSupportRGB
																	   | ColorSupport.ColorSupportIndexed;

			SetFromRawColor((int)colorIndex, modelRef, false);
			if (ColorType.ColorTypeRGB == m_colorType)
				SetColorBookInfo((int)colorIndex, modelRef);
		}

        /// <summary>
        /// Constructs an ElementColor object based on an actual element.
        /// </summary>
        /// <param name="element">(In) An element of interest.</param>
		public unsafe ElementColor (Element element)
		{
			// Init all attributes to an independent color.
			m_colorIndex = 0;
			m_grayscaleIndex = 0;
			m_rgb = System.Drawing.Color.FromArgb(0, 0, 0);
			m_colorBook = null;
			m_colorName = null;
			m_byLevelButtonFlag = true;
			m_supportedColorTypes = ColorSupport.ColorSupportColorBook | ColorSupport.ColorSupportRGB
																	   | ColorSupport.ColorSupportIndexed;

			Int32 colorIndex = (int)element.Color;
			DgnModelRef* m = element.DgnModelRefP;
			SetFromRawColor(colorIndex, m, false);
			if (ColorType.ColorTypeRGB == m_colorType)
				SetColorBookInfo (colorIndex, m);
		}

        /// <summary>
        /// Constructs an ElementColor object based on an RGB value. This object takes a red green and
        /// blue value.
        /// </summary>
        /// <param name="red">(In) Red.</param>
        /// <param name="green">(In) Green.</param>
        /// <param name="blue">(In) Blue.</param>
		public ElementColor (Byte red, Byte green, Byte blue)
		{
			m_colorType = ColorType.ColorTypeRGB;
			m_colorSource = ColorSource.ColorSourceElement;
			m_rgb = System.Drawing.Color.FromArgb((int)red, (int)green, (int)blue);
			m_colorIndex = 0;
			m_grayscaleIndex = 0;
			m_colorBook = null;
			m_colorName = null;
			m_byLevelButtonFlag = true;
			m_supportedColorTypes = ColorSupport.ColorSupportRGB
								  | ColorSupport.ColorSupportIndexed;
		}

        /// <summary>
        ///  Creates a new ElementColor based on an existing color and the supported types.
        /// </summary>
        /// <remarks>
        /// <para/>
        /// You can use this constructor to create a new color which different limitations.  For example,
        /// if your current color has RGBA, but you want to display it in a indexed color array, this
        /// method allows you to do that without regenerating RGB->indexed.
        /// </remarks>
        /// <param name="supportedColorTypes">(In) the supported types</param>
        /// <param name="elementColor">(In) the color to copy</param>
		public ElementColor (ColorSupport supportedColorTypes, ElementColor elementColor)
		{
			m_supportedColorTypes = supportedColorTypes;
			m_colorSource = elementColor.m_colorSource;
			m_colorType = elementColor.m_colorType;
			m_colorIndex = elementColor.m_colorIndex;
			m_grayscaleIndex = elementColor.m_grayscaleIndex;
			m_rgb = elementColor.m_rgb;
			m_colorBook = elementColor.m_colorBook;
			m_colorName = elementColor.m_colorName;
			m_byLevelButtonFlag = true;
		}


        /// <summary>
        /// Constructs an indexed ElementColor object with the given supported color types.
        /// </summary>
        /// <param name="supportedColorTypes">(In) supported color types</param>
		public ElementColor (ColorSupport supportedColorTypes)
		{
			// Init all attributes to an independent color.
			m_colorType = ColorType.ColorTypeIndexed;
			m_colorSource = ColorSource.ColorSourceElement;
			m_rgb = System.Drawing.Color.FromArgb(0, 0, 0);
			m_colorIndex = 0;
			m_grayscaleIndex = 0;
			m_colorBook = null;
			m_colorName = null;
			m_byLevelButtonFlag = true;
			m_supportedColorTypes = supportedColorTypes;
		}

		public override String ToString ()
		{
			return Format();
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public override Boolean Equals(Object obj) 
		{
			ElementColor ec = obj as ElementColor;
			if (null == ec) return false;
				
			ColorSource type = m_colorSource;
			if (type != ec.m_colorSource) 
				return false;

			ColorType kind = m_colorType;
			if (kind != ec.m_colorType)
				return false;
			
			if (ColorSource.ColorSourceElement == type)
			{
				if (ColorType.ColorTypeIndexed == kind)
				{
					if (m_colorIndex != ec.m_colorIndex)
						return false;
				}
				else if (ColorType.ColorTypeGrayscale == kind)
				{
					if (m_grayscaleIndex != ec.m_grayscaleIndex)
						return false;
				}
				else if (ColorType.ColorTypeRGB == kind)
				{
					if ((m_rgb.R != ec.m_rgb.R) || (m_rgb.G != ec.m_rgb.G) || (m_rgb.B != ec.m_rgb.B))
						return false;
				}
				else if (ColorType.ColorTypeColorBook == kind)
				{
					if ((null == m_colorBook) != (null == ec.m_colorBook))
						return false;
					if ((null == m_colorName) != (null == ec.m_colorName))
						return false;
					if (((null != m_colorBook) && (!m_colorBook.Equals (ec.m_colorBook)))
					  ||((null != m_colorName) && (!m_colorName.Equals (ec.m_colorName))))
						 return false;
				}
			}

			return true;
		}


        /// <summary>
        /// Returns the indexed color.
        /// </summary>
		public Int32 Index
		{
			get
			{
				return m_colorIndex;
			}
		}

        /// <summary>
        /// Returns the grayscale index.
        /// </summary>
		public int GrayscaleIndex
		{
			get
			{
				return m_grayscaleIndex;
			}
			set
			{
				m_colorSource = ColorSource.ColorSourceElement;
				m_colorType = ColorType.ColorTypeGrayscale;
				m_grayscaleIndex = value;
				m_rgb = System.Drawing.Color.FromArgb(value, value, value);
			}
		}
		
		
		public void SetGrayscaleIndex (int value)
		{
			m_colorSource = ColorSource.ColorSourceElement;
			m_colorType = ColorType.ColorTypeGrayscale;
			m_grayscaleIndex = value;
			m_rgb = System.Drawing.Color.FromArgb(value, value, value);
 		}

        /// <summary>
        /// Gets/Sets the color in RGB mode.
        /// </summary>
		public System.Drawing.Color RGB
		{
			get
			{
				return m_rgb;		
			}
			set
			{
				m_rgb = value;
				m_colorType = ColorType.ColorTypeRGB;
				m_colorSource = ColorSource.ColorSourceElement;
			}
		}

		#region "COLORREF"
		public unsafe rgbColorDef* get_ColorDef (rgbColorDef* @out)
		{
			@out->red = m_rgb.R;
			@out->green = m_rgb.G;
			@out->blue = m_rgb.B;
			return @out;
		}
		#endregion // colorref

        /// <summary>
        /// Gets the red value for the color.  For indexed colors, this
        /// value is looked up from a table.  In grayscale, the red
        /// value is the same as green and blue.
        /// </summary>
		public int Red 
		{
			get
			{
				return m_rgb.R;
			}
			set
			{
				m_rgb = System.Drawing.Color.FromArgb(value, m_rgb.G, m_rgb.B);
				m_colorType = ColorType.ColorTypeRGB;
				m_colorSource = ColorSource.ColorSourceElement;
			}
		}
		

        /// <summary>
        /// Gets the green value for the color.  For indexed colors, this
        /// value is looked up from a table.  In grayscale, the green
        /// value is the same as red and blue.
        /// </summary>
		public int Green
		{
			get
			{
				return m_rgb.G;
			}
			set
			{
				m_rgb = System.Drawing.Color.FromArgb(m_rgb.R, value, m_rgb.B);
				m_colorType = ColorType.ColorTypeRGB;
				m_colorSource = ColorSource.ColorSourceElement;
			}
		}

        /// <summary>
        /// Gets the blue value for the color.  For indexed colors, this
        /// value is looked up from a table.  In grayscale, the blue
        /// value is the same as red and green.
        /// </summary>
		public int Blue
		{
			get
			{
				return m_rgb.B;
			}
			set
			{
				m_rgb = System.Drawing.Color.FromArgb(m_rgb.R, m_rgb.G, value);
				m_colorType = ColorType.ColorTypeRGB;
				m_colorSource = ColorSource.ColorSourceElement;
			}
		}

        /// <summary>
        /// Gets the source of the color.
        /// </summary>
		public ColorSource Source 
		{
			get
			{
				return m_colorSource;
			}
			set
			{
				m_colorSource = value;
				m_colorType = ColorType.ColorTypeIndexed;
			}
		}

        /// <summary>
        /// Gets the current type of color.
        /// </summary>
		public ColorType Type 
		{
			get
			{
				return m_colorType;
			}
			set
			{
				m_colorType = value;
			}
		}

        /// <summary>
        /// Gets the supported color types.
        /// </summary>
		public ColorSupport SupportedTypes
		{
			get
			{
				return m_supportedColorTypes;
			}
			set
			{
				m_supportedColorTypes = value;
			}
		}
		
        /// <summary>
        /// Gets the bookName.
        /// </summary>
		public String BookName 
		{
			get
			{
				return m_colorBook;
			}
			set
			{
				m_colorBook = value;
				if ((null != value) && (null != m_colorName))
				{
					m_colorType = ColorType.ColorTypeColorBook;
					m_colorSource = ColorSource.ColorSourceElement;
				}
			}
		}

        /// <summary>
        /// Gets the color name.
        /// </summary>
		public String ColorName 
		{
			get
			{
				return m_colorName;
			}
			set
			{
				m_colorName = value;
				if ((null != value) && (null != m_colorBook))
				{
					m_colorType = ColorType.ColorTypeColorBook;
					m_colorSource = ColorSource.ColorSourceElement;
				}
			}
		}


        /// <summary>
        /// Gets Flag to indicate if TabIndexed should be shown.
        /// </summary>
		public Boolean ShowIndexedTab 
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				bool flag = (RefUtil.mdlCapability_isEnabled((UInt32)500) != 0);
				return flag;
			}
		}

        /// <summary>
        /// Gets Flag to indicate if TabTrueColor should be shown.
        /// </summary>
		public Boolean ShowTrueColorTab 
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				bool flag = (RefUtil.mdlCapability_isEnabled((UInt32)501) != 0);
				return flag;
			}
		}

        /// <summary>
        /// Gets Flag to indicate if TabColorBook should be shown.
        /// </summary>
		public Boolean ShowBookTab 
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				bool flag = (RefUtil.mdlCapability_isEnabled((UInt32)502) != 0);
				return flag;
			}
		}

        /// <summary>
        /// Gets Flag to indicate if TabGradient should be shown.
        /// </summary>
		public Boolean ShowGradientTab 
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				bool flag = (RefUtil.mdlCapability_isEnabled((UInt32)503) != 0);
				return flag;
			}
		}

        /// <summary>
        /// Gets Flag to indicate if Background should be shown.
        /// </summary>
		public Boolean ShowBackground
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				bool flag = (RefUtil.mdlCapability_isEnabled((UInt32)505) != 0);
				return flag;
			}
		}

        /// <summary>
        /// Gets/Sets Flag to indicate if ByLevelButton should be shown.
        /// </summary>
		public Boolean ShowByLevelButton 
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_byLevelButtonFlag;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set
			{
				m_byLevelButtonFlag = value;
			}
		}
		
		public unsafe Int32 GetRawColorIndex (ModelReference modelRef) 
		{
			DgnModelRef* m;
			IntPtr      modelPtr;
			modelPtr = modelRef.DgnModelRefIntPtr;
			m = (DgnModelRef*) modelPtr.ToPointer();
			return GetRawColorIndex (m);
		}

        /// <summary>
        /// Performs a deep copy of the undertlying parameters, producing a cloned object.
        /// </summary>
        /// <returns>
        /// An object that is an exact copy of the given ElementColor.
        /// </returns>
		public virtual Object Clone()
		{
			ElementColor elementColor = new ElementColor(this.m_supportedColorTypes);

			elementColor.m_colorSource = this.m_colorSource;
			elementColor.m_colorType = this.m_colorType;
			elementColor.m_colorIndex = this.m_colorIndex;
			elementColor.m_grayscaleIndex = this.m_grayscaleIndex;
			elementColor.m_rgb = this.m_rgb;
			elementColor.m_colorBook = this.m_colorBook;
			elementColor.m_colorName = this.m_colorName;
			elementColor.m_byLevelButtonFlag = this.m_byLevelButtonFlag;

			return elementColor;
		}

		public unsafe void SetActiveSettings()
		{
			DgnModelRef* m;
			IntPtr      modelPtr;
			modelPtr = ModelReference.Active.DgnModelRefIntPtr;
			m = (DgnModelRef*) modelPtr.ToPointer();
			Settings.Color = GetRawColorIndex (m);
		}

		public unsafe void MatchActiveSettings()
		{
			Int32 currentIndex = Settings.Color;

			m_supportedColorTypes = ColorSupport.ColorSupportColorBook | ColorSupport.ColorSupportRGB
																	   | ColorSupport.ColorSupportIndexed;
			DgnModelRef* m;
			IntPtr      modelPtr;
			modelPtr = ModelReference.Active.DgnModelRefIntPtr;
			m = (DgnModelRef*) modelPtr.ToPointer();
			SetFromRawColor (currentIndex, m, false);
			if (ColorType.ColorTypeRGB == m_colorType)
				SetColorBookInfo(currentIndex, m);
		}
	}



    /// <summary>
    /// Gradient key color refers to color structures that are used
    /// in drawing gradient fills.
    /// The definition of GradientKeyColor is identical to
    /// that of ElementColor, but in addition, it contains a floating point location value,
    /// that represented the position of the key color along the range of possible key colors.
    /// </summary>
	public class GradientKeyColor : ElementColor
	{
		private double m_location;

        /// <summary>
        /// Creates a gradient key color based on the whole fraction location and an independent
        /// RGB color.
        /// </summary>
        /// <param name="location">(In) location of element in new color space</param>
        /// <param name="red">(In) red value of element</param>
        /// <param name="green">(In) green value of element</param>
        /// <param name="blue">(In) blue value of element</param>
		public GradientKeyColor (double location, Byte red, Byte green, Byte blue) 
				: base (red, green, blue)
		{
			m_location = location;
			m_supportedColorTypes = ColorSupport.ColorSupportRGB;
		}

		/// <summary>
		/// Gets/Sets the location value
		/// </summary>
		public double Location
		{
			get
			{
				return m_location;
			}
			set
			{
				m_location = value;
			}
		}

		/// <summary>
        /// Performs a deep copy of the undertlying parameters, producing a cloned object.
        /// </summary>
        /// <returns>
        /// An object that is an exact copy of the given ElementColor.
        /// </returns>
		public override Object Clone()
		{
			GradientKeyColor colorClone = new GradientKeyColor (m_location, m_rgb.R, m_rgb.G, m_rgb.B);

			colorClone.m_supportedColorTypes = this.m_supportedColorTypes;
			colorClone.m_colorSource = this.m_colorSource;
			colorClone.m_colorType = this.m_colorType;
			colorClone.m_colorIndex = this.m_colorIndex;
			colorClone.m_grayscaleIndex = this.m_grayscaleIndex;
			colorClone.m_rgb = this.m_rgb;
			colorClone.m_colorBook = this.m_colorBook;
			colorClone.m_colorName = this.m_colorName;
			colorClone.m_byLevelButtonFlag = this.m_byLevelButtonFlag;

			return colorClone;
		}
	}
}
