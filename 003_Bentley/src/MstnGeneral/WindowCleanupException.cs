/*
 * Defines a serializable exception type whose four constructors pass their arguments straight to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Bentley.MstnGeneral
{

	[Serializable]
	public class WindowCleanupException : Exception
	{
		/// <summary>
		/// Serialization calls this to rebuild the exception from stored data.
		/// </summary>
		protected WindowCleanupException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public WindowCleanupException(string message, Exception inner)
			: base(message, inner)
		{
		}

		public WindowCleanupException(string message)
			: base(message)
		{
		}

		public WindowCleanupException()
		{
		}
	}

} // namespace Bentley.MstnGeneral
