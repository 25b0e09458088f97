/*
 * Wraps a native element reference together with the model reference it was found in, and gives
 * managed access to its identity, file, tree position and editing. Instances come from the factory
 * methods, which resolve a raw pointer, a file position or an element ID to an element ref and
 * hand it to the pointer-based ElementFactory. Editing uses one shared handle slot: a subclass
 * volunteers caller-owned storage with VolunteerEditHandle, and FreeVolunteeredEditHandle with the
 * same pointer runs AutoCommit and clears the slot. AutoCommit on the root of the m_parent chain
 * adds the element to its model and replaces m_elemRef. Element IDs drive Equals, CompareElementID
 * ordering and GetElementIDPath.
 */
using System;
using System.Security.Permissions;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley;
using Bentley.Ustn.Text;
using Bentley.MicroStation.Exceptions;
using static Module1;

namespace Bentley.Internal.MicroStation.Elements
{
    ///<summary>Element is the base class for all Managed Element and ElementProperties Implementation Classes</summary>
    public partial class Element
    {
        /// <summary>
        /// Keeps only the element ref and model ref read from the handle, not the handle itself, so
        /// ReadonlyHandle returns null until an edit handle is volunteered; parent must be an
        /// Element or null because Root and Parent cast it.
        /// </summary>
        internal unsafe Element( ElemHandle* el, Object parent )
        {
            m_editElemHandle = (EditElemHandle*) null;
            m_elemHandle = (ElemHandle*) null;
            m_elemRef = el->ElementRef;
            m_modelRef = el->ModelRef;
            m_parent = parent;
        }

        protected Element()
        {
            /* Do Nothing */
        }

        #region Creation and identification
        /// <summary>
        /// Reinterprets both IntPtr values as native pointers and passes them to the pointer
        /// overload; IntPtr.Zero arrives there as a null pointer.
        /// </summary>
        public static unsafe Element ElementFactory( System.IntPtr elemRef, System.IntPtr modelRef )
        {
            return ElementFactory( (IElementRef*)elemRef.ToPointer(), (DgnModelRef*)modelRef.ToPointer() );
        }

        /// <summary>
        /// The element is located through the cache of the given model, so the same file position
        /// can find different elements in different models.
        /// </summary>
        public static unsafe Element FromFilePosition( uint filePos, Bentley.Ustn.DgnModelRef* modelRef )
        {
            DgnCache* dgnCache = mdlModelRef_getCache( modelRef );
            IElementRef* elemRef = dgnCache_findElemByFilePos( dgnCache, filePos, 1 );

            return ElementFactory( elemRef, modelRef );
        }

        /// <summary>
        /// A zero modelRef selects the active model, e.g. FromElementID(42, IntPtr.Zero) searches
        /// the active model's cache for ID 42.
        /// </summary>
        public static unsafe Element FromElementID( ulong elementID, System.IntPtr modelRef )
        {
            if ( null == modelRef.ToPointer()) // Default to Active
                modelRef = (System.IntPtr) mdlModelRef_getActive();

            Bentley.Ustn.DgnModelRef* pModelRef = (Bentley.Ustn.DgnModelRef*) modelRef.ToPointer();

            DgnCache* dgnCache = mdlModelRef_getCache( pModelRef );
            IElementRef* elemRef = dgnCache_findElemByID( dgnCache, elementID );

            return ElementFactory( elemRef, pModelRef );
        }
        #endregion

        #region Common Upcasts

