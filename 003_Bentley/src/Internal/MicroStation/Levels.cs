using Bentley.MicroStation.Exceptions;
using Bentley.Ustn;
using System;
using System.Diagnostics.CodeAnalysis;
using C = System.Diagnostics.CodeAnalysis;
using E = Bentley.Internal.MicroStation.Elements;
using System.Runtime.InteropServices;
using System.Collections; // for IEnumerator

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Identifies an <see cref="Level"/>.
    /// </summary>
    public struct LevelID
    {
        internal LevelID(ref UInt32 nlid)
            {
            m_id = nlid;
            }
        #region Implementation
        internal UInt32 m_id;
        #endregion

        /// <summary>
        /// Casts a LevelID as its underlying UInt32
        /// </summary>
        /// <param name="lid">The LevelID to cast</param>
        /// <returns>The LevelID as an unsigned int</returns>
        public static explicit operator UInt32(LevelID lid) { return lid.m_id; }
        /// <summary>
        /// Casts an unsigned int as a LevelID. You are responsible for validating the resulting LevelID
        /// </summary>
        /// <param name="nlid">The uint to cast</param>
        /// <returns>The uint as a LevelID</returns>
        public static explicit operator LevelID(UInt32 nlid) { LevelID lid = new LevelID(); lid.m_id = nlid; return lid; }

        #region Equality
        /// <summary>
        /// Determines if the specified LevelIDs are equal.
        /// </summary>
        public static bool operator ==(LevelID l1, LevelID l2) { return l1.m_id == l2.m_id; }
        /// <summary>
        /// Determines if the specified LevelIDs are different.
        /// </summary>
        public static bool operator !=(LevelID l1, LevelID l2) { return l1.m_id != l2.m_id; }
        /// <remarks>
        /// <para>In addition to implementing <see cref="object.GetHashCode"/>, this method,
        /// along with other non-static method implementations, are required for making the
        /// LevelID type into a CLS-compliant type.</para>
        /// </remarks>
        /// <exclude/>
        public override int GetHashCode() { return (int) m_id; }

        #endregion
        /// <exclude/>
        public override string ToString() { return m_id.ToString(); }
        }

    /// <summary>Provides information about a level in a model. </summary>
    public partial class Level
        {
        public enum ViewDisplayType { Normal = 1, Effective = 2 };

        #region Utility Methods
        private unsafe void Initialize (DgnModelRef* modelRef, LevelID lid) 
            {
            this.m_modelRef = modelRef;
            this.m_levelID = lid;
            }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a Level that represents the provided level in the provided model 
        /// The object is created using value (as opposed to reference) semantics 
        /// </summary>
        /// <param name="modelReference">The model in which the level resides.</param> 
        /// <param name="lid">The LevelID of the level</param> 
        unsafe public Level (ModelReference modelReference, LevelID lid) 
            {
            LevelID levelID = lid;
            m_modelRef = modelReference.DgnModelRefPtr;
            m_levelID = levelID;
            }

        public unsafe Level (DgnModelRef* modelRef, LevelID lid) 
            {
            LevelID levelID = lid;
            this.m_modelRef = modelRef;
            this.m_levelID = levelID;
            }
        #endregion

        #region Equality
        /// <remarks>
        /// Two Levels are equal if they refer to the same level object.
        /// </remarks>
        [C::SuppressMessage ("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals"), 
        C::SuppressMessage ("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", MessageId = "Level.#Equals(System.Object)")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe bool Equals (object objectIn) 
            {
            Level level = objectIn as Level;
            if ((Object) null == level)
                return false;

            return (level.m_levelID == m_levelID && new System.IntPtr((void*)level.m_modelRef) == new System.IntPtr((void*)m_modelRef));
            }

        /// <remarks>
        /// <para>In addition to implementing <see cref="object.GetHashCode"/>, this method,
        /// along with other non-static method implementations, are required for making the
        /// Level type into a CLS-compliant type.</para>
        /// </remarks>
        /// <exclude/>
        public override int GetHashCode() { LevelID lid = m_levelID; return (int) lid.m_id; }
        #endregion

        #region Properties
        /// <summary>Sets the numeric alias code of the level. </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The reference is invalid.
        /// </exception>
        unsafe public uint Code 
            { 
            set 
                {
                MdlLevelException.HandleStatus (Module1.mdlLevel_setCode (m_modelRef, m_levelID.m_id, value));
                } 
            }

        /// <summary>Gets the actual level number of this level. </summary> 
        public LevelID Number { get { return m_levelID; } }
        /// <exclude />
        unsafe public DgnModelRef* DgnModelRefPtr { get { return m_modelRef; } }

        /// <summary>Sets the <see cref="Bentley.Internal.MicroStation.Elements.ElementColor"/> of the level. </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The reference is invalid.
        /// </exception>
        unsafe public E.ElementColor ElementColor 
            { 
            set 
                {
                UInt32 val = (UInt32) value.Index;    // Index for this needs to be MicroStation indexed color
                MdlLevelException.HandleStatus (Module1.mdlLevel_setElementColor (m_modelRef, m_levelID.m_id, val));
                Module1.mdlLevel_setColorBookFromMaster (m_modelRef, m_levelID.m_id, 1); // TRUE=1 or FALSE=0
                } 
            }
        
        /// <summary>Sets the default element weight of the level. </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The reference is invalid.
        /// </exception>
        unsafe public UInt32 ElementWeight 
            { 
            set 
                {
                MdlLevelException.HandleStatus (Module1.mdlLevel_setElementWeight (m_modelRef, m_levelID.m_id, value));
                } 
            }

        unsafe public bool IsLocked 
            { 
            get 
                {
                return (1 == Module1.mdlLevel_isElementLocked (m_modelRef, m_levelID.m_id)); 
                } 
            set  
                {
                int i  = value == false ? 0 : 1;
                MdlLevelException.HandleStatus(Module1.mdlLevel_setElementAccess (m_modelRef, m_levelID.m_id, (ushort) i));
                } 
            }

        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool GlobalDisplay
            {
            set
                {
                int i = value == false ? 0 : 1;
                MdlLevelException.HandleStatus(Module1.mdlLevel_setDisplay(m_modelRef, m_levelID.m_id, i));
                }
            }

        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool GlobalFreeze
            {
            set
                {
                int i = value == false ? 0 : 1;
                MdlLevelException.HandleStatus(Module1.mdlLevel_setFrozen(m_modelRef, m_levelID.m_id, 1, i)); // ON = 1
                }
            }

        unsafe public void SetDisplayOn()
            {
            MdlLevelException.HandleStatus(Module1.mdlLevel_setDisplayOn (0, 0, 0, m_modelRef, m_levelID.m_id));
            }


        /// <summary>Sets whether elements on the level plot. </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The reference is invalid.
        /// </exception>
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool Plot 
            { 
            set 
                {
                int i = value == false ? 0 : 1;
                MdlLevelException.HandleStatus(Module1.mdlLevel_setPlot (m_modelRef, m_levelID.m_id, i));
                } 
            }

        #endregion

        #region Persistence methods
        /// <summary>Saves the level table if any changes have been made to the level table via this object. </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The reference is invalid.
        /// </exception>
        unsafe public void Rewrite() 
            {
            MdlLevelException.HandleStatus (Module1.mdlLevelTable_rewrite (m_modelRef));
            }

        #endregion

        #region Data

        unsafe private DgnModelRef* m_modelRef;
        private LevelID m_levelID;

        #endregion

        }
    
    /// <summary>
    /// Provides a LevelID enumerator for a dgn file.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// <b>Current</b> returns a read-only property of the element at the current position of the enumerator.  If the cursor is before the first element of the enumeration or after the last element, an InvalidOperationException is thrown.
    /// </exception>
    /// <exclude/> // Consumers should iterate over Levels (E.g., LevelEnumerator)
    [SuppressMessage ("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", MessageId = "Bentley.Internal.MicroStation.LevelIDEnumerator")]
    internal sealed partial class LevelIDEnumerator : IEnumerator, IDisposable
        {
        static LevelID LevelIDNull = (LevelID) UInt32.MaxValue;

        private unsafe DgnModelRef* m_modelRef;
        private unsafe LevelIterator* m_levelIteratorP;
        private LevelID m_current;
        private bool m_resetState;

#region Constructors
        internal unsafe LevelIDEnumerator (DgnModelRef* modelRef)
            {
            m_modelRef = modelRef;
            m_levelIteratorP = Module1.mdlLevelIterator_create(modelRef);
            m_resetState = true;
            }

        internal unsafe LevelIDEnumerator (DgnModelRef* modelRef, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool includeLibraryLevels, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool useActiveFilter)
            {
            Initialize(modelRef, includeLibraryLevels, useActiveFilter);
            }

        private unsafe LevelIDEnumerator (IntPtr modelRef)
            {
            m_modelRef = (DgnModelRef*) modelRef.ToPointer ();
            m_levelIteratorP = Module1.mdlLevelIterator_create(m_modelRef);
            m_resetState = true;
            }

        unsafe public LevelIDEnumerator (ModelReference modelReference)
            {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_levelIteratorP = Module1.mdlLevelIterator_create(m_modelRef);
            m_resetState = true;
            }

        [SuppressMessage ("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "3")]
        unsafe public LevelIDEnumerator (ModelReference modelReference, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool includeLibraryLevels, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool useActiveFilter)
            {
            Initialize(modelReference.DgnModelRefPtr, includeLibraryLevels, useActiveFilter);
            }
        #endregion

        public void Reset ()
            {
            m_resetState = true;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IEnumeratorMoveNext ()
            {
            LevelID newlid;
            if (m_resetState)
                {
                UInt32 lid = Module1.mdlLevelIterator_getFirst(m_levelIteratorP);
                newlid = new LevelID ();
                newlid.m_id = lid;

                m_current = newlid;
                m_resetState = false;
                }
            else
                {
                UInt32 curlid = Module1.mdlLevelIterator_getNext(m_levelIteratorP);
                LevelID curLevel = new LevelID();
                curLevel.m_id = curlid;
                
                m_current = curLevel;
                }
            return (false == (m_current == LevelIDNull));
            }

        bool IEnumerator.MoveNext ()
            {
            return IEnumeratorMoveNext ();
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool MoveNext ()
            {
            return ((IEnumerator)this).MoveNext ();
            }

        [
        SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object"),
        SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")
        ]
        public object Current
            {
            get { return CurrentByValue; }
            }

        [
        SuppressMessage ("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")
        ]
        public LevelID CurrentByValue
            {
            get
                {
                if (m_resetState)
                    {
                    throw new Bentley.MicroStation.Exceptions.InvalidOperationException ("The LevelIDEnumerator is positioned before the first element of the collection.");
                    }
                LevelID lidNull = (LevelID) UInt32.MaxValue;
                if (lidNull == m_current)
                    {
                    throw new Bentley.MicroStation.Exceptions.InvalidOperationException ("The LevelIDEnumerator is positioned after the last element of the collection.");
                    }

                return m_current;
                }
            }

        protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool b)
            {
            if (b)
                {
                #region Free Managed Objects (child objects of me)
                ReleaseManaged ();
                #endregion
                }
            else
                {
                #region Free Unmanaged Resources (unmanaged objects that I directly reference)
                ReleaseUnmanaged ();
                #endregion
                }
            }

        public void Dispose ()
            {
            Dispose (true);
            GC.SuppressFinalize(this);
            }
        }

    /// <summary>
    /// Provides a Level enumerator for a DgnFile
    /// </summary>
    public sealed class LevelEnumerator : IEnumerator, IDisposable
        {
        #region Implementation
        private LevelIDEnumerator m_levelIDEnumerator;
        private unsafe DgnModelRef* m_modelRef;
        private bool m_disposed;
        #endregion
        #region Constructors

        private unsafe void Initialize (DgnModelRef* modelRef, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool includeLibraryLevels, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool useActiveFilter)
            {
            m_modelRef = modelRef;
            m_levelIDEnumerator = new LevelIDEnumerator (modelRef, includeLibraryLevels, useActiveFilter);
            m_disposed = false;
            }

        /// <exclude />
        internal unsafe LevelEnumerator (DgnModelRef* modelRef)
            {
            m_modelRef = modelRef;
            m_levelIDEnumerator = new LevelIDEnumerator (modelRef, false, false);
            m_disposed = false;
            }

        /// <exclude />
        internal unsafe LevelEnumerator (IntPtr modelRef)
            {
            m_modelRef = (DgnModelRef*) modelRef.ToPointer ();
            m_levelIDEnumerator = new LevelIDEnumerator (m_modelRef, false, false);
            m_disposed = false;
            }

        unsafe public LevelEnumerator(ModelReference modelReference)
            {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_levelIDEnumerator = new LevelIDEnumerator (m_modelRef, false, false);
            m_disposed = false;
            }

        unsafe public LevelEnumerator(ModelReference modelReference, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool includeLibraryLevels)
            {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_levelIDEnumerator = new LevelIDEnumerator (m_modelRef, includeLibraryLevels, false);
            m_disposed = false;
            }

        unsafe public LevelEnumerator(ModelReference modelReference, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool includeLibraryLevels, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool useActiveFilter)
            {
            m_modelRef = modelReference.DgnModelRefPtr;
            m_levelIDEnumerator = new LevelIDEnumerator (m_modelRef, includeLibraryLevels, useActiveFilter);
            m_disposed = false;
            }
        #endregion

        /// <exclude/>
        private void ReleaseManaged ()
            {
            if (!m_disposed)
                {
                #region Free Managed Objects (child objects of me)
                if ((object)m_levelIDEnumerator != null) m_levelIDEnumerator.Dispose ();
                m_disposed = true;
                #endregion
                }
            }

        public void Reset ()
            {
            m_levelIDEnumerator.Reset ();
            }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IEnumeratorMoveNext ()
            {
            return m_levelIDEnumerator.MoveNext ();
            }

        bool IEnumerator.MoveNext ()
            {
            return IEnumeratorMoveNext ();
            }

        unsafe object IEnumerator.Current
            {
            get
                {
                LevelID lid = m_levelIDEnumerator.CurrentByValue;
                return new Level (m_modelRef, lid);
                }
            }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool MoveNext ()
            {
            return ((IEnumerator) this).MoveNext ();
            }

        public unsafe Level Current
            {
            get
                {
                LevelID lid = m_levelIDEnumerator.CurrentByValue;
                return new Level (m_modelRef, lid);
                }
            }

        protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool b)
            {
            if (b)
                {
                #region Free Managed Objects (child objects of me)
                ReleaseManaged ();
                #endregion
                }
            }

        public void Dispose ()
            {
            Dispose (true);
            GC.SuppressFinalize(this);
            }
        }
    }
