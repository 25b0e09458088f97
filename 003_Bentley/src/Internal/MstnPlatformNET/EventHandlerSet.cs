/*
 * Stores one delegate per event key in a Hashtable, so several events share a single object
 * instead of needing a field each. AddHandler and RemoveHandler grow and shrink the delegate chain
 * under a key. The indexer reads or replaces the chain whole, and Fire invokes it with a sender
 * and event arguments. After Dispose the map is null, so no other member may be called on the
 * instance.
 */
using System;
using System.Collections;
using System.Runtime.ExceptionServices;

namespace Bentley.Internal.MstnPlatformNET
    {

    /// <summary>
    /// Provided for sharing and simplifying event handling across the .NET Platform.
    /// </summary>
    public class EventHandlerSet: IDisposable
        {
        /// <summary>
        /// The functor type called to determine if a sequence of sunk events can be stopped.
        /// </summary>
        public delegate bool CutPredicate (object sender, EventArgs e);

        /// <summary>
        /// Values are Delegate objects, possibly multicast, and a key that was never added reads as
        /// null.
        /// </summary>
        Hashtable m_EventMap;

        /// <summary>
        /// Constructs instances of the EventHandler class
        /// </summary>
        public EventHandlerSet()
            {
            m_EventMap = new Hashtable();
            }

        /// <summary>
        /// Gets or set a delegate that handles an event.
        /// </summary>
        /// <param name="eventKey">An identifier for the event.</param>
        /// <returns>A delgate that can be used to call functions when the event is signaled.</returns>
        public virtual Delegate this[object eventKey]
            {
            get
                {
                object theDelegate = m_EventMap[eventKey];
                GC.KeepAlive (this);
                return (Delegate)theDelegate;
                }
            set
                {
                // Replaces the whole chain for the key and drops any handlers added before.
                m_EventMap[eventKey] = value;
                GC.KeepAlive (this);
                }
            }

        /// <summary>
        /// Multicasts an event to another delegate.
        /// </summary>
        /// <param name="eventKey">A unique identifier for the event.</param>
        /// <param name="handler">An event handler to be invoked when then event is fired.</param>
        public virtual void AddHandler (object eventKey, Delegate handler)
            {
            // Delegate.Combine with a null first argument returns the handler itself, so the first
            // AddHandler for a key needs no special case. A handler of a different delegate type
            // than the stored one makes Combine throw ArgumentException.
            this.m_EventMap[eventKey] = Delegate.Combine ((Delegate)this.m_EventMap[eventKey], handler);
            GC.KeepAlive (this);
            }

        /// <summary>
        /// Removes and event handler (the inverse of the AddHandler method).
        /// </summary>
        /// <param name="eventKey">A unique identifier for the event.</param>
        /// <param name="handler">The event handler to be removed.</param>
        public virtual void RemoveHandler (object eventKey, Delegate handler)
            {
            // Delegate.Remove drops the last matching occurrence. Removing the only handler stores
            // null under the key, which Fire then treats as having no handlers.
            this.m_EventMap[eventKey] = Delegate.Remove ((Delegate)this.m_EventMap[eventKey], handler);
            GC.KeepAlive (this);
            }

        ///<summary>Fires an event.</summary>
        ///<param name="eventKey">The identifier key of the event message to fire.</param>
        ///<param name="sender">The source of the event.</param>
        ///<param name="e">The event message.</param>
        public virtual void Fire (object eventKey, object sender, EventArgs e)
            {
            Delegate dlgt = (Delegate)this.m_EventMap[eventKey];
            if (null != dlgt)
                {
                object[] dispatcherArgs = { sender, e };
                foreach (Delegate handler in dlgt.GetInvocationList())
                    {
                    try
                        {
                        // Each handler runs in order. An exception from one handler does not stop
                        // the handlers after it, and it is swallowed (as in the Fire below), so the
                        // host raising the event goes on; corrupted-state exceptions pass.
                        handler.DynamicInvoke (dispatcherArgs);
                        }
                    catch
                        {
                        GC.KeepAlive (this);
                        }
                    }
                }
            }

        ///<summary>Fires an event handler by handler, stopping after the first one for which cut returns true.</summary>
        ///<param name="eventKey">The identifier key of the event message to fire.</param>
        ///<param name="sender">The source of the event.</param>
        ///<param name="e">The event message.</param>
        ///<param name="cut">Tells, after each handler, whether the rest are skipped.</param>
        public virtual void Fire (object eventKey, object sender, EventArgs e, CutPredicate cut)
            {
            Delegate dlgt = (Delegate)this.m_EventMap[eventKey];
            if (null == dlgt)
                return;
            object[] dispatcherArgs = { sender, e };
            foreach (Delegate handler in dlgt.GetInvocationList ())
                {
                try
                    {
                    handler.DynamicInvoke (dispatcherArgs);
                    }
                catch
                    {
                    GC.KeepAlive (this);
                    }
                if (cut (sender, e))
                    break;
                }
            }

        ///<summary>Called by our public Dispose method.</summary>
        ///<param name="disposing">true if is deterministically disposing or false if finalizing so that only unmanaged resources
        /// are used</param>
        protected virtual void Dispose (bool disposing)
            {
            if (disposing)
                {
                m_EventMap = null;
                }
            }

        ///<summary>Releases all resources used by an instance of this class</summary>
        public void Dispose()
            {
            this.Dispose (true);
            //  Take yourself off the Finalization queue
            GC.SuppressFinalize (this);
            GC.KeepAlive (this);
            }

        }
    }