        /// <summary>
        /// Throws only when the type really changes to something outside an allowed pair: Line and
        /// LineString may swap, as may Text and TextNode. Example: Line to LineString passes, Line
        /// to Arc throws, Arc to Arc passes because equal types skip every check.
        /// </summary>
        private void ValidateTypeRefresh( Element.ElementType oldType, Element.ElementType newType )
        {
            if ( oldType != newType )
            {
                Boolean cast_type = false;

                if ( oldType == Element.ElementType.Line || oldType == Element.ElementType.LineString )
                {
                    switch ( newType )
                    {
                        case Element.ElementType.Line:
                        case Element.ElementType.LineString:
                            cast_type = true;
                            break;
                    }
                }

                if ( oldType == Element.ElementType.Text || oldType == Element.ElementType.TextNode )
                {
                    switch ( newType )
                    {
                        case Element.ElementType.Text:
                        case Element.ElementType.TextNode:
                            cast_type = true;
                            break;
                    }
                }

                if ( !cast_type )
                {
                    throw new System.InvalidOperationException( "Changing the type of an element object." );
                }
            }
        }

        /// <summary>
        /// The two checks run in order, so a null ref gets the "not associated" message before the
        /// ref type is queried; the cast to CacheElem* is reached only for cache-based refs.
        /// </summary>
        private static unsafe CacheElem* TryAsCacheElem( IElementRef* elemRef )
        {
            if ( null == elemRef )
            {
                throw new Bentley.MicroStation.Exceptions.InvalidOperationException( "Element not associated with any cache." );
            }

            if ( ElementRefType.cacheBased != elementRef_getElementRefType( elemRef ) )
            {
                throw new Bentley.MicroStation.Exceptions.InvalidOperationException( "Element has no data of its own and is not associated with any cache." );
            }

            return (CacheElem*)elemRef;
        }

        /// <summary>
        /// Returns the stored pointer as is, without the deleted-element lookup that ElemRef
        /// performs.
        /// </summary>
        public unsafe System.IntPtr ElementRef
        {
            get
            {
                return (System.IntPtr)m_elemRef;
            }
        }

        /// <summary>
        /// When the stored ref points at a deleted element, it looks up the same element ID in the
        /// same cache and, if a live ref is found, replaces m_elemRef so later calls use it. If
        /// none is found, the deleted ref is returned unchanged.
        /// </summary>
        public unsafe IElementRef* ElemRef
        {
            get
            {
                if ( null != m_elemRef && 0 != elementRef_isElementDeleted( m_elemRef ) )
                {
                    DgnCache* dgnCache = elementRef_getCache( m_elemRef );
                    // The ID is cast to long and back to ulong, which keeps every bit, so the
                    // lookup uses the same value.
                    long elementID = (long)elementRef_getElementId( m_elemRef );
                    IElementRef* elemRef = dgnCache_findElemByID( dgnCache, (ulong)elementID );
                    if ( null != elemRef )
                    {
                        m_elemRef = elemRef;
                    }
                }

                return m_elemRef;
            }
        }

        public unsafe System.IntPtr ModelRef
        {
            get
            {
                return (System.IntPtr)m_modelRef;
            }
        }

        public unsafe DgnModelRef* DgnModelRefP
        {
            get
            {
                return m_modelRef;
            }
        }

        /// <summary>
        /// The file comes from the element ref, not from m_modelRef.
        /// </summary>
        public unsafe System.IntPtr DgnFile
        {
            get
            {
                System.IntPtr ptr = (System.IntPtr)elementRef_getDgnFileObj( m_elemRef );
                return ptr;
            }
        }

        public unsafe DgnFile* DgnFileP
        {
            get
            {
                return elementRef_getDgnFileObj( m_elemRef );
            }
        }

        /// <summary>
        /// Compares only element IDs, so two objects for the same ID in different models or files
        /// are equal; a non-Element argument or null gives false.
        /// </summary>
        [return: MarshalAs( UnmanagedType.U1 )]
        public override unsafe bool Equals( System.Object ob )
        {
            Element ee = ob as Element;

            if ( null == ee )
                return false;

            bool equal = elementRef_getElementId( ee.m_elemRef ) == elementRef_getElementId( m_elemRef );

            return equal ? true : false;
        }
        #endregion

        #region ElementLifetimeManagement, Idle and Asynchronous Editing

