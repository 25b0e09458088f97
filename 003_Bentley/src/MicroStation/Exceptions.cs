/*
 * The exceptions the older-generation layer throws, and the status checks that turn a host status
 * into one of them (0 is success).
 */
using System;

namespace Bentley.MicroStation.Exceptions
{
    public class InvalidOperationException : System.InvalidOperationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public class IndexOutOfRangeException : System.ArgumentOutOfRangeException
    {
        public IndexOutOfRangeException(string message) : base(message) { }
    }

    public class InvalidArgumentException : System.ArgumentException
    {
        public InvalidArgumentException(string message) : base(message) { }
    }

    public class InvalidElementException : System.ArgumentException
    {
        public InvalidElementException(string message) : base(message) { }
    }

    public class MdlInteropException : System.Exception
    {
        /// <summary>
        /// Holds the nonzero host status that the exception was built from.
        /// </summary>
        public int Status;

        public MdlInteropException(int status) : base(string.Format("Host status {0}", status)) { Status = status; }

        /// <summary>
        /// Throws for any nonzero status and returns with no effect on 0. Example: HandleStatus(3)
        /// throws an exception whose Status is 3.
        /// </summary>
        public static void HandleStatus(int status)
        {
            if (0 != status)
                throw new MdlInteropException(status);
        }
    }

    public class MdlLevelException : MdlInteropException
    {
        public MdlLevelException(int status) : base(status) { }

        /// <summary>
        /// Hides the base HandleStatus. A call made through MdlLevelException throws the level
        /// exception, while a call made through MdlInteropException still throws the base type.
        /// </summary>
        public static new void HandleStatus(int status)
        {
            if (0 != status)
                throw new MdlLevelException(status);
        }
    }
}
