// Stand-in for the CAD host's native core: the design file's element store. Each element has a ref, an id, a
// file position and a stamp of its last write, and keeps its type, level, colour, points, arc/ellipse geometry, area pattern, text and its style, tag value, snap/view flags, cell name, face materials, view geometry and settings, annotation flag, attachment parameters and,
// for a named group, its members with their propagation flags. Editing copies
// an element into a descriptor; rewriting puts the copy back, adding puts a new element into the model. Adding,
// rewriting and deleting an element raise the tasks' element-changed callbacks.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.Ustn.Element;

internal unsafe partial class Module1
{
    internal sealed class ElementData
    {
        public int Type;
        public ulong Id;
        public uint FilePos;
        public bool Deleted;
        public double LastModified;
        public uint Level;
        public uint Color;
        public DPoint3d[] Points = new DPoint3d[0];
        public DPoint3d Center;
        public double Primary, Secondary;
        public DMatrix3d Rotation = DMatrix3d.Identity;
        public object Pattern;
        public object Text;
        public object TagValue;
        public uint TextStyle;
        public bool Annotation;
        public bool Snappable = true, ViewDependent;
        public string Name;
        public DPoint3d Origin, Delta, Camera;
        public IntPtr ViewSettings;
        public List<string> FaceMaterials = new List<string>();
        public Dictionary<int, object> Parameters = new Dictionary<int, object>();
        public List<KeyValuePair<IntPtr, uint>> GroupMembers;
        /// <summary>The element as the COM API gives it (Older.ComStore.cs).</summary>
        public Bentley.Interop.MicroStationDGN.Element Com;

        public ElementData Copy()
        {
            ElementData copy = (ElementData)MemberwiseClone();
            copy.Points = (DPoint3d[])Points.Clone();
            copy.Parameters = new Dictionary<int, object>(Parameters);
            copy.FaceMaterials = new List<string>(FaceMaterials);
            return copy;
        }
    }

    // element refs (stored elements) and edit descriptors (working copies), by address
    static readonly Dictionary<IntPtr, ElementData> s_elementData = new Dictionary<IntPtr, ElementData>();
    static readonly List<IntPtr> s_elementRefs = new List<IntPtr>();
    static ulong s_nextElementId = 1000;
    static uint s_nextFilePos = 2048;
    static readonly DisplayHandler* s_displayHandler = (DisplayHandler*)Marshal.AllocHGlobal(8);

    /// <summary>The element of a ref or an edit descriptor, or null.</summary>
    internal static ElementData ElementOf(void* key)
    {
        ElementData data;
        return null != key && s_elementData.TryGetValue((IntPtr)key, out data) ? data : null;
    }

    static Bentley.IElementRef* FindElement(Predicate<ElementData> match)
    {
        foreach (IntPtr elemRef in s_elementRefs)
            if (!s_elementData[elemRef].Deleted && match(s_elementData[elemRef]))
                return (Bentley.IElementRef*)elemRef;
        return null;
    }