        /// <summary>
        /// On the first call it fills the caller's storage with an edit handle for m_elemRef and
        /// keeps that pointer; later calls return the kept handle and ignore their argument. A
        /// deleted element throws InvalidElementException before anything is created. The caller
        /// owns the storage and must later pass the same pointer to FreeVolunteeredEditHandle.
        /// </summary>
        protected internal unsafe EditElemHandle* VolunteerEditHandle( EditElemHandle* elemHandle )
        {
            if ( null == m_editElemHandle )
            {
                if ( elementRef_isElementDeleted( m_elemRef ) != 0 )
                {
                    throw new InvalidElementException( "Attempt to modify an element object that represents a deleted element or that has a deleted element ref." );
                }

                DisplayHandler.CreateInEditHandle( elemHandle, m_elemRef, m_modelRef );
                m_editElemHandle = elemHandle;
            }

            return m_editElemHandle;
        }

        protected internal unsafe void FreeVolunteeredEditHandle( EditElemHandle* elemHandle )
        {
            // Only the pointer that was actually volunteered commits and clears the slot, so a
            // nested caller whose pointer was ignored cannot end the edit early.
            if ( m_editElemHandle == elemHandle )
            {
                // AutoCommit dereferences m_editElemHandle, so it has to run before the field is
                // cleared.
                AutoCommit();
                m_editElemHandle = null;
            }
        }

        protected internal unsafe ElemHandle* ReadonlyHandle
        {
            get
            {
                // Prefers the edit handle so reads see uncommitted changes; without one it falls
                // back to m_elemHandle.
                EditElemHandle* pEditElemHandle = (EditElemHandle*) m_editElemHandle;
                if ( pEditElemHandle == null )
                    return m_elemHandle;
                else
                    return (ElemHandle*) pEditElemHandle;
            }
        }

        protected internal unsafe EditElemHandle* EditHandle
        {
            get
            {
                return m_editElemHandle;
            }
        }

        /// <summary>
        /// Requires a non-null m_editElemHandle. It first rewrites the element through its display
        /// handler when one exists, then, only for the root object and only when the descriptor has
        /// a header descriptor, adds the element to the model.
        /// </summary>
        protected virtual unsafe void AutoCommit()
        {
            Element root = Root;

            EditElemHandle* pEditElemHandle = (EditElemHandle*) m_editElemHandle;
            DisplayHandler* pDisplayHandler = pEditElemHandle->ElementDescrPP->DisplayHandlerP;
            if ( pDisplayHandler != null )
            {
                pDisplayHandler->RewriteElementH( pEditElemHandle, false );
            }

            if ( object.ReferenceEquals( this, root ) && pEditElemHandle->ElementDescrPP->HeaderElementDescrP != null )
            {
                // Any nonzero status from AddElementToModel is reported through HandleStatus with
                // -1, not with the original code.
                if ( 0 != pEditElemHandle->AddElementToModel() )
                    MdlInteropException.HandleStatus( -1 );

                // Adding creates a new ref, so m_elemRef is switched to it; without this the
                // object would keep pointing at the old ref.
                m_elemRef = pEditElemHandle->ElementRef;
            }
        }
        #endregion

        #region Element Tree Access
        /// <summary>
        /// Follows m_parent links until one has no parent and returns that object; with no parent
        /// it returns this. Every link is cast to Element, so a non-Element parent throws
        /// InvalidCastException.
        /// </summary>
        public Element Root
        {
            get
            {
                Element root = this;
                object receiver = m_parent;

                if ( receiver != null )
                {
                    object priorReceiver = receiver;

                    do
                    {
                        root = (Element) priorReceiver;
                        priorReceiver = ((Element)priorReceiver).m_parent;
                    } while ( priorReceiver != null );
                }

                return root;
            }
        }

