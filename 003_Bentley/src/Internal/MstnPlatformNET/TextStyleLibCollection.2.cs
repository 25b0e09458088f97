/*
 * Holds a list of text styles and gives read-only access to it, by index or by enumeration. The
 * non-generic enumerator calls the virtual RawGetEnumerator, which calls the virtual generic
 * GetEnumerator, so overriding the generic one changes both paths.
 */
using System.Collections.Generic;
using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>Collection of <see cref="Bentley.DgnPlatformNET.DgnTextStyle"/></summary>
    public class TextStyleLibCollection : IEnumerable<DgnTextStyle>
    {
        #region private members

        /// <summary>
        /// Backs both the enumerator and the indexer. An out-of-range index is passed straight to
        /// the List, which throws ArgumentOutOfRangeException.
        /// </summary>
        private List<DgnTextStyle> m_styleList;

        #endregion

        #region interface implementation

        /// <summary>IEnumerable Member</summary>
        public virtual System.Collections.IEnumerator RawGetEnumerator() { return GetEnumerator(); }
        /// <summary>IEnumerable Member</summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.RawGetEnumerator(); }
        /// <summary>IEnumerable{T} Member</summary>
        public virtual IEnumerator<DgnTextStyle> GetEnumerator() { return this.m_styleList.GetEnumerator(); }

        #endregion

        /// <summary>Overload of Item Property.</summary>
        public DgnTextStyle this[int index] { get { return this.m_styleList[index]; } }

  } // class TextStyleLibCollection
  
} // namespace
