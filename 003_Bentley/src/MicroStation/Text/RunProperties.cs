/*
 * Exposes the fields of a native run-properties structure as properties. Each accessor casts the
 * stored pointer to TextStringProperties* and calls the matching native getter or setter. Reads
 * and writes therefore act on the shared native structure rather than on a copy held here. The
 * parameterless constructor leaves the pointer null, and the accessors pass it on unchanged.
 */
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Bentley.Ustn.Text;

namespace Bentley.MicroStation.Text
{
	/// <summary>
	/// Run Properties associated with the TextElement and the paragraph.
	/// </summary>
	public class RunProperties
	{
		unsafe public Bentley.Ustn.Text.RunProperties* m_runProperties;

		unsafe public RunProperties(Bentley.Ustn.Text.RunProperties* runProperties)
		{
			m_runProperties = runProperties;
		}

		/// <summary>
		/// Constructs an empty RunProperties.
		/// </summary>  
		public RunProperties()
		{
		}

		/// <summary>
		/// Returns the same pointer this object wraps, not a copy.
		/// </summary>
		unsafe public Bentley.Ustn.Text.RunProperties* Get()
		{
			return m_runProperties;
		}

		
		unsafe public Bentley.Internal.MicroStation.MstnFont font
		{
			// Each read builds a new MstnFont wrapper. The setter dereferences value, so null
			// throws NullReferenceException before any native call.
			get{return new MstnFont(NativeMethods.TextStringProperties_getFont((TextStringProperties*)m_runProperties));}
			set{NativeMethods.TextStringProperties_setFont((TextStringProperties*)m_runProperties, value.GetFontPtr());}
		}

		unsafe public bool bold
		{
			get { return NativeMethods.TextStringProperties_getBold((TextStringProperties*)m_runProperties); }
			set { NativeMethods.TextStringProperties_setBold((TextStringProperties*)m_runProperties, value); }
		}

		unsafe public bool slant
		{
			get { return NativeMethods.TextStringProperties_getSlant((TextStringProperties*)m_runProperties); }
			// The bool is sent as 1 or 0. The slantangle property below writes its angle through a
			// TextStringProperties_setSlant overload that takes a double.
			set { NativeMethods.TextStringProperties_setSlant((TextStringProperties*)m_runProperties, (uint)((value == true) ? 1 : 0)); }
		}
        
		unsafe public bool underline
		{
			get { return NativeMethods.TextStringProperties_getUnderline((TextStringProperties*)m_runProperties); }
			set { NativeMethods.TextStringProperties_setUnderline((TextStringProperties*)m_runProperties, value); }
		}
        
		unsafe public bool overline
		{
			get { return NativeMethods.TextStringProperties_getOverline((TextStringProperties*)m_runProperties); }
			set { NativeMethods.TextStringProperties_setOverline((TextStringProperties*)m_runProperties, value); }
		}

		unsafe public bool vertical 
		{
			get { return NativeMethods.TextStringProperties_getVertical((TextStringProperties*)m_runProperties); }
			set { NativeMethods.TextStringProperties_setVertical((TextStringProperties*)m_runProperties, value); }
		}
		
		unsafe public double slantangle
		{
			get { return NativeMethods.TextStringProperties_getSlantAngle((TextStringProperties*)m_runProperties); }
			set { NativeMethods.TextStringProperties_setSlant((TextStringProperties*)m_runProperties, value); }
		}

		unsafe public int color
		{
			get { return (int) NativeMethods.TextStringProperties_getColor((TextStringProperties*)m_runProperties); }
			// The int is reinterpreted as uint, so -1 is written as 4294967295, and a native value
			// above int.MaxValue reads back as negative.
			set { NativeMethods.TextStringProperties_setColor((TextStringProperties*)m_runProperties, (uint) value); }
		}

		unsafe public int TextStyleID
		{
		    // Read-only, and the only accessor that passes the RunProperties pointer without the
		    // cast.
		    get { return (int) NativeMethods.RunProperties_getTextStyleNumber(m_runProperties); }
		}

		unsafe public bool Italics
		{
			get { return NativeMethods.TextStringProperties_getItalics((TextStringProperties*)m_runProperties); }
			set	{ NativeMethods.TextStringProperties_setItalics((TextStringProperties*)m_runProperties,value); }
		}
	}
}