        public bool ContainsAssociativePattern
        {
            [return: MarshalAs( UnmanagedType.U1 )]
            get
            {
                // Only subclasses that implement IAreaPatternHost can report a pattern; every
                // other element answers false.
                IAreaPatternHost areaThis = this as IAreaPatternHost;
                if ( areaThis != null )
                {
                    return areaThis.ElementContainsAssociativePattern();
                }

                return false;
            }
        }

        public Bentley.Internal.MicroStation.PatternParams AreaPatternParams
        {
            get
            {
                IAreaPatternHost areaThis = this as IAreaPatternHost;
                if ( areaThis != null )
                {
                    return areaThis.GetPatternParamsFromElement();
                }

                return null;
            }
            // On elements that are not IAreaPatternHost the assignment is silently ignored, and
            // the getter returns null for them.
            set
            {
                IAreaPatternHost areaThis = this as IAreaPatternHost;
                if ( areaThis != null )
                {
                    areaThis.ApplyPatternParams( value );
                }
            }
        }
        public Element Parent
        {
            get
            {
                return (Element) m_parent;
            }
        }
        #endregion

        #region Material/Texture Properties

        /// <summary>
        /// Depth-first search: each descriptor is checked, then its component list (ComponentPtr, a
        /// 32-bit value cast to a pointer) is searched recursively, then the next sibling via
        /// EhdrP. The first match in that order is returned, null if none.
        /// </summary>
        private unsafe msElementDescr* FindElementDescriptorNodeByElementID( msElementDescr* topEdP, ulong elementIDToFind )
        {
            msElementDescr* edP = topEdP;

            if ( edP == null )
                return null;

            do
            {
                if ( edP->ElementID == (long)elementIDToFind )
                    return edP;

                uint edPComponentP = edP->ComponentPtr;

                if ( 0 != edPComponentP )
                {
                    msElementDescr* nestedEdP = FindElementDescriptorNodeByElementID( (msElementDescr*)edPComponentP, elementIDToFind );
                    if ( null != nestedEdP )
                        return nestedEdP;
                }

                edP = edP->EhdrP;

            } while ( null != edP );

            return null;
        }

        /// <summary>
        /// Same as the three-argument overload with 0 as its last argument.
        /// </summary>
        public void SetMaterial( String materialName, String palette )
        {
            SetMaterial( materialName, palette, 0 );
        }

        /// <summary>
        /// Default for most elements; subclasses can override these three members to change
        /// material rules or the count.
        /// </summary>
        public virtual bool CanHaveMaterialAssignment
        {
            [return: MarshalAs( UnmanagedType.U1 )]
            get
            {
                return true;
            }
        }

        public virtual bool ChildrenCanHaveMaterialAttachments
        {
            [return: MarshalAs( UnmanagedType.U1 )]
            get
            {
                return false;
            }
        }

        public virtual int GetAssignmentsCount()
        {
            return 1;
        }
        #endregion

        #region Alternative Implementation Pending UserData
        public unsafe bool IsInActiveFile
        {
            [return: MarshalAs( UnmanagedType.U1 )]
            get
            {
                // Compares the element's own file, not its model, against the active file.
                return elementRef_getDgnFileObj( m_elemRef ) == dgnFileObj_getActive();
            }
        }

        // Goes through all child elements.
        private unsafe void SetElementLocked( msElementDescr* edP, bool value )
        {
            // Walks the sibling chain via EhdrP and recurses into the components of header
            // descriptors, so a whole element tree is updated.
            if ( edP == null )
                return;

            do
            {
                const int mask = 0x800;

                int locked_bit = value ? mask : 0;

                // Sets bit 0x800 to locked_bit and keeps all other bits. Example: flags 0x0801
                // with value false gives ((0x0801 ^ 0) & 0x800) = 0x800, and 0x0801 ^ 0x800 =
                // 0x0001; flags 0x0001 with value true gives 0x0801.
                edP->ehdrFlags = (short)((edP->ehdrFlags ^ ((edP->ehdrFlags ^ locked_bit) & mask)));

                if ( edP->IsHeader != 0)
                {
                    SetElementLocked( (msElementDescr*)edP->ComponentPtr, value );
                }

                edP = edP->EhdrP;
            } while ( null != edP );
        }

