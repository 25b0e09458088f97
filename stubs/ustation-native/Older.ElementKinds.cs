// Stand-in for the CAD host's native core: what the closed-element helper and the mesh wrapper read of the element
// store (whether an element is closed, when it was last written, a mesh's face loops into a growable int array),
// and giving up an edit the wrapper still holds, a B-spline surface's parameters. The element store holds no meshes
// and no B-spline surfaces (the host's mesh and surface tools place them).
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Bentley.Ustn.Element;

internal unsafe partial class Module1
{
    /// <summary>The B-spline surface's parameters in U and V, whether it is rational and its number of boundaries: the
    /// element store holds no surfaces, so all are zero (error).</summary>
    internal static int mdlBspline_getSurfaceParams(void* element, BsplineParam* uParams, BsplineParam* vParams, int* rational, int* numBounds)
    {
        *uParams = *vParams = new BsplineParam();
        *rational = *numBounds = 0;
        return 32768;
    }

    static double s_lastModified; // the last write's stamp: each write of an element counts one on

    internal static double elementRef_getLastModified(void* element) { if (null != Remote) return (double)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element); ElementData e = ElementOf(element); return null == e ? 0 : e.LastModified; }

    /// <summary>Gives up the edit of the handle: its working copy is freed, unwritten.</summary>
    internal static void FreeEditHandle(EditElemHandle* handle)
    {
        if (null != handle->ElementDescrPP->HeaderElementDescrP)
            FreeDescriptor(handle->ElementDescrPP);
    }
}

internal static unsafe partial class RefUtil
{
    /// <summary>Whether the element is closed: a shape, a complex shape or an ellipse.</summary>
    internal static int mdlElmdscr_isClosed(msElementDescr* descr)
    {
        Module1.ElementData e = Module1.ElementOf(descr);
        return null != e && (6 == e.Type || 14 == e.Type || 15 == e.Type) ? 1 : 0;
    }
}

/// <summary>A B-spline's parameters in one direction: order, closed (0/1), number of poles, number of stored knots.</summary>
public struct BsplineParam { public int order, closed, numPoles, numKnots; }

/// <summary>A growable array of ints in native memory.</summary>
public unsafe struct _embeddedIntArray { public int* Buffer; public int Count; }

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        /// <summary>The element of the handle, as the element functions read it (by its ref).</summary>
        internal static msElementDescr* GetElementDescr(ElemHandle* handle, int flags) { return null == handle ? null : (msElementDescr*)handle->ElementRef; }

        /// <summary>Reads the element of the handle: 0 when the store holds it.</summary>
        internal static int ReadElementHandle(ElemHandle* handle, bool forWrite) { return null != handle && null != global::Module1.ElementOf(handle->ElementRef) ? 0 : 32768; }

        internal static _embeddedIntArray* jmdlEmbeddedIntArray_grab()
        {
            _embeddedIntArray* array = (_embeddedIntArray*)Marshal.AllocHGlobal(sizeof(_embeddedIntArray));
            *array = new _embeddedIntArray();
            return array;
        }
        internal static void jmdlEmbeddedIntArray_drop(_embeddedIntArray* array)
        {
            Marshal.FreeHGlobal((System.IntPtr)array->Buffer);
            Marshal.FreeHGlobal((System.IntPtr)array);
        }
        internal static int jmdlEmbeddedIntArray_getCount(_embeddedIntArray* array) { return array->Count; }
        internal static int* jmdlEmbeddedIntArray_getPtr(_embeddedIntArray* array, int index) { return 0 <= index && index < array->Count ? array->Buffer + index : null; }

        /// <summary>Fills the array with the loop of the mesh face: the element store holds no meshes, so there is no face (error).</summary>
        internal static int mdlMesh_getFaceLoop(msElementDescr* mesh, _embeddedIntArray* array, int indexKind, int face)
        {
            array->Count = 0;
            return 32768;
        }
    }
}
