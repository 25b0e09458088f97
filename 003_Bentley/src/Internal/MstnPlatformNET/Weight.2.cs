using Bentley.MstnPlatformNET;
using System.Runtime.InteropServices;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatform;
namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Represents the weight of a line style.
    /// </summary>
	 public struct Weight
    {	
        /// <summary>Weight taken from the level.</summary>
        public static readonly Weight WeightByLevel = (Weight)(-1);
        /// <summary>Weight taken from the cell.</summary>
        public static readonly Weight WeightByCell = (Weight)(-2);
        /// <summary>Invalid weight.</summary>
        public static readonly Weight InvalidWeight = (Weight)(-256);
        /// <summary>Number of line weights.</summary>
        public static readonly Weight MaximumLineWeights = (Weight)32;

        internal int m_weight;
        internal Weight(ref int value)
        {
            m_weight = value;
        }
    /// <summary>
    /// Explicitly converts a <see cref="Bentley.Internal.MstnPlatformNET.Weight"/> to an unsigned integer.
    /// </summary>
    public static explicit operator uint(Weight value)
        {        
            return (uint)value.m_weight;
        }
    /// <summary>
    /// Explicitly converts a <see cref="Bentley.Internal.MstnPlatformNET.Weight"/> to an integer.
    /// </summary>
    public static explicit operator int(Weight value)
        {        
            return value.m_weight;
        }
    /// <summary>
    /// Explicitly converts an integer to a <see cref="Bentley.Internal.MstnPlatformNET.Weight"/>.
    /// </summary>
    public static explicit operator Weight(int nweight)   // explicit conversion from int to Weight
        {
            Weight temp = new Weight();
            temp.m_weight = nweight;
            return temp;
        }
    /// <summary>
    /// Explicitly converts an unsigned integer to a <see cref="Bentley.Internal.MstnPlatformNET.Weight"/>.
    /// </summary>
    public static explicit operator Weight(uint nweight) // explicit conversion from uint to Weight
        {
            Weight temp = new Weight();
            temp.m_weight = (int)nweight;
            return temp;
        }
    /// <summary>
    /// Compares two wights. Returns <c>true</c> if the two <see cref="Bentley.Internal.MstnPlatformNET.Weight"/>s are equal.
    /// </summary>
    /// <param name="l1">The first Weight to compare.</param>
    /// <param name="l2">Another Weight to compare.</param>
    [return: MarshalAs(UnmanagedType.U1)] //Telling the compiler that this method returns a 1-byte boolean type.
    public static bool operator ==(Weight l1, Weight l2)
        {
        return l1.m_weight == l2.m_weight;
        }
    /// <summary>
    /// Compares two wights. Returns <c>true</c> if the two <see cref="Bentley.Internal.MstnPlatformNET.Weight"/>s are different.
    /// </summary>
    /// <param name="l1">The first Weight to compare.</param>
    /// <param name="l2">Another Weight to compare.</param>
    [return: MarshalAs(UnmanagedType.U1)] //Telling the compiler that this method returns a 1-byte boolean type.
    public static bool operator !=(Weight l1, Weight l2)
        {
        return l1.m_weight != l2.m_weight;
        }
        /// <summary>
        /// returns a hash code
        /// </summary>
        public override int GetHashCode()
            {
            return m_weight;
            }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
            {
            return m_weight.ToString(); 
            }
	}
} // namespace
