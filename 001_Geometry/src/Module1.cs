/*
 * Gathers the native entry points and the process-wide state that managed code in this program
 * reaches through raw pointers, in one unsafe class whose members are all static; it has no
 * managed logic of its own. Most methods are P/Invoke imports from HostRuntime with the cdecl
 * convention and last-error capture, two come from KERNEL32, and a smaller group carries only
 * MethodImpl attributes. Native objects live in caller-owned memory passed in as self or result,
 * and the imports that build, change, copy and tear them down all take that same address. The
 * FixedAddressValueType fields keep one address for their whole lifetime, so a pointer handed to
 * native code keeps naming the same storage.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
/// <summary>
/// The host's native runtime, which is not shipped here. The imports below without a library of
/// their own are resolved from it.
/// </summary>
internal const string HostRuntime = "HostRuntime.dll";
/// <summary>
/// FixedAddressValueType keeps this field at one address for as long as it exists. An address taken
/// once through a fixed statement therefore stays usable after that block ends and across garbage
/// collections, which an ordinary static field does not promise. Nothing in this class reads or
/// writes ReturnCode; it has the same int width as the exitCode parameter of exit.
/// </summary>
[FixedAddressValueType]
internal static int ReturnCode;
/// <summary>
/// ProgressBefore, ProgressAfter, ProgressLeft and ProgressNext are four separate Engine.Progress
/// values, each pinned in place the same way. As distinct fields they never share storage, so a
/// write made through a pointer to one is never seen through a pointer to another.
/// </summary>
[FixedAddressValueType]
internal static Engine.Progress ProgressBefore;
[FixedAddressValueType]
internal static Engine.Progress ProgressAfter;
/// <summary>
/// A plain 32-bit signed counter at a fixed address. Incrementing it past int.MaxValue (2147483647)
/// wraps to -2147483648 in an unchecked context and throws OverflowException in a checked one.
/// </summary>
[FixedAddressValueType]
internal static int Counter;
/// <summary>
/// A C# bool occupies one byte, so native code that writes through a pointer to this field must
/// store a single byte, 0 or 1, and must not write a 4-byte value over it.
/// </summary>
[FixedAddressValueType]
internal static bool IsInitialized;
[FixedAddressValueType]
internal static Engine.Progress ProgressLeft;
[FixedAddressValueType]
internal static Engine.Progress ProgressNext;
/// <summary>
/// Points at storage holding values of type delegate*&lt;void&gt;, function pointers that take no
/// arguments and return nothing under the managed calling convention. Subtracting two such pointers
/// counts entries, not bytes: in a 64-bit process, addresses 0x1000 and 0x1018 are 3 entries apart,
/// at 8 bytes each.
/// </summary>
[FixedAddressValueType]
internal static delegate*<void>* __onexitend_app_domain;
/// <summary>
/// An untyped pointer at a fixed address. C# allows no arithmetic or dereference on void*, so it
/// must be cast to a concrete pointer type before either.
/// </summary>
[FixedAddressValueType]
internal static void* ExitTableHandle;
/// <summary>
/// A 32-bit signed count, kept beside the 64-bit unsigned __exit_list_size_app_domain below. Moving
/// a value between the two needs an explicit cast, and a size of 5000000000 does not fit in this
/// field, whose maximum is 2147483647.
/// </summary>
[FixedAddressValueType]
internal static int ExitListCount;
[FixedAddressValueType]
internal static ulong __exit_list_size_app_domain;
/// <summary>
/// Has the same type as __onexitend_app_domain. When both point into one block, end minus begin
/// gives the number of delegate*&lt;void&gt; slots between them, as in the 0x1000 to 0x1018
/// example.
/// </summary>
[FixedAddressValueType]
internal static delegate*<void>* __onexitbegin_app_domain;
/// <summary>
/// Unlike the fields above, this one has no FixedAddressValueType, so an address taken to it is
/// only guaranteed inside the fixed block that took it. Its type is the OdRxModule* that inf
/// returns.
/// </summary>
internal static OdRxModule* ModuleObject;

/// <summary>
/// Comes from KERNEL32 rather than HostRuntime. It reverses EncodePointer for the same process, so
/// only values produced by EncodePointer are meaningful input. No CallingConvention or SetLastError
/// is given, so the platform default applies and no last error is captured. The ReliabilityContract
/// lets it be called inside a constrained execution region without corrupting state.
/// </summary>
[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
[SuppressUnmanagedCodeSecurity]
[SecurityCritical]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
public static extern void* DecodePointer(void* _Ptr);
/// <summary>
/// Mixes the pointer with a per-process secret, so the returned value must never be dereferenced.
/// Store the encoded form and call DecodePointer before each use. Attribute order on a declaration
/// has no effect, so the listing differing from DecodePointer changes nothing.
/// </summary>
[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[SecurityCritical]
[SuppressUnmanagedCodeSecurity]
public static extern void* EncodePointer(void* _Ptr);
/// <summary>
/// Binding rules for every HostRuntime import that follows. With no EntryPoint, the export is
/// looked up by the C# method name, so renaming the method breaks binding at first call. Cdecl
/// makes the caller pop the arguments. SetLastError makes the runtime save the native last error
/// right after the call; it must be read with Marshal.GetLastWin32Error before any other P/Invoke
/// runs, or it is overwritten. Every argument here is a raw pointer or a blittable value, so
/// nothing is copied or converted except where MarshalAs is written.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __std_exception_destroy(__std_exception_data* data);
/// <summary>
/// Takes source before target, the reverse of memmove, VariantCopy and __ExceptionPtrCopy, which
/// put the destination first. Both parameters have the same pointer type, so swapping them compiles
/// without warning and shows up only as wrong data at run time.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __std_exception_copy(__std_exception_data* source, __std_exception_data* target);
/// <summary>
/// classId is 16-bit unsigned. An unchecked cast from a larger int keeps only the low 16 bits, so
/// (ushort)65536 becomes 0 and (ushort)65537 becomes 1, and each would name a different class than
/// intended.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxClass* oddbDwgClassMapDesc(ushort classId);
/// <summary>
/// The caller owns the memory at self; this declaration allocates nothing. objectClass and
/// expectedClass are both OdRxClass*, such as values from GetEntityClassDesc or
/// GetDictionaryClassDesc, so the compiler cannot catch them being passed in the wrong order.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdError_NotThatKindOfClass* ConstructNotThatKindOfClassError(OdError_NotThatKindOfClass* self, OdRxClass* objectClass, OdRxClass* expectedClass);
/// <summary>
/// C# knows nothing about whether this call returns. Any method that ends with it still needs a
/// valid path afterwards, such as a return or a throw, to compile.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _invalid_parameter_noinfo_noreturn();
/// <summary>
/// Both arguments are raw addresses that the native side reads, so the object behind
/// exceptionObject must stay at that address for the whole call, either in native memory or pinned
/// with fixed. If the call ends by raising a native exception, the CLR surfaces it in managed
/// frames as an SEHException or a more specific exception type.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);
/// <summary>
/// Unlike the DllImport entries, this extern carries only MethodImpl(Unmanaged | PreserveSig): no
/// library, calling convention or SetLastError is written on it. PreserveSig keeps the signature
/// exactly as declared, so the OdRefCounter* return arrives unchanged and no HRESULT translation
/// happens. ConstructRefCounter and the three counter readers below share this shape.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRefCounter* AssignRefCounter(OdRefCounter* self, int value);
/// <summary>
/// size is a 64-bit unsigned byte count. A negative int that reaches it through an unchecked cast
/// becomes enormous: -1 turns into 18446744073709551615. odrxRealloc and odrxFree below work with
/// the same untyped void* blocks.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* odrxAlloc(ulong size);
/// <summary>
/// Takes only self and returns an int. The count lives in the native OdRefCounter at self, and this
/// class keeps no managed copy of it.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int IncrementRefCounter(OdRefCounter* self);
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int DecrementRefCounter(OdRefCounter* self);
/// <summary>
/// Reading the value right after an increment or decrement takes two separate native calls. Another
/// thread can change the count in between, so the returned int is a snapshot, not a value that is
/// guaranteed to still hold.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int GetRefCounterValue(OdRefCounter* self);
/// <summary>
/// Both this and AssignStoredPoint take self and then source, and return NPC._StoredPoint*. Both
/// pointers have the same type, so an argument-order slip compiles and reverses which point is
/// read.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NPC._StoredPoint* CopyStoredPoint(NPC._StoredPoint* self, NPC._StoredPoint* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyOdString(OdString* self);
/// <summary>
/// text is a UTF-16 pointer. Pinning a managed string with fixed (char* p = s) gives a
/// null-terminated one, valid only inside that fixed block, so the call must happen there. The
/// overload further down takes an existing CXStringW* instead, and both bind to the single export
/// named ConstructWideString.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern CXStringW* ConstructWideString(CXStringW* self, char* text);
/// <summary>
/// Takes ushort* where the OdString constructors take char*. Both are 16-bit units, so a pinned
/// char* is passed with an explicit (ushort*) cast, which changes only the pointer type and not the
/// data.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdString* AssignOdStringFromChars(OdString* self, ushort* text);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void FreeOdStringData(OdString* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void PrepareOdStringForWrite(OdString* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void odrxFree(void* memory);
/// <summary>
/// Three overloads share this export name: one takes an OdResult, one an OdError* source, and one
/// an OdString* message. C# picks the overload from the static type of the second argument at
/// compile time, so an int cast to OdResult still selects this one.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdError* ConstructOdError(OdError* self, OdResult result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyWideString(CXStringW* self);
/// <summary>
/// __CxxRegisterExceptionObject and __CxxUnregisterExceptionObject both take an untyped storage
/// pointer, and __CxxQueryExceptionSize takes no arguments and returns an int. A buffer given to
/// register must still be at the same address when unregister receives it, so it cannot be a
/// managed array that is unpinned in between.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __CxxUnregisterExceptionObject(void* storage, int rethrow);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __CxxQueryExceptionSize();
/// <summary>
/// Returns an int from an untyped exceptionPointers argument. C# cannot check that argument's type,
/// so any pointer at all compiles here.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __CxxDetectRethrow(void* exceptionPointers);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);
/// <summary>
/// Three of the four arguments are untyped. adjectives is a plain int, so any flags are combined
/// with | on ints before the call.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern Geometry.reg.iMultiRegistrator* GetMultiRegistrator();
/// <summary>
/// wideLength counts char units of wideText, while bufferLength counts bytes of buffer, since
/// buffer is sbyte*. Five wide characters can need more than five bytes in a multibyte code page,
/// so the two lengths are not interchangeable. usedDefaultChar is an int*, not a bool*, so an int
/// must receive it.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int WideCharToMultiByte(uint codePage, uint flags, char* wideText, int wideLength, sbyte* buffer, int bufferLength, sbyte* defaultChar, int* usedDefaultChar);
/// <summary>
/// Destination comes first, then source, then a 64-bit count. All three pointers are void*, so no
/// type check protects the order, and the count is passed unchanged.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* memmove(void* destination, void* source, ulong count);
/// <summary>
/// message is 8-bit text, not UTF-16, so a C# string cannot simply be pinned and passed. It must
/// first be encoded into a zero-terminated byte buffer: "abc" becomes 4 bytes, 97, 98, 99 and 0. As
/// with _invalid_parameter_noinfo_noreturn, C# still needs a path after the call.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ThrowLengthError(sbyte* message);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern IHelpService* Get_IHelpService();
/// <summary>
/// The reactor lives in caller-owned memory at self, and DestroyEditorReactor takes that same
/// address. The memory must not move between the two calls, so it belongs in native memory or in a
/// block that stays pinned across both.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern HostEditorReactor* ConstructEditorReactor(HostEditorReactor* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyEditorReactor(HostEditorReactor* self);
/// <summary>
/// Like AssignRefCounter, this extern has only MethodImpl attributes and no DllImport, so no
/// calling convention or last-error capture is written on it. It takes self and then source, both
/// Graphics.Material*.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern Graphics.Material* CopyMaterial(Graphics.Material* self, Graphics.Material* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern double GetPlaneOffset(Geometry.PlaneFeature* plane);
/// <summary>
/// value is 16-bit signed, read back through GetResBufInt16. An int outside -32768..32767 needs an
/// explicit cast that keeps only the low 16 bits: (short)70000 is 4464, because 70000 - 65536 =
/// 4464.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void SetResBufInt16(OdResBuf* resBuf, short value);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern ResBufRef* InitializeNativeBlock124(ResBufRef* self, int value);
/// <summary>
/// The 32-bit counterpart of SetResBufInt16, read back through GetResBufInt32. A value such as
/// 70000 fits here unchanged, but it does not fit the 16-bit pair.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void SetResBufInt32(OdResBuf* resBuf, int value);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern IHeap* Mem_DefaultHeap(ulong size);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NPC._StoredPoint* AssignStoredPoint(NPC._StoredPoint* self, NPC._StoredPoint* source);
/// <summary>
/// Has the same attribute shape as AssignRefCounter: no DllImport, PreserveSig, and self passed
/// first. value is a signed 32-bit starting count supplied by the caller.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRefCounter* ConstructRefCounter(OdRefCounter* self, int value);
/// <summary>
/// MarshalAs(U1) reads only one byte of the native return. If the native code leaves 0x00000100 in
/// the return register, U1 sees 0x00 and yields false. Without it, the default 4-byte BOOL
/// marshaling would see a nonzero value and yield true, so this attribute must match a native
/// one-byte bool. The same applies to every U1 return below.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsClippingEmpty(Geometry.Clipping* clipping);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern double GetMatrixScale(OdGeMatrix3d* matrix);
/// <summary>
/// The outcome comes back in the OdResult return. The P/Invoke layer does not turn it into a
/// managed exception, so the caller has to check it.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdResult TransformEntity(OdDbEntity* entity, OdGeMatrix3d* transform);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeMatrix3d* CopyMatrix(OdGeMatrix3d* self, OdGeMatrix3d* source);
/// <summary>
/// module takes the HINSTANCE__* that GetModuleHandleA or GetModuleHandleW return. fileName is a
/// UTF-16 buffer the caller supplies, for example stackalloc char[260], and its capacity goes in
/// size as an unsigned 32-bit value.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern uint GetModuleFileNameW(HINSTANCE__* module, char* fileName, uint size);
/// <summary>
/// repository and transform are separate pointers, so the matrix can be a local OdGeMatrix3d whose
/// address is taken with &amp;. The bool result is one byte, as described at IsClippingEmpty.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool TransformObjectPoints(NPC.RegistrationObjectPointsRepository* repository, OdGeMatrix3d* transform);
/// <summary>
/// The erase flag is marshaled as a single byte (U1), so true reaches the native side as 1 and
/// false as 0. Without that attribute it would travel as a 4-byte value.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdResult EraseObject(OdDbObject* dbObject, [MarshalAs(UnmanagedType.U1)] bool erase);
/// <summary>
/// viewportId is passed by value, so the id is copied into the call, and later changes to the
/// caller's variable do not reach the table. GetActiveViewportId instead takes a result pointer.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void SetActiveViewportId(OdDbViewportTable* table, OdDbObjectId viewportId);
/// <summary>
/// result comes first, then left and right. All three are OdString*, so an order slip compiles, and
/// the concatenation order follows the left and right positions.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdString* ConcatOdStrings(OdString* result, OdString* left, OdString* right);
/// <summary>
/// database comes first here, while GetModelSpaceId, GetPaperSpaceId, GetLayerZeroId and
/// GetCurrentLayerId put result first. The two pointer types differ, so the compiler rejects a
/// swapped call instead of passing it through.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetViewportTableId(OdDbDatabase* database, OdDbObjectId* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void EmptyWideString(CXStringW* self);
/// <summary>
/// module is untyped here, while GetModuleHandleW returns HINSTANCE__*, so that handle needs a
/// (void*) cast before it is passed. resourceId is unsigned 32-bit, and the result is an int.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int LoadWideString(CXStringW* self, void* module, uint resourceId);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern CXStringW* ConstructWideString(CXStringW* self, CXStringW* source);
/// <summary>
/// Two overloads bind to one export: one takes another Geometry.Clipping*, the other an
/// NPC.Clipping_Element*. The static pointer type picks the overload, so a void* argument must be
/// cast to one of them first or the call will not compile.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern Geometry.Clipping* AssignClipping(Geometry.Clipping* self, Geometry.Clipping* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern Geometry.Clipping* AssignClipping(Geometry.Clipping* self, NPC.Clipping_Element* element);
/// <summary>
/// VfDelta and isReference are plain ints, not marshaled bools, so the flag is passed as 0 or 1
/// directly. The three type arguments are untyped pointers with no compile-time check of what they
/// point to.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* __RTDynamicCast(void* inptr, int VfDelta, void* SrcType, void* TargetType, int isReference);
/// <summary>
/// One overload takes a source element; the other, further down, takes only self. Both return
/// NPC.Clipping_Element* and bind to the single export ConstructClippingElement.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NPC.Clipping_Element* ConstructClippingElement(NPC.Clipping_Element* self, NPC.Clipping_Element* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NPC.Clipping_Element* ConstructClippingElement(NPC.Clipping_Element* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern Graphics.SurfaceParamState* CopySurfaceParamState(Graphics.SurfaceParamState* self, Graphics.SurfaceParamState* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern Graphics.Light* CopyLight(Graphics.Light* self, Graphics.Light* source);
/// <summary>
/// The tolerance is passed by pointer, so an OdGeTol must exist in addressable memory for the call,
/// for instance as a local whose address is taken. IsParallelTo, IsBoundBlockDisjoint and
/// BoundBlockContains take it the same way.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeVector3d* NormalizeVector(OdGeVector3d* vector, OdGeTol* tolerance);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyGeEntity2d(OdGeEntity2d* self);
/// <summary>
/// Two overloads share this export: one takes another OdGeBoundBlock3d* as source, the other two
/// OdGePoint3d* points. The second argument's type fixes the choice at compile time.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeBoundBlock3d* ConstructBoundBlock(OdGeBoundBlock3d* self, OdGeBoundBlock3d* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsParallelTo(OdGeVector3d* vector, OdGeVector3d* other, OdGeTol* tolerance);
/// <summary>
/// Differs from the overload above only by the OdGe.ErrorCondition* status slot. Only this form
/// gives the native side a place to report a condition besides the one-byte bool.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsParallelTo(OdGeVector3d* vector, OdGeVector3d* other, OdGeTol* tolerance, OdGe.ErrorCondition* status);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeEntity3d* TransformGeEntity(OdGeEntity3d* entity, OdGeMatrix3d* transform);
/// <summary>
/// toBox is marshaled as one byte, like the erase flag of EraseObject.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeBoundBlock3d* SetBoundBlockToBox(OdGeBoundBlock3d* block, [MarshalAs(UnmanagedType.U1)] bool toBox);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeBoundBlock3d* ConstructBoundBlock(OdGeBoundBlock3d* self, OdGePoint3d* first, OdGePoint3d* second);
/// <summary>
/// The 3D test takes a tolerance, while IsBoundBlock2dDisjoint below takes none. Switching between
/// the 2D and 3D forms means adding or dropping that argument.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsBoundBlockDisjoint(OdGeBoundBlock3d* block, OdGeBoundBlock3d* other, OdGeTol* tolerance);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeBoundBlock2d* ConstructBoundBlock2d(OdGeBoundBlock2d* self, OdGePoint2d* first, OdGePoint2d* second);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsBoundBlock2dDisjoint(OdGeBoundBlock2d* block, OdGeBoundBlock2d* other);
/// <summary>
/// Both minPoint and maxPoint are storage supplied by the caller. They share a type, so swapping
/// them compiles.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void GetBoundBlockExtents(OdGeBoundBlock3d* block, OdGePoint3d* minPoint, OdGePoint3d* maxPoint);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool BoundBlockContains(OdGeBoundBlock3d* block, OdGePoint3d* point, OdGeTol* tolerance);
/// <summary>
/// result comes first, then matrix, then point. result and point are both OdGePoint2d*, so passing
/// them in the wrong order compiles.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGePoint2d* MultiplyMatrixPoint2d(OdGePoint2d* result, OdGeMatrix2d* matrix, OdGePoint2d* point);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeMatrix2d* ConstructMatrix2d(OdGeMatrix2d* self);
/// <summary>
/// origin, xAxis and yAxis follow matrix. xAxis and yAxis are both OdGeVector2d*, so exchanging
/// them compiles without complaint.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeMatrix2d* SetMatrix2dCoordSystem(OdGeMatrix2d* matrix, OdGePoint2d* origin, OdGeVector2d* xAxis, OdGeVector2d* yAxis);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGePoint3d* GetBoundBlockBasePoint(OdGeBoundBlock3d* block, OdGePoint3d* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGePoint3d* GetBoundBlockEndPoint(OdGeBoundBlock3d* block, OdGePoint3d* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsBoundBlockBox(OdGeBoundBlock3d* block);
/// <summary>
/// basePoint and the three side vectors are all storage supplied by the caller. side1, side2 and
/// side3 share OdGeVector3d*, so only their position tells them apart.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void GetBoundBlockFrame(OdGeBoundBlock3d* block, OdGePoint3d* basePoint, OdGeVector3d* side1, OdGeVector3d* side2, OdGeVector3d* side3);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyMetafileHolder(OdGsEntityNode.MetafileHolder* self);
/// <summary>
/// Returns nothing, so any result can only come back through the memory at vector. The same holds
/// for TransformPoint and TransformExtents.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void TransformVector(OdGeVector3d* vector, OdGeMatrix3d* transform);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdString* ConstructOdString(OdString* self, OdString* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void TransformPoint(OdGePoint3d* point, OdGeMatrix3d* transform);
/// <summary>
/// Returns a pointer of the same OdGeMatrix2d* type it takes, so the call can feed straight into
/// MultiplyMatrixPoint2d as its matrix argument.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeMatrix2d* InvertMatrix2d(OdGeMatrix2d* matrix);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxClass* GetEntityClassDesc();
/// <summary>
/// The A form takes 8-bit text and GetModuleHandleW takes UTF-16. The pointer types sbyte* and
/// char* keep the two from being mixed up at compile time.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern HINSTANCE__* GetModuleHandleA(sbyte* moduleName);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int GetResBufInt32(OdResBuf* resBuf);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern short GetResBufInt16(OdResBuf* resBuf);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdString* AssignOdString(OdString* self, OdString* source);
/// <summary>
/// One of three ConstructOdString overloads: an OdString* source, UTF-16 char* text, or sbyte* text
/// with an OdCodePageId. Only the 8-bit form needs a code page, because 8-bit bytes alone do not
/// say which characters they stand for.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdString* ConstructOdString(OdString* self, char* text);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void UpgradeOpen(OdDbObject* dbObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DowngradeOpen(OdDbObject* dbObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdError_InvalidIndex* ConstructInvalidIndexError(OdError_InvalidIndex* self);
/// <summary>
/// newSize comes before oldSize, and both are 64-bit. Growing a 100-byte block to 200 bytes is
/// odrxRealloc(p, 200, 100); swapped sizes compile just as well.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* odrxRealloc(void* memory, ulong newSize, ulong oldSize);
/// <summary>
/// The order is objectId, result, openMode, then the one-byte openErased flag. The caller provides
/// the DbObjectRef storage at result.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern DbObjectRef* OpenObject(OdDbObjectId* objectId, DbObjectRef* result, OdDb.OpenMode openMode, [MarshalAs(UnmanagedType.U1)] bool openErased);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DisableUndoRecording(OdDbObject* dbObject, [MarshalAs(UnmanagedType.U1)] bool disable);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyGeEntity3d(OdGeEntity3d* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ReleaseRxObject(OdRxObject* rxObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdError* ConstructOdError(OdError* self, OdError* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyOdError(OdError* self);
/// <summary>
/// Returns an int from two __std_type_info_data pointers, so the comparison result is a number to
/// test rather than a bool.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __std_type_info_compare(__std_type_info_data* left, __std_type_info_data* right);
/// <summary>
/// Takes an int exit code. Like the other process-ending imports, abort and terminate, C# still
/// needs a path after the call.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void exit(int exitCode);
/// <summary>
/// Has no DllImport and no arguments and returns void*. The untyped result must be cast before use.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* This_GetInstance();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern CXStringW* AssignWideString(CXStringW* self, CXStringW* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern HINSTANCE__* GetModuleHandleW(char* moduleName);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void StepProgressBar(ProgressBar* progressBar);
/// <summary>
/// Returns a one-byte bool. AreObjectIdsDifferent is a separate export, so !AreObjectIdsEqual(a, b)
/// and AreObjectIdsDifferent(a, b) are two native calls that nothing on the C# side ties together.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool AreObjectIdsEqual(OdDbObjectId* left, OdDbObjectId* right);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxClass* GetViewportTableRecordClassDesc();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGiDrawable* AddDrawableReference(OdGiDrawable* drawable);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void StopProgressBar(ProgressBar* progressBar);
/// <summary>
/// parameters, sourcePoints, targetPoints and matrix are all double*, so an argument-order slip
/// compiles. pointCount is an int that tells the native side how many points the arrays hold, so
/// each point array must reach at least that far. DefineAffineParams below has the identical
/// signature.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool DefineTransformParams(double* parameters, int pointCount, double* sourcePoints, double* targetPoints, double* matrix);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool DefineAffineParams(double* parameters, int pointCount, double* sourcePoints, double* targetPoints, double* matrix);
/// <summary>
/// caption is UTF-16 text that must stay pinned for the call. total is a uint, so an int count goes
/// through a cast, and -1 would become 4294967295. ConstructProgressBar, StartProgressBar,
/// StepProgressBar and StopProgressBar all take the same ProgressBar*, so one object address runs
/// through the whole sequence.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void StartProgressBar(ProgressBar* progressBar, char* caption, uint total, enumProgressType progressType);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern ProgressBar* ConstructProgressBar(ProgressBar* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void IsolateObjects(HostApDocument* document, ObjectIdArray* objectIds);
/// <summary>
/// Takes result first and returns IsolationStateData*, while setIsolationState takes the document
/// first and an IsolationState*. The two are different types, so a value fetched here cannot be
/// passed to the setter without a conversion.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern IsolationStateData* getIsolationState(IsolationStateData* result, HostApDocument* document);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetNamedObjectsDictionaryId(OdDbDatabase* database, OdDbObjectId* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool setIsolationState(HostApDocument* document, IsolationState* state);
/// <summary>
/// The point is passed by pointer, so a local OdGePoint2d with its address taken works, and
/// SetViewLowerLeftCorner takes it the same way.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void SetViewCenterPoint(OdDbViewportTableRecord* record, OdGePoint2d* point);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void SetViewLowerLeftCorner(OdDbViewportTableRecord* record, OdGePoint2d* point);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetActiveViewportId(OdDbViewportTable* table, OdDbObjectId* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbHostAppServices* GetHostAppServices(OdDbDatabase* database);
/// <summary>
/// key is an OdString* that must already be built, for example with ConstructOdString. The overload
/// at GetDictionaryEntry with an OdResult* status adds a slot for the lookup's outcome.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetDictionaryEntry(OdDbDictionary* dictionary, OdDbObjectId* result, OdString* key);
/// <summary>
/// isAffine is a one-byte bool here, while LoadRegistrationTransformation takes bool*. C# bool is
/// one byte in memory, so both sides use the same width. error goes in by value here and comes back
/// through a double* in the loader.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool SaveRegistrationTransformation(NPC.RegistrationTransformationRepository* repository, [MarshalAs(UnmanagedType.U1)] bool isAffine, OdGeMatrix3d* transform, double error);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetModelSpaceId(OdDbObjectId* result, OdDbDatabase* database);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetPaperSpaceId(OdDbObjectId* result, OdDbDatabase* database);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxClass* GetDictionaryClassDesc();
/// <summary>
/// Takes a StoredPointArray*, as LoadObjectPoints does. The same array layout is walked with
/// GetStoredPointsBegin and GetStoredPointsEnd.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool SaveObjectPoints(NPC.RegistrationObjectPointsRepository* repository, StoredPointArray* points);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool LoadRegistrationTransformation(NPC.RegistrationTransformationRepository* repository, bool* isAffine, OdGeMatrix3d* transform, double* error);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetLayerZeroId(OdDbObjectId* result, OdDbDatabase* database);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool LoadObjectPoints(NPC.RegistrationObjectPointsRepository* repository, StoredPointArray* points);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetCurrentLayerId(OdDbObjectId* result, OdDbDatabase* database);
/// <summary>
/// value is a signed 64-bit number, and bufferSize is a 64-bit count of the char buffer. The
/// longest base-10 text for a long is -9223372036854775808, which is 20 characters, plus a
/// terminator, so 21 chars cover every value in radix 10.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int _i64tow_s(long value, char* buffer, ulong bufferSize, int radix);
/// <summary>
/// color is a 32-bit unsigned value at a caller address, and the color method argument goes in by
/// value.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void SetColorMethod(uint* color, OdCmEntityColor.ColorMethod colorMethod);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetExtensionDictionaryId(OdDbObject* dbObject, OdDbObjectId* result);
/// <summary>
/// The order is dictionary, result, key, then value. key is an OdString*, and value is the
/// OdDbObject* being stored under it.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* SetDictionaryEntry(OdDbDictionary* dictionary, OdDbObjectId* result, OdString* key, OdDbObject* value);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetDictionaryEntry(OdDbDictionary* dictionary, OdDbObjectId* result, OdString* key, OdResult* status);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetLayerTableId(OdDbDatabase* database, OdDbObjectId* result);
/// <summary>
/// As with TransformEntity, the outcome comes back as OdResult. The extents go into caller storage
/// at the pointer.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdResult GetEntityExtents(OdDbEntity* entity, OdGeExtents3d* extents);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsLayerFrozen(OdDbLayerTableRecord* layer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void GenerateLayerUsageData(OdDbLayerTable* layerTable);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool AreObjectIdsDifferent(OdDbObjectId* left, OdDbObjectId* right);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbObjectId* GetEntityLayerId(OdDbEntity* entity, OdDbObjectId* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxClass* GetLayerTableRecordClassDesc();
/// <summary>
/// iterType is an OdRx.DictIterType enum passed by value, and the caller provides the
/// DictionaryIteratorRef storage at result.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern DictionaryIteratorRef* CreateDictionaryIterator(OdDbDictionary* dictionary, DictionaryIteratorRef* result, OdRx.DictIterType iterType);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdError* ConstructOdError(OdError* self, OdString* message);
/// <summary>
/// text is 8-bit and codePage says how to read it. The same bytes read under two code pages can
/// give different characters, so the code page must match how the bytes were produced.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdString* ConstructOdString(OdString* self, sbyte* text, OdCodePageId codePage);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void TransformExtents(OdGeExtents3d* extents, OdGeMatrix3d* transform);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGsView* GetGsView(OdDbViewportTableRecord* record);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeMatrix3d* SetMatrixTranslation(OdGeMatrix3d* matrix, OdGeVector3d* offset);
/// <summary>
/// Matrix products do not commute. In one order, scaling (1,0,0) by 2 and then moving 10 along x
/// gives (12,0,0); in the other, moving first gives (22,0,0). All three arguments are
/// OdGeMatrix3d*, so swapping left and right compiles silently.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void MultiplyMatrices(OdGeMatrix3d* result, OdGeMatrix3d* left, OdGeMatrix3d* right);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdDbHandle* GetObjectHandle(OdDbObjectId* objectId);
/// <summary>
/// ConstructViewportDraw, PushViewportDrawState, PopViewportDrawState, FlushViewportDraw and
/// DestroyViewportDraw all take the same NcGiViewportDraw* self. That address must stay put from
/// construction to destruction, and source is the OdGiViewportDraw it is built from.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NcGiViewportDraw* ConstructViewportDraw(NcGiViewportDraw* self, OdGiViewportDraw* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyViewportDraw(NcGiViewportDraw* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void PushViewportDrawState(NcGiViewportDraw* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void PopViewportDrawState(NcGiViewportDraw* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void FlushViewportDraw(NcGiViewportDraw* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool IsObjectIdNull(OdDbObjectId* objectId);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxClass* GetXrecordClassDesc();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeMatrix3d* ConstructIdentityMatrix(OdGeMatrix3d* self);
/// <summary>
/// Has no DllImport, takes a spin count and flags as uints, and returns an int. The
/// _RTL_CRITICAL_SECTION it receives must stay at one address until DeleteCriticalSection is given
/// that same pointer, because a critical section cannot be moved or copied while it is in use.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* criticalSection, uint spinCount, uint flags);
/// <summary>
/// ConstructAtlComModule, TermAtlComModule and DestroyAtlComModule all take the same
/// ATL.CAtlComModule* and carry no DllImport, so they share the binding shape of the
/// reference-counter externs.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* self);
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyAtlComModule(ATL.CAtlComModule* self);
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void TermAtlComModule(ATL.CAtlComModule* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern ATL.AtlWinModuleData* ConstructAtlWinModule(ATL.AtlWinModuleData* self);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* GetProcessHeap();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void free(void* memory);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int UnregisterClassW(char* className, HINSTANCE__* instance);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int HeapDestroy(void* heap);
/// <summary>
/// HeapAlloc, HeapReAlloc, HeapSize and HeapFree all take the heap handle first and flags as a
/// uint. A block must go back with the same heap handle it came from, such as the one
/// GetProcessHeap returns. HeapReAlloc puts memory before size.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* HeapAlloc(void* heap, uint flags, ulong size);
/// <summary>
/// arguments points at argumentCount 64-bit values, so passing 2 needs at least two ulongs at that
/// address, for example a stackalloc ulong[2].
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void RaiseException(uint exceptionCode, uint exceptionFlags, uint argumentCount, ulong* arguments);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AfxThrowMemoryException();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* HeapReAlloc(void* heap, uint flags, void* memory, ulong size);
/// <summary>
/// Returns a byte count for a char* string, and each UTF-16 unit is 2 bytes, so 10 bytes correspond
/// to 5 chars. SysAllocStringByteLen below takes its length in bytes as well.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern uint SysStringByteLen(char* text);
/// <summary>
/// hresult is a signed int. A literal with the top bit set, such as 0x80000000, exceeds
/// int.MaxValue and must be written unchecked((int)0x80000000), which is -2147483648.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AfxThrowOleException(int hresult);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern char* SysAllocStringByteLen(sbyte* text, uint length);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdGeSphere* CopySphere(OdGeSphere* self, OdGeSphere* source);
/// <summary>
/// Its uint result is an ordinary return value. It is separate from the last-error value that the
/// runtime saves because of SetLastError on this import.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern uint GetLastError();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __ExceptionPtrDestroy(void* exceptionPtr);
/// <summary>
/// Destination comes first, then source, and the result is an int, the reverse order of
/// __std_exception_copy.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int VariantCopy(tagVARIANT* destination, tagVARIANT* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern ulong HeapSize(void* heap, uint flags, void* memory);
/// <summary>
/// Destination first, then source, both untyped. __ExceptionPtrDestroy takes a pointer of the same
/// untyped kind.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __ExceptionPtrCopy(void* destination, void* source);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int HeapFree(void* heap, uint flags, void* memory);
/// <summary>
/// Has no DllImport and no arguments. Its untyped result must be cast before use.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* _getFiberPtrId();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _cexit();
/// <summary>
/// milliseconds is unsigned, so Sleep(1000) pauses for one second, and a negative int passed with
/// an unchecked cast turns into a very long wait instead of failing.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void Sleep(uint milliseconds);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void abort();
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __security_init_cookie();
/// <summary>
/// Takes typed _EXCEPTION_POINTERS* and returns an int, while __current_exception and
/// __current_exception_context below return void**, a pointer to an untyped pointer that takes two
/// dereferences to reach data.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void** __current_exception_context();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void terminate();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void** __current_exception();
/// <summary>
/// _Init_thread_wait, _Init_thread_notify, _Init_thread_unlock and _Init_thread_lock take no state
/// from C#, apart from the timeout on wait. If lock and unlock are used as a pair, the unlock
/// belongs in a finally block so that an exception between them does not leave the lock held.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_wait(uint timeout);
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_notify();
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_unlock();
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_lock();
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ClearRegistrationContextEx();
/// <summary>
/// Takes the instance as a long and returns an OdRxModule*, the same type as ModuleObject.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdRxModule* inf(long instance);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* AllocateAligned(ulong size);
/// <summary>
/// C# needs the @ prefix because new is a keyword. The @ is not part of the name, so the export
/// looked up is "new". size is a 64-bit byte count, as with AllocateAligned.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* @new(ulong size);
/// <summary>
/// count is a 64-bit unsigned value, and the result is untyped, so it must be cast before use.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* img(ulong count);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern OdError* AssignOdError(OdError* self, OdError* source);
/// <summary>
/// The result points into native memory, not into a managed string. new string(p) copies the
/// characters up to the null terminator into a managed string that does not depend on the native
/// one afterwards.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern char* GetStringChars(OdString* self);
/// <summary>
/// Compares the OdString at self with raw UTF-16 text and returns an int, so a match is tested
/// against a number rather than read as a bool.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int CompareStringChars(OdString* self, char* text);
/// <summary>
/// ivd, iuz, iux and iut have the same signature as ReleaseArenaBufferRef. Each binds its own
/// export by method name, but C# cannot tell them apart by type, so calling the wrong one still
/// compiles.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ivd(OdRefCounter* buffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iuz(OdRefCounter* buffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iux(OdRefCounter* buffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iut(OdRefCounter* buffer);
/// <summary>
/// ReleaseArenaBufferRef, ReleaseCacheBufferRef and ReleasePoint2dBuffer all take a plain
/// OdRefCounter* with no buffer type. The compiler cannot check that the buffer matches the release
/// routine.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ReleaseArenaBufferRef(OdRefCounter* buffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ReleaseCacheBufferRef(OdRefCounter* buffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ReleasePoint2dBuffer(OdRefCounter* buffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iek(OdGsBlockReferenceNodeImpl* node);
/// <summary>
/// flags is a uint passed with the ViewProps* self, and the result is untyped.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void* iza(ViewProps* self, uint flags);
/// <summary>
/// The index is unsigned 32-bit, as in AssertArenaIndex, AssertCacheIndex, AssertPoint2dIndex and
/// AssertUIntIndex. A negative int passed with an unchecked cast becomes large: -1 arrives as
/// 4294967295.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ivp(StoredPointArray* array, uint index);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssertArenaIndex(ClipVertex3dArray* array, uint index);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssertCacheIndex(ClipVertex2dArray* array, uint index);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssertPoint2dIndex(Point2dArray* array, uint index);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssertUIntIndex(UIntArray* array, uint index);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void hfx(StoredPointArray* array);
/// <summary>
/// CopyArenaBufferIfShared, CopyCacheBufferIfShared and CopyPoint2dBufferIfShared each take only
/// the array. Any change they make is visible only through the array's own memory.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void CopyArenaBufferIfShared(ClipVertex3dArray* array);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void CopyCacheBufferIfShared(ClipVertex2dArray* array);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void CopyPoint2dBufferIfShared(Point2dArray* array);
/// <summary>
/// Begin and end both come from the same StoredPointArray*. Subtracting the two NPC._StoredPoint*
/// values counts elements, not bytes.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NPC._StoredPoint* GetStoredPointsBegin(StoredPointArray* points);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern NPC._StoredPoint* GetStoredPointsEnd(StoredPointArray* points);
/// <summary>
/// Takes last before first, the reverse of the usual begin-end order. Both are NPC._StoredPoint*,
/// so swapping them compiles.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyStoredPointRange(StoredPointArray* points, NPC._StoredPoint* last, NPC._StoredPoint* first);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iyb(DatabaseRef* self, OdDbDatabase* database);
/// <summary>
/// AssignDictionaryPointer, AssignViewportTablePointer, AssignViewportTableRecordPointer,
/// AssignSymbolTableRecordPointer and AssignIsolationStatePointer each take a ref holder as self
/// and a typed pointer to put into it. The pointer types differ, so a mismatched pair will not
/// compile.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssignDictionaryPointer(DictionaryRef* self, OdDbDictionary* dictionary);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssignViewportTablePointer(ViewportTableRef* self, OdDbViewportTable* table);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssignViewportTableRecordPointer(ViewportTableRecordRef* self, OdDbViewportTableRecord* record);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssignSymbolTableRecordPointer(SymbolTableRecordRef* self, OdDbSymbolTableRecord* record);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AssignIsolationStatePointer(IsolationStateRef* self, IsolationState* state);
/// <summary>
/// iwr, iwz and jmc take the object as a long rather than a pointer. A pointer must be cast to long
/// before the call, and on a 64-bit process every address fits.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iwr(VertexBufferRef* self, long vertexBuffer);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void iwz(ResourceRef* self, long resource);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void jmc(ViewportTableRef* self, long rxObject);
/// <summary>
/// The Query… imports take the source as OdRxObject*, unlike jmc's long, so no cast is needed for
/// an OdRxObject pointer.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void QueryViewportTableRecord(ViewportTableRecordRef* self, OdRxObject* rxObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void QueryObjectPointsRepository(RepositoryRef* self, OdRxObject* rxObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void QueryTransformationRepository(TransformationRepositoryRef* self, OdRxObject* rxObject);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void QueryAbstractViewPE(AbstractViewPERef* self, OdRxObject* rxObject);
/// <summary>
/// Returns the list head as a long, not a pointer. FreeListHead later takes the list together with
/// the same ListAllocator*, so the allocator passed there should be the one used here.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern long BuyListHead(std.ListAllocator* allocator);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern long jbj(std.VectorIterator* allocator);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void FreeListHead(std.NativeBlock16Layout126* list, std.ListAllocator* allocator);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void jbg(std.NativeBlock16Layout110* list, std.VectorIterator* allocator);
/// <summary>
/// Returns the tree head as a long. TidyTreeContainer takes the tree along with the same
/// TreeAllocator*.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern long BuyTreeHead(std.TreeAllocator* allocator);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void TidyTreeContainer(std.NativeBlock16Layout115* tree, std.TreeAllocator* allocator);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void AdvanceTreeIterator(std.NativeBlock8Layout102* iterator);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void DestroyStringTreeNode(std.StringTreeNode* node);
/// <summary>
/// The ulong is passed by pointer, so it must sit in addressable memory, such as a local whose
/// address is taken.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void PushULongBack(std.ULongVector* vector, ulong* value);
/// <summary>
/// izo, izq, izu, izs, izy and izw take Point4f operands, and izp, izr, izv, izt, izz and izx take
/// matching Point4d ones. Each returns a one-byte bool. The two operand types differ, so each
/// Point4f import has a Point4d twin.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izo(Point4f* A, Point4f* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izp(Point4d* A, Point4d* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izq(Point4f* A, Point4f* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izr(Point4d* A, Point4d* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izu(Point4f* A, Point4f* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izv(Point4d* A, Point4d* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izs(Point4f* A, Point4f* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izt(Point4d* A, Point4d* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izy(Point4f* A, Point4f* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izz(Point4d* A, Point4d* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izw(Point4f* A, Point4f* B);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
[return: MarshalAs(UnmanagedType.U1)]
internal static extern bool izx(Point4d* A, Point4d* B);
/// <summary>
/// Each clip import returns an int and takes source and result lists of the same type. jae binds
/// one export for both ClipVertexListA and ClipVertexListC, because overloads share the method
/// name. ClipVertexListD uses ClipAgainstPlane1 in this group instead.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jae(Clipper.ClipVertexListA* source, Clipper.ClipVertexListA* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jaf(Clipper.ClipVertexListB* source, Clipper.ClipVertexListB* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jae(Clipper.ClipVertexListC* source, Clipper.ClipVertexListC* result);
/// <summary>
/// Only ClipVertexListD has the ClipAgainstPlane… forms, numbered 1, 16, 32 and 2 across the
/// groups, each beside a D overload of that group's jaf, jah, jal or jaj.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int ClipAgainstPlane1(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jaf(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jag(Clipper.ClipVertexListA* source, Clipper.ClipVertexListA* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jah(Clipper.ClipVertexListB* source, Clipper.ClipVertexListB* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jag(Clipper.ClipVertexListC* source, Clipper.ClipVertexListC* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int ClipAgainstPlane16(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jah(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jak(Clipper.ClipVertexListA* source, Clipper.ClipVertexListA* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jal(Clipper.ClipVertexListB* source, Clipper.ClipVertexListB* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jak(Clipper.ClipVertexListC* source, Clipper.ClipVertexListC* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int ClipAgainstPlane32(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jal(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jai(Clipper.ClipVertexListA* source, Clipper.ClipVertexListA* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jaj(Clipper.ClipVertexListB* source, Clipper.ClipVertexListB* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jai(Clipper.ClipVertexListC* source, Clipper.ClipVertexListC* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int ClipAgainstPlane2(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jaj(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
/// <summary>
/// The jao/jap and jam/jan groups have no ClipAgainstPlane import; their D overloads are jap and
/// jan.
/// </summary>
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jao(Clipper.ClipVertexListA* source, Clipper.ClipVertexListA* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jap(Clipper.ClipVertexListB* source, Clipper.ClipVertexListB* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jao(Clipper.ClipVertexListC* source, Clipper.ClipVertexListC* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jap(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jam(Clipper.ClipVertexListA* source, Clipper.ClipVertexListA* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jan(Clipper.ClipVertexListB* source, Clipper.ClipVertexListB* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jam(Clipper.ClipVertexListC* source, Clipper.ClipVertexListC* result);
[DllImport(HostRuntime, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int jan(Clipper.ClipVertexListD* source, Clipper.ClipVertexListD* result);
}
