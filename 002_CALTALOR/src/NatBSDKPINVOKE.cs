/*
 * Binds managed calls to exports of the native library NatQUAVENIA. Apart from two static helper
 * fields, every member is a static extern method whose DllImport EntryPoint names one export. Most
 * methods take the native object they act on as the first argument. That argument is a HandleRef
 * for the PrilaZo, Nat and BL families and a plain int identifier for the B family. Results come
 * back as an int, a primitive, a raw IntPtr or a string copied by the marshaler. Each new_ entry
 * has a matching delete_ entry, and each director_connect entry hands native code one delegate per
 * callback slot. The library is located and loaded on the first call to any of these methods, not
 * when the class is first referenced.
 */
using System;
using System.Runtime.InteropServices;

internal partial class NatBSDKPINVOKE {

  /// <summary>
  /// A single instance is shared by the whole class, not one per wrapper object. It is declared
  /// without an initializer, so it holds null until some code assigns it. Being protected static,
  /// it is reachable from derived classes without any instance.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper;

  /// <summary>
  /// This is the same shared, class-level pattern as the exception helper above. It is also null
  /// until assigned, and nothing on the extern methods below refers to it directly.
  /// </summary>
  protected static SWIGStringHelper swigStringHelper;
  

  /// <summary>
  /// Reads a constant from the loaded library through a getter export rather than copying the
  /// number into managed code, so the value always matches the library actually loaded. No
  /// CallingConvention is given, so the platform default applies. SetLastError is left off, so
  /// Marshal.GetLastWin32Error says nothing about this or any other call in the class.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfixed32_scalingFactorShift_get")]
  public static extern int BLfixed32_scalingFactorShift_get();

  /// <summary>
  /// The same getter pattern applies to the unit value of the 32-bit fixed format. Managed code
  /// that needs the number should read it here on each use or cache it once, instead of hard-coding
  /// it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfixed32_one_get")]
  public static extern int BLfixed32_one_get();

  /// <summary>
  /// This is the unit getter for the 24-bit fixed format. It has no arguments, so it cannot depend
  /// on any object and behaves like a library-wide constant read.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfixed24_one_get")]
  public static extern int BLfixed24_one_get();

  /// <summary>
  /// Converts a double into the library's 32-bit fixed type and returns the address of a native
  /// object that holds the result, not the fixed value itself. The IntPtr carries no lifetime
  /// tracking, so whoever receives it decides when that native object is released.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfloat64_toBLfixed32")]
  public static extern IntPtr BLfloat64_toBLfixed32(double jarg1);

  /// <summary>
  /// HandleRef pairs a managed wrapper with its native address. The marshaler passes only the
  /// address, but it keeps the wrapper reachable until the call returns, so the wrapper's finalizer
  /// cannot free the native object while this read is still running.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfixed32_toBLfloat64")]
  public static extern double BLfixed32_toBLfloat64(HandleRef jarg1);

  /// <summary>
  /// This is the 24-bit counterpart of the conversion above. It has the same return shape: a bare
  /// address to a native fixed value, which the caller must wrap before passing it back anywhere
  /// that expects a HandleRef.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfloat64_toBLfixed24")]
  public static extern IntPtr BLfloat64_toBLfixed24(double jarg1);

  /// <summary>
  /// Reads the 24-bit fixed object back as a double. The object must still be alive, and the
  /// HandleRef guarantees that only for the duration of this single call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLfixed24_toBLfloat64")]
  public static extern double BLfixed24_toBLfloat64(HandleRef jarg1);

  /// <summary>
  /// Setter and getter pairs for the members of the native object behind a BLvariant start here.
  /// Each takes the object first and touches exactly one member. With no MarshalAs, a bool crosses
  /// as a four-byte BOOL, and any nonzero value read back becomes true.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_bVal_set")]
  public static extern void BLvariant_bVal_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_bVal_get")]
  public static extern bool BLvariant_bVal_get(HandleRef jarg1);

