/*
 * Gathers small services the managed core relies on. ManagedTrapOptions starts with every
 * exception-trap flag on and lets comma-separated MS_TRAPMANAGED tokens turn some off. It can also
 * format the inner-exception chain of an exception into a StringBuilder. CoreHook reads and writes
 * the native handler flag through Module1. Hooks resolves a public static method from its dotted
 * name through reflection, wraps it in a delegate, and can keep delegates in a list so the garbage
 * collector does not reclaim them while native code still points at them.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.Exceptions;
using System.Reflection;
using Bentley.General.Process;
using System.Globalization;
using System.Collections;
using Bentley.MstnPlatformNET.Exceptions;
using Microsoft.Win32;
using System.Text;

namespace Bentley.Internal.MstnPlatformNET
    {
    internal struct ManagedTrapOptions
    {
    // Options for managed exception handling that checks for options in the MS_TRAPMANAGED environment variable.
    public bool DumpExtraInformation;
    public bool DisplayExceptionDialog;
    public bool DumpStackAtCatchPoint;
    public bool Rethrow;

    /// <summary>
    /// The argument is never read. Calling this constructor, rather than
    /// default(ManagedTrapOptions), is what applies the all-true defaults and the environment
    /// overrides; default(ManagedTrapOptions) leaves all four flags false.
    /// </summary>
    public ManagedTrapOptions ([MarshalAs (UnmanagedType.U1)]bool unused)
        {
        this.DumpExtraInformation    = true;
        this.DisplayExceptionDialog  = true;
        this.DumpStackAtCatchPoint   = true;
        this.Rethrow                 = true;

        string[] choppedOptions;
        // A missing variable returns null and leaves every flag true. An empty value splits into
        // one empty token, which matches nothing.
        string mdTrapManaged = Environment.GetEnvironmentVariable ("MS_TRAPMANAGED");
        if (null != mdTrapManaged)
            {
            // Tokens are split on commas only and never trimmed, so " NORETHROW" with a leading
            // space is ignored like any unknown token.
            choppedOptions = mdTrapManaged.Split (",".ToCharArray());
            for (int i=0; i < choppedOptions.Length; i++)
                {
                // Tokens compare case-insensitively with the invariant culture, and one token may
                // clear several flags. A cleared flag is never set again, so token order does not
                // matter. Example: "norethrow,NoExceptionDialog" leaves only DumpStackAtCatchPoint
                // true.
                if (0 == string.Compare ("NOEXTRAINFO", choppedOptions[i], true, CultureInfo.InvariantCulture))
                    {
                    DumpExtraInformation = false;
                    }
                else if (0 == string.Compare ("NOEXCEPTIONDIALOG", choppedOptions[i], true, CultureInfo.InvariantCulture))
                    {
                    DisplayExceptionDialog = false;
                    }
                else if (0 == string.Compare ("NOCATCHPOINTSTACK", choppedOptions[i], true, CultureInfo.InvariantCulture))
                    {
                    DumpStackAtCatchPoint = false;
                    }
                else if (0 == string.Compare ("NORETHROW", choppedOptions[i], true, CultureInfo.InvariantCulture))
                    {
                    Rethrow = false;
                    DumpExtraInformation = false;
                    }
                else if (0 == string.Compare ("NOTHING", choppedOptions[i], true, CultureInfo.InvariantCulture))
                    {
                    // NOTHING clears the three output flags but leaves Rethrow true; only
                    // NORETHROW clears Rethrow.
                    DisplayExceptionDialog = false;
                    DumpExtraInformation   = false;
                    DumpStackAtCatchPoint  = false;
                    }
                }
            }
        }

    /// <summary>
    /// Walks the InnerException chain recursively and appends a message, type and stack block for
    /// each inner exception. The outer exception itself is not written, and an exception with no
    /// inner one appends nothing.
    /// </summary>
    void AddInnerExceptionsToStringBuilder (StringBuilder msgBuilder, ref int innerExceptionOrdinal, Exception ex)
        {
        Exception innerEx = ex.InnerException;
        if (null == innerEx)
            return;

        // Each level takes its number before recursing but writes its block after the recursion
        // returns, so numbers grow with depth while the text lists the deepest first. Example: A
        // wrapping B wrapping C numbers B as 1 and C as 2, writes block 2 before block 1, and
        // leaves the caller's ordinal at 2.
        innerExceptionOrdinal++;
        int inner = innerExceptionOrdinal;
        AddInnerExceptionsToStringBuilder (msgBuilder, ref innerExceptionOrdinal, innerEx);
        string innerPrefix = inner.ToString();
        msgBuilder.AppendFormat ("Inner Exception {0} Message : ", innerPrefix);
        msgBuilder.Append (innerEx.Message);
        msgBuilder.AppendFormat ("\nInner Exception {0} Type    : ", innerPrefix);
        msgBuilder.Append (innerEx.GetType().ToString());
        msgBuilder.AppendFormat ("\nInner Exception {0} Managed call stack:\n", innerPrefix);
        msgBuilder.Append (innerEx.StackTrace);
        msgBuilder.Append ("\n\n");
        }
    } // ManagedTrapOptions
    
    /// <summary>
    /// Provides services to the Managed .NET C# part of the core to let Platform .NET help expose C++ Core Functions
    /// </summary>
    public class CoreHook
        {
        /// <summary>
        /// Gets or sets whether the native exception handler is on.
        /// </summary>
        public static bool IsExceptionHandlerOn {
            // Both accessors go to Module1 on every call, so nothing is cached on the managed
            // side. The value crosses as a one-byte boolean.
            [return: MarshalAs (UnmanagedType.U1)]get { return (Module1.getM_HandlerOn()); }
            [param: MarshalAs (UnmanagedType.U1)]set { Module1.setM_HandlerOn (value); }
        }
    } // CoreHook

    /// <summary>
    /// This class and its derived classes wrap native function pointers in the mdlDesc structure.
    /// </summary>
    public class Hooks
        {
        /// <summary>
        /// Holds every delegate passed to RetainReferenceToPreventCollection. Entries are only ever
        /// added, so they stay reachable for as long as this instance is.
        /// </summary>
        private ArrayList m_delegates;

        /// <summary>
        /// Creates an instance of the Hooks class.
        /// </summary>
        /// <param name="mdlDescriptor">Pointer to mdlDesc structure.</param>
        public unsafe Hooks (mdlDesc* mdlDescriptor)
            {
            m_delegates = new ArrayList();
            }

        /// <summary>
        /// Retains reference to a delegate to prevent the garbage collector from reclaiming the delegate
        /// while it is referenced from native code.
        /// </summary>
        /// <param name="delegateToPreserve">The delegate to preserve.</param>
        internal void RetainReferenceToPreventCollection (System.Delegate delegateToPreserve)
            {
            if (null != delegateToPreserve)
                m_delegates.Add (delegateToPreserve);
            GC.KeepAlive (this);
            }

        /// <summary>
        /// Returns a delegate for the specified assembly, type, and method name
        /// </summary>
        /// <param name="staticMethodName"></param>
        /// <param name="delegateType"></param>
        /// <param name="methodParameterTypes"></param>
        /// <param name="assembly"></param>
        /// <returns>The delegate created from the staticMethodName on success, otherwise null</returns>
        protected internal Delegate GetDelegateFromStaticMethodName (string staticMethodName, Type delegateType, Type[] methodParameterTypes, Assembly assembly)
            {
            // Returns null only when the type or method cannot be found. A method whose signature
            // does not fit delegateType makes Delegate.CreateDelegate throw ArgumentException
            // instead.
            MethodInfo methodInfo  = GetMethodInfoFromStaticMethodName (staticMethodName, assembly, methodParameterTypes);

            if (null != methodInfo)
                {
                Delegate tempDelegate = Delegate.CreateDelegate (delegateType, methodInfo);
                GC.KeepAlive (this);
                return tempDelegate;
                }

            return null;
            }

        /// <summary>
        /// Returns MstnCmdDelegate for the specified assembly, type, and method name
        /// </summary>
        /// <param name="staticMethodName"></param>
        /// <param name="assembly"></param>
        /// <returns>The delegate created from the staticMethodName on success, otherwise null</returns>
        protected internal MstnCmdDelegate GetCmdDelegateFromStaticMethodName (string staticMethodName, Assembly assembly)
            {
            MethodInfo methodInfo;
            Type[] methodParameterTypes = new Type[] { typeof (String) };
            Type   delegateType = typeof (MstnCmdDelegate);

            methodInfo  = GetMethodInfoFromStaticMethodName (staticMethodName, assembly, methodParameterTypes);

            Delegate tempDelegate;
            if (null != methodInfo)
                {
                tempDelegate = Delegate.CreateDelegate (delegateType, methodInfo);
                GC.KeepAlive (this);
                }
            else
                {
                tempDelegate = null;
                }

            // Casting a null reference succeeds, so a missing method yields null rather than an
            // exception.
            MstnCmdDelegate cmd = (MstnCmdDelegate)tempDelegate;
            GC.KeepAlive(this);
            return cmd;
            }

        /// <summary>
        /// Get an MethodInfo for the requested static method for an application assembly.
        /// </summary>
        /// <param name="staticMethodName">The name of the method to get the MethodInfo for.  The name must include the namespace.</param>
        /// <param name="appAssembly">The application assembly.</param>
        /// <param name="methodParameterTypes">The argument types of the method.  Cannot be null.</param>
        /// <returns>Return a MethodInfo for the requested method if found, otherwise null;</returns>
        public static MethodInfo GetMethodInfoFromStaticMethodName (string staticMethodName, Assembly appAssembly, Type[] methodParameterTypes)
            {
            // The text after the last dot is the method name and the rest is the type name, so the
            // name must contain a dot. Example: "Ns.Cls.Run" gives type "Ns.Cls" and method "Run".
            int firstDot = staticMethodName.LastIndexOf ('.');
            string methodName;
            string typeName;

            typeName = staticMethodName.Substring (0, firstDot);
            methodName = staticMethodName.Substring (firstDot + 1);

            // Assembly.GetType with one argument returns null for an unknown type instead of
            // throwing. A nested type must be written with '+' to be found.
            Type type = appAssembly.GetType (typeName);
            if (null == type)
                {
                return null;
                }
            BindingFlags bindingFlags = BindingFlags.Static | BindingFlags.Public;
            // Only public static methods whose parameter types match methodParameterTypes exactly
            // are found. A null array makes GetMethod throw ArgumentNullException.
            return type.GetMethod (methodName, bindingFlags, null, methodParameterTypes, new ParameterModifier[0]);
            }
        } // Hooks
    }
