using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace msclr
    {
#pragma warning disable

    namespace interop
        {
        #region Marshal Interface
        #region class - context_node_base

        /// <summary>
        ///     Internal class that is the base type for all context node.
        /// </summary>
        /// <remarks>
        ///     Users should never reference this class directly.
        /// </remarks>        
        class context_node_base
            {
            // Needed to detect if a class does not implement
            // a marshal_as method.
            static internal bool _Needs_Context = true;
            };
        #endregion

        #region class - marshal_context

        /// <summary>
        /// <para><c>marshal_context</c> keeps objects that hold unmanaged data and cleans them up when the context is disposed.</para>
        /// </summary> 
        internal class marshal_context : IDisposable
            {
            #region Internal Stuff
            //
            // This allows us to add marshalling cleanup and make sure
            // it is freed when the context is freed.
            //
            internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();
            #endregion

            /////////////////////////////////////////////////////////////////////////////
            ///
            /// <summary>
            /// Constructs a new marshaling context thats internals will be deallocated when this context is disposed.
            /// </summary>
            ///
            public marshal_context()
                {
                }

            /////////////////////////////////////////////////////////////////////////////
            ///
            /// <summary>
            /// Ensures that any memory allocated by marshaled variables will be cleaned up.
            /// </summary>
            ///
            void CleanUp()
                {
                // make sure all unmanaged memory is freed
                foreach (Object o in this._clean_up_list)
                    {
                    IDisposable dispobject = o as IDisposable;
                    if (dispobject != null)
                        {
                        dispobject.Dispose();
                        }
                    }
                }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                if (disposing)
                    {
                    CleanUp();
                    }
                }

            /////////////////////////////////////////////////////////////////////////////
            ///
            /// <summary>
            /// Provides explicit clean up of memory allocated by some conversions.
            /// </summary>
            ///
            public void Dispose()
                {
                Dispose(true);
                GC.SuppressFinalize(this);
                }

            public class InternalNode
                {
                }

            public class InternalTag
                {
                }
            };
        #endregion

        #endregion
        }

#pragma warning restore
    }