    internal static Bentley.IElementRef* dgnCache_findElemByFilePos(void* cache, uint filePos, int flag) { if (null != Remote) return (Bentley.IElementRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache, filePos, flag); return FindElement(e => e.FilePos == filePos); }
    internal static Bentley.IElementRef* dgnCache_findElemByID(void* cache, ulong elementId) { if (null != Remote) return (Bentley.IElementRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache, elementId); return FindElement(e => e.Id == elementId); }
    internal static int elementRef_isElementDeleted(void* elemRef) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); ElementData e = ElementOf(elemRef); return null == e || e.Deleted ? 1 : 0; }
    internal static uint elementRef_getFilePos(void* elemRef) { if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); ElementData e = ElementOf(elemRef); return null == e ? 0 : e.FilePos; }
    internal static ElementRefType elementRef_getElementRefType(void* elemRef) { return ElementRefType.cacheBased; }
    internal static ulong elementRef_getElementId(void* elemRef) { if (null != Remote) return (ulong)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); ElementData e = ElementOf(elemRef); return null == e ? 0 : e.Id; }
    internal static ulong elementRef_getElemID(void* elemRef) { return elementRef_getElementId(elemRef); }
    internal static int elementRef_getElementType(void* elemRef) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); ElementData e = ElementOf(elemRef); return null == e ? 0 : e.Type; }
    internal static Bentley.DgnFile* elementRef_getDgnFileObj(void* elemRef) { if (null != Remote) return (Bentley.DgnFile*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); return s_activeDgnFile; }
    internal static Bentley.DgnCache* elementRef_getCache(void* elemRef) { if (null != Remote) return (Bentley.DgnCache*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); return s_activeCache; }
    internal static void elementRef_setInDisplaySet(void* elemRef, void* modelRef, int inSet) { }
    internal static uint elementRef_getColor(void* elemRef) { if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); ElementData e = ElementOf(elemRef); return null == e ? 0 : e.Color; }

    internal static string mdlMaterial_getElementMaterial(void* elemRef) { if (null != Remote) return (string)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef); string material; return s_materials.TryGetValue((IntPtr)elemRef, out material) ? material : null; }

    // ---- edit handles
    static EditElemDescr* NewDescriptor(ElementData data)
    {
        EditElemDescr* descr = (EditElemDescr*)Marshal.AllocHGlobal(sizeof(EditElemDescr));
        descr->DisplayHandlerP = s_displayHandler;
        descr->HeaderElementDescrP = (msElementDescr*)Marshal.AllocHGlobal(sizeof(msElementDescr));
        *descr->HeaderElementDescrP = new msElementDescr();
        descr->HeaderElementDescrP->ElementID = (long)data.Id;
        s_elementData[(IntPtr)descr->HeaderElementDescrP] = data;
        return descr;
    }

    static void FreeDescriptor(EditElemDescr* descr)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)descr); return; }
        s_elementData.Remove((IntPtr)descr->HeaderElementDescrP);
        Marshal.FreeHGlobal((IntPtr)descr->HeaderElementDescrP);
        descr->HeaderElementDescrP = null;
    }

    /// <summary>Opens an element for editing: the handle gets a descriptor holding a working copy.</summary>
    internal static void CreateInEditHandle(EditElemHandle* handle, Bentley.IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)handle, (IntPtr)elemRef, (IntPtr)modelRef); return; }
        handle->ElementRef = elemRef;
        handle->ModelRef = modelRef;
        handle->ElementDescrPP = NewDescriptor(ElementOf(elemRef).Copy());
    }

    /// <summary>An edit handle for a new element of the type (in no model until it is added).</summary>
    internal static EditElemHandle* NewElementEditHandle(int type)
    {
        if (null != Remote) return (EditElemHandle*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), type);
        EditElemHandle* handle = (EditElemHandle*)Marshal.AllocHGlobal(sizeof(EditElemHandle));
        handle->ElementRef = null;
        handle->ModelRef = s_activeModel;
        handle->ElementDescrPP = NewDescriptor(new ElementData { Type = type });
        return handle;
    }

    /// <summary>Writes the working copy of an edited element back over it (a new element waits to be added).</summary>
    internal static int RewriteElement(EditElemHandle* handle)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)handle);
        if (null == handle->ElementRef)
            return 0;
        ElementData stored = ElementOf(handle->ElementRef);
        if (null == stored)
            return 32768;
        ElementData copy = ElementOf(handle->ElementDescrPP->HeaderElementDescrP);
        copy.Id = stored.Id;
        copy.FilePos = stored.FilePos;
        copy.LastModified = ++s_lastModified;
        s_elementData[(IntPtr)handle->ElementRef] = copy;
        FreeDescriptor(handle->ElementDescrPP);
        ElementChanged((IntPtr)handle->ElementRef, stored, 3);
        return 0;
    }

    /// <summary>Adds the new element of an edit handle to the model: it gets its ref, id and file position.</summary>
    internal static int AddElementToModel(EditElemHandle* handle)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)handle);
        ElementData data = ElementOf(handle->ElementDescrPP->HeaderElementDescrP);
        if (null == data)
            return 32768;
        FreeDescriptor(handle->ElementDescrPP);
        handle->ElementRef = (Bentley.IElementRef*)AddToModel(data);
        return 0;
    }

    static IntPtr AddToModel(ElementData data)
    {
        data.Id = s_nextElementId++;
        data.FilePos = s_nextFilePos;
        data.LastModified = ++s_lastModified;
        s_nextFilePos += 256;
        IntPtr elemRef = Marshal.AllocHGlobal(8);
        s_elementData[elemRef] = data;
        s_elementRefs.Add(elemRef);
        ElementChanged(elemRef, null, 2);
        return elemRef;
    }

    /// <summary>
    /// Tells the tasks that an element was deleted (1), added (2) or rewritten (3): the new descriptor (none for a
    /// delete) names the element as it now is, the old one (none for an add) holds the element as it was.
    /// </summary>
    internal static void ElementChanged(IntPtr elemRef, ElementData old, int change)
    {
        var functions = Registered<Bentley.Internal.MicroStation.ElementChangedDelegateUnsafe>(SYSTEM_ELEMENT_CHANGED);
        if (0 == functions.Count)
            return;
        msElementDescr* newDescr = 1 == change ? null : ChangeDescriptor(elemRef, s_elementData[elemRef]);
        msElementDescr* oldDescr = 2 == change ? null : ChangeDescriptor(elemRef, old);
        changeTrackInfo info = new changeTrackInfo { changeType = change };
        int cannotBeUndone = 0;
        foreach (var function in functions)
            function(newDescr, oldDescr, &info, &cannotBeUndone);
        foreach (IntPtr descr in new[] { (IntPtr)newDescr, (IntPtr)oldDescr })
            if (IntPtr.Zero != descr)
            {
                s_elementData.Remove(descr);
                Marshal.FreeHGlobal(descr);
            }
    }

    static msElementDescr* ChangeDescriptor(IntPtr elemRef, ElementData data)
    {
        msElementDescr* descr = (msElementDescr*)Marshal.AllocHGlobal(sizeof(msElementDescr));
        *descr = new msElementDescr();
        descr->h.elementRef = (Bentley.IElementRef*)elemRef;
        descr->h.dgnModelRef = s_activeModel;
        descr->ElementID = (long)data.Id;
        s_elementData[(IntPtr)descr] = data;
        return descr;
    }

    // ---- element geometry, read from a ref or an edit descriptor, written to an edit descriptor
    internal static int mdlLinear_getPointCount(void* element) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Points.Length; }
    internal static void mdlLinear_extract(DPoint3d* points, int start, int count, void* element)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)points, start, count, (IntPtr)element); return; }
        DPoint3d[] stored = ElementOf(element).Points;
        for (int i = 0; i < count; i++)
            points[i] = stored[start + i];
    }
    /// <summary>Writes count points from the source at the destination index, growing the point list as needed.</summary>
    internal static void mdlLinear_setPoints(void* element, DPoint3d* points, int count, int destination)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, (IntPtr)points, count, destination); return; }
        ElementData data = ElementOf(element);
        if (data.Points.Length < destination + count)
            Array.Resize(ref data.Points, destination + count);
        for (int i = 0; i < count; i++)
            data.Points[destination + i] = points[i];
    }
    internal static DPoint3d mdlArc_getCenter(void* element) { if (null != Remote) return (DPoint3d)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Center; }
    internal static void mdlArc_setCenter(void* element, DPoint3d center) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, center); return; } ElementOf(element).Center = center; }
    internal static DMatrix3d mdlArc_getRotation(void* element) { if (null != Remote) return (DMatrix3d)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Rotation; }
    internal static double mdlArc_getAxis(void* element, bool primary) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, primary); ElementData e = ElementOf(element); return primary ? e.Primary : e.Secondary; }
    /// <summary>Sets an axis: its direction becomes that rotation column, its length the axis value.</summary>
    internal static void mdlArc_setAxis(void* element, bool primary, DVector3d direction, double length)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, primary, direction, length); return; }
        ElementData e = ElementOf(element);
        e.Rotation.SetColumn(primary ? 0 : 1, ref direction);
        if (primary)
            e.Primary = length;
        else
            e.Secondary = length;
    }
    internal static uint elementRef_getLevel(void* element) { if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Level; }
    internal static void mdlElement_setLevel(void* element, uint level) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, level); return; } ElementOf(element).Level = level; }
    /// <summary>A parameter of a reference attachment element (by the parameter numbers of the reference functions).</summary>
    internal static object mdlRefFile_getAttachmentParameter(void* element, int parameter) { if (null != Remote) return InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, parameter); object value; return ElementOf(element).Parameters.TryGetValue(parameter, out value) ? value : null; }
    internal static void mdlRefFile_setAttachmentParameter(void* element, int parameter, object value) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, parameter, value); return; } ElementOf(element).Parameters[parameter] = value; }
    /// <summary>Whether the element is a standard surface (a surface of projection or revolution).</summary>
    internal static bool standardSurface_isValidElement(Bentley.Ustn.Element.ElemHandle* element) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); ElementData e = ElementOf(element->ElementRef); return null != e && 18 == e.Type; }
    internal static string mdlCell_getName(void* element) { if (null != Remote) return (string)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Name; }
    /// <summary>The materials attached to faces of a solid ("palette;material"), each with the number of faces it is on.</summary>
    internal static List<KeyValuePair<string, int>> mdlBrep_getFaceMaterials(void* element)
    {
        if (null != Remote) return (List<KeyValuePair<string, int>>)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element);
        List<KeyValuePair<string, int>> attachments = new List<KeyValuePair<string, int>>();
        foreach (string material in ElementOf(element).FaceMaterials)
        {
            int i = attachments.FindIndex(a => a.Key == material);
            if (i < 0)
                attachments.Add(new KeyValuePair<string, int>(material, 1));
            else
                attachments[i] = new KeyValuePair<string, int>(material, attachments[i].Value + 1);
        }
        return attachments;
    }
    internal static bool elementRef_isSnappable(void* element) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Snappable; }
    internal static bool elementRef_isViewDependent(void* element) { if (null != Remote) return (bool)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).ViewDependent; }
    internal static DPoint3d mdlView_getPoint(void* element, int which) { if (null != Remote) return (DPoint3d)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, which); ElementData e = ElementOf(element); return 0 == which ? e.Origin : 1 == which ? e.Delta : e.Camera; }
    internal static void mdlView_setPoint(void* element, int which, DPoint3d point)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, which, point); return; }
        ElementData e = ElementOf(element);
        if (0 == which) e.Origin = point; else if (1 == which) e.Delta = point; else e.Camera = point;
    }
    internal static void mdlView_setRotation(void* element, DMatrix3d rotation) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, rotation); return; } ElementOf(element).Rotation = rotation; }
    internal static object mdlTag_getValue(void* element) { if (null != Remote) return InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).TagValue; }
    internal static object mdlPattern_get(void* element) { if (null != Remote) return InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); return ElementOf(element).Pattern; }
    internal static void mdlPattern_set(void* element, object pattern) { ElementOf(element).Pattern = pattern; }
}

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        /// <summary>The element an edit handle works on (its working copy), or null when there is no edit.</summary>
        internal static void* GetNativeElement(EditElemHandle* handle) { return null == handle ? null : handle->ElementDescrPP->HeaderElementDescrP; }
        internal static int mdlSharedCellDef_setIsAnnotation(void* element, int isAnnotation)
        {
            global::Module1.ElementData data = global::Module1.ElementOf(element);
            if (null == data)
                return 32768;
            data.Annotation = 0 != isAnnotation;
            return 0;
        }
        internal static int mdlCapability_isEnabled(uint capability) { return global::Module1.mdlCapability_isEnabled(capability); }
        /// <summary>Whether the element is a detailing symbol: the element store holds none (the host's symbol tools place them).</summary>
        internal static int mdlSymbol_isValidElement(ElemHandle* element) { return 0; }
        /// <summary>Whether the element is a note: the element store holds no notes (the host's note tool places them).</summary>
        internal static bool mdlNote_isNote(ElemHandle* element) { return false; }
    }
}

