namespace Bentley.Internal.MicroStation
{
	/// <summary>
	/// Represents a unit as defined by the Units tab of the MicroStation Settings>Design File>General dialog.
	/// </summary>
	public partial class Unit
	{
		private int m_flags;
		private string m_singular;
		private string m_plural;
		private string m_label;
		private double m_numerator;
		private double m_denominator;
		private int m_unitNumber;
		
		/// <summary>
		/// Constructor for Unit
		/// </summary>
		/// <param name="singular">Singular name of the unit</param>
		/// <param name="plural">Plural name of the unit</param>
		/// <param name="label">Label of the unit (shown in dialog)</param>
		/// <param name="numerator">Numerator of base-to-unit mapping</param>
		/// <param name="denominator">Denominator of base-to-unit mapping</param>
		/// <param name="system">Numeric unit system</param>
		/// <param name="base">Numeric unit base</param>
		/// <param name="unitNumber">Custom unit number</param>
		public Unit(string singular, string plural, string label, double numerator, double denominator, int system, int @base, int unitNumber)
		{
			m_singular		= singular;
			m_plural		= plural;
			m_label			= label;
			m_numerator		= numerator;
			m_denominator	= denominator;
			m_unitNumber	= unitNumber;
			m_flags			= ((system & 7) << 3) | (@base & 7);
		}

		/// <summary>
		/// Singular name of the unit
		/// </summary>
		public string Singular
		{
			get { return m_singular; }
		}

		/// <summary>
		/// Plural name of the unit
		/// </summary>
		public string Plural
		{
			get { return m_plural; }
		}

		/// <summary>
		/// Label of the unit (shown in dialog)
		/// </summary>
		public string Label
		{
			get { return m_label; }
			set { m_label = value; }
		}
	  
		/// <summary>
		/// Numerator of base-to-unit mapping
		/// </summary>
		public double Numerator
		{
			get { return m_numerator; }
			set { m_numerator = value; }
		}
  
		/// <summary>
		/// Denominator of base-to-unit mapping
		/// </summary>
		public double Denominator
		{
			get { return m_denominator; }
		}
  
		/// <summary>
		/// Custom unit number
		/// </summary>
		public int UnitNumber
		{
			get { return m_unitNumber; }
		}
  
		/// <summary>
		/// Numeric unit system
		/// </summary>
		public int System
		{
			get { return (m_flags >> 3) & 7; }
		}

		/// <summary>
		/// Numeric unit base
		/// </summary>
		public int Base
		{
			get { return (m_flags & 7); }
		}

		/// <summary>
		/// Returns the unit to its standard value when it exists.
		/// </summary>
		/// <returns>A valid unit or null</returns>
		public static Unit GetStandardInches()
		{
			return GetUnitFromNumber(1125);
		}

		/// <summary>
		/// Returns the unit to its standard value when it exists.
		/// </summary>
		/// <returns>A valid unit or null</returns>
		public static Unit GetStandardFeet()
		{
			return GetUnitFromNumber(1100);
		}
	}

}
