/*
 * Turns a native list of key material into managed arrays of authorized public key tokens and of
 * parsed assembly names, and holds the assembly name that is waiting to be loaded. A separate
 * EventHandlerSet stores one multicast delegate per key in a Hashtable. AddHandler and
 * RemoveHandler rebuild that delegate, and Fire invokes it with a sender and event data while
 * catching any exception the handlers throw. Dispose drops the table, so every other member must
 * be called before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bentley.Bstdcxx;
using Bentley.DgnFileProtection;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;

namespace Bentley.MstnPlatformNET
{
    #region DigitalRights

    /// <summary>
    /// Security related functionality for validating strongly named assemblies.
    /// </summary>
    public static partial class DigitalRights
    {
        /// <summary>
        /// Get the Assembly name that is waiting load.
        /// </summary>
        internal static ParsedAssemblyName PendingDynamicLoad
        {
            get
            {
                return s_AssemblyPendingDynamicLoad;
            }
            // The setter is private, so only this class changes the value. The backing field is
            // static, so it is shared process-wide and starts as null.
            private set
            {
                s_AssemblyPendingDynamicLoad = value;
            }
        }

        #region Helper functions

        /// <summary>
        /// The caller must pass exactly the number of token entries. With fewer, filling the array
        /// throws IndexOutOfRangeException; with more, the trailing slots stay null.
        /// </summary>
        static unsafe string[] GetAuthorizedPublicKeyTokens(WSP_KeyMaterialWithDescription* authorizedNames, int numAuthorizedPublicKeyTokens)
        {
            string[] authorizedPublicKeyTokens = new string[numAuthorizedPublicKeyTokens];
            // add each authorized public key token we find to our final array of public key tokens
            int index = 0;
            // Walks every entry but keeps only public key tokens, packed in order. For entries
            // [token, name, token] with a count of 2, entries 0 and 2 fill slots 0 and 1.
            for (uint i = 0; i < authorizedNames->Size(); i++)
            {
                if (authorizedNames->At(i)->IsPublicKeyToken)
                {
                    authorizedPublicKeyTokens[index] = PublicKeyTokenToHexString(authorizedNames->At(i)->AsPublicKeyToken);
                    index++;
                }
            }
            return authorizedPublicKeyTokens;
        }

        /// <summary>
        /// Has the same count precondition as GetAuthorizedPublicKeyTokens, here counting
        /// assembly-name entries; other entries are skipped.
        /// </summary>
        static unsafe ParsedAssemblyName[] GetAuthorizedAssemblyNames(WSP_KeyMaterialWithDescription* authorizedNames, int numAuthorizedAssemblyNames)
        {
            ParsedAssemblyName[] authorizedAssemblyNames = new ParsedAssemblyName[numAuthorizedAssemblyNames];
            int index = 0;
            for (uint i = 0; i < authorizedNames->Size(); i++)
            {
                string publicKeyToken;
                string assemblyNameWithKey;
                if (authorizedNames->At(i)->IsAssemblyName)
                {
                    publicKeyToken = PublicKeyTokenToHexString(authorizedNames->At(i)->AsAssemblyName->PublicKeyToken);
                    // Builds an assembly display name for ParsedAssemblyName from the native name
                    // and hex token. For example, name Foo with token h gives "Foo,
                    // PublicKeyToken=h".
                    assemblyNameWithKey = new string(authorizedNames->At(i)->AsAssemblyName->Name.CStr()) + ", PublicKeyToken=" + publicKeyToken;
                    authorizedAssemblyNames[index] = new ParsedAssemblyName(assemblyNameWithKey);
                    index++;
                }
            }
            return authorizedAssemblyNames;
        }

        #endregion

        /// <summary>
        /// Forwards to the two-argument overload with true as the second argument.
        /// </summary>
        public static Assembly LoadAssemblyByTextName(string textname) { return LoadAssemblyByTextName(textname, true); }

        static ParsedAssemblyName s_AssemblyPendingDynamicLoad = null;
    }

    #endregion

}

namespace Bentley.Internal.MstnPlatformNET
{
    using System;

    /// <summary>
    /// A set of event handlers keyed by object.
    /// </summary>
    public class EventHandlerSet : IDisposable
    {
        #region Delegates

        /// <summary>
        /// Predicate over an event sender and its data.
        /// </summary>
        /// <param name="sender">The object that originated the event.</param>
        /// <param name="e">The event data.</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public delegate bool CutPredicate(object sender, EventArgs e);

        #endregion

        #region Members

        /// <summary>
        /// The map of the handlers. The key is the event key, and the value
        /// is a delegate that represents all the callbacks attached to this key.
        /// </summary>
        System.Collections.Hashtable m_EventMap;

        #endregion

        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public EventHandlerSet()
        {
            // Hashtable returns null for a missing key, and the indexer, AddHandler and Fire all
            // rely on that instead of checking the key first.
            m_EventMap = new System.Collections.Hashtable();
        }

        /// <summary>
        /// access the delegate stored for an event key
        /// </summary>
        /// <param name="eventKey"></param>
        /// <returns></returns>
        public virtual System.Delegate this[object eventKey]
        {
            get
            {
                return (System.Delegate)m_EventMap[eventKey];
            }
            set { m_EventMap[eventKey] = value; }
        }

        /// <summary>
        /// Add a event handler to the list
        /// </summary>
        /// <param name="eventKey"></param>
        /// <param name="handler"></param>
        public virtual void AddHandler(object eventKey, System.Delegate handler)
        {
            // Delegate.Combine(null, handler) returns the handler itself, so the first add for a
            // key needs no special case. Later adds append to the invocation list.
            this[eventKey] = System.Delegate.Combine(this[eventKey], handler);
        }


        /// <summary>
        /// Remove a handler from the list.
        /// </summary>
        /// <param name="eventKey"></param>
        /// <param name="handler"></param>
        public virtual void RemoveHandler(object eventKey, System.Delegate handler)
        {
            // When the last handler is removed, Delegate.Remove returns null. The key stays in the
            // table with a null value, which Fire treats the same as a missing key.
            this[eventKey] = System.Delegate.Remove(this[eventKey], handler);
        }

        /// <summary>
        /// Fire an event
        /// </summary>
        /// <param name="eventKey"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Fire(object eventKey, object sender, System.EventArgs e)
        {
            System.Delegate invoker = (System.Delegate)m_EventMap[eventKey];
            if (null != invoker)
            {
                object[] invokeArgs = new object[2];
                invokeArgs[0] = sender;
                invokeArgs[1] = e;
                foreach (System.Delegate handler in invoker.GetInvocationList())
                {
                    try
                    {
                        // Handlers run in the order they were added, and one that throws does not
                        // stop the rest. Corrupted-state exceptions are not caught here and pass
                        // to the caller.
                        handler.DynamicInvoke(invokeArgs);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void DisposeInstance()
        {
            // After this, the indexer, AddHandler, RemoveHandler and Fire throw
            // NullReferenceException.
            m_EventMap = null;
        }

        /// <summary>
        /// Releases the handler map when disposing.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeInstance();
        }

        /// <summary>
        /// Releases the handler map.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion //Methods

    }
}
