/*
 * Wraps a native data loader. It holds the native pointer, passes it on through getCPtr, and frees
 * it at most once, on Dispose or finalization, when it owns it. Its only constructor is internal
 * and takes an existing pointer plus an ownership flag. The rest of the class is a table of public
 * delegate types, each fixing a callback signature built from int, double, string or raw IntPtr
 * parameters. Many of them come in runs where each next type drops the last parameter.
 */
using System;
using System.Runtime.InteropServices;

public class PrilaZoDataLoader : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native loader, so pass true only when this
  /// wrapper is to be the one that deletes it.
  /// </summary>
  internal PrilaZoDataLoader(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef ties the wrapper to the pointer, so the wrapper stays reachable for the duration
    // of each native call that receives this handle.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PrilaZoDataLoader obj) {
    // A null loader becomes a zero handle instead of throwing, so native functions receive a null
    // pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PrilaZoDataLoader() {
    // The finalizer reuses Dispose, and because Dispose suppresses finalization, an explicitly
    // disposed loader never reaches this.
    Dispose();
  }

  public virtual void Dispose() {
    // Locking the wrapper keeps a concurrent Dispose and the finalizer from both treating the
    // handle as live. The flag is cleared before the delete and the handle is zeroed after it, so
    // a second call does nothing.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NatBSDKPINVOKE.delete_PrilaZoDataLoader(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Delegates 0 to 7 take no pointer. Delegates 0 to 2 return int from (int, string), (string) and
  /// no arguments. Delegates 3 to 6 return double in two identical pairs, (string) and (). Delegate
  /// 7 maps an int to a string.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_0(int jarg2, string jarg3);
  public delegate int SwigDelegatePrilaZoDataLoader_1(string jarg2);
  public delegate int SwigDelegatePrilaZoDataLoader_2();
  public delegate double SwigDelegatePrilaZoDataLoader_3(string jarg2);
  public delegate double SwigDelegatePrilaZoDataLoader_4();
  public delegate double SwigDelegatePrilaZoDataLoader_5(string jarg2);
  public delegate double SwigDelegatePrilaZoDataLoader_6();
  public delegate string SwigDelegatePrilaZoDataLoader_7(int jarg2);
  public delegate int SwigDelegatePrilaZoDataLoader_8(IntPtr jarg2, int jarg3, string jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_9(IntPtr jarg2, int jarg3);
  /// <summary>
  /// Delegates 10 to 12 share the prefix (IntPtr, int, string) with 8. Delegate 10 adds an int and
  /// a string, 11 drops that string, and 12 drops the int as well, so 12 has the same shape as 8.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_10(IntPtr jarg2, int jarg3, string jarg4, int jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_11(IntPtr jarg2, int jarg3, string jarg4, int jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_12(IntPtr jarg2, int jarg3, string jarg4);
  /// <summary>
  /// Delegates 13 to 16 form a run on the prefix (IntPtr, int, string, int, double, double, int).
  /// Delegate 13 adds three strings, and each next one drops the last string until 16 has none.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_13(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, string jarg9, string jarg10, string jarg11);
  public delegate int SwigDelegatePrilaZoDataLoader_14(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, string jarg9, string jarg10);
  public delegate int SwigDelegatePrilaZoDataLoader_15(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_16(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, int jarg8);
  /// <summary>
  /// Delegates 17 to 20 follow the same pattern on (IntPtr, int, string, int) plus four doubles,
  /// with three trailing strings shrinking to none.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_17(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, string jarg10, string jarg11, string jarg12);
  public delegate int SwigDelegatePrilaZoDataLoader_18(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, string jarg10, string jarg11);
  public delegate int SwigDelegatePrilaZoDataLoader_19(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, string jarg10);
  public delegate int SwigDelegatePrilaZoDataLoader_20(IntPtr jarg2, int jarg3, string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9);
  /// <summary>
  /// Delegates 21 to 31 take a pointer and one to four strings. Runs 21 to 24 and 28 to 31 each go
  /// from four strings down to one, while 25 to 27 stop at two.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_21(IntPtr jarg2, string jarg3, string jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_22(IntPtr jarg2, string jarg3, string jarg4, string jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_23(IntPtr jarg2, string jarg3, string jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_24(IntPtr jarg2, string jarg3);
  public delegate int SwigDelegatePrilaZoDataLoader_25(IntPtr jarg2, string jarg3, string jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_26(IntPtr jarg2, string jarg3, string jarg4, string jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_27(IntPtr jarg2, string jarg3, string jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_28(IntPtr jarg2, string jarg3, string jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_29(IntPtr jarg2, string jarg3, string jarg4, string jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_30(IntPtr jarg2, string jarg3, string jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_31(IntPtr jarg2, string jarg3);
  /// <summary>
  /// Delegates 32 to 35 pass a second raw pointer after the int, then three strings down to none.
  /// Both IntPtr values are bare native addresses with no wrapper or ownership attached.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_32(IntPtr jarg2, int jarg3, IntPtr jarg4, string jarg5, string jarg6, string jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_33(IntPtr jarg2, int jarg3, IntPtr jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_34(IntPtr jarg2, int jarg3, IntPtr jarg4, string jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_35(IntPtr jarg2, int jarg3, IntPtr jarg4);
  /// <summary>
  /// Delegates 36 to 39 carry three doubles after the pointer, with three trailing strings down to
  /// none.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_36(IntPtr jarg2, double jarg3, double jarg4, double jarg5, string jarg6, string jarg7, string jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_37(IntPtr jarg2, double jarg3, double jarg4, double jarg5, string jarg6, string jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_38(IntPtr jarg2, double jarg3, double jarg4, double jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_39(IntPtr jarg2, double jarg3, double jarg4, double jarg5);
  /// <summary>
  /// Delegates 40 to 43 take a pointer and two strings, then (int, string, string). Each next one
  /// drops the last item, and 43 loses the int too. Delegates 52 to 55 repeat these four shapes
  /// exactly.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_40(IntPtr jarg2, string jarg3, string jarg4, int jarg5, string jarg6, string jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_41(IntPtr jarg2, string jarg3, string jarg4, int jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_42(IntPtr jarg2, string jarg3, string jarg4, int jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_43(IntPtr jarg2, string jarg3, string jarg4);
  /// <summary>
  /// Delegates 44 to 47 start with a string and two pointers, and 48 to 51, 56 to 59 and 60 to 63
  /// repeat the same shapes. In C#, delegate types with the same shape are still distinct, so an
  /// instance of one cannot be assigned to its twin without wrapping its Invoke.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_44(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_45(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_46(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_47(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_48(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_49(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_50(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_51(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_52(IntPtr jarg2, string jarg3, string jarg4, int jarg5, string jarg6, string jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_53(IntPtr jarg2, string jarg3, string jarg4, int jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_54(IntPtr jarg2, string jarg3, string jarg4, int jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_55(IntPtr jarg2, string jarg3, string jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_56(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_57(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_58(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_59(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_60(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_61(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7, string jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_62(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6, int jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_63(string jarg2, IntPtr jarg3, IntPtr jarg4, string jarg5, string jarg6);
  /// <summary>
  /// Delegates 64 to 68 take four doubles, a string and three ints, then three trailing strings.
  /// Delegates 65 to 67 drop the strings one by one, and 68 also drops the third int.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_64(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, string jarg7, int jarg8, int jarg9, int jarg10, string jarg11, string jarg12, string jarg13);
  public delegate int SwigDelegatePrilaZoDataLoader_65(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, string jarg7, int jarg8, int jarg9, int jarg10, string jarg11, string jarg12);
  public delegate int SwigDelegatePrilaZoDataLoader_66(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, string jarg7, int jarg8, int jarg9, int jarg10, string jarg11);
  public delegate int SwigDelegatePrilaZoDataLoader_67(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, string jarg7, int jarg8, int jarg9, int jarg10);
  public delegate int SwigDelegatePrilaZoDataLoader_68(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, string jarg7, int jarg8, int jarg9);
  /// <summary>
  /// Delegates 69 to 71 take two doubles, a string, four ints and one string. Delegate 70 drops
  /// that string and 71 drops an int as well.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_69(IntPtr jarg2, double jarg3, double jarg4, string jarg5, int jarg6, int jarg7, int jarg8, int jarg9, string jarg10);
  public delegate int SwigDelegatePrilaZoDataLoader_70(IntPtr jarg2, double jarg3, double jarg4, string jarg5, int jarg6, int jarg7, int jarg8, int jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_71(IntPtr jarg2, double jarg3, double jarg4, string jarg5, int jarg6, int jarg7, int jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_72(IntPtr jarg2, string jarg3);
  /// <summary>
  /// Delegates 73 to 76 and 77 to 80 are identical runs on (IntPtr, double, double, int, string,
  /// string), each step dropping the last parameter.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_73(IntPtr jarg2, double jarg3, double jarg4, int jarg5, string jarg6, string jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_74(IntPtr jarg2, double jarg3, double jarg4, int jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_75(IntPtr jarg2, double jarg3, double jarg4, int jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_76(IntPtr jarg2, double jarg3, double jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_77(IntPtr jarg2, double jarg3, double jarg4, int jarg5, string jarg6, string jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_78(IntPtr jarg2, double jarg3, double jarg4, int jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_79(IntPtr jarg2, double jarg3, double jarg4, int jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_80(IntPtr jarg2, double jarg3, double jarg4);
  /// <summary>
  /// Delegates 81 to 84 take four doubles, an int and two strings, shortened one parameter at a
  /// time.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_81(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7, string jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_82(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7, string jarg8);
  public delegate int SwigDelegatePrilaZoDataLoader_83(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7);
  public delegate int SwigDelegatePrilaZoDataLoader_84(IntPtr jarg2, double jarg3, double jarg4, double jarg5, double jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_85(IntPtr jarg2, string jarg3, string jarg4);
  public delegate int SwigDelegatePrilaZoDataLoader_86(IntPtr jarg2, string jarg3);
  /// <summary>
  /// Delegates 85 and 86 are (IntPtr, string, string) and (IntPtr, string). After the pointer and
  /// two doubles, 87 to 90 take an int and a string, an int alone, a string alone, or nothing.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_87(IntPtr jarg2, double jarg3, double jarg4, int jarg5, string jarg6);
  public delegate int SwigDelegatePrilaZoDataLoader_88(IntPtr jarg2, double jarg3, double jarg4, int jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_89(IntPtr jarg2, double jarg3, double jarg4, string jarg5);
  public delegate int SwigDelegatePrilaZoDataLoader_90(IntPtr jarg2, double jarg3, double jarg4);
  /// <summary>
  /// Delegates 91 and 92 take three raw pointers and four doubles, and 91 has one more string.
  /// </summary>
  public delegate int SwigDelegatePrilaZoDataLoader_91(IntPtr jarg2, IntPtr jarg3, IntPtr jarg4, double jarg5, double jarg6, double jarg7, double jarg8, string jarg9);
  public delegate int SwigDelegatePrilaZoDataLoader_92(IntPtr jarg2, IntPtr jarg3, IntPtr jarg4, double jarg5, double jarg6, double jarg7, double jarg8);
  /// <summary>
  /// Delegate 93 is the only one besides 7 that returns a string, and like 2, 4 and 6 it takes no
  /// arguments.
  /// </summary>
  public delegate string SwigDelegatePrilaZoDataLoader_93();
}