        public unsafe Int64 ElementID
        {
            get
            {
                return (Int64) elementRef_getElementId( m_elemRef );
            }
        }

        /// <summary>
        /// Returns the element's own ID first, then the IDs of the reference attachment elements
        /// leading up towards the active model. Example: an element in a reference attached
        /// directly to the active model yields [elementId, attachmentElementId].
        /// </summary>
        public unsafe Int64[] GetElementIDPath()
        {
            DgnModelRef* pDgnModelRef;

            // Count model refs
            Int32 nIDs = 1; // Start with 1 to include the top element id

            pDgnModelRef = m_modelRef;
            // Counting starts at the parent, so the array length is 1 plus the number of ancestor
            // model refs.
            pDgnModelRef = mdlModelRef_getParent( pDgnModelRef );

            if ( null != pDgnModelRef )
            {
                do
                {
                    nIDs++;
                    pDgnModelRef = mdlModelRef_getParent( pDgnModelRef );
                }
                while ( null != pDgnModelRef );
            }

            // Build the path array with the element ids
            Int64[] pPath = new Int64[nIDs];

            pPath[0] = (Int64) elementRef_getElementId( m_elemRef );

            Int32 nElement = 1;

            // If we only have one, we're done
            if ( 1 == nIDs )
                return pPath;

            // Don't include elements from the top level model
            pDgnModelRef = m_modelRef;
            // When m_modelRef is itself the active model, the loop is skipped and any slots beyond
            // index 0 stay 0.
            if ( mdlModelRef_getActive() != pDgnModelRef )
            {
                while ( null != pDgnModelRef )
                {
                    referenceFile* pRefFileInfo = mdlRefFile_getInfo( pDgnModelRef );

                    pPath[nElement++] = (Int64) pRefFileInfo->parentElementId;

                    pDgnModelRef = mdlModelRef_getParent( pDgnModelRef );

                    // Stops once the parent is the active model, so the active model adds no entry
                    // of its own.
                    if ( mdlModelRef_getActive() == pDgnModelRef )
                        break;
                }
            }
            return pPath;
        }

        public unsafe Int32 FilePosition
        {
            get
            {
                // The file position is narrowed to Int32.
                return (Int32) elementRef_getFilePos( m_elemRef );
            }
        }

        public unsafe void SetInDisplaySet( [MarshalAs( UnmanagedType.U1 )]bool setOrClearFlagIn )
        {
            // The bool is converted to the native TRUE/FALSE values.
            elementRef_setInDisplaySet( m_elemRef, m_modelRef, ( setOrClearFlagIn ) ? TRUE : FALSE );
        }

        /// <summary>
        /// Returns null when no model ref is stored; otherwise it creates a new ModelReference
        /// wrapper on each call.
        /// </summary>
        public unsafe ModelReference GetModelReference()
        {
            DgnModelRef* pDgnModelRef = m_modelRef;

            if ( null == pDgnModelRef )
                return null;

            return new Bentley.Internal.MicroStation.ModelReference( pDgnModelRef );
        }
        #endregion

        #region Fields

        /// <summary>
        /// Non-null only between VolunteerEditHandle and FreeVolunteeredEditHandle.
        /// </summary>
        private protected unsafe EditElemHandle* m_editElemHandle;
        private protected unsafe ElemHandle* m_elemHandle;
        /// <summary>
        /// May be replaced by the ElemRef getter and by AutoCommit, so the pointer can change
        /// during an object's lifetime.
        /// </summary>
        protected internal unsafe IElementRef* m_elemRef;
        protected internal unsafe DgnModelRef* m_modelRef;

        /// <summary>
        /// Typed as Object, but Root and Parent cast it to Element.
        /// </summary>
        protected internal Object m_parent;