  /// <summary>
  /// A byte maps directly onto an unsigned 8-bit native value, so no conversion or range check
  /// happens in either direction. Values from 0 to 255 pass through unchanged.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_ui8Val_set")]
  public static extern void BLvariant_ui8Val_set(HandleRef jarg1, byte jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_ui8Val_get")]
  public static extern byte BLvariant_ui8Val_get(HandleRef jarg1);

  /// <summary>
  /// The 32-bit integer member is passed as an object handle rather than as an int. Callers
  /// therefore hand in a wrapper around a native value, and the matching getter returns a bare
  /// address instead of a number.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_i32Val_set")]
  public static extern void BLvariant_i32Val_set(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The returned IntPtr points at storage inside the variant. The variant has to stay alive while
  /// anything reads through that address, because no HandleRef protects it after this call returns.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_i32Val_get")]
  public static extern IntPtr BLvariant_i32Val_get(HandleRef jarg1);

  /// <summary>
  /// The float member uses the same handle-in, address-out shape as the 32-bit integer member, not
  /// a managed float.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_f32Val_set")]
  public static extern void BLvariant_f32Val_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_f32Val_get")]
  public static extern IntPtr BLvariant_f32Val_get(HandleRef jarg1);

  /// <summary>
  /// The double member goes by value in both directions. It is one of the few members here that
  /// needs no wrapper object.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_d64Val_set")]
  public static extern void BLvariant_d64Val_set(HandleRef jarg1, double jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_d64Val_get")]
  public static extern double BLvariant_d64Val_get(HandleRef jarg1);

  /// <summary>
  /// The managed string is copied into a temporary null-terminated buffer, ANSI on Windows and
  /// UTF-8 elsewhere. The marshaler frees that buffer as soon as the call returns, so the native
  /// side must copy the text if it keeps it. Characters outside the Windows ANSI code page may be
  /// replaced during conversion.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_strVal_set")]
  public static extern void BLvariant_strVal_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  /// <summary>
  /// The marshaler builds a new managed string from the returned char pointer and then frees that
  /// pointer with CoTaskMemFree. The export must therefore return memory from that allocator. Each
  /// call yields a fresh string, and a null pointer becomes a null string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_strVal_get")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BLvariant_strVal_get(HandleRef jarg1);

  /// <summary>
  /// The wide-string member is passed as an object handle, not as a managed string, so no character
  /// conversion happens in this declaration.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_unicodeStrVal_set")]
  public static extern void BLvariant_unicodeStrVal_set(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns the address of the wide-string member. Reading text from it is up to the caller, for
  /// example with Marshal.PtrToStringUni, and the variant must still be alive at that point.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_unicodeStrVal_get")]
  public static extern IntPtr BLvariant_unicodeStrVal_get(HandleRef jarg1);

  /// <summary>
  /// The size member crosses as a 32-bit unsigned value. The largest value this pair can carry is
  /// uint.MaxValue, which is 4294967295.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_size_tVal_set")]
  public static extern void BLvariant_size_tVal_set(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Reads the same member back as uint. A managed caller converting it to int gets a negative
  /// number for anything above 2147483647 unless the cast is checked.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BLvariant_size_tVal_get")]
  public static extern uint BLvariant_size_tVal_get(HandleRef jarg1);

  /// <summary>
  /// Allocates a native variant and returns its raw address. In this class, delete_BLvariant is the
  /// only entry that takes such an object back for release.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_BLvariant")]
  public static extern IntPtr new_BLvariant();

  /// <summary>
  /// After this call, the address held by the wrapper no longer refers to a live object. The
  /// wrapper must clear its handle before any further get or set call above, or those calls would
  /// act on freed memory.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_BLvariant")]
  public static extern void delete_BLvariant(HandleRef jarg1);

  /// <summary>
  /// Functions from here on take no object handle, so they are not tied to any wrapper instance.
  /// The version text is copied into a new managed string on every call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_GetCurrentVersion")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string GetCurrentVersion();

  /// <summary>
  /// Passes an object to native code by handle. The HandleRef keeps the managed wrapper alive only
  /// until this call returns, so something else must keep it reachable for as long as native code
  /// may use it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_SetEventViewer")]
  public static extern void SetEventViewer(HandleRef jarg1);

  /// <summary>
  /// The int result comes back as a raw number. Nothing in this declaration turns a failure into an
  /// exception, so callers have to inspect the value themselves.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_ConfigureProxy")]
  public static extern int ConfigureProxy(HandleRef jarg1);

  /// <summary>
  /// The __SWIG_n suffix numbers overloads of one native operation, and each has its own export.
  /// Here the two forms differ only in the trailing bool, which this form passes and the next one
  /// leaves out.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_Initialize__SWIG_0")]
  public static extern int Initialize__SWIG_0(int jarg1, int jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, HandleRef jarg4, bool jarg5);

  /// <summary>
  /// Takes the same first four arguments as the form above minus the final bool. The string is
  /// copied to a temporary buffer that lives only for the duration of the call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_Initialize__SWIG_1")]
  public static extern int Initialize__SWIG_1(int jarg1, int jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, HandleRef jarg4);

  /// <summary>
  /// Returns a raw address with no argument to tie it to anything. Whatever wraps this address is
  /// responsible for releasing it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_CreateNewDataLoader")]
  public static extern IntPtr CreateNewDataLoader();

  /// <summary>
  /// Takes no arguments and returns an int. Since no handle is passed, it acts without reference to
  /// any particular wrapper object.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_Release")]
  public static extern int Release();

  /// <summary>
  /// The string goes as a temporary ANSI or UTF-8 copy and the second argument is an object handle.
  /// The int result is returned, not thrown.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_AddLicenseFile")]
  public static extern int AddLicenseFile([MarshalAs(UnmanagedType.LPStr)] string jarg1, HandleRef jarg2);

  /// <summary>
  /// The argument is unsigned, so managed callers need an explicit cast. A negative int cast
  /// unchecked arrives as a large value; for example, -1 becomes 4294967295.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_GetLicense")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string GetLicense(uint jarg1);

  /// <summary>
  /// Takes the same kind of string as the add entry above and returns an int result. The caller
  /// must check that result itself.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_RemoveLicenseFile")]
  public static extern int RemoveLicenseFile([MarshalAs(UnmanagedType.LPStr)] string jarg1);

  /// <summary>
  /// Takes no arguments. Its int result is the only feedback this declaration gives about whether
  /// the call succeeded.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_ClearAllLicenses")]
  public static extern int ClearAllLicenses();

  /// <summary>
  /// Returns an int, not a bool. Nothing here maps the result onto true or false, so callers
  /// compare the number themselves.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_IsFeatureEnabled")]
  public static extern int IsFeatureEnabled([MarshalAs(UnmanagedType.LPStr)] string jarg1);

  /// <summary>
  /// The returned text is copied and its native buffer is freed by the marshaler, so the same
  /// string is never shared between two calls.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_GetMachineID")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string GetMachineID();

  /// <summary>
  /// This string getter uses the same copy-then-free return marshaling as the one above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_GetDomainName")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string GetDomainName();

  /// <summary>
  /// The version text is passed as a temporary copy. If native code keeps it, it has to copy the
  /// text before returning.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_SetGoogleApiVersion")]
  public static extern void SetGoogleApiVersion([MarshalAs(UnmanagedType.LPStr)] string jarg1);

  /// <summary>
  /// This is the getter paired with the setter above. Each call returns a new managed string built
  /// from the native result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_GetGoogleApiVersion")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string GetGoogleApiVersion();

  /// <summary>
  /// Takes the task object by handle. The wrapper stays alive only while this call runs, so a task
  /// executed asynchronously elsewhere needs its own reference kept.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTask_Run")]
  public static extern void PrilaZoTask_Run(HandleRef jarg1);

  /// <summary>
  /// Releases the native task behind the handle. Later calls through the same wrapper must not
  /// reach this object again.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoTask")]
  public static extern void delete_PrilaZoTask(HandleRef jarg1);

  /// <summary>
  /// The first handle is the executor and the second is the task it receives. Both wrappers are
  /// kept alive only until the call returns.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoAbstractExecutor_Execute")]
  public static extern void PrilaZoAbstractExecutor_Execute(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes only the executor handle. Which tasks are affected is decided entirely on the native
  /// side.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoAbstractExecutor_CancelAllTasks")]
  public static extern void PrilaZoAbstractExecutor_CancelAllTasks(HandleRef jarg1);

  /// <summary>
  /// Releases the native executor. This should come after any director delegates connected to it
  /// can no longer be called.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoAbstractExecutor")]
  public static extern void delete_PrilaZoAbstractExecutor(HandleRef jarg1);

  /// <summary>
  /// Creates a native executor and returns its raw address. The managed wrapper normally connects
  /// callbacks to this object before it is used.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoAbstractExecutor")]
  public static extern IntPtr new_PrilaZoAbstractExecutor();

  /// <summary>
  /// The two delegates are marshaled to native function pointers that native code calls back
  /// through. The GC does not see those pointers, so the managed delegate objects must stay
  /// referenced for as long as native code may call them. If a delegate is collected, a later
  /// callback would jump to freed code. Arguments are positional: delegate0 fills the first slot.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoAbstractExecutor_director_connect")]
  public static extern void PrilaZoAbstractExecutor_director_connect(HandleRef jarg1, PrilaZoAbstractExecutor.SwigDelegatePrilaZoAbstractExecutor_0 delegate0, PrilaZoAbstractExecutor.SwigDelegatePrilaZoAbstractExecutor_1 delegate1);

  /// <summary>
  /// The int selects an event type and a four-byte BOOL comes back. The viewer is passed first, as
  /// with every PrilaZoEventViewer entry.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoEventViewer_IsEventTypeEnabled")]
  public static extern bool PrilaZoEventViewer_IsEventTypeEnabled(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Passes two ints and a message string to the viewer. The string is a temporary copy that is
  /// valid only during the call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoEventViewer_NotifyEvent")]
  public static extern void PrilaZoEventViewer_NotifyEvent(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Releases the native viewer. A viewer handed to SetEventViewer has to stay alive until native
  /// code no longer calls it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoEventViewer")]
  public static extern void delete_PrilaZoEventViewer(HandleRef jarg1);

  /// <summary>
  /// Creates a native viewer object and returns its raw address. The managed wrapper attaches the
  /// object to its callbacks through director_connect.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoEventViewer")]
  public static extern IntPtr new_PrilaZoEventViewer();

  /// <summary>
  /// Connects two callback delegates to the viewer, filled in the order given. The same keep-alive
  /// rule applies as for every director connection.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoEventViewer_director_connect")]
  public static extern void PrilaZoEventViewer_director_connect(HandleRef jarg1, PrilaZoEventViewer.SwigDelegatePrilaZoEventViewer_0 delegate0, PrilaZoEventViewer.SwigDelegatePrilaZoEventViewer_1 delegate1);

  /// <summary>
  /// Returns text copied from a native buffer that the marshaler then frees with CoTaskMemFree.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoProxySettings_GetProxyServer")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoProxySettings_GetProxyServer(HandleRef jarg1);

  /// <summary>
  /// Takes an int and a string in addition to the settings object and returns a string. Both
  /// strings pass through temporary marshaler buffers.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoProxySettings_GetProxyAuthorization")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoProxySettings_GetProxyAuthorization(HandleRef jarg1, int jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Releases the native settings object. Any object passed to ConfigureProxy should still be alive
  /// while native code may use it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoProxySettings")]
  public static extern void delete_PrilaZoProxySettings(HandleRef jarg1);

  /// <summary>
  /// Creates a native settings object and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoProxySettings")]
  public static extern IntPtr new_PrilaZoProxySettings();

  /// <summary>
  /// Connects two callbacks to the settings object. The delegate order must match the native slot
  /// order exactly.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoProxySettings_director_connect")]
  public static extern void PrilaZoProxySettings_director_connect(HandleRef jarg1, PrilaZoProxySettings.SwigDelegatePrilaZoProxySettings_0 delegate0, PrilaZoProxySettings.SwigDelegatePrilaZoProxySettings_1 delegate1);

  /// <summary>
  /// Creates a native loader object and returns its raw address. The large director connection
  /// further down wires its callbacks.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoDataLoader")]
  public static extern IntPtr new_PrilaZoDataLoader();

  /// <summary>
  /// The int and the string together describe the source added to this loader. The string is copied
  /// for the duration of the call only.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_AddDataSource")]
  public static extern int PrilaZoDataLoader_AddDataSource(HandleRef jarg1, int jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Identifies the source to remove by a string alone.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_RemoveDataSource")]
  public static extern int PrilaZoDataLoader_RemoveDataSource(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  /// <summary>
  /// Takes only the loader handle and returns an int result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_ClearDataSources")]
  public static extern int PrilaZoDataLoader_ClearDataSources(HandleRef jarg1);

  /// <summary>
  /// This form passes a string to choose the source. The form below has no string, so its choice is
  /// left entirely to the native side.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDefaultLatitude__SWIG_0")]
  public static extern double PrilaZoDataLoader_GetDefaultLatitude__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  /// <summary>
  /// Same operation without the string argument. It returns a double directly, with no separate
  /// result code.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDefaultLatitude__SWIG_1")]
  public static extern double PrilaZoDataLoader_GetDefaultLatitude__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The longitude pair follows the same two-form pattern as the latitude pair above: with a string
  /// and without one.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDefaultLongitude__SWIG_0")]
  public static extern double PrilaZoDataLoader_GetDefaultLongitude__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDefaultLongitude__SWIG_1")]
  public static extern double PrilaZoDataLoader_GetDefaultLongitude__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Looks up a source by an int and returns its text as a fresh managed string each time.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataSource")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDataLoader_GetDataSource(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The second handle is another native object the call works with. Both wrappers stay alive for
  /// the call. The trailing string exists only in the __SWIG_0 form.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetAvailableData__SWIG_0")]
  public static extern int PrilaZoDataLoader_GetAvailableData__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// This is the shorter form, without the trailing string argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetAvailableData__SWIG_1")]
  public static extern int PrilaZoDataLoader_GetAvailableData__SWIG_1(HandleRef jarg1, HandleRef jarg2, int jarg3);

  /// <summary>
  /// The eleven GetDataInformation entry points fall into three groups by shape. Forms 0 to 2 end
  /// with an int and strings. Forms 3 to 6 add two doubles and an int. Forms 7 to 10 add four
  /// doubles. Within each group, every higher suffix drops one trailing argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_0")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Drops the final string of form 0 and keeps the trailing int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_1")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_1(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5);

  /// <summary>
  /// This is the shortest form of the first group. It ends right after the first string argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_2")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_2(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Opens the second group: an int, two doubles, an int, then three strings. It has 11 arguments
  /// in total, counting the loader handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_3")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_3(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11);

  /// <summary>
  /// Same as form 3 without the last string, for 10 arguments.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_4")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_4(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10);

  /// <summary>
  /// Same as form 4 without its last string, for 9 arguments.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_5")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_5(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Ends at the second int and passes no trailing strings, for 8 arguments.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_6")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_6(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8);

  /// <summary>
  /// Opens the third group: four doubles in place of two doubles and an int, followed by up to
  /// three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_7")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_7(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11, [MarshalAs(UnmanagedType.LPStr)] string jarg12);

  /// <summary>
  /// Drops the last of the three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_8")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_8(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11);

  /// <summary>
  /// Keeps only the first trailing string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_9")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_9(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10);

  /// <summary>
  /// The shortest form of the third group ends at the fourth double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDataInformation__SWIG_10")]
  public static extern int PrilaZoDataLoader_GetDataInformation__SWIG_10(HandleRef jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9);

  /// <summary>
  /// Four LoadModel forms take four, three, two and one strings after the two handles. The suffix
  /// counts down the strings kept, from 0 with all four to 3 with one.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadModel__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadModel__SWIG_0(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Same as form 0 without the fourth string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadModel__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadModel__SWIG_1(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Same as form 0 without the last two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadModel__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadModel__SWIG_2(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Passes only the first string after the two handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadModel__SWIG_3")]
  public static extern int PrilaZoDataLoader_LoadModel__SWIG_3(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// LoadDTM has three forms, with four, three and two strings after the two handles. No form
  /// passes a single string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadDTM__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadDTM__SWIG_0(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Drops the fourth string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadDTM__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadDTM__SWIG_1(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Keeps only the first two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadDTM__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadDTM__SWIG_2(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// The four LoadLiDAR forms trim trailing strings from four down to one, following the same
  /// pattern as LoadModel.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDAR__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadLiDAR__SWIG_0(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Three strings after the handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDAR__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadLiDAR__SWIG_1(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Two strings after the handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDAR__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadLiDAR__SWIG_2(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// One string after the handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDAR__SWIG_3")]
  public static extern int PrilaZoDataLoader_LoadLiDAR__SWIG_3(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// LoadLiDARArea has two shapes. Forms 0 to 3 take an int and a third handle. Forms 4 to 7 take
  /// three doubles. In both shapes, each higher suffix drops one trailing string, from three
  /// strings down to none.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last of the three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_1(HandleRef jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Keeps one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_2(HandleRef jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Ends at the third handle and passes no strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_3")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_3(HandleRef jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// The second shape starts here, with three doubles in place of the int and handle, followed by
  /// three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_4")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_4(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Two strings after the doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_5")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_5(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// One string after the doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_6")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_6(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Only the three doubles follow the two handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadLiDARArea__SWIG_7")]
  public static extern int PrilaZoDataLoader_LoadLiDARArea__SWIG_7(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5);

  /// <summary>
  /// Forms 0 to 3 take two handles, two strings, an int and up to two more strings. Each higher
  /// suffix drops one trailing argument, and form 3 ends before the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_0(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_1(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_2(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5);

  /// <summary>
  /// Ends before the int, after the first two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_3")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_3(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Here the second argument is a string without MarshalAs. Because DllImport's default CharSet is
  /// Ansi, it crosses as the same kind of temporary char buffer as the explicit LPStr arguments.
  /// Forms 4 to 7 and 8 to 11 have identical managed signatures, so only the EntryPoint tells them
  /// apart, and calling the wrong one compiles silently.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_4")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_4(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Drops the last string of form 4.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_5")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_5(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_6")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_6(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7);

  /// <summary>
  /// Ends after the two strings that follow the handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_7")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_7(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Same managed signature as form 4 but bound to a different export. Any swap between the two is
  /// invisible to the compiler.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_8")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_8(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Same signature as form 5, bound to its own export.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_9")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_9(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Same signature as form 6.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_10")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_10(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7);

  /// <summary>
  /// Same signature as form 7.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_11")]
  public static extern int PrilaZoDataLoader_LoadOrthoBaseLayer__SWIG_11(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// LoadOrthoOverlay mirrors LoadOrthoBaseLayer form for form. Forms 0 to 3 take two handles, and
  /// forms 4 to 11 take a leading string plus two handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_0(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_1(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_2(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5);

  /// <summary>
  /// Ends before the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_3")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_3(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// The unannotated string still goes as an ANSI or UTF-8 copy. Forms 4 to 7 and 8 to 11 again
  /// share managed signatures pairwise, so only the EntryPoint distinguishes them.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_4")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_4(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Drops the final string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_5")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_5(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_6")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_6(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7);

  /// <summary>
  /// Ends after the two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_7")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_7(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Same managed signature as form 4, bound to a different export.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_8")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_8(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Same signature as form 5.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_9")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_9(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Same signature as form 6.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_10")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_10(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, int jarg7);

  /// <summary>
  /// Same signature as form 7.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoOverlay__SWIG_11")]
  public static extern int PrilaZoDataLoader_LoadOrthoOverlay__SWIG_11(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// After the handles come four doubles, a string, three ints and up to three strings. Forms 0 to
  /// 3 trim one trailing string each, and form 4 also drops the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoArea__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadOrthoArea__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11, [MarshalAs(UnmanagedType.LPStr)] string jarg12, [MarshalAs(UnmanagedType.LPStr)] string jarg13);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoArea__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadOrthoArea__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11, [MarshalAs(UnmanagedType.LPStr)] string jarg12);

  /// <summary>
  /// Keeps one trailing string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoArea__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadOrthoArea__SWIG_2(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11);

  /// <summary>
  /// Ends at the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoArea__SWIG_3")]
  public static extern int PrilaZoDataLoader_LoadOrthoArea__SWIG_3(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10);

  /// <summary>
  /// Ends at the second int, so form 4 is the only form that also removes an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadOrthoArea__SWIG_4")]
  public static extern int PrilaZoDataLoader_LoadOrthoArea__SWIG_4(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9);

  /// <summary>
  /// Two doubles, a string and four ints, then an optional string. Form 2 also drops the fourth
  /// int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadDiscreteImageArea__SWIG_0")]
  public static extern int PrilaZoDataLoader_LoadDiscreteImageArea__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8, int jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10);

  /// <summary>
  /// Ends at the fourth int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadDiscreteImageArea__SWIG_1")]
  public static extern int PrilaZoDataLoader_LoadDiscreteImageArea__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8, int jarg9);

  /// <summary>
  /// Ends at the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_LoadDiscreteImageArea__SWIG_2")]
  public static extern int PrilaZoDataLoader_LoadDiscreteImageArea__SWIG_2(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8);

  /// <summary>
  /// Selects by a string, while the second handle names the object the call works with. The int
  /// result must be checked by the caller.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetDiscreteImage")]
  public static extern int PrilaZoDataLoader_GetDiscreteImage(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Two doubles, an int and up to two strings follow the handles. Forms 0 to 3 each drop one
  /// trailing argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImage__SWIG_0")]
  public static extern int PrilaZoDataLoader_FindDiscreteImage__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImage__SWIG_1")]
  public static extern int PrilaZoDataLoader_FindDiscreteImage__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImage__SWIG_2")]
  public static extern int PrilaZoDataLoader_FindDiscreteImage__SWIG_2(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5);

  /// <summary>
  /// Passes only the two doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImage__SWIG_3")]
  public static extern int PrilaZoDataLoader_FindDiscreteImage__SWIG_3(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// The four FindDiscreteImages forms have exactly the same managed signatures as the four
  /// FindDiscreteImage forms above, so only the EntryPoint separates the singular and plural calls.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImages__SWIG_0")]
  public static extern int PrilaZoDataLoader_FindDiscreteImages__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImages__SWIG_1")]
  public static extern int PrilaZoDataLoader_FindDiscreteImages__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImages__SWIG_2")]
  public static extern int PrilaZoDataLoader_FindDiscreteImages__SWIG_2(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5);

  /// <summary>
  /// Passes only the two doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImages__SWIG_3")]
  public static extern int PrilaZoDataLoader_FindDiscreteImages__SWIG_3(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Takes four doubles instead of two, then an int and up to two strings, trimmed the same way as
  /// the forms above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_0")]
  public static extern int PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_1")]
  public static extern int PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_2")]
  public static extern int PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_2(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7);

  /// <summary>
  /// Passes only the four doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_3")]
  public static extern int PrilaZoDataLoader_FindDiscreteImagesByExtent__SWIG_3(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6);

  /// <summary>
  /// Takes two strings after the handles. The shorter form below keeps only the first.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_PerformGeoCoding__SWIG_0")]
  public static extern int PrilaZoDataLoader_PerformGeoCoding__SWIG_0(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Passes one string after the handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_PerformGeoCoding__SWIG_1")]
  public static extern int PrilaZoDataLoader_PerformGeoCoding__SWIG_1(HandleRef jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Two doubles, an int and an optional trailing string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_PerformReverseGeocoding__SWIG_0")]
  public static extern int PrilaZoDataLoader_PerformReverseGeocoding__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_PerformReverseGeocoding__SWIG_1")]
  public static extern int PrilaZoDataLoader_PerformReverseGeocoding__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5);

  /// <summary>
  /// Two doubles and an optional string follow the handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_CalculateElevation__SWIG_0")]
  public static extern int PrilaZoDataLoader_CalculateElevation__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Passes only the two doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_CalculateElevation__SWIG_1")]
  public static extern int PrilaZoDataLoader_CalculateElevation__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Takes four handles in all: the loader and three further objects, all kept alive for the call.
  /// Four doubles and an optional string follow.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_CalculateGroundLength__SWIG_0")]
  public static extern int PrilaZoDataLoader_CalculateGroundLength__SWIG_0(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, double jarg5, double jarg6, double jarg7, double jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Same operation without the trailing string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_CalculateGroundLength__SWIG_1")]
  public static extern int PrilaZoDataLoader_CalculateGroundLength__SWIG_1(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, double jarg5, double jarg6, double jarg7, double jarg8);

  /// <summary>
  /// Returns text copied from native memory. The marshaler frees that native buffer with
  /// CoTaskMemFree after copying it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_GetLastDataSourceUsed")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDataLoader_GetLastDataSourceUsed(HandleRef jarg1);

  /// <summary>
  /// Releases the native loader. Its director delegates must stay alive until this call has
  /// returned.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoDataLoader")]
  public static extern void delete_PrilaZoDataLoader(HandleRef jarg1);

  /// <summary>
  /// Connects 94 callback delegates, delegate0 through delegate93, each marshaled to a native
  /// function pointer. Order is positional and must match the native slot order. Every delegate
  /// object must stay referenced for as long as native code may call back, or a later callback
  /// would jump into collected code.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDataLoader_director_connect")]
  public static extern void PrilaZoDataLoader_director_connect(HandleRef jarg1, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_0 delegate0, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_1 delegate1, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_2 delegate2, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_3 delegate3, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_4 delegate4, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_5 delegate5, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_6 delegate6, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_7 delegate7, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_8 delegate8, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_9 delegate9, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_10 delegate10, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_11 delegate11, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_12 delegate12, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_13 delegate13, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_14 delegate14, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_15 delegate15, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_16 delegate16, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_17 delegate17, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_18 delegate18, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_19 delegate19, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_20 delegate20, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_21 delegate21, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_22 delegate22, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_23 delegate23, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_24 delegate24, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_25 delegate25, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_26 delegate26, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_27 delegate27, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_28 delegate28, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_29 delegate29, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_30 delegate30, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_31 delegate31, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_32 delegate32, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_33 delegate33, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_34 delegate34, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_35 delegate35, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_36 delegate36, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_37 delegate37, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_38 delegate38, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_39 delegate39, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_40 delegate40, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_41 delegate41, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_42 delegate42, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_43 delegate43, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_44 delegate44, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_45 delegate45, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_46 delegate46, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_47 delegate47, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_48 delegate48, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_49 delegate49, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_50 delegate50, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_51 delegate51, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_52 delegate52, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_53 delegate53, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_54 delegate54, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_55 delegate55, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_56 delegate56, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_57 delegate57, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_58 delegate58, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_59 delegate59, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_60 delegate60, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_61 delegate61, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_62 delegate62, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_63 delegate63, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_64 delegate64, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_65 delegate65, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_66 delegate66, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_67 delegate67, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_68 delegate68, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_69 delegate69, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_70 delegate70, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_71 delegate71, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_72 delegate72, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_73 delegate73, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_74 delegate74, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_75 delegate75, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_76 delegate76, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_77 delegate77, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_78 delegate78, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_79 delegate79, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_80 delegate80, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_81 delegate81, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_82 delegate82, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_83 delegate83, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_84 delegate84, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_85 delegate85, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_86 delegate86, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_87 delegate87, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_88 delegate88, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_89 delegate89, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_90 delegate90, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_91 delegate91, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_92 delegate92, PrilaZoDataLoader.SwigDelegatePrilaZoDataLoader_93 delegate93);

  /// <summary>
  /// Takes a string, an int and two further handles after the reader, and returns nothing.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoAttributesReader_SetAttribute")]
  public static extern void PrilaZoAttributesReader_SetAttribute(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2, int jarg3, HandleRef jarg4, HandleRef jarg5);

  /// <summary>
  /// Releases the native reader. This class has no new_ entry or director connection for this type.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoAttributesReader")]
  public static extern void delete_PrilaZoAttributesReader(HandleRef jarg1);

  /// <summary>
  /// Passes three ints that set up the image before any line is written or scanned.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoImage_Initialize")]
  public static extern void PrilaZoImage_Initialize(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  /// <summary>
  /// Returns the address of writable native memory for the row selected by the int. Writes through
  /// it, for example with Marshal.Copy, are not bounds-checked by the marshaler.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoImage_GetWritableLine")]
  public static extern IntPtr PrilaZoImage_GetWritableLine(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes only an int after the image handle. It receives no buffer, so it works on data already
  /// held by the native image.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoImage_ScanLine")]
  public static extern void PrilaZoImage_ScanLine(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Releases the native image. Any address returned by GetWritableLine no longer refers to live
  /// memory after this.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoImage")]
  public static extern void delete_PrilaZoImage(HandleRef jarg1);

  /// <summary>
  /// Creates a native image and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoImage")]
  public static extern IntPtr new_PrilaZoImage();

  /// <summary>
  /// Connects three callback delegates in positional order. The same keep-alive rule applies as for
  /// every director connection.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoImage_director_connect")]
  public static extern void PrilaZoImage_director_connect(HandleRef jarg1, PrilaZoImage.SwigDelegatePrilaZoImage_0 delegate0, PrilaZoImage.SwigDelegatePrilaZoImage_1 delegate1, PrilaZoImage.SwigDelegatePrilaZoImage_2 delegate2);

  /// <summary>
  /// A length limit read from the library. Managed buffers sized for a hash should use this value
  /// rather than a hard-coded number.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTextureLoader_HASH_CODE_MAX_LENGTH_get")]
  public static extern int PrilaZoTextureLoader_HASH_CODE_MAX_LENGTH_get();

  /// <summary>
  /// Returns the address of a new native object. The caller decides when to release it through
  /// delete_PrilaZoTextureLoader.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTextureLoader_Clone")]
  public static extern IntPtr PrilaZoTextureLoader_Clone(HandleRef jarg1);

  /// <summary>
  /// Passes a second handle and an int. The int result must be checked by the caller.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTextureLoader_LoadTexture__SWIG_0")]
  public static extern int PrilaZoTextureLoader_LoadTexture__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3);

  /// <summary>
  /// The longer form passes a string without MarshalAs, which the default Ansi CharSet sends as a
  /// temporary char buffer, followed by two handles and an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTextureLoader_LoadTexture__SWIG_1")]
  public static extern int PrilaZoTextureLoader_LoadTexture__SWIG_1(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5);

  /// <summary>
  /// Takes a string with default Ansi marshaling as an in-only temporary copy and returns nothing.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTextureLoader_HashCode")]
  public static extern void PrilaZoTextureLoader_HashCode(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Returns a four-byte BOOL marshaled to bool.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoTextureLoader_Multiresolution")]
  public static extern bool PrilaZoTextureLoader_Multiresolution(HandleRef jarg1);

  /// <summary>
  /// Releases the native loader, including any loader obtained from Clone.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoTextureLoader")]
  public static extern void delete_PrilaZoTextureLoader(HandleRef jarg1);

  /// <summary>
  /// Two ints and a handle set up the shape.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoShape_Initialize")]
  public static extern void PrilaZoShape_Initialize(HandleRef jarg1, int jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// Passes two ints and two handles. This is the same argument shape as PrilaZoModel_SetAttribute.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoShape_SetAttribute")]
  public static extern void PrilaZoShape_SetAttribute(HandleRef jarg1, int jarg2, int jarg3, HandleRef jarg4, HandleRef jarg5);

  /// <summary>
  /// Returns a writable native address. The marshaler does no bounds checking on writes through it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoShape_GetWritableVertexesIndexes")]
  public static extern IntPtr PrilaZoShape_GetWritableVertexesIndexes(HandleRef jarg1);

  /// <summary>
  /// Releases the native shape.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoShape")]
  public static extern void delete_PrilaZoShape(HandleRef jarg1);

  /// <summary>
  /// Passes an int and a handle to set up the mesh.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoMesh_Initialize")]
  public static extern void PrilaZoMesh_Initialize(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Returns the address of a writable native shape owned by the mesh.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoMesh_GetWritableShape")]
  public static extern IntPtr PrilaZoMesh_GetWritableShape(HandleRef jarg1);

  /// <summary>
  /// Receives no pointer argument, so it works on whatever was written through the address returned
  /// above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoMesh_ProcessShape")]
  public static extern void PrilaZoMesh_ProcessShape(HandleRef jarg1);

  /// <summary>
  /// Releases the native mesh, after which addresses obtained from it are no longer live.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoMesh")]
  public static extern void delete_PrilaZoMesh(HandleRef jarg1);

  /// <summary>
  /// The model is set up from two ints and a handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_Initialize")]
  public static extern void PrilaZoModel_Initialize(HandleRef jarg1, int jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// Same argument shape as PrilaZoShape_SetAttribute.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_SetAttribute")]
  public static extern void PrilaZoModel_SetAttribute(HandleRef jarg1, int jarg2, int jarg3, HandleRef jarg4, HandleRef jarg5);

  /// <summary>
  /// Each GetWritable entry for the model is paired with a Process entry that takes only the model
  /// handle, so no buffer is passed back explicitly.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_GetWritableVertexArray")]
  public static extern IntPtr PrilaZoModel_GetWritableVertexArray(HandleRef jarg1);

  /// <summary>
  /// Takes only the handle, following the pairing described above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_ProcessVertexArray")]
  public static extern void PrilaZoModel_ProcessVertexArray(HandleRef jarg1);

  /// <summary>
  /// Returns writable native memory for the texture coordinates.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_GetWritableTexCoordsArray")]
  public static extern IntPtr PrilaZoModel_GetWritableTexCoordsArray(HandleRef jarg1);

  /// <summary>
  /// Takes only the handle, with no buffer argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_ProcessTexCoordsArray")]
  public static extern void PrilaZoModel_ProcessTexCoordsArray(HandleRef jarg1);

  /// <summary>
  /// Returns the address of a writable mesh held by the model.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_GetWritableMesh")]
  public static extern IntPtr PrilaZoModel_GetWritableMesh(HandleRef jarg1);

  /// <summary>
  /// Takes only the handle, with no buffer argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_ProcessMesh")]
  public static extern void PrilaZoModel_ProcessMesh(HandleRef jarg1);

  /// <summary>
  /// Releases the native model. Addresses from its GetWritable entries are no longer live after
  /// this call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoModel")]
  public static extern void delete_PrilaZoModel(HandleRef jarg1);

  /// <summary>
  /// Creates a native model and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoModel")]
  public static extern IntPtr new_PrilaZoModel();

  /// <summary>
  /// Connects eight callback delegates in positional order. Each must outlive every native
  /// callback.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoModel_director_connect")]
  public static extern void PrilaZoModel_director_connect(HandleRef jarg1, PrilaZoModel.SwigDelegatePrilaZoModel_0 delegate0, PrilaZoModel.SwigDelegatePrilaZoModel_1 delegate1, PrilaZoModel.SwigDelegatePrilaZoModel_2 delegate2, PrilaZoModel.SwigDelegatePrilaZoModel_3 delegate3, PrilaZoModel.SwigDelegatePrilaZoModel_4 delegate4, PrilaZoModel.SwigDelegatePrilaZoModel_5 delegate5, PrilaZoModel.SwigDelegatePrilaZoModel_6 delegate6, PrilaZoModel.SwigDelegatePrilaZoModel_7 delegate7);

  /// <summary>
  /// Two ints set up the grid before rows are written.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBDTMGrid_Initialize")]
  public static extern void NatBDTMGrid_Initialize(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Takes only the grid handle and returns a writable native address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBDTMGrid_GetWritableDTMRow")]
  public static extern IntPtr NatBDTMGrid_GetWritableDTMRow(HandleRef jarg1);

  /// <summary>
  /// Takes no buffer argument, so it works on data the grid already holds.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBDTMGrid_ProcessDTMRow")]
  public static extern void NatBDTMGrid_ProcessDTMRow(HandleRef jarg1);

  /// <summary>
  /// Releases the native grid.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatBDTMGrid")]
  public static extern void delete_NatBDTMGrid(HandleRef jarg1);

  /// <summary>
  /// Creates a native grid and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatBDTMGrid")]
  public static extern IntPtr new_NatBDTMGrid();

  /// <summary>
  /// Connects three callback delegates to the grid.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBDTMGrid_director_connect")]
  public static extern void NatBDTMGrid_director_connect(HandleRef jarg1, NatBDTMGrid.SwigDelegateNatBDTMGrid_0 delegate0, NatBDTMGrid.SwigDelegateNatBDTMGrid_1 delegate1, NatBDTMGrid.SwigDelegateNatBDTMGrid_2 delegate2);

  /// <summary>
  /// The five getters from here read length limits from the library. Managed code sizing buffers
  /// for the matching text fields should use these values, not fixed numbers.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_ID_MAX_LENGTH_get")]
  public static extern int PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_ID_MAX_LENGTH_get();

  /// <summary>
  /// Length limit read from the native library.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_DATE_MAX_LENGTH_get")]
  public static extern int PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_DATE_MAX_LENGTH_get();

  /// <summary>
  /// Length limit read from the native library.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_LIBCODE_MAX_LENGTH_get")]
  public static extern int PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_LIBCODE_MAX_LENGTH_get();

  /// <summary>
  /// Length limit read from the native library.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_LIBCODE_EXTENSION_MAX_LENGTH_get")]
  public static extern int PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_LIBCODE_EXTENSION_MAX_LENGTH_get();

  /// <summary>
  /// Length limit read from the native library.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_IMAGENAME_MAX_LENGTH_get")]
  public static extern int PrilaZoDiscreteImage_FENTAFEN_DISCRETE_IMAGE_IMAGENAME_MAX_LENGTH_get();

  /// <summary>
  /// Returns the address of a new native object. It is released through
  /// delete_PrilaZoDiscreteImage.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_Clone")]
  public static extern IntPtr PrilaZoDiscreteImage_Clone(HandleRef jarg1);

  /// <summary>
  /// Returns a raw address. Unlike the new_ entries, the signature says nothing about whether the
  /// caller owns the object it points to.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetDataLoader")]
  public static extern IntPtr PrilaZoDiscreteImage_GetDataLoader(HandleRef jarg1);

  /// <summary>
  /// Takes a second handle for the call to work with and returns an int result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetDataInformation")]
  public static extern int PrilaZoDiscreteImage_GetDataInformation(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Three ints follow the second handle, plus an optional trailing string. Form 1 drops the
  /// string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageTile__SWIG_0")]
  public static extern int PrilaZoDiscreteImage_LoadImageTile__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Same as form 0 without the string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageTile__SWIG_1")]
  public static extern int PrilaZoDiscreteImage_LoadImageTile__SWIG_1(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4, int jarg5);

  /// <summary>
  /// Takes only a second handle. It sits between the LoadImageTile forms, but declaration order has
  /// no effect on binding.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadThumbnail")]
  public static extern int PrilaZoDiscreteImage_LoadThumbnail(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Forms 2 and 4 have the same managed signature, and so do forms 3 and 5. Only their EntryPoint
  /// values tell them apart. The leading string uses default Ansi marshaling.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageTile__SWIG_2")]
  public static extern int PrilaZoDiscreteImage_LoadImageTile__SWIG_2(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Same as form 2 without the trailing string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageTile__SWIG_3")]
  public static extern int PrilaZoDiscreteImage_LoadImageTile__SWIG_3(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, int jarg7);

  /// <summary>
  /// Same signature as form 2, bound to another export.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageTile__SWIG_4")]
  public static extern int PrilaZoDiscreteImage_LoadImageTile__SWIG_4(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Same signature as form 3, bound to another export.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageTile__SWIG_5")]
  public static extern int PrilaZoDiscreteImage_LoadImageTile__SWIG_5(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, int jarg7);

  /// <summary>
  /// Two doubles, a string, three ints and an optional trailing string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageArea__SWIG_0")]
  public static extern int PrilaZoDiscreteImage_LoadImageArea__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Ends at the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadImageArea__SWIG_1")]
  public static extern int PrilaZoDiscreteImage_LoadImageArea__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8);

  /// <summary>
  /// Takes only the image handle and returns an int result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_LoadMetadata")]
  public static extern int PrilaZoDiscreteImage_LoadMetadata(HandleRef jarg1);

  /// <summary>
  /// The getters from here to GetCamera each take only the image handle and return one value.
  /// String results are copied into new managed strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetId")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDiscreteImage_GetId(HandleRef jarg1);

  /// <summary>
  /// Returns a copied string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetLibCode")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDiscreteImage_GetLibCode(HandleRef jarg1);

  /// <summary>
  /// Returns a copied string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetLibCodeExtension")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDiscreteImage_GetLibCodeExtension(HandleRef jarg1);

  /// <summary>
  /// Returns a double by value, with no result code.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetCenterLat")]
  public static extern double PrilaZoDiscreteImage_GetCenterLat(HandleRef jarg1);

  /// <summary>
  /// Returns a double by value.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetCenterLon")]
  public static extern double PrilaZoDiscreteImage_GetCenterLon(HandleRef jarg1);

  /// <summary>
  /// Returns a copied string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetQTreeKey")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDiscreteImage_GetQTreeKey(HandleRef jarg1);

  /// <summary>
  /// Returns an int by value.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetOrientation")]
  public static extern int PrilaZoDiscreteImage_GetOrientation(HandleRef jarg1);

  /// <summary>
  /// Returns a copied string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetDate")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDiscreteImage_GetDate(HandleRef jarg1);

  /// <summary>
  /// Returns a double by value.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetGSD")]
  public static extern double PrilaZoDiscreteImage_GetGSD(HandleRef jarg1);

  /// <summary>
  /// The row and column counts come back as ints.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetImageRows")]
  public static extern int PrilaZoDiscreteImage_GetImageRows(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetImageCols")]
  public static extern int PrilaZoDiscreteImage_GetImageCols(HandleRef jarg1);

  /// <summary>
  /// The eight corner getters return one double each. The x and y values are read through separate
  /// calls.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetULx")]
  public static extern double PrilaZoDiscreteImage_GetULx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetULy")]
  public static extern double PrilaZoDiscreteImage_GetULy(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetURx")]
  public static extern double PrilaZoDiscreteImage_GetURx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetURy")]
  public static extern double PrilaZoDiscreteImage_GetURy(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetLLx")]
  public static extern double PrilaZoDiscreteImage_GetLLx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetLLy")]
  public static extern double PrilaZoDiscreteImage_GetLLy(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetLRx")]
  public static extern double PrilaZoDiscreteImage_GetLRx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetLRy")]
  public static extern double PrilaZoDiscreteImage_GetLRy(HandleRef jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetCameraLat")]
  public static extern double PrilaZoDiscreteImage_GetCameraLat(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetCameraLon")]
  public static extern double PrilaZoDiscreteImage_GetCameraLon(HandleRef jarg1);

  /// <summary>
  /// The bearing, roll and declination getters each return a double by value.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetBearing")]
  public static extern double PrilaZoDiscreteImage_GetBearing(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRoll")]
  public static extern double PrilaZoDiscreteImage_GetRoll(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetDeclin")]
  public static extern double PrilaZoDiscreteImage_GetDeclin(HandleRef jarg1);

  /// <summary>
  /// The two height-related getters return doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetAlt")]
  public static extern double PrilaZoDiscreteImage_GetAlt(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetElevation")]
  public static extern double PrilaZoDiscreteImage_GetElevation(HandleRef jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetFPx")]
  public static extern double PrilaZoDiscreteImage_GetFPx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetFPy")]
  public static extern double PrilaZoDiscreteImage_GetFPy(HandleRef jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetFocalLen")]
  public static extern double PrilaZoDiscreteImage_GetFocalLen(HandleRef jarg1);

  /// <summary>
  /// Three getters named K1, K2 and K3 return doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetK1")]
  public static extern double PrilaZoDiscreteImage_GetK1(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetK2")]
  public static extern double PrilaZoDiscreteImage_GetK2(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetK3")]
  public static extern double PrilaZoDiscreteImage_GetK3(HandleRef jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPPx")]
  public static extern double PrilaZoDiscreteImage_GetPPx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPPy")]
  public static extern double PrilaZoDiscreteImage_GetPPy(HandleRef jarg1);

  /// <summary>
  /// The Omega, Phi and Kappa getters return doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetOmega")]
  public static extern double PrilaZoDiscreteImage_GetOmega(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPhi")]
  public static extern double PrilaZoDiscreteImage_GetPhi(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetKappa")]
  public static extern double PrilaZoDiscreteImage_GetKappa(HandleRef jarg1);

  /// <summary>
  /// Nine getters, Ext0 through Ext8, each return one double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt0")]
  public static extern double PrilaZoDiscreteImage_GetExt0(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt1")]
  public static extern double PrilaZoDiscreteImage_GetExt1(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt2")]
  public static extern double PrilaZoDiscreteImage_GetExt2(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt3")]
  public static extern double PrilaZoDiscreteImage_GetExt3(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt4")]
  public static extern double PrilaZoDiscreteImage_GetExt4(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt5")]
  public static extern double PrilaZoDiscreteImage_GetExt5(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt6")]
  public static extern double PrilaZoDiscreteImage_GetExt6(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt7")]
  public static extern double PrilaZoDiscreteImage_GetExt7(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetExt8")]
  public static extern double PrilaZoDiscreteImage_GetExt8(HandleRef jarg1);

  /// <summary>
  /// The four PFL getters return ints.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPFLID")]
  public static extern int PrilaZoDiscreteImage_GetPFLID(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPFLHCOV")]
  public static extern int PrilaZoDiscreteImage_GetPFLHCOV(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPFLVCOV")]
  public static extern int PrilaZoDiscreteImage_GetPFLVCOV(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetPFLINTVL")]
  public static extern int PrilaZoDiscreteImage_GetPFLINTVL(HandleRef jarg1);

  /// <summary>
  /// Six RMS getters return doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRMSx")]
  public static extern double PrilaZoDiscreteImage_GetRMSx(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRMSy")]
  public static extern double PrilaZoDiscreteImage_GetRMSy(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRMSz")]
  public static extern double PrilaZoDiscreteImage_GetRMSz(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRMSo")]
  public static extern double PrilaZoDiscreteImage_GetRMSo(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRMSp")]
  public static extern double PrilaZoDiscreteImage_GetRMSp(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetRMSk")]
  public static extern double PrilaZoDiscreteImage_GetRMSk(HandleRef jarg1);

  /// <summary>
  /// Returns one unsigned byte. The B family returns a value under the same name as an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetFLAGS")]
  public static extern byte PrilaZoDiscreteImage_GetFLAGS(HandleRef jarg1);

  /// <summary>
  /// Returns a copied string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetImageNameOrg")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string PrilaZoDiscreteImage_GetImageNameOrg(HandleRef jarg1);

  /// <summary>
  /// Returns a raw address rather than a number. The B family's getter under the same name returns
  /// an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetUtmZone")]
  public static extern IntPtr PrilaZoDiscreteImage_GetUtmZone(HandleRef jarg1);

  /// <summary>
  /// Returns a four-byte BOOL marshaled to bool.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetUtmNorth")]
  public static extern bool PrilaZoDiscreteImage_GetUtmNorth(HandleRef jarg1);

  /// <summary>
  /// Returns a raw address. The same-named B family getter returns an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetFlightLine")]
  public static extern IntPtr PrilaZoDiscreteImage_GetFlightLine(HandleRef jarg1);

  /// <summary>
  /// Returns a raw address. The same-named B family getter returns an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetShootId")]
  public static extern IntPtr PrilaZoDiscreteImage_GetShootId(HandleRef jarg1);

  /// <summary>
  /// With the default Ansi CharSet, a char return crosses as one byte, which the marshaler widens
  /// to a UTF-16 char.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetCamera")]
  public static extern char PrilaZoDiscreteImage_GetCamera(HandleRef jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetSelectedPixelX")]
  public static extern double PrilaZoDiscreteImage_GetSelectedPixelX(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_GetSelectedPixelY")]
  public static extern double PrilaZoDiscreteImage_GetSelectedPixelY(HandleRef jarg1);

  /// <summary>
  /// After the image handle comes an int, a handle, another int and a string. The B form takes
  /// these in a different order and with different types.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_TransformPoints")]
  public static extern int PrilaZoDiscreteImage_TransformPoints(HandleRef jarg1, int jarg2, HandleRef jarg3, int jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Passes a handle, an int and another handle. CalculateLength below has the same shape.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateArea")]
  public static extern int PrilaZoDiscreteImage_CalculateArea(HandleRef jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// Same argument shape as CalculateArea.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateLength")]
  public static extern int PrilaZoDiscreteImage_CalculateLength(HandleRef jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// Four doubles follow the second handle. CalculateBearing has the same shape.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateHeight")]
  public static extern int PrilaZoDiscreteImage_CalculateHeight(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6);

  /// <summary>
  /// Same shape as CalculateHeight.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateBearing")]
  public static extern int PrilaZoDiscreteImage_CalculateBearing(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6);

  /// <summary>
  /// Two doubles follow the second handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateHeightMeasuringAngle")]
  public static extern int PrilaZoDiscreteImage_CalculateHeightMeasuringAngle(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Two doubles follow the second handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateElevation")]
  public static extern int PrilaZoDiscreteImage_CalculateElevation(HandleRef jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Three further handles and four doubles follow the image handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImage_CalculateGroundLength")]
  public static extern int PrilaZoDiscreteImage_CalculateGroundLength(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, double jarg5, double jarg6, double jarg7, double jarg8);

  /// <summary>
  /// Releases the native image, including any image obtained from Clone.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoDiscreteImage")]
  public static extern void delete_PrilaZoDiscreteImage(HandleRef jarg1);

  /// <summary>
  /// Adds an object passed by handle. This list version takes a HandleRef, unlike the W list, which
  /// takes an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImageList_AddDiscreteImage")]
  public static extern int PrilaZoDiscreteImageList_AddDiscreteImage(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Releases the native list. This class has no new_ entry for it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoDiscreteImageList")]
  public static extern void delete_PrilaZoDiscreteImageList(HandleRef jarg1);

  /// <summary>
  /// Setter and getter pairs for each member of a native point start here. Each takes the point
  /// handle first and reads or writes exactly one member by value.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_x_set")]
  public static extern void PrilaZoLiDARPoint_x_set(HandleRef jarg1, double jarg2);

  /// <summary>
  /// Returns the x member as a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_x_get")]
  public static extern double PrilaZoLiDARPoint_x_get(HandleRef jarg1);

  /// <summary>
  /// Sets y.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_y_set")]
  public static extern void PrilaZoLiDARPoint_y_set(HandleRef jarg1, double jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_y_get")]
  public static extern double PrilaZoLiDARPoint_y_get(HandleRef jarg1);

  /// <summary>
  /// Sets z.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_z_set")]
  public static extern void PrilaZoLiDARPoint_z_set(HandleRef jarg1, double jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_z_get")]
  public static extern double PrilaZoLiDARPoint_z_get(HandleRef jarg1);

  /// <summary>
  /// A bool member, crossing as a four-byte BOOL.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_have_dz_set")]
  public static extern void PrilaZoLiDARPoint_have_dz_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_have_dz_get")]
  public static extern bool PrilaZoLiDARPoint_have_dz_get(HandleRef jarg1);

  /// <summary>
  /// The dz member is a double, stored separately from the flag member above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_dz_set")]
  public static extern void PrilaZoLiDARPoint_dz_set(HandleRef jarg1, double jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_dz_get")]
  public static extern double PrilaZoLiDARPoint_dz_get(HandleRef jarg1);

  /// <summary>
  /// Intensity crosses as an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_intensity_set")]
  public static extern void PrilaZoLiDARPoint_intensity_set(HandleRef jarg1, int jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_intensity_get")]
  public static extern int PrilaZoLiDARPoint_intensity_get(HandleRef jarg1);

  /// <summary>
  /// These two members are bytes, so each holds a value from 0 to 255 and nothing wider.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_currentReturn_set")]
  public static extern void PrilaZoLiDARPoint_currentReturn_set(HandleRef jarg1, byte jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_currentReturn_get")]
  public static extern byte PrilaZoLiDARPoint_currentReturn_get(HandleRef jarg1);

  /// <summary>
  /// A byte member.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_numReturnsOfGivenPulse_set")]
  public static extern void PrilaZoLiDARPoint_numReturnsOfGivenPulse_set(HandleRef jarg1, byte jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_numReturnsOfGivenPulse_get")]
  public static extern byte PrilaZoLiDARPoint_numReturnsOfGivenPulse_get(HandleRef jarg1);

  /// <summary>
  /// Carried as an int, not a bool.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_scanDirectionFlag_set")]
  public static extern void PrilaZoLiDARPoint_scanDirectionFlag_set(HandleRef jarg1, int jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_scanDirectionFlag_get")]
  public static extern int PrilaZoLiDARPoint_scanDirectionFlag_get(HandleRef jarg1);

  /// <summary>
  /// A bool member.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_isEdgeOfFlightLine_set")]
  public static extern void PrilaZoLiDARPoint_isEdgeOfFlightLine_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_isEdgeOfFlightLine_get")]
  public static extern bool PrilaZoLiDARPoint_isEdgeOfFlightLine_get(HandleRef jarg1);

  /// <summary>
  /// Carried as an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_classification_set")]
  public static extern void PrilaZoLiDARPoint_classification_set(HandleRef jarg1, int jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_classification_get")]
  public static extern int PrilaZoLiDARPoint_classification_get(HandleRef jarg1);

  /// <summary>
  /// The next three members are bools, each crossing as a four-byte BOOL.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_synthetic_set")]
  public static extern void PrilaZoLiDARPoint_synthetic_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_synthetic_get")]
  public static extern bool PrilaZoLiDARPoint_synthetic_get(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_keyPoint_set")]
  public static extern void PrilaZoLiDARPoint_keyPoint_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_keyPoint_get")]
  public static extern bool PrilaZoLiDARPoint_keyPoint_get(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_withheld_set")]
  public static extern void PrilaZoLiDARPoint_withheld_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_withheld_get")]
  public static extern bool PrilaZoLiDARPoint_withheld_get(HandleRef jarg1);

  /// <summary>
  /// A bool member.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_have_RGB_set")]
  public static extern void PrilaZoLiDARPoint_have_RGB_set(HandleRef jarg1, bool jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_have_RGB_get")]
  public static extern bool PrilaZoLiDARPoint_have_RGB_get(HandleRef jarg1);

  /// <summary>
  /// The R, G and B members are bytes, each from 0 to 255.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_R_set")]
  public static extern void PrilaZoLiDARPoint_R_set(HandleRef jarg1, byte jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_R_get")]
  public static extern byte PrilaZoLiDARPoint_R_get(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_G_set")]
  public static extern void PrilaZoLiDARPoint_G_set(HandleRef jarg1, byte jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_G_get")]
  public static extern byte PrilaZoLiDARPoint_G_get(HandleRef jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_B_set")]
  public static extern void PrilaZoLiDARPoint_B_set(HandleRef jarg1, byte jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDARPoint_B_get")]
  public static extern byte PrilaZoLiDARPoint_B_get(HandleRef jarg1);

  /// <summary>
  /// Creates a native point and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoLiDARPoint")]
  public static extern IntPtr new_PrilaZoLiDARPoint();

  /// <summary>
  /// Releases the native point.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoLiDARPoint")]
  public static extern void delete_PrilaZoLiDARPoint(HandleRef jarg1);

  /// <summary>
  /// Takes the container handle and a point handle. Both wrappers are kept alive only for the call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDAR_AddLiDARPoint")]
  public static extern void PrilaZoLiDAR_AddLiDARPoint(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Releases the native container.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoLiDAR")]
  public static extern void delete_PrilaZoLiDAR(HandleRef jarg1);

  /// <summary>
  /// Creates a native container and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoLiDAR")]
  public static extern IntPtr new_PrilaZoLiDAR();

  /// <summary>
  /// Connects one callback delegate, which must stay referenced while native code may call it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoLiDAR_director_connect")]
  public static extern void PrilaZoLiDAR_director_connect(HandleRef jarg1, PrilaZoLiDAR.SwigDelegatePrilaZoLiDAR_0 delegate0);

  /// <summary>
  /// Adds an item identified by an int rather than by a handle, so no wrapper is kept alive by this
  /// call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImageListW_AddDiscreteImage")]
  public static extern int PrilaZoDiscreteImageListW_AddDiscreteImage(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Releases the native W list.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_PrilaZoDiscreteImageListW")]
  public static extern void delete_PrilaZoDiscreteImageListW(HandleRef jarg1);

  /// <summary>
  /// Creates a native W list and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_PrilaZoDiscreteImageListW")]
  public static extern IntPtr new_PrilaZoDiscreteImageListW();

  /// <summary>
  /// Connects one callback delegate to the W list.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_PrilaZoDiscreteImageListW_director_connect")]
  public static extern void PrilaZoDiscreteImageListW_director_connect(HandleRef jarg1, PrilaZoDiscreteImageListW.SwigDelegatePrilaZoDiscreteImageListW_0 delegate0);

  /// <summary>
  /// The B family identifies objects by an int instead of a native address. No HandleRef is
  /// involved, so the marshaler keeps nothing alive. Clone takes one identifier and returns
  /// another.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_Clone")]
  public static extern int BDiscreteImage_Clone(int jarg1);

  /// <summary>
  /// Takes an int identifier and returns an int result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_Dispose")]
  public static extern int BDiscreteImage_Dispose(int jarg1);

  /// <summary>
  /// The identifier comes first, followed by a handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetDataInformation")]
  public static extern int BDiscreteImage_GetDataInformation(int jarg1, HandleRef jarg2);

  /// <summary>
  /// This form includes the trailing string, and the B family has no shorter form of this call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_LoadImageTile")]
  public static extern int BDiscreteImage_LoadImageTile(int jarg1, HandleRef jarg2, int jarg3, int jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Takes the identifier and a handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_LoadThumbnail")]
  public static extern int BDiscreteImage_LoadThumbnail(int jarg1, HandleRef jarg2);

  /// <summary>
  /// The same argument list as PrilaZoDiscreteImage_LoadImageArea__SWIG_0, with an int identifier
  /// in place of the image handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_LoadImageArea")]
  public static extern int BDiscreteImage_LoadImageArea(int jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Takes only the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_LoadMetadata")]
  public static extern int BDiscreteImage_LoadMetadata(int jarg1);

  /// <summary>
  /// The order differs from the PrilaZo form: a handle, a string, an int and a string follow the
  /// identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_TransformPoints")]
  public static extern int BDiscreteImage_TransformPoints(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, int jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Takes a handle, an int and a handle after the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateArea")]
  public static extern int BDiscreteImage_CalculateArea(int jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// Same shape as the area call above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateLength")]
  public static extern int BDiscreteImage_CalculateLength(int jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// Four doubles follow the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateHeight")]
  public static extern int BDiscreteImage_CalculateHeight(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6);

  /// <summary>
  /// Same shape as the height call above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateBearing")]
  public static extern int BDiscreteImage_CalculateBearing(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6);

  /// <summary>
  /// Two doubles follow the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateElevation")]
  public static extern int BDiscreteImage_CalculateElevation(int jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Two doubles follow the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateHeightMeasuringAngle")]
  public static extern int BDiscreteImage_CalculateHeightMeasuringAngle(int jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Three handles and four doubles follow the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_CalculateGroundLength")]
  public static extern int BDiscreteImage_CalculateGroundLength(int jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, double jarg5, double jarg6, double jarg7, double jarg8);

  /// <summary>
  /// The getters from here to BDiscreteImage_GetCamera each take only the int identifier. String
  /// results are copied into new managed strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetId")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDiscreteImage_GetId(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetLibCode")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDiscreteImage_GetLibCode(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetLibCodeExtension")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDiscreteImage_GetLibCodeExtension(int jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetCenterLat")]
  public static extern double BDiscreteImage_GetCenterLat(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetCenterLon")]
  public static extern double BDiscreteImage_GetCenterLon(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetQTreeKey")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDiscreteImage_GetQTreeKey(int jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetGSD")]
  public static extern double BDiscreteImage_GetGSD(int jarg1);

  /// <summary>
  /// Returns an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetOrientation")]
  public static extern int BDiscreteImage_GetOrientation(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetDate")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDiscreteImage_GetDate(int jarg1);

  /// <summary>
  /// The row and column counts come back as ints.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetImageRows")]
  public static extern int BDiscreteImage_GetImageRows(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetImageCols")]
  public static extern int BDiscreteImage_GetImageCols(int jarg1);

  /// <summary>
  /// The eight corner getters return one double each.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetULx")]
  public static extern double BDiscreteImage_GetULx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetULy")]
  public static extern double BDiscreteImage_GetULy(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetURx")]
  public static extern double BDiscreteImage_GetURx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetURy")]
  public static extern double BDiscreteImage_GetURy(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetLLx")]
  public static extern double BDiscreteImage_GetLLx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetLLy")]
  public static extern double BDiscreteImage_GetLLy(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetLRx")]
  public static extern double BDiscreteImage_GetLRx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetLRy")]
  public static extern double BDiscreteImage_GetLRy(int jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetCameraLat")]
  public static extern double BDiscreteImage_GetCameraLat(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetCameraLon")]
  public static extern double BDiscreteImage_GetCameraLon(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetBearing")]
  public static extern double BDiscreteImage_GetBearing(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRoll")]
  public static extern double BDiscreteImage_GetRoll(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetDeclin")]
  public static extern double BDiscreteImage_GetDeclin(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetAlt")]
  public static extern double BDiscreteImage_GetAlt(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetElevation")]
  public static extern double BDiscreteImage_GetElevation(int jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetFPx")]
  public static extern double BDiscreteImage_GetFPx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetFPy")]
  public static extern double BDiscreteImage_GetFPy(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetFocalLen")]
  public static extern double BDiscreteImage_GetFocalLen(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetK1")]
  public static extern double BDiscreteImage_GetK1(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetK2")]
  public static extern double BDiscreteImage_GetK2(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetK3")]
  public static extern double BDiscreteImage_GetK3(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPPx")]
  public static extern double BDiscreteImage_GetPPx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPPy")]
  public static extern double BDiscreteImage_GetPPy(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetOmega")]
  public static extern double BDiscreteImage_GetOmega(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPhi")]
  public static extern double BDiscreteImage_GetPhi(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetKappa")]
  public static extern double BDiscreteImage_GetKappa(int jarg1);

  /// <summary>
  /// Nine getters, Ext0 through Ext8, each return one double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt0")]
  public static extern double BDiscreteImage_GetExt0(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt1")]
  public static extern double BDiscreteImage_GetExt1(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt2")]
  public static extern double BDiscreteImage_GetExt2(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt3")]
  public static extern double BDiscreteImage_GetExt3(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt4")]
  public static extern double BDiscreteImage_GetExt4(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt5")]
  public static extern double BDiscreteImage_GetExt5(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt6")]
  public static extern double BDiscreteImage_GetExt6(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt7")]
  public static extern double BDiscreteImage_GetExt7(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetExt8")]
  public static extern double BDiscreteImage_GetExt8(int jarg1);

  /// <summary>
  /// The four PFL getters return ints.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPFLID")]
  public static extern int BDiscreteImage_GetPFLID(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPFLHCOV")]
  public static extern int BDiscreteImage_GetPFLHCOV(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPFLVCOV")]
  public static extern int BDiscreteImage_GetPFLVCOV(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetPFLINTVL")]
  public static extern int BDiscreteImage_GetPFLINTVL(int jarg1);

  /// <summary>
  /// Six RMS getters return doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRMSx")]
  public static extern double BDiscreteImage_GetRMSx(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRMSy")]
  public static extern double BDiscreteImage_GetRMSy(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRMSz")]
  public static extern double BDiscreteImage_GetRMSz(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRMSo")]
  public static extern double BDiscreteImage_GetRMSo(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRMSp")]
  public static extern double BDiscreteImage_GetRMSp(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetRMSk")]
  public static extern double BDiscreteImage_GetRMSk(int jarg1);

  /// <summary>
  /// Returns a double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetSelectedPixelX")]
  public static extern double BDiscreteImage_GetSelectedPixelX(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetSelectedPixelY")]
  public static extern double BDiscreteImage_GetSelectedPixelY(int jarg1);

  /// <summary>
  /// Returns an int here, where the PrilaZo getter of the same name returns a byte.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetFLAGS")]
  public static extern int BDiscreteImage_GetFLAGS(int jarg1);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetImageNameOrg")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDiscreteImage_GetImageNameOrg(int jarg1);

  /// <summary>
  /// Returns an int, where the PrilaZo form returns an address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetUtmZone")]
  public static extern int BDiscreteImage_GetUtmZone(int jarg1);

  /// <summary>
  /// Returns a four-byte BOOL marshaled to bool.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetUtmNorth")]
  public static extern bool BDiscreteImage_GetUtmNorth(int jarg1);

  /// <summary>
  /// Returns an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetFlightLine")]
  public static extern int BDiscreteImage_GetFlightLine(int jarg1);

  /// <summary>
  /// Returns an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetShootId")]
  public static extern int BDiscreteImage_GetShootId(int jarg1);

  /// <summary>
  /// Crosses as one ANSI byte, which the marshaler widens to a UTF-16 char.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDiscreteImage_GetCamera")]
  public static extern char BDiscreteImage_GetCamera(int jarg1);

  /// <summary>
  /// Takes no argument and returns an int identifier, not an address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_Create")]
  public static extern int BDataLoader_Create();

  /// <summary>
  /// Takes an identifier and returns another int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_Clone")]
  public static extern int BDataLoader_Clone(int jarg1);

  /// <summary>
  /// Takes the identifier and returns an int result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_Dispose")]
  public static extern int BDataLoader_Dispose(int jarg1);

  /// <summary>
  /// An int and a string follow the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_AddDataSource")]
  public static extern int BDataLoader_AddDataSource(int jarg1, int jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Identifies the source to remove by a string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_RemoveDataSource")]
  public static extern int BDataLoader_RemoveDataSource(int jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  /// <summary>
  /// Takes only the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_ClearDataSources")]
  public static extern int BDataLoader_ClearDataSources(int jarg1);

  /// <summary>
  /// Takes a handle after the identifier and returns an int result.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataSources")]
  public static extern int BDataLoader_GetDataSources(int jarg1, HandleRef jarg2);

  /// <summary>
  /// This form passes a string. The form below takes only the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDefaultLatitude__SWIG_0")]
  public static extern double BDataLoader_GetDefaultLatitude__SWIG_0(int jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDefaultLatitude__SWIG_1")]
  public static extern double BDataLoader_GetDefaultLatitude__SWIG_1(int jarg1);

  /// <summary>
  /// Same two-form pattern as the latitude pair above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDefaultLongitude__SWIG_0")]
  public static extern double BDataLoader_GetDefaultLongitude__SWIG_0(int jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDefaultLongitude__SWIG_1")]
  public static extern double BDataLoader_GetDefaultLongitude__SWIG_1(int jarg1);

  /// <summary>
  /// A handle, an int and an optional string follow the identifier.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetAvailableData__SWIG_0")]
  public static extern int BDataLoader_GetAvailableData__SWIG_0(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetAvailableData__SWIG_1")]
  public static extern int BDataLoader_GetAvailableData__SWIG_1(int jarg1, HandleRef jarg2, int jarg3);

  /// <summary>
  /// The ten B forms follow the PrilaZo groups. Forms 0 and 1 end with an int and a string, forms 2
  /// to 5 add two doubles and an int, and forms 6 to 9 add four doubles. This family has no form
  /// that stops after the first string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_0")]
  public static extern int BDataLoader_GetDataInformation__SWIG_0(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Drops the final string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_1")]
  public static extern int BDataLoader_GetDataInformation__SWIG_1(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5);

  /// <summary>
  /// Second group with all three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_2")]
  public static extern int BDataLoader_GetDataInformation__SWIG_2(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11);

  /// <summary>
  /// Drops one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_3")]
  public static extern int BDataLoader_GetDataInformation__SWIG_3(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10);

  /// <summary>
  /// Keeps one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_4")]
  public static extern int BDataLoader_GetDataInformation__SWIG_4(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// No trailing strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_5")]
  public static extern int BDataLoader_GetDataInformation__SWIG_5(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, int jarg8);

  /// <summary>
  /// Third group with all three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_6")]
  public static extern int BDataLoader_GetDataInformation__SWIG_6(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11, [MarshalAs(UnmanagedType.LPStr)] string jarg12);

  /// <summary>
  /// Drops one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_7")]
  public static extern int BDataLoader_GetDataInformation__SWIG_7(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11);

  /// <summary>
  /// Keeps one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_8")]
  public static extern int BDataLoader_GetDataInformation__SWIG_8(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10);

  /// <summary>
  /// Ends at the fourth double.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDataInformation__SWIG_9")]
  public static extern int BDataLoader_GetDataInformation__SWIG_9(int jarg1, HandleRef jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, double jarg6, double jarg7, double jarg8, double jarg9);

  /// <summary>
  /// Only the handle-based shape exists in the B family, as forms 0 to 3. The leading string forms
  /// of the PrilaZo loader have no B counterpart.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_0")]
  public static extern int BDataLoader_LoadOrthoBaseLayer__SWIG_0(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_1")]
  public static extern int BDataLoader_LoadOrthoBaseLayer__SWIG_1(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_2")]
  public static extern int BDataLoader_LoadOrthoBaseLayer__SWIG_2(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5);

  /// <summary>
  /// Ends before the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_3")]
  public static extern int BDataLoader_LoadOrthoBaseLayer__SWIG_3(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Mirrors the base layer forms above: four entries, each trimming one trailing argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoOverlay__SWIG_0")]
  public static extern int BDataLoader_LoadOrthoOverlay__SWIG_0(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoOverlay__SWIG_1")]
  public static extern int BDataLoader_LoadOrthoOverlay__SWIG_1(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoOverlay__SWIG_2")]
  public static extern int BDataLoader_LoadOrthoOverlay__SWIG_2(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, int jarg5);

  /// <summary>
  /// Ends before the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoOverlay__SWIG_3")]
  public static extern int BDataLoader_LoadOrthoOverlay__SWIG_3(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Four doubles, a string, three ints and up to three strings. Form 4 also drops the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoArea__SWIG_0")]
  public static extern int BDataLoader_LoadOrthoArea__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11, [MarshalAs(UnmanagedType.LPStr)] string jarg12, [MarshalAs(UnmanagedType.LPStr)] string jarg13);

  /// <summary>
  /// Drops one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoArea__SWIG_1")]
  public static extern int BDataLoader_LoadOrthoArea__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11, [MarshalAs(UnmanagedType.LPStr)] string jarg12);

  /// <summary>
  /// Keeps one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoArea__SWIG_2")]
  public static extern int BDataLoader_LoadOrthoArea__SWIG_2(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10, [MarshalAs(UnmanagedType.LPStr)] string jarg11);

  /// <summary>
  /// Ends at the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoArea__SWIG_3")]
  public static extern int BDataLoader_LoadOrthoArea__SWIG_3(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9, int jarg10);

  /// <summary>
  /// Ends at the second int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadOrthoArea__SWIG_4")]
  public static extern int BDataLoader_LoadOrthoArea__SWIG_4(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, int jarg8, int jarg9);

  /// <summary>
  /// Two doubles, a string, four ints and an optional string. Form 2 drops the fourth int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadDiscreteImageArea__SWIG_0")]
  public static extern int BDataLoader_LoadDiscreteImageArea__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8, int jarg9, [MarshalAs(UnmanagedType.LPStr)] string jarg10);

  /// <summary>
  /// Ends at the fourth int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadDiscreteImageArea__SWIG_1")]
  public static extern int BDataLoader_LoadDiscreteImageArea__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8, int jarg9);

  /// <summary>
  /// Ends at the third int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadDiscreteImageArea__SWIG_2")]
  public static extern int BDataLoader_LoadDiscreteImageArea__SWIG_2(int jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, int jarg6, int jarg7, int jarg8);

  /// <summary>
  /// Selects by a string and takes a handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetDiscreteImage")]
  public static extern int BDataLoader_GetDiscreteImage(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// The FindDiscreteImage and FindDiscreteImages B forms have identical managed signatures, so
  /// only the EntryPoint separates them.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImage__SWIG_0")]
  public static extern int BDataLoader_FindDiscreteImage__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImage__SWIG_1")]
  public static extern int BDataLoader_FindDiscreteImage__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImage__SWIG_2")]
  public static extern int BDataLoader_FindDiscreteImage__SWIG_2(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5);

  /// <summary>
  /// Passes only the two doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImage__SWIG_3")]
  public static extern int BDataLoader_FindDiscreteImage__SWIG_3(int jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Same signatures as the singular forms above.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImages__SWIG_0")]
  public static extern int BDataLoader_FindDiscreteImages__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImages__SWIG_1")]
  public static extern int BDataLoader_FindDiscreteImages__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImages__SWIG_2")]
  public static extern int BDataLoader_FindDiscreteImages__SWIG_2(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5);

  /// <summary>
  /// Passes only the two doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImages__SWIG_3")]
  public static extern int BDataLoader_FindDiscreteImages__SWIG_3(int jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Four doubles, an int and up to two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImagesByExtent__SWIG_0")]
  public static extern int BDataLoader_FindDiscreteImagesByExtent__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Drops the last string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImagesByExtent__SWIG_1")]
  public static extern int BDataLoader_FindDiscreteImagesByExtent__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImagesByExtent__SWIG_2")]
  public static extern int BDataLoader_FindDiscreteImagesByExtent__SWIG_2(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6, int jarg7);

  /// <summary>
  /// Passes only the four doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_FindDiscreteImagesByExtent__SWIG_3")]
  public static extern int BDataLoader_FindDiscreteImagesByExtent__SWIG_3(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, double jarg6);

  /// <summary>
  /// Two strings follow the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_PerformGeoCoding__SWIG_0")]
  public static extern int BDataLoader_PerformGeoCoding__SWIG_0(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Passes one string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_PerformGeoCoding__SWIG_1")]
  public static extern int BDataLoader_PerformGeoCoding__SWIG_1(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Two doubles and an optional string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_CalculateElevation__SWIG_0")]
  public static extern int BDataLoader_CalculateElevation__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Passes only the two doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_CalculateElevation__SWIG_1")]
  public static extern int BDataLoader_CalculateElevation__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Three handles, four doubles and an optional string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_CalculateGroundLength__SWIG_0")]
  public static extern int BDataLoader_CalculateGroundLength__SWIG_0(int jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, double jarg5, double jarg6, double jarg7, double jarg8, [MarshalAs(UnmanagedType.LPStr)] string jarg9);

  /// <summary>
  /// Same call without the string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_CalculateGroundLength__SWIG_1")]
  public static extern int BDataLoader_CalculateGroundLength__SWIG_1(int jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, double jarg5, double jarg6, double jarg7, double jarg8);

  /// <summary>
  /// Two doubles, an int and an optional string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_PerformReverseGeocoding__SWIG_0")]
  public static extern int BDataLoader_PerformReverseGeocoding__SWIG_0(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Ends at the int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_PerformReverseGeocoding__SWIG_1")]
  public static extern int BDataLoader_PerformReverseGeocoding__SWIG_1(int jarg1, HandleRef jarg2, double jarg3, double jarg4, int jarg5);

  /// <summary>
  /// Takes no loader identifier, so the call is not tied to any particular loader.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_AddLicenseFile")]
  public static extern int BDataLoader_AddLicenseFile([MarshalAs(UnmanagedType.LPStr)] string jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes a signed int, where the library-level GetLicense takes a uint. The returned text is
  /// copied and then freed by the marshaler.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetLicense")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDataLoader_GetLicense(int jarg1);

  /// <summary>
  /// Three forms trim the strings after the handle from four down to two.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadDTM__SWIG_0")]
  public static extern int BDataLoader_LoadDTM__SWIG_0(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadDTM__SWIG_1")]
  public static extern int BDataLoader_LoadDTM__SWIG_1(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadDTM__SWIG_2")]
  public static extern int BDataLoader_LoadDTM__SWIG_2(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Four forms trim the strings after the handle from four down to one.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadModel__SWIG_0")]
  public static extern int BDataLoader_LoadModel__SWIG_0(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadModel__SWIG_1")]
  public static extern int BDataLoader_LoadModel__SWIG_1(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadModel__SWIG_2")]
  public static extern int BDataLoader_LoadModel__SWIG_2(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// One string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadModel__SWIG_3")]
  public static extern int BDataLoader_LoadModel__SWIG_3(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Returns a copied string for the identified loader.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_GetLastDataSourceUsed")]
  [return: MarshalAs(UnmanagedType.LPStr)]
  public static extern string BDataLoader_GetLastDataSourceUsed(int jarg1);

  /// <summary>
  /// Four forms trim strings from four down to one.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDAR__SWIG_0")]
  public static extern int BDataLoader_LoadLiDAR__SWIG_0(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDAR__SWIG_1")]
  public static extern int BDataLoader_LoadLiDAR__SWIG_1(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// Two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDAR__SWIG_2")]
  public static extern int BDataLoader_LoadLiDAR__SWIG_2(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// One string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDAR__SWIG_3")]
  public static extern int BDataLoader_LoadLiDAR__SWIG_3(int jarg1, HandleRef jarg2, [MarshalAs(UnmanagedType.LPStr)] string jarg3);

  /// <summary>
  /// Two shapes as in the PrilaZo loader. Forms 0 to 3 take an int and a handle, and forms 4 to 7
  /// take three doubles, each followed by up to three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_0")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_0(int jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// Two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_1")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_1(int jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// One string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_2")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_2(int jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4, [MarshalAs(UnmanagedType.LPStr)] string jarg5);

  /// <summary>
  /// No strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_3")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_3(int jarg1, HandleRef jarg2, int jarg3, HandleRef jarg4);

  /// <summary>
  /// The three-double shape with three strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_4")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_4(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7, [MarshalAs(UnmanagedType.LPStr)] string jarg8);

  /// <summary>
  /// Two strings.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_5")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_5(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6, [MarshalAs(UnmanagedType.LPStr)] string jarg7);

  /// <summary>
  /// One string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_6")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_6(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5, [MarshalAs(UnmanagedType.LPStr)] string jarg6);

  /// <summary>
  /// Only the three doubles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_BDataLoader_LoadLiDARArea__SWIG_7")]
  public static extern int BDataLoader_LoadLiDARArea__SWIG_7(int jarg1, HandleRef jarg2, double jarg3, double jarg4, double jarg5);

  /// <summary>
  /// Three ints set up the serializer before any line is passed in.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBitmapSerializer_Initialize")]
  public static extern void NatBitmapSerializer_Initialize(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  /// <summary>
  /// Passes a line by handle together with an int. The wrapper stays alive only during the call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBitmapSerializer_SetLine")]
  public static extern void NatBitmapSerializer_SetLine(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Releases the native serializer.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatBitmapSerializer")]
  public static extern void delete_NatBitmapSerializer(HandleRef jarg1);

  /// <summary>
  /// Creates a native serializer and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatBitmapSerializer")]
  public static extern IntPtr new_NatBitmapSerializer();

  /// <summary>
  /// Connects two callback delegates in positional order.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatBitmapSerializer_director_connect")]
  public static extern void NatBitmapSerializer_director_connect(HandleRef jarg1, NatBitmapSerializer.SwigDelegateNatBitmapSerializer_0 delegate0, NatBitmapSerializer.SwigDelegateNatBitmapSerializer_1 delegate1);

  /// <summary>
  /// The string is a temporary copy, so a receiver that keeps it must copy it during the call.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatStringReceiver_LoadStringParameter")]
  public static extern void NatStringReceiver_LoadStringParameter(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2);

  /// <summary>
  /// Releases the native receiver.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatStringReceiver")]
  public static extern void delete_NatStringReceiver(HandleRef jarg1);

  /// <summary>
  /// Creates a native receiver and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatStringReceiver")]
  public static extern IntPtr new_NatStringReceiver();

  /// <summary>
  /// Connects one callback delegate.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatStringReceiver_director_connect")]
  public static extern void NatStringReceiver_director_connect(HandleRef jarg1, NatStringReceiver.SwigDelegateNatStringReceiver_0 delegate0);

  /// <summary>
  /// The value goes as a string here, where PrilaZoAttributesReader_SetAttribute passes two
  /// handles.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatAttributesReceiver_SetAttribute")]
  public static extern void NatAttributesReceiver_SetAttribute(HandleRef jarg1, [MarshalAs(UnmanagedType.LPStr)] string jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Releases the native receiver.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatAttributesReceiver")]
  public static extern void delete_NatAttributesReceiver(HandleRef jarg1);

  /// <summary>
  /// Creates a native receiver and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatAttributesReceiver")]
  public static extern IntPtr new_NatAttributesReceiver();

  /// <summary>
  /// Connects one callback delegate.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatAttributesReceiver_director_connect")]
  public static extern void NatAttributesReceiver_director_connect(HandleRef jarg1, NatAttributesReceiver.SwigDelegateNatAttributesReceiver_0 delegate0);

  /// <summary>
  /// Creates a native texture receiver and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatTextureLoaderReceiver")]
  public static extern IntPtr new_NatTextureLoaderReceiver();

  /// <summary>
  /// Returns the address of a new native object.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatTextureLoaderReceiver_Clone")]
  public static extern IntPtr NatTextureLoaderReceiver_Clone(HandleRef jarg1);

  /// <summary>
  /// Passes a second handle and an int.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatTextureLoaderReceiver_LoadTexture__SWIG_0")]
  public static extern int NatTextureLoaderReceiver_LoadTexture__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3);

  /// <summary>
  /// The leading string uses default Ansi marshaling.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatTextureLoaderReceiver_LoadTexture__SWIG_1")]
  public static extern int NatTextureLoaderReceiver_LoadTexture__SWIG_1(HandleRef jarg1, string jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5);

  /// <summary>
  /// The return has no MarshalAs, so default Ansi marshaling applies. The marshaler copies the text
  /// and frees the native buffer with CoTaskMemFree.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatTextureLoaderReceiver_HashCode")]
  public static extern string NatTextureLoaderReceiver_HashCode(HandleRef jarg1);

  /// <summary>
  /// Returns a four-byte BOOL marshaled to bool.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatTextureLoaderReceiver_Multiresolution")]
  public static extern bool NatTextureLoaderReceiver_Multiresolution(HandleRef jarg1);

  /// <summary>
  /// Releases the native receiver.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatTextureLoaderReceiver")]
  public static extern void delete_NatTextureLoaderReceiver(HandleRef jarg1);

  /// <summary>
  /// Connects five callback delegates in positional order.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatTextureLoaderReceiver_director_connect")]
  public static extern void NatTextureLoaderReceiver_director_connect(HandleRef jarg1, NatTextureLoaderReceiver.SwigDelegateNatTextureLoaderReceiver_0 delegate0, NatTextureLoaderReceiver.SwigDelegateNatTextureLoaderReceiver_1 delegate1, NatTextureLoaderReceiver.SwigDelegateNatTextureLoaderReceiver_2 delegate2, NatTextureLoaderReceiver.SwigDelegateNatTextureLoaderReceiver_3 delegate3, NatTextureLoaderReceiver.SwigDelegateNatTextureLoaderReceiver_4 delegate4);

  /// <summary>
  /// Takes a string where PrilaZoShape_Initialize takes a handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatShapeReceiver_Initialize")]
  public static extern void NatShapeReceiver_Initialize(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Passes two ints and a string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatShapeReceiver_SetAttribute")]
  public static extern void NatShapeReceiver_SetAttribute(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Returns writable native memory with no bounds checking by the marshaler.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatShapeReceiver_GetWritableVertexesIndexes")]
  public static extern IntPtr NatShapeReceiver_GetWritableVertexesIndexes(HandleRef jarg1);

  /// <summary>
  /// Releases the native receiver.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatShapeReceiver")]
  public static extern void delete_NatShapeReceiver(HandleRef jarg1);

  /// <summary>
  /// Creates a native receiver and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatShapeReceiver")]
  public static extern IntPtr new_NatShapeReceiver();

  /// <summary>
  /// Connects three callback delegates.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatShapeReceiver_director_connect")]
  public static extern void NatShapeReceiver_director_connect(HandleRef jarg1, NatShapeReceiver.SwigDelegateNatShapeReceiver_0 delegate0, NatShapeReceiver.SwigDelegateNatShapeReceiver_1 delegate1, NatShapeReceiver.SwigDelegateNatShapeReceiver_2 delegate2);

  /// <summary>
  /// An int and a handle set up the mesh receiver.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatMeshReceiver_Initialize")]
  public static extern void NatMeshReceiver_Initialize(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Returns the address of a writable shape.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatMeshReceiver_GetWritableShape")]
  public static extern IntPtr NatMeshReceiver_GetWritableShape(HandleRef jarg1);

  /// <summary>
  /// Takes no buffer argument.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatMeshReceiver_ProcessShape")]
  public static extern void NatMeshReceiver_ProcessShape(HandleRef jarg1);

  /// <summary>
  /// Releases the native receiver.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatMeshReceiver")]
  public static extern void delete_NatMeshReceiver(HandleRef jarg1);

  /// <summary>
  /// Creates a native receiver and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatMeshReceiver")]
  public static extern IntPtr new_NatMeshReceiver();

  /// <summary>
  /// Connects three callback delegates.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatMeshReceiver_director_connect")]
  public static extern void NatMeshReceiver_director_connect(HandleRef jarg1, NatMeshReceiver.SwigDelegateNatMeshReceiver_0 delegate0, NatMeshReceiver.SwigDelegateNatMeshReceiver_1 delegate1, NatMeshReceiver.SwigDelegateNatMeshReceiver_2 delegate2);

  /// <summary>
  /// Takes a string where PrilaZoModel_Initialize takes a handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_Initialize")]
  public static extern void NatModelReceiver_Initialize(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Passes two ints and a string.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_SetAttribute")]
  public static extern void NatModelReceiver_SetAttribute(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPStr)] string jarg4);

  /// <summary>
  /// Each GetWritable entry here is paired with a Process entry that takes only the handle,
  /// mirroring PrilaZoModel.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_GetWritableVertexArray")]
  public static extern IntPtr NatModelReceiver_GetWritableVertexArray(HandleRef jarg1);

  /// <summary>
  /// Takes only the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_ProcessVertexArray")]
  public static extern void NatModelReceiver_ProcessVertexArray(HandleRef jarg1);

  /// <summary>
  /// Returns writable native memory.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_GetWritableTexCoordsArray")]
  public static extern IntPtr NatModelReceiver_GetWritableTexCoordsArray(HandleRef jarg1);

  /// <summary>
  /// Takes only the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_ProcessTexCoordsArray")]
  public static extern void NatModelReceiver_ProcessTexCoordsArray(HandleRef jarg1);

  /// <summary>
  /// Returns the address of a writable mesh.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_GetWritableMesh")]
  public static extern IntPtr NatModelReceiver_GetWritableMesh(HandleRef jarg1);

  /// <summary>
  /// Takes only the handle.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_ProcessMesh")]
  public static extern void NatModelReceiver_ProcessMesh(HandleRef jarg1);

  /// <summary>
  /// Releases the native receiver, after which its writable addresses are no longer live.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_delete_NatModelReceiver")]
  public static extern void delete_NatModelReceiver(HandleRef jarg1);

  /// <summary>
  /// Creates a native receiver and returns its raw address.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_new_NatModelReceiver")]
  public static extern IntPtr new_NatModelReceiver();

  /// <summary>
  /// Connects eight callback delegates. Each must stay referenced while native code may call it.
  /// </summary>
  [DllImport("NatQUAVENIA", EntryPoint="CSharp_NatModelReceiver_director_connect")]
  public static extern void NatModelReceiver_director_connect(HandleRef jarg1, NatModelReceiver.SwigDelegateNatModelReceiver_0 delegate0, NatModelReceiver.SwigDelegateNatModelReceiver_1 delegate1, NatModelReceiver.SwigDelegateNatModelReceiver_2 delegate2, NatModelReceiver.SwigDelegateNatModelReceiver_3 delegate3, NatModelReceiver.SwigDelegateNatModelReceiver_4 delegate4, NatModelReceiver.SwigDelegateNatModelReceiver_5 delegate5, NatModelReceiver.SwigDelegateNatModelReceiver_6 delegate6, NatModelReceiver.SwigDelegateNatModelReceiver_7 delegate7);
}
