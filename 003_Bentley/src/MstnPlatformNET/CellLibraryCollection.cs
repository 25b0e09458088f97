/*
 * Exposes cell libraries as an enumerable sequence. The collection stores only the options it is
 * given, and every enumeration, typed or untyped, creates a fresh CellLibraryEnumerator from those
 * options.
 */
using Bentley.DgnPlatformNET;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// A collection of a cell library's information.
    /// </summary>
    public class CellLibraryCollection : IEnumerable<CellLibraryInfo>
        {
        private CellLibraryOptions m_options;

        /// <summary>
        /// Creates a new cell library collection.
        /// </summary>
        public CellLibraryCollection(CellLibraryOptions options)
            {
            m_options = options;
            }

        /// <summary>
        /// Untyped enumeration passes through here to the typed GetEnumerator, so overriding either
        /// virtual method changes both paths.
        /// </summary>
        public virtual System.Collections.IEnumerator RawGetEnumerator()
            {
            return this.GetEnumerator();
            }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
            {
            return this.RawGetEnumerator();
            }

        public virtual IEnumerator<CellLibraryInfo> GetEnumerator()
            {
            return new CellLibraryEnumerator(m_options);
            }
        }
    }
