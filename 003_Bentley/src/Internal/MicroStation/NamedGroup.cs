 using System;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using Bentley.Internal.MicroStation.Elements;
using System.Collections.Generic;
using System.Reflection;

namespace Bentley.Internal.MicroStation
{   
    public partial class NamedGroup : IDisposable
    {
        unsafe Bentley.IElementRef* m_groupElemRef;
        unsafe Bentley.Ustn.DgnModelRef* m_modelRef;
        unsafe global::NamedGroup* m_namedGroup;
        Internal.MicroStation.Elements.List m_memberList;
        int m_memberCount;
        int m_groupCount;
        bool m_membersCounted;
        
        public enum Propagation
        {
            GroupLock   = 0,
            Never       = 1,
            Always      = 2
        };
        public enum TraverseType
        {
            Simple          = (0),                               
            Manipulate      = (1<<0),    /* Propagate move, copy, delete etc  */
            Copy            = (1<<1),    /* In copy operations                */
            Enumerate       = 3,
            DirectMembers   = (1<<2),     /* Only visit direct members of nested groups; Not valid with element refs    */
        };
        public NamedGroup(IntPtr elementRef, IntPtr modelRef)
        {
            unsafe
            {
                Bentley.IElementRef* elemRef = (Bentley.IElementRef*)elementRef;
                Bentley.Ustn.DgnModelRef* dgnModelRef = (Bentley.Ustn.DgnModelRef*)modelRef;
                m_groupElemRef = elemRef;
                m_modelRef = dgnModelRef;
                m_namedGroup = null;
                
                m_memberCount = 0;
                m_groupCount = 0;
                m_membersCounted = false;
                System.GC.SuppressFinalize(this);
            }
        }

        unsafe public NamedGroup(Bentley.IElementRef* elementRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
                m_groupElemRef = elementRef;
                m_modelRef = modelRef;
                m_namedGroup = null;
                
                m_memberCount = 0;
                m_groupCount = 0;
                m_membersCounted = false;
                System.GC.SuppressFinalize(this);
        }
        
        private unsafe void Initialize(Bentley.IElementRef* elementRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            m_groupElemRef = elementRef;
            m_modelRef = modelRef;
            m_namedGroup = null;
            
            m_memberCount = 0;
            m_groupCount = 0;
            m_membersCounted = false;
        }

        /// <summary>
        /// Pointer to the element ref of the group.
        /// </summary>
        unsafe public IntPtr ElementRef
        {
            get
            {
                return (IntPtr)m_groupElemRef;
            }
        }

        private unsafe int AddMemberToList(global::DisplayPath* displayPath, global::NamedGroup* namedGroup, int index, void* userArg)
        {    
            Bentley.Ustn.DgnModelRef * modelRef;
            Bentley.IElementRef * elemRef = Module1.mdlDisplayPath_getElem(displayPath, 0);
            modelRef = Module1.mdlDisplayPath_getPathRoot(displayPath);
            m_memberList.Add(Elements.Element.ElementFactory(elemRef, modelRef));
            return 0;
        }
        /// <summary>
        /// Fill up a MicroStation.Element.List of the members of this group using the default traversal type.
        /// </summary>
        /// <returns>A list containing all the members of this group using the default traversal type.</returns>
        public Internal.MicroStation.Elements.List GetMembers()
        {
            return GetMembers(TraverseType.Simple);            
        }
        
        /// <summary>
        /// Get the model the group is stored in.
        /// </summary>
        unsafe public IntPtr DgnModelRef
        {
            get
            {
                return (IntPtr)m_modelRef;
            }
        }
        
        /// <summary>
        /// Get if the model the group is in is Read-only.
        /// </summary>
        unsafe public bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (0 != Module1.mdlModelRef_isReadOnly(m_modelRef));
            }
        }
        
        /// <summary>
        /// Get the count of element members.
        /// </summary>
        public int MemberCount
        {
            get
            {
                CountMembers();
                return m_memberCount;
            }
        }
        
        /// <summary>
        /// Get the count of groups in this group.
        /// </summary>
        public int GroupCount
        {
            get
            {
                CountMembers();
                return m_groupCount;
            }
        }
    
        /// <summary>
        /// Get the forward propagation value for the specified element.
        /// </summary>
        /// <param name="element">Element which is part of the group to query for propagation</param>
        public Propagation GetForwardPropagation(Elements.Element element)
        {
            return (Propagation)GetPropagationFlag (element, 3, 0);
        }
        
        /// <summary>
        /// Set the forward propagation value to the element. Forward Propagation defines what happens to member elements when the parent group is worked on
        /// </summary>
        /// <param name="element">Element which is part of the group to set the propagation to</param>
        /// <param name="value">Propagation value to set the element to</param>
        public void SetForwardPropagation(Elements.Element element, Propagation value)
        {
            SetPropagationFlag(element, value, 3, 0);
        }
        
        /// <summary>
        /// Get the backward propagation flag. Backward propagation defines what
        /// happens to the parent group when a member element is worked on
        /// </summary>
        /// <param name="element">Element to get the propagation from</param>
        public Propagation GetBackwardPropagation(Elements.Element element)
        {
            return (Propagation)GetPropagationFlag(element, 12, 2);
        }
        
        /// <summary>
        /// Set the backward propagation flag. Backward propagation defines what
        /// happens to the parent group when a member element is worked on
        /// </summary>
        /// <param name="element">Element to get the propagation from</param>
        /// <param name="value">Propagation value to set</param>
        public void SetBackwardPropagation(Elements.Element element, Propagation value)
        {
            SetPropagationFlag(element, value, 12, 2);
        }
        
        /// <summary>
        /// Get the group propagation flag. Group propagation defines what
        /// happens to a parent group when nested group members are worked on
        /// </summary>
        /// <param name="element">Element to get the propagation from</param>
        public Propagation GetGroupPropagation(Elements.Element element)
        {
            return (Propagation)GetPropagationFlag(element, 48, 4);
        }
        
        /// <summary>
        /// Set the group propagation flag. Group propagation defines what
        /// happens to a parent group when nested group members are worked on
        /// </summary>
        /// <param name="element">Element to get the propagation from</param>
        /// <param name="value">Propagation value to set</param>
        public void SetGroupPropagation(Elements.Element element, Propagation value)
        {
            SetPropagationFlag(element, value, 48, 4);
        }  
        
        /// <summary>
        /// Determine the number of groups an element is a member of.
        /// </summary>
        /// <param name="element">The element to get the group membership of</param>
        unsafe static public int GetContainingGroupsCount(Elements.Element element)
        { 
            return Module1.mdlNamedGroup_findGroupsContaining(0, 0, element.ElemRef);
        }
        
        /// <summary>
        /// Called when NamedGroup is to be disposed or finalized
        /// <param name="disposing">True if called from Dispose or false if originating from the finalizer</param>
        /// </summary>
        protected virtual void Dispose([MarshalAs (UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                FreeNativeResources();
            }
            else
            {
                OnFinalize ();
            }
        }
    
    
        /// <summary>
        /// Implements IDisposable.Dispose(), so that consumers can call Dispose rather than specifying
        /// the CLR garbage collect
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Ensure Finalize() isn't called
            System.GC.SuppressFinalize(this);
        }
    }
  
    }
