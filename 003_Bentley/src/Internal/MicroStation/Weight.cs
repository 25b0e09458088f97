using System;
using System.Runtime.InteropServices;


namespace Bentley.Internal.MicroStation 
{
	/// <summary>
	/// Represents a weight of an element, this list normally contains 0-31 but can also
    /// have -1, -2 for ByLevel or ByCell. It has a -256 for an invalid weight.
    /// Other negative values may also be used.
	/// </summary>
	public struct Weight
	{
        /// <summary>
        /// Represents the weight that is normally specified if the weight is foreign or ByLevel
        /// </summary>
        public static readonly Weight WeightByLevel = new Weight () { m_weight = -1 };
        /// <summary>
        /// Represents the weight that is normally specified by a cell element.
        /// </summary>
        public static readonly Weight WeightByCell = new Weight () { m_weight = -2 };
        /// <summary>
        /// Represents the weight that is normally specified if the lineWeight was a foreign weight
        /// </summary>
        public static readonly Weight InvalidWeight = new Weight () { m_weight = -256 };
        /// <summary>
        /// Represents the maximum lineweight this is equal to 32, as weights 0-31 are valid, if a lineWeight handler
        /// was installed this is not true.
        /// </summary>
        public static readonly Weight MaximumLineWeights = new Weight () { m_weight = 32 };

        internal Int32 m_weight;

		internal Weight(ref Int32 value) {m_weight=value;}

        /// <summary>
        /// Used if you pass a weight to a function that takes a UInt32.
        /// </summary>
		public static explicit operator UInt32(Weight value)
		{
			return (UInt32)value.m_weight;
		}

		/// <summary>
        ///  Used if you pass a weight to a function that takes an Int32
		/// </summary>
		public static explicit operator Int32(Weight value)
		{
			return value.m_weight;
		}

		/// <summary>
        /// Used if you pass a signed value to a function that takes a weight
		/// </summary>
		public static explicit operator Weight(Int32 nweight)
		{
			return new Weight ()
			{
				m_weight = nweight
			};
		}

		/// <summary>
        /// Used if you pass a unsigned value to a function that takes a weight
		/// </summary>
		[CLSCompliant(false)]
		public static explicit operator Weight(UInt32 nweight)
		{
			return new Weight ()
			{
				m_weight = (Int32)nweight
			};
		}
     
		[return: MarshalAs (UnmanagedType.U1)]
		public static bool operator ==(Weight l1, Weight l2) { return (l1.m_weight == l2.m_weight); }
		[return: MarshalAs (UnmanagedType.U1)]
		public static bool operator !=(Weight l1, Weight l2) { return (l1.m_weight != l2.m_weight); }
		public override int GetHashCode()	  { return m_weight; }
		public override string ToString()	  { return m_weight.ToString (); }
	}
}
