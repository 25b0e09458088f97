/*
 * Hands out one lazily created CoreHook and two cached dispatch delegates, one bound to its
 * Dispatch method and one to its DispatchNoHandler method, so each mode always returns the same
 * delegate object. The exception-handler switch reads and writes the static field Module1.exceptionHandlerOn.
 * Hooks turns a dotted "Namespace.Class.Method" string into a public static method of a given
 * assembly and wraps that method in a delegate. It also keeps delegates in a list that the Hooks
 * instance owns, so they stay reachable while it lives.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.MicroStation;

namespace Bentley.Internal.MicroStation
{
    public partial class CoreHook
        {
        static CoreHook s_instance;
        /// <summary>
        /// One cached delegate per mode, each created on its first request; later requests reuse
        /// it.
        /// </summary>
        static CoreHookDispatchDelegate s_instanceDelegate;
        static CoreHookDispatchDelegate s_instanceDelegateNoHandler;

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static CoreHook Instance
            {
            get
                {
                // Created on first access; every later get returns the same object.
                if (null == s_instance) // enforce singleton
                    s_instance = new CoreHook();

                return s_instance;
                }
            }

        /// <summary>
        /// Gets a delegate to the Dispatch or DispatchNoHandler method of the singleton instance of this class, depending on whether exceptions are to be handled.
        /// </summary>
        public static CoreHookDispatchDelegate get_InstanceDelegate ([MarshalAs (UnmanagedType.U1)] bool handleExceptions)
            {
            if (handleExceptions)
                {
                if (null == s_instanceDelegate)
                    {
                    // The instance is created here too, so a delegate requested before Instance is
                    // read still binds to the one shared object.
                    if (null == s_instance)
                        s_instance = new CoreHook();
                    s_instanceDelegate = new CoreHookDispatchDelegate(s_instance.Dispatch);
                    }

                return s_instanceDelegate;
                }

            if (null == s_instanceDelegateNoHandler)
                {
                if (null == s_instance)
                    s_instance = new CoreHook();
                s_instanceDelegateNoHandler = new CoreHookDispatchDelegate(s_instance.DispatchNoHandler);
                }

            return s_instanceDelegateNoHandler;
            }

        /// <summary>
        /// Gets or sets whether the default exception handler is engaged.
        /// </summary>
        public static bool IsExceptionHandlerOn
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
                // Stored in the static Module1.exceptionHandlerOn, so this property and any other code using that
                // field share one setting.
                return global::Module1.exceptionHandlerOn;
                }
            [param: MarshalAs(UnmanagedType.U1)]
            set
                {
                global::Module1.exceptionHandlerOn = value;
                }
            }

        /// <summary>
        /// The field is marshalled as an unmanaged function pointer when the struct is passed
        /// across.
        /// </summary>
        public struct CoreHookDispatchDelegateMarshalHelper
            {
            [MarshalAs (UnmanagedType.FunctionPtr)]
            public CoreHookDispatchDelegate m_delegate;
            }
        }

    public class Hooks
        {
        private ArrayList m_delegates;

        unsafe public Hooks (mdlDesc* mdlDescriptor)
            {
            m_delegates = new ArrayList();
            }

        internal void RetainReferenceToPreventCollection (Delegate delegateToPreserve)
            {
            // Null is ignored; adding the same delegate twice stores it twice, since ArrayList
            // does no duplicate check.
            if (null != delegateToPreserve)
                m_delegates.Add (delegateToPreserve);
            }

        /// <summary>
        /// Returns null when the type or method is not found; CreateDelegate throws if the method's
        /// signature does not fit delegateType.
        /// </summary>
        protected internal Delegate GetDelegateFromStaticMethodName (string staticMethodName, Type delegateType, Type[] methodParameterTypes, Assembly assembly)
            {
            MethodInfo staticMethodInfo = GetMethodInfoFromStaticMethodName (staticMethodName, assembly, methodParameterTypes);

            if (null != staticMethodInfo)
                return Delegate.CreateDelegate (delegateType, staticMethodInfo);

            return null;
            }

        protected internal MstnCmdDelegate GetCmdDelegateFromStaticMethodName (string staticMethodName, Assembly assembly)
            {
            // Only a public static method taking exactly one string parameter is matched.
            Type[] stringTypeParameter = new Type[] { typeof (string) };
            Type delegateType = typeof (MstnCmdDelegate);

            MethodInfo staticMethodInfo = GetMethodInfoFromStaticMethodName (staticMethodName, assembly, stringTypeParameter);

            if (null != staticMethodInfo)
                return (MstnCmdDelegate)Delegate.CreateDelegate (delegateType, staticMethodInfo);

            return null;
            }

        public static MethodInfo GetMethodInfoFromStaticMethodName (string staticMethodName, Assembly appAssembly, Type[] methodParameterTypes)
            {
            // For "App.Commands.Run", lastDotIndex is 12, the class is "App.Commands" and the
            // method is "Run". A name with no dot gives -1, and Substring(0, -1) throws
            // ArgumentOutOfRangeException.
            int lastDotIndex = staticMethodName.LastIndexOf ('.');
            string methodName, fullClassName = staticMethodName.Substring (0, lastDotIndex);
            methodName = staticMethodName.Substring (lastDotIndex + 1);

            // Needs the namespace-qualified type name; null when the assembly has no such type.
            Type appType = appAssembly.GetType (fullClassName);
            if (null == appType)
                return null;

            // Parameter types must match exactly; non-public and instance methods are skipped,
            // giving null.
            MethodInfo ret = appType.GetMethod (methodName, BindingFlags.Public | BindingFlags.Static, null, methodParameterTypes, new ParameterModifier[0]);
            return ret;
            }
        }
    }
