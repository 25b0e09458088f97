/*
 * Wraps a native point record behind a pointer, so every property reads or writes one field
 * through a native call and nothing is cached in managed memory. The public constructor allocates
 * a new native object and owns it. The internal constructor wraps an existing pointer, and its
 * flag decides whether this wrapper frees it. Dispose, which the finalizer also calls, deletes an
 * owned object once and then zeroes the handle. Two nested enums type the classification and
 * scan-direction properties, which cross to native code as int.
 */
namespace BS {
    using System;
    using System.Runtime.InteropServices;

    public class PrilaZoLiDARPoint : IDisposable {
        /// <summary>
        /// HandleRef keeps this wrapper reachable until each native call that uses the pointer
        /// returns, so the finalizer cannot run in the middle of a call.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// True only while this wrapper is responsible for deleting the native object; it is false
        /// for a borrowed pointer and after the delete.
        /// </summary>
        protected bool swigCMemOwn;

        /// <summary>
        /// Pass cMemoryOwn true only when this wrapper is to free cPtr; with false, Dispose just
        /// drops the pointer.
        /// </summary>
        internal PrilaZoLiDARPoint(IntPtr cPtr, bool cMemoryOwn) {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// A null wrapper yields a zero handle, so native calls receive a null pointer instead of
        /// the caller throwing.
        /// </summary>
        internal static HandleRef getCPtr(PrilaZoLiDARPoint obj) {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }
        /// <summary>
        /// This is the fallback for when Dispose was never called; it runs the same single-delete
        /// path.
        /// </summary>
        ~PrilaZoLiDARPoint() {
            Dispose();
        }

        public virtual void Dispose() {
            // The lock orders a Dispose on a user thread against one from the finalizer, so both
            // cannot reach the delete together.
            lock(this) {
                if(swigCPtr.Handle != IntPtr.Zero) {
                    if (swigCMemOwn) {
                        // The flag is cleared before the delete and the handle is zeroed after it,
                        // so a second Dispose skips both branches and cannot free twice.
                        swigCMemOwn = false;
                        NatBSDKPINVOKE.delete_PrilaZoLiDARPoint(swigCPtr);
                    }
                    // After this, property accessors pass a zero pointer to the native side.
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                // Once the native object is released or dropped, finalization has nothing left to
                // do.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Each getter and setter goes straight to native storage, so a read returns whatever the
        /// native object holds at that moment, including changes made from native code.
        /// </summary>
        public double x {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_x_set(swigCPtr, value);
            } 
            get {
                double ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_x_get(swigCPtr);
                return ret;
            } 
        }

        public double y {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_y_set(swigCPtr, value);
            } 
            get {
                double ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_y_get(swigCPtr);
                return ret;
            } 
        }

        public double z {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_z_set(swigCPtr, value);
            } 
            get {
                double ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_z_get(swigCPtr);
                return ret;
            } 
        }

        public bool have_dz {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_have_dz_set(swigCPtr, value);
            } 
            get {
                bool ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_have_dz_get(swigCPtr);
                return ret;
            } 
        }

        public double dz {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_dz_set(swigCPtr, value);
            } 
            get {
                double ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_dz_get(swigCPtr);
                return ret;
            } 
        }

        public int intensity {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_intensity_set(swigCPtr, value);
            } 
            get {
                int ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_intensity_get(swigCPtr);
                return ret;
            } 
        }

        public byte currentReturn {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_currentReturn_set(swigCPtr, value);
            } 
            get {
                byte ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_currentReturn_get(swigCPtr);
                return ret;
            } 
        }

        public byte numReturnsOfGivenPulse {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_numReturnsOfGivenPulse_set(swigCPtr, value);
            } 
            get {
                byte ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_numReturnsOfGivenPulse_get(swigCPtr);
                return ret;
            } 
        }

        /// <summary>
        /// The enum crosses as int, and a C# cast does not check range, so an undefined number
        /// passes through in either direction.
        /// </summary>
        public BLiDARScanDirectionFlag scanDirectionFlag {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_scanDirectionFlag_set(swigCPtr, (int)value);
            } 
            get {
                BLiDARScanDirectionFlag ret = (BLiDARScanDirectionFlag)NatBSDKPINVOKE.PrilaZoLiDARPoint_scanDirectionFlag_get(swigCPtr);
                return ret;
            } 
        }

        public bool isEdgeOfFlightLine {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_isEdgeOfFlightLine_set(swigCPtr, value);
            } 
            get {
                bool ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_isEdgeOfFlightLine_get(swigCPtr);
                return ret;
            } 
        }

        /// <summary>
        /// For example, a native 12 comes back as OVERLAP_POINTS, while a native 10 comes back as
        /// an enum value with no name.
        /// </summary>
        public BLiDARClassification classification {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_classification_set(swigCPtr, (int)value);
            } 
            get {
                BLiDARClassification ret = (BLiDARClassification)NatBSDKPINVOKE.PrilaZoLiDARPoint_classification_get(swigCPtr);
                return ret;
            } 
        }

        public bool synthetic {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_synthetic_set(swigCPtr, value);
            } 
            get {
                bool ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_synthetic_get(swigCPtr);
                return ret;
            } 
        }

        public bool keyPoint {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_keyPoint_set(swigCPtr, value);
            } 
            get {
                bool ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_keyPoint_get(swigCPtr);
                return ret;
            } 
        }

        public bool withheld {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_withheld_set(swigCPtr, value);
            } 
            get {
                bool ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_withheld_get(swigCPtr);
                return ret;
            } 
        }

        public bool have_RGB {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_have_RGB_set(swigCPtr, value);
            } 
            get {
                bool ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_have_RGB_get(swigCPtr);
                return ret;
            } 
        }

        public byte R {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_R_set(swigCPtr, value);
            } 
            get {
                byte ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_R_get(swigCPtr);
                return ret;
            } 
        }

        public byte G {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_G_set(swigCPtr, value);
            } 
            get {
                byte ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_G_get(swigCPtr);
                return ret;
            } 
        }

        public byte B {
            set {
                NatBSDKPINVOKE.PrilaZoLiDARPoint_B_set(swigCPtr, value);
            } 
            get {
                byte ret = NatBSDKPINVOKE.PrilaZoLiDARPoint_B_get(swigCPtr);
                return ret;
            } 
        }

        /// <summary>
        /// Allocates a fresh native object and sets ownership to true, so Dispose or the finalizer
        /// deletes it.
        /// </summary>
        public PrilaZoLiDARPoint() : this(NatBSDKPINVOKE.new_PrilaZoLiDARPoint(), true) {
        }

/// <summary>
/// The numbering jumps from 9 to 12, so 10 and 11 have no named member.
/// </summary>
public enum BLiDARClassification {
    NEVER_CLASSIFIED = 0,
    UNCLASSIFIED = 1,
    GROUND = 2,
    LOW_VEGETATION = 3,
    MEDIUM_VEGETATION = 4,
    HIGH_VEGETATION = 5,
    BUILDING = 6,
    LOW_POINT_NOISE = 7,
    MODEL_KEY_POINT = 8,
    WATER = 9,
    OVERLAP_POINTS = 12
  }

        /// <summary>
        /// Its values travel as int through scanDirectionFlag.
        /// </summary>
        public enum BLiDARScanDirectionFlag {
    FROM_LEFT_TO_RIGHT = 0,
    FROM_RIGHT_TO_LEFT = 1
  }

    }
}
