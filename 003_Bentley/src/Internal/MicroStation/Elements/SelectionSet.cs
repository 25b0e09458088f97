/*
 * Walks parallel arrays of file positions and model references. The element for the current index
 * is built on the first read of Current after each MoveNext and reused until the next move.
 */
using System;
using Bentley.Ustn;

namespace Bentley.Internal.MicroStation.Elements
{
	/// <summary>
	/// Steps through the elements of a selection set.
	/// </summary>
	public class SelectionSet
	{
		private int m_index;
		private Element m_current;
		private uint[] m_filePositions;
		private uint[] m_modelRefs;

		public bool MoveNext()
		{
			if (null != m_filePositions && m_index + 1 < m_filePositions.Length)
			{
				m_index++;
				m_current = null;
				return true;
			}
			return false;
		}

		public unsafe Element Current
		{
			get
			{
				if (m_index < 0)
					throw new InvalidOperationException("Call MoveNext before the first call to Current");

				if (m_current == null)
					m_current = Element.FromFilePosition(m_filePositions[m_index], (DgnModelRef*)m_modelRefs[m_index]);

				return m_current;
			}
		}
	}
}
