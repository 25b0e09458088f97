/*
 * Wraps a list of DgnFile objects as an enumerable sequence; both the typed and the untyped
 * enumerators come from that list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Bentley.MstnPlatformNET
    {
    public class DgnLibIterator : IEnumerable<DgnPlatformNET.DgnFile>
        {
        private List<DgnPlatformNET.DgnFile> m_libs = new List<DgnPlatformNET.DgnFile>();

        /// <summary>
        /// Untyped enumeration from IEnumerable.GetEnumerator passes through here to the typed
        /// method.
        /// </summary>
        public virtual System.Collections.IEnumerator RawGetEnumerator()
            {
            return this.GetEnumerator();
            }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
            {
            return this.RawGetEnumerator();
            }

        public virtual IEnumerator<DgnPlatformNET.DgnFile> GetEnumerator()
            {
            return m_libs.GetEnumerator();
            }
        }
    }
