/*
 * Wraps a line weight as a single int. Negative values mark the special cases ByLevel, ByCell and
 * invalid, and 32 is the normal maximum. Explicit casts convert to and from int and uint, and
 * equality and hashing go by that int.
 */
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
    {
    //! The Weight structure defines line weight.
    public struct Weight
        {
        //! A %Weight with the "by Level" value.
        public static readonly Weight WeightByLevel = new Weight() { m_weight = -1 }; // Weight of 'ByLevel'

        //! A %Weight with the "by Cell" value.
        public static readonly Weight WeightByCell = new Weight() { m_weight = -2 }; // Weight of 'ByCell'

        //! An invalid %Weight.
        public static readonly Weight InvalidWeight = new Weight() { m_weight = -256 };

        //! A %Weight with the maximum normal line weight (excludes dictionary weights).
        public static readonly Weight MaximumLineWeights = new Weight() { m_weight = 32 };

        /// <summary>
        /// Raw weight value. Normal weights are 0 through 32, and special markers are negative.
        /// </summary>
        internal int   m_weight;

        internal Weight(ref int value)
            {
            m_weight = value;
            }

        //  Useful casts

        //! Explicitly cast a Weight to a unsigned value.
        public static explicit operator uint(Weight value)
            {
            // Negative markers wrap when cast: WeightByLevel (-1) becomes 4294967295.
            return (uint)value.m_weight;
            }

        //! Explicitly cast a Weight to an integer value.
        public static explicit operator int (Weight value)
            {
            return value.m_weight;
            }

        //! Explicitly cast an integer value to a Weight.
        public static explicit operator Weight(int nweight)
            {
            Weight weight = new Weight ();
            weight.m_weight = nweight;
            return weight;
            }

        //! Explicitly cast a unsigned value to a Weight.
        public static explicit operator Weight(uint nweight)
            {
            Weight weight = new Weight ();
            // Casting back reverses the wrap, so 4294967295 gives -1 and round-trips to
            // WeightByLevel.
            weight.m_weight = (int)nweight;
            return weight;
            }

        //! Determine equality between two Weight objects.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (Weight l1, Weight l2)
            {
            // Compares only the raw ints, so a Weight cast from 32 equals MaximumLineWeights.
            return l1.m_weight == l2.m_weight;
            }

        //! Determine inequality between two Weight objects.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (Weight l1, Weight l2)
            {
            return (l1.m_weight != l2.m_weight);
            }

        //! The GetHashCode method.
        public override int GetHashCode()
            {
            // The hash is the raw int, so equal weights always hash the same.
            return m_weight;
            }

        //! The ToString method.
        public override string ToString()
            {
            // Special values print as their numbers, for example WeightByCell gives "-2".
            return m_weight.ToString();
            }
        }
    }
