/*
 * Wraps a native shape and frees it on Dispose or finalization only when this wrapper owns it.
 * Initialize, SetAttribute and GetWritableVertexesIndexes forward straight to native code, casting
 * enum arguments to int. Only SetAttribute checks for a pending native exception and rethrows it.
 * The nested enums name the values passed as shape type and attributes.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoShape : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PrilaZoShape(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoShape obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoShape() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoShape(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum BLshapetype {
    BL_TRIANGLES_ARRAY
  }
;

  public enum BLshapeattr {
    BL_SHAPE_ATTR_BUILDING_ID_INDEX = 0,
    BL_SHAPE_ATTR_BUILDING_PART_TYPE,
    BL_SHAPE_ATTR_BUILDING_PART_ID,
    BL_SHAPE_ATTR_BUILDING_PART_HIDDEN,
    BL_SHAPE_ATTR_BUILDING_BLOCK_ID_INDEX
  }
;

  /// <summary>
  /// The values do not run in sequence: facade 70, pediment 80, roof 82, socket 83, undefined 85.
  /// </summary>
  public enum BLbuildingpart {
    BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_FACADE = 70,
    BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_ROOF = 82,
    BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_SOCKET = 83,
    BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_PEDIMENT = 80,
    BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_UNDEFINED = 85
  }
;

  /// <summary>
  /// The members count up from 0 for always visible to 3 for always hidden.
  /// </summary>
  public enum BLbuildingparthidden {
    BL_SHAPE_ATTR_BUILDING_PART_HIDDEN_VALUE_ALWAYS_VISIBLE,
    BL_SHAPE_ATTR_BUILDING_PART_HIDDEN_VALUE_HIDDEN_RELATIVE,
    BL_SHAPE_ATTR_BUILDING_PART_HIDDEN_VALUE_HIDDEN_ABSOLUTE,
    BL_SHAPE_ATTR_BUILDING_PART_HIDDEN_VALUE_ALWAYS_HIDDEN
  }
;

  public virtual void Initialize(PrilaZoShape.BLshapetype shapeType, int vertexCount, SWIGTYPE_p_unsigned_char colorComponents) {
    NatBSDKPINVOKE.PrilaZoShape_Initialize(swigCPtr, (int)shapeType, vertexCount, SWIGTYPE_p_unsigned_char.getCPtr(colorComponents));
  }

  public virtual void SetAttribute(PrilaZoShape.BLshapeattr attributeName, BLvarianttype type, SWIGTYPE_p_signed___int32 attrCount, BLvariant values) {
    NatBSDKPINVOKE.PrilaZoShape_SetAttribute(swigCPtr, (int)attributeName, (int)type, SWIGTYPE_p_signed___int32.getCPtr(attrCount), BLvariant.getCPtr(values));
    if (NatBSDKPINVOKE.SWIGPendingException.Pending) throw NatBSDKPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A zero native pointer is returned as null; any other pointer is wrapped.
  /// </summary>
  public virtual SWIGTYPE_p_signed___int32 GetWritableVertexesIndexes() {
    IntPtr cPtr = NatBSDKPINVOKE.PrilaZoShape_GetWritableVertexesIndexes(swigCPtr);
    SWIGTYPE_p_signed___int32 ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_signed___int32(cPtr, false);
    return ret;
  }
}
