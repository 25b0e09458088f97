/*
 * Defines two FileLoadException subtypes for authorized assemblies: one for an assembly found in
 * the global assembly cache and one for an assembly in the verification skip list. Each offers the
 * four standard exception constructors and passes every argument straight to FileLoadException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Bentley.MstnPlatformNET.Exceptions
    {

    /// <summary>
    /// Thrown when an authorized assembly is found in the global assembly cache.
    /// </summary>
    [Serializable]
    public class AuthorizedAssemblyInGacException : FileLoadException
        {
        /// <summary>
        /// The runtime uses this constructor to rebuild the exception from serialized data, which
        /// the [Serializable] attribute needs when the exception crosses a serialization boundary.
        /// </summary>
        protected AuthorizedAssemblyInGacException (SerializationInfo info, StreamingContext context) : base (info, context)
            {
            }

        public AuthorizedAssemblyInGacException (string message, Exception inner) : base (message, inner)
            {
            }

        public AuthorizedAssemblyInGacException (string message) : base (message)
            {
            }

        public AuthorizedAssemblyInGacException ()
            {
            }
        }

    /// <summary>
    /// Thrown when an authorized assembly is found in the verification skip list.
    /// </summary>
    [Serializable]
    public class AuthorizedAssemblyInVerificationSkipListException : FileLoadException
        {
        protected AuthorizedAssemblyInVerificationSkipListException (SerializationInfo info, StreamingContext context) : base (info, context)
            {
            }

        public AuthorizedAssemblyInVerificationSkipListException (string message, Exception inner) : base (message, inner)
            {
            }

        public AuthorizedAssemblyInVerificationSkipListException (string message) : base (message)
            {
            }

        public AuthorizedAssemblyInVerificationSkipListException ()
            {
            }
        }
    }