public struct _dPoint3d { public double x, y, z; }
/// <summary>A 3x3 rotation, stored row by row.</summary>
public unsafe struct rotMatrix { public fixed double form3d[9]; }
/// <summary>An element record as the element functions read it (its header type leads).</summary>
public struct msElementUnion { public ushort type; public msElementHeader ehdr; public mlineElm mline; }
/// <summary>A 3x4 transform: rows of the matrix, the translation in the last column.</summary>
public unsafe struct transform { public fixed double form3d[12]; }

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        // ---- the current transform: a stack of 3x4 transforms (begin pushes a copy, end pops)
        static readonly Stack<double[]> s_currTrans = new Stack<double[]>(new[] { Identity() });
        static double[] Identity() { return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 }; }
        internal static void mdlCurrTrans_begin() { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return; } s_currTrans.Push((double[])s_currTrans.Peek().Clone()); }
        internal static void mdlCurrTrans_end() { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return; } if (1 < s_currTrans.Count) s_currTrans.Pop(); }
        internal static void mdlCurrTrans_identity() { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return; } s_currTrans.Pop(); s_currTrans.Push(Identity()); }
        internal static void mdlCurrTrans_translateOriginWorld(_dPoint3d* origin)
        {
            if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)origin); return; }
            double[] t = s_currTrans.Peek();
            t[3] = origin->x;
            t[7] = origin->y;
            t[11] = origin->z;
        }
        /// <summary>Whether the element record carries a linkage with that id: the element store keeps no linkages.</summary>
        internal static int mdlElement_attributePresent(msElementUnion* element, int linkageId, int index) { return 0; }
        /// <summary>Transforms the element's points and centre.</summary>
        internal static int mdlElmdscr_transform(msElementDescr* descr, transform* t)
        {
            global::Module1.ElementData element = global::Module1.ElementOf(descr);
            if (null == element)
                return 32768;
            for (int i = 0; i < element.Points.Length; i++)
                element.Points[i] = Apply(t, element.Points[i]);
            element.Center = Apply(t, element.Center);
            return 0;
        }
        static DPoint3d Apply(transform* t, DPoint3d p)
        {
            double* m = t->form3d;
            return new DPoint3d(m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3], m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7], m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);
        }
    }
}
