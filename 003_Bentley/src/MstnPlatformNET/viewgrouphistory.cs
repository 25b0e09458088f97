/*
 * Wraps a native view group history so managed code can reapply an earlier or later view state to
 * the active view group, and can learn when that history changes. Callers reach it through the
 * lazily created Instance and then call ApplyLast, ApplyFromList or HaveEntry, each of which
 * passes m_vgHistory to a Module1 routine. Handlers attached to OnSynchronize are held in one
 * multicast delegate, which raise_OnSynchronize or RaiseSynchronizeEvent invokes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.MstnPlatform;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// View Group History managed type.
    /// </summary>
    public partial class ViewGroupHistory
        {
        /// <summary>
        /// Native history pointer that every Module1 call in this class receives.
        /// </summary>
        unsafe private Bentley.MstnPlatform.ViewGroupHistory* m_vgHistory;

        private static ViewGroupHistory s_Instance = null;

        /// <summary>
        /// A singleton instance of this class.
        /// </summary>
        public static ViewGroupHistory Instance
            {
            // Created on the first read and returned unchanged afterwards, so handlers added to
            // OnSynchronize stay with the one shared object.
            get { if (null != s_Instance) { return s_Instance; } s_Instance = new ViewGroupHistory (); return s_Instance; }
            }

        /// <summary>
        /// Apply the last entry in the specified undo list to the views of the active View Group.
        /// This can also be used to apply from the redo list.
        /// </summary>
        /// <param name="back">If true, the specified ViewBack is being applied.
        /// No ViewSetup values are required. Otherwise, forward specified.
        /// <see cref="ViewGroupHistory.ApplyFromList"/> method specifying HistoryList.RedoStack will also set forward.</param>
        /// <param name="viewSetup">Specifies pieces of view setup to apply from a ViewBack entry.</param>
        unsafe public void ApplyLast (bool back, ViewSetup viewSetup)
            {
            // The managed ViewSetup value is cast straight to the native enum, so the two enums
            // must keep the same numeric values.
            Module1.viewGroupHistory_applyLast (m_vgHistory, back,(Bentley.MstnPlatform.ViewSetup)viewSetup);
            // Keeps this wrapper reachable until the native call returns, so the garbage collector
            // cannot reclaim it while m_vgHistory is still in use.
            System.GC.KeepAlive (this);
            }
        /// <summary>
        /// Apply the entry at the specified (0 based) index in the specified list to the views of the active View Group.
        /// </summary>
        /// <param name="indexInList">0 based index of the the item to select for applying to the views of the active View Group.
        /// The later entries in the list are at higher index values. </param>
        /// <param name="whichList">Specifies the list from which to select entry by index.</param>
        /// <param name="viewSetup">Specifies pieces of view setup to apply from a ViewBack entry.</param>
        unsafe public void ApplyFromList (int indexInList, HistoryList whichList, ViewSetup viewSetup)
            {
            // Callers must pass a non-negative index, because the cast to UInt64 turns -1 into
            // 18446744073709551615.
            Module1.viewGroupHistory_applyFromList (m_vgHistory, (UInt64)indexInList, (Bentley.MstnPlatform.HistoryList)whichList, (Bentley.MstnPlatform.ViewSetup)viewSetup);
            System.GC.KeepAlive (this);
            }

        /// <summary>
        /// Callback signature for callbacks provided by applications that want to be notified whenever
        /// a ViewGroup change occurs.
        /// This includes view modifications of the actual view content where the ViewBack is merely intended as a mechanism
        /// for applications to keep in sync, such as changes to the Level display.
        /// </summary>
        /// <param name="sender">The object that performed the change.</param>
        public delegate void SynchronizeCallback (object sender, EventArgs args);

        /// <summary>
        /// Callback 
        /// </summary>
        public delegate void SynchronizeUserInterface (object sender, EventArgs args);

        /// <summary>
        /// Multicast delegate holding every OnSynchronize handler; it is null when none are
        /// attached.
        /// </summary>
        private SynchronizeUserInterface iov = null;

        /// <summary>
        /// Callback signature for callbacks by applications that want to be notified whenever
        /// a ViewGroup has an entry added automatically by the system, in response to a view change.
        /// The callback methods of this type are not able to get access to the ViewBack or any of its content
        /// but can respond with any customized User Interface context and state, involving Controls for a
        /// View such as Level Display, or Named View List, or the ViewGroup such as ViewBack Player.
        /// </summary>
        /// <remarks>The callbacks must not modify the ViewGroup.</remarks>
        public event SynchronizeUserInterface OnSynchronize
            {
            add
                {
                // Locks on this instance so that concurrent add and remove calls cannot lose each
                // other's changes to iov.
                lock (this)
                    {
   // Delegate.Combine returns a new delegate, so a raiser that has already copied iov keeps
   // invoking the old list.
   iov = (SynchronizeUserInterface)System.Delegate.Combine (iov, value);
   System.GC.KeepAlive (this);
                    }
                }
            remove
                {
                lock (this)
                    {
                // Removing a handler that was never added leaves iov unchanged, and removing the
                // last handler sets iov to null.
                iov = (SynchronizeUserInterface)System.Delegate.Remove (iov, value);
                System.GC.KeepAlive (this);
                    }
                }
            }
        protected void raise_OnSynchronize (object value0,System.EventArgs value1)
            {
            // iov is copied first, so a handler removed on another thread between the check and
            // the call cannot leave a null delegate to invoke.
            SynchronizeUserInterface d = iov;
            if (d != null) { d (value0,value1); }
            }

        /// <summary>
        /// Reports whether the chosen list holds any entry, for example before indexing into it
        /// with ApplyFromList.
        /// </summary>
        unsafe public bool HaveEntry (HistoryList whichList)
            {
            bool theResult = Module1.viewGroupHistory_hasEntry (m_vgHistory, (Bentley.MstnPlatform.HistoryList)whichList);
            System.GC.KeepAlive (this);
            return theResult;
            }

        /// <summary>
        /// Public method so that a tool or application can handle additional circumstances. For example, when activation of a view group is performed by a tool or application,
        /// it is a good time to raise the event, to allow all reactors to make updates such as the BvState in effect.
        /// </summary>
        public void RaiseSynchronizeEvent ()
            {
                // Unlike raise_OnSynchronize, this always passes this object as sender and a fresh
                // empty EventArgs.
                SynchronizeUserInterface handler = iov;
    EventArgs e1 = new EventArgs ();
 
     if (handler != null) { handler (this,e1); }
            }
        }
    }