        #endregion Fields

        #region Constants

        public static int MAXIMUM_VERTICES = 5000;

        #endregion Constants

        #region Enumerations

        /// <summary>
        /// AllowAnySiblingStartingNode (3) includes the bit of AllowFirstSiblingStartingNode (1),
        /// so a test for the first-sibling bit is also true for it.
        /// </summary>
        [Flags]
        public enum CreateFlags
        {
            None = 0,
            AllowFirstSiblingStartingNode = 1,
            AllowAnySiblingStartingNode = 3,
            AllowListNode = 4
        }

        /// <summary>
        /// ValidateTypeRefresh treats Line/LineString and Text/TextNode as the only interchangeable
        /// pairs among these values.
        /// </summary>
        public enum ElementType
        {
            Arc = 16,
            BsplineBoundary = 25,
            BsplineCurve = 27,
            BsplineKnot = 26,
            BsplinePole = 21,
            BsplineSurface = 24,
            BsplineWeight = 28,
            Cell = 2,
            Cone = 23,
            ComplexShape = 14,
            ComplexString = 12,
            Conic = 13,
            Curve = 11,
            Dimension = 33,
            DgnStoreComp = 38,
            DgnStoreHeader = 39,
            Ellipse = 15,
            GroupData = 5,
            HeaderData = 9,
            Line = 3,
            LineString = 4,
            LevelMaskElm = 99,
            MatrixDoubleDataElm = 103,
            MatrixHeaderElm = 101,
            MatrixIntDataElm = 102,
            Multiline = 36,
            MeshHeaderElm = 105,
            MicroStationElm = 66,
            ExtendedElm = 106,
            ExtendedNonGraphicElm = 107,
            ReferenceAttachElm = 100,
            ReferenceOverrideElm = 108,
            NamedGroupHdrElm = 110,
            NamedGroupComponentElm = 111,
            PointString = 22,
            RasterComp = 88,
            RasterReferenceComp = 91,
            RasterReferenceElm = 90,
            RasterHeader = 87,
            RasterFrameElm = 94,
            RasterHierarchyComp = 93,
            RasterHierarchyElm = 92,
            SharedCellDefinition = 34,
            SharedCellInstance = 35,
            Solid = 19,
            Surface = 18,
            Shape = 6,
            TableElm = 96,
            TableEntryElm = 95,
            Tag = 37,
            Text = 17,
            TextNode = 7,
            Type44Elm = 44,
            ViewElm = 98,
            ViewGroupElm = 97
        }

        #endregion


        /// <summary>
        /// This comparer helps with ordering the element ids.
        /// </summary>
        public class CompareElementID : IComparer
        {
            private int m_order;

            /// <summary>
            /// true gives m_order 1 for ascending IDs, and false gives -1 for descending.
            /// </summary>
            public CompareElementID( [MarshalAs( UnmanagedType.U1 )] bool NaturalOrder )
            {
                int order = 1;
                if ( !NaturalOrder ) order = -order;
                m_order = order;
            }

            /// <summary>
            /// Both arguments are cast to Element, so other types throw InvalidCastException. IDs
            /// are compared as Int64; for example, IDs 5 and 9 return -1 in natural order and 1 in
            /// reverse order.
            /// </summary>
            public virtual unsafe int Compare( object x, object y )
            {
                Element ee1 = (Element) x;
                Element ee2 = (Element) y;

                IElementRef* paei1 = ee1.m_elemRef;
                IElementRef* paei2 = ee2.m_elemRef;

                Int64 iid1 = (Int64) elementRef_getElementId( paei1 );
                Int64 iid2 = (Int64) elementRef_getElementId( paei2 );

                if ( iid1 > iid2 )
                {
                    return m_order;
                }
                if ( iid2 > iid1 )
                {
                    return -m_order;
                }

                return 0;
            }
        }
    }
}
