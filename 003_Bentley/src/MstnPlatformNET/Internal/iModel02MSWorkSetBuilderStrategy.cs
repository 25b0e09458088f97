/*
 * Wraps native objects that read configuration macros of a workset, an iTwin workset, a workspace
 * or a non-active configuration, along with workset builder options, builder strategies and a
 * strategy manager. Each wrapper owns one native pointer, obtained either from a native factory or
 * from an overridden GetNative, and Dispose frees it through the matching native delete call. A
 * strategy manager is built from a strategy's NativeObject, so that strategy must expose a real
 * native pointer first.
 */
using System;
using System.Security.Cryptography;
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET.Internal
{
    public partial class WorkSetMacrosAccessor : IDisposable
    {
        unsafe MstnPlatform.WorkSetMacrosAccessor* m_native;

        #region drived structure methods
        /// <summary>
        /// Deletes the native accessor and then nulls the pointer, so a second Dispose, or the
        /// finalizer path after Dispose, finds null and does nothing.
        /// </summary>
        unsafe void FreeNative()
        {
            if (null != m_native)
            {
                WorkSetMacrosAccessor_delete(m_native, true);
                m_native = null;
                // Keeps this wrapper reachable until the native delete has returned.
                GC.KeepAlive(this);
            }
        }
        #endregion
        public unsafe WorkSetMacrosAccessor(DgnWorkSet ws)
        {
            // Takes the native DgnWorkSet pointer from the managed workset's NativeObject and asks
            // the native factory for an accessor over it; a null ws throws NullReferenceException
            // before any native call.
            m_native = MstnPlatform.WorkSetMacrosAccessor.FromWorkSet((DgnPlatform.DgnWorkSet*)ws.NativeObject.ToPointer());
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The attribute lets corrupted-state exceptions, such as access violations raised in
        /// native code, be handled while this method runs. Both branches free the native pointer,
        /// so the finalizer path releases it too.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            // Frees the native object now and tells the runtime to skip finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public partial class iTwinWorkSetMacrosAccessor : IDisposable
    {
        unsafe MstnPlatform.iTwinWorkSetMacrosAccessor* m_native;

        #region drived structure methods
        /// <summary>
        /// Same ownership rule as the workset accessor: one native iTwin accessor, deleted once and
        /// then nulled.
        /// </summary>
        unsafe void FreeNative()
        {
            if (null != m_native)
            {
                iTwinWorkSetMacrosAccessor_delete(m_native, true);
                m_native = null;
                GC.KeepAlive(this);
            }
        }
        #endregion
        public unsafe iTwinWorkSetMacrosAccessor(DgnWorkSet ws)
        {
            // Built the same way as the plain workset accessor, but from the iTwin factory over
            // the same native DgnWorkSet pointer.
            m_native = MstnPlatform.iTwinWorkSetMacrosAccessor.FromWorkSet((DgnPlatform.DgnWorkSet*)ws.NativeObject.ToPointer());
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public partial class WorkSpaceMacrosAccessor : IDisposable
    {
        unsafe MstnPlatform.WorkSpaceMacrosAccessor* m_native;

        #region drived structure methods
        unsafe void FreeNative()
        {
            if (null != m_native)
            {
                WorkSpaceMacrosAccessor_delete(m_native, true);
                m_native = null;
                GC.KeepAlive(this);
            }
        }
        #endregion
        public unsafe WorkSpaceMacrosAccessor(DgnWorkSpace ws)
        {
            // The workspace counterpart: the DgnWorkSpace pointer comes from the managed
            // workspace's NativeObject.
            m_native = MstnPlatform.WorkSpaceMacrosAccessor.FromWorkSpace((DgnPlatform.DgnWorkSpace*)ws.NativeObject.ToPointer());
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public partial class NonActiveConfigurationMacrosAccessor : IDisposable
    {
        unsafe MstnPlatform.NonActiveConfigurationMacrosAccessor* m_native;

        /// <summary>
        /// Both branches call FreeNative, so explicit disposal and the finalizer path release the
        /// native accessor in the same way.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public abstract partial class IWorkSetBuilderOptions : IDisposable
    {
        /// <summary>
        /// Derived classes in this assembly may set this pointer; FreeNative deletes it once and
        /// nulls it.
        /// </summary>
        private protected unsafe MstnPlatform.IWorkSetBuilderOptions* m_native;

        #region drived structure methods
        private protected unsafe void FreeNative()
        {
            if (null != m_native)
            {
                IWorkSetBuilderOptions_delete(m_native, true);
                m_native = null;
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The base version has no native object, so NativeObject returns IntPtr.Zero unless a
        /// derived class overrides this method.
        /// </summary>
        internal virtual unsafe MstnPlatform.IWorkSetBuilderOptions* GetNative()
        {
            return null;
        }
        #endregion
        public IWorkSetBuilderOptions()
        {
        }

        public unsafe System.IntPtr NativeObject
        {
            get
            {
                // Wraps whatever GetNative returns; for example, an instance that does not
                // override GetNative yields IntPtr.Zero.
                System.IntPtr n = new System.IntPtr(GetNative());
                return n;
            }
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public abstract partial class MSWorkSetBuilderStrategyBase : IDisposable
    {
        /// <summary>
        /// Holds the native strategy for derived classes; NativeObject reads GetNative, not this
        /// field.
        /// </summary>
        private protected unsafe MstnPlatform.MSWorkSetBuilderStrategyBase* m_native;

        #region drived structure methods
        internal virtual unsafe MstnPlatform.MSWorkSetBuilderStrategyBase* GetNative()
        {
            return null;
        }
        #endregion
        public MSWorkSetBuilderStrategyBase()
        {
        }

        public unsafe System.IntPtr NativeObject
        {
            get
            {
                // The strategy manager's constructor turns this value back into a native strategy
                // pointer, so a derived strategy must override GetNative for that pointer to be
                // non-null.
                System.IntPtr n = new System.IntPtr(GetNative());
                return n;
            }
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public partial class MSWorkSetBuilderStrategyManager : IDisposable
    {
        unsafe MstnPlatform.MSWorkSetBuilderStrategyManager* m_native;

        #region drived structure methods
        /// <summary>
        /// Deletes the native manager once and nulls the pointer, so repeated disposal does
        /// nothing.
        /// </summary>
        unsafe void FreeNative()
        {
            if (null != m_native)
            {
                MSWorkSetBuilderStrategyManager_delete(m_native, true);
                m_native = null;
                GC.KeepAlive(this);
            }
        }
        #endregion
        public unsafe MSWorkSetBuilderStrategyManager(MSWorkSetBuilderStrategyBase workSetBuilder)
        {
            // Converts the strategy's IntPtr back to a native pointer and asks the native factory
            // for a manager bound to that strategy; a null workSetBuilder throws before the native
            // call.
            m_native = MstnPlatform.MSWorkSetBuilderStrategyManager.FromWorkSetBuilderCallback((MstnPlatform.MSWorkSetBuilderStrategyBase*)workSetBuilder.NativeObject.ToPointer());
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeNative();
            }
            else
            {
                this.FreeNative();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
