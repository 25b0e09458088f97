/*
 * Exposes a list of DgnTextStyle objects as an enumerable with an indexer. Both the generic and
 * non-generic enumeration paths end in GetEnumerator over the same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;

using PointerType = System.UInt64;

namespace Bentley.Internal.MstnPlatformNET
    {
    public class TextStyleLibCollection : IEnumerable<DgnTextStyle>
        {
        System.Collections.Generic.List<DgnTextStyle> m_styleList;

        /// <summary>
        /// public method to get a raw enumerator that can lead to trouble (use IEnumerable instead).
        /// </summary>
        /// <returns>returns the raw enumerator</returns>
        public virtual IEnumerator RawGetEnumerator()
            {
            return GetEnumerator();
            }

        /// <summary>
        /// getter
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
            {
            // The non-generic path goes through RawGetEnumerator to GetEnumerator, so overriding
            // GetEnumerator changes both paths.
            return RawGetEnumerator();
            }

        /// <summary>
        /// public method to get a strongly-typed DgnTextStyle enumerator that can lead to trouble (use IEnumerable instead).
        /// </summary>
        /// <returns>returns the strongly typed enumerator</returns>
        public virtual IEnumerator<DgnTextStyle> GetEnumerator()
            {
            var result = (IEnumerator<DgnTextStyle>)m_styleList.GetEnumerator();
            // Keeps this collection reachable until the list's enumerator has been obtained.
            GC.KeepAlive(this);
            return result;
            }

        /// <summary>
        /// Indexer to return the particular DgnTextStyle at the Kth position of the enumeration
        /// </summary>
        public DgnTextStyle this[int index]
            {
            get
                {
                // An index outside the list throws ArgumentOutOfRangeException from List<T>.
                var result = m_styleList[index];
                GC.KeepAlive(this);
                return result;
                }
            }
        }
}
