/*
 * Declares Module1's bridge into native code: pinned static fields and a long run of extern
 * methods with no managed bodies. Two externs bind to KERNEL32.dll and every other one binds to
 * the library named by NativeImage. Each call passes raw pointers and primitive values straight
 * through, with the calling convention stated on its attribute, so the C# signature must match the
 * native one exactly. Methods marked ThisCall take the object they act on as their first pointer.
 * Overloads that share a name are picked by the static types of the arguments at the call site.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static at one address for the whole application domain, so
	/// a pointer taken to it stays valid and native code may keep one. Every field in this class
	/// carries the attribute, and removing it would let any such stored pointer go stale.
	/// </summary>
	[FixedAddressValueType]
	internal static a.bh nativeBridge;

	/// <summary>
	/// The Progress fields and the int and bool fields between them are pinned the same way. Native
	/// code can read or write the plain values through a pointer without any marshaling step, and
	/// managed reads see those writes directly.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress firstProgress;

	[FixedAddressValueType]
	internal static int firstProgressValue;

	[FixedAddressValueType]
	internal static b.Progress secondProgress;

	[FixedAddressValueType]
	internal static int secondProgressValue;

	[FixedAddressValueType]
	internal static b.Progress thirdProgress;

	/// <summary>
	/// A C# bool field occupies one byte, so native code that writes through a pointer to this
	/// field must write exactly one byte, with zero for false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool thirdProgressShown;

	[FixedAddressValueType]
	internal static b.Progress fourthProgress;

	/// <summary>
	/// The type is a pointer to parameterless void function pointers. Pointer arithmetic over it
	/// moves one function pointer at a time, so two such pointers mark the ends of a run of
	/// entries. Nothing in this class dereferences or advances it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// An untyped native pointer. It is pinned, but no code here reads it, casts it or frees it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* nativeHandle;

	[FixedAddressValueType]
	internal static int nativeFlag;

	/// <summary>
	/// Unsigned, so the count it holds cannot be negative. A subtraction that goes below zero wraps
	/// to a very large value instead of a negative one.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// DecodePointer reverses EncodePointer within the same process and returns the original
	/// pointer value. The ReliabilityContract promises no corruption of state and success, which
	/// lets the call appear inside a constrained execution region, where the runtime prepares the
	/// code ahead of time.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// EncodePointer returns an encoded form of the pointer that only DecodePointer in the same
	/// process turns back into the original. The declaration uses the default DllImport calling
	/// convention (Winapi) and does not set SetLastError.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Cdecl means the caller pops the arguments after the call. The third argument is a byte count
	/// in a uint, so no single call can move more than uint.MaxValue bytes. SetLastError = true
	/// makes the runtime save the thread's last error after the call, and Marshal.GetLastWin32Error
	/// can read it back.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

	/// <summary>
	/// The A suffix means ANSI byte strings. The sbyte* parameters are passed as raw pointers with
	/// no conversion, so each one must point to a null-terminated byte buffer that stays fixed in
	/// place for the duration of the call.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

	/// <summary>
	/// In the C runtime's checked copy, p1 is the destination capacity in bytes and must count the
	/// terminator. Copying "abc" needs p1 of at least 4. The function returns zero on success and
	/// an error code otherwise.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	/// <summary>
	/// With ThisCall, p0 becomes the object pointer that the native method acts on, so it must
	/// point to a valid object of that type. The returned sbyte* is handed back unchanged, and
	/// nothing here copies the characters it points to.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetString(ATL.bb* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int AfxMessageBox(sbyte* p0, uint p1, uint p2);

	/// <summary>
	/// DestroyString and the ConstructString overloads take and return the same pointer type. The
	/// memory for the object is passed in, and nothing in these declarations allocates it.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyString(ATL.ba* p0);

	/// <summary>
	/// This overload takes only the object pointer. Others below add an sbyte*, an IAtlStringMgr*
	/// or another ATL.ba*, and C# chooses among them by the static type of the second argument.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* ConstructString(ATL.ba* p0);

	/// <summary>
	/// This exception helper and the three declared after it take untyped pointers. The compiler
	/// therefore checks nothing about what they point to, and the caller must pass exactly the
	/// native structures each one reads.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRuntimeClass* GetThisClass();

	/// <summary>
	/// No CallingConvention is given, so the default (Winapi) applies, and SetLastError is left
	/// false, so no last error is saved. delete also has a second overload that takes an extra
	/// uint.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void delete(void* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Trace(sbyte* p0);

	/// <summary>
	/// C# cannot mark an extern as never returning, so the compiler treats the code after a call to
	/// this method as reachable.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the method name. The default entry point is
	/// the method name without the @, and the single uint argument limits each request to
	/// uint.MaxValue bytes.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void* @new(uint p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// DeleteArray has a one-argument overload further down. Which one is used depends only on
	/// whether the call passes the uint.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void DeleteArray(void* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void delete(void* p0, uint p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	/// <summary>
	/// Both arguments have the same pointer type, so the compiler does not catch swapped arguments.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* AppendString(ATL.ba* p0, sbyte* p1);

	/// <summary>
	/// AssignString has three overloads, for char*, ATL.ba* and sbyte* sources. Passing a UTF-16
	/// char* and passing an ANSI sbyte* select different declarations.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* AssignString(ATL.ba* p0, char* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);

	/// <summary>
	/// MarshalAs(U1) reads the native return value as a single byte, nonzero meaning true. Without
	/// it, bool would be marshaled as a four-byte Win32 BOOL, and the three bytes above the real
	/// result would be read as part of the value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IsValidWindow(HWND__* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* sstrcpy(sbyte* p0, sbyte* p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* ConstructString(ATL.ba* p0, sbyte* p1);

	/// <summary>
	/// p1 and p2 are raw COM pointers. The marshaler does no reference counting on them.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void _com_issue_errorex(int p0, IUnknown* p1, _GUID* p2);

	/// <summary>
	/// For LocalFree, a null return means the memory was freed. A non-null return gives back the
	/// same handle, and the failure code is then available through Marshal.GetLastWin32Error
	/// because SetLastError is set.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LocalFree(void* p0);

	/// <summary>
	/// VariantClear releases whatever the VARIANT holds and returns an HRESULT. VariantInit must
	/// run on fresh memory before the first VariantCopy or VariantClear, because both read the
	/// variant's current type tag first.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantClear(tagVARIANT* p0);

	/// <summary>
	/// VariantCopy clears its destination p0 before copying p1 into it, so p0 must already be a
	/// valid, initialized VARIANT.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VariantInit(tagVARIANT* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void DeleteArray(void* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SysFreeString(char* p0);

	/// <summary>
	/// The UTF-16 char* returned here has the same pointer type that SysFreeString above accepts.
	/// This declaration uses the default convention and does not save the last error.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe char* ConvertStringToBSTR(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern void _com_issue_error(int p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* AssignString(ATL.ba* p0, ATL.ba* p1);

	/// <summary>
	/// AfxGetStringManager, declared next, returns an IAtlStringMgr* of exactly the type that p1
	/// expects.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.bb* ConstructSimpleString(ATL.bb* p0, ATL.IAtlStringMgr* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroySimpleString(ATL.bb* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	/// <summary>
	/// The returned int* points at the calling thread's errno. Reads and writes through it affect
	/// only that thread's value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* Allocate(uint p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();

	/// <summary>
	/// The return is a raw byte rather than a marshaled bool, so the caller tests it against zero
	/// itself. AddWindowToTable works the same way, with its ushort p1 and byte p2 passed
	/// unchanged.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe byte RemoveWindowFromTable(HWND__* p0, byte p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe byte AddWindowToTable(HWND__* p0, ushort p1, byte p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetHelpLevel();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int SetHelpLevel(int p0);

	/// <summary>
	/// EnableWindow returns nonzero when the window was already disabled before the call and zero
	/// otherwise. The return value describes the previous state, not whether the call succeeded.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int EnableWindow(HWND__* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DoModal(CWnd* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetDlgCtrlID(CWnd* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWinThread* AfxGetThread();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* GetParentWindow(CWnd* p0);

	/// <summary>
	/// The int behind p3 is passed by pointer, so the callee can write a new value into it. That
	/// int must be a local or a fixed field so that its address stays valid during the call.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* Tokenize(ATL.ba* p0, ATL.ba* p1, sbyte* p2, int* p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IsEmpty(ATL.bb* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetString(ATL.bb* p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* GetManager(ATL.ba* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* ConstructString(ATL.ba* p0, ATL.IAtlStringMgr* p1);

	/// <summary>
	/// Unlike the string methods around it, this one is Cdecl, so p0 travels on the stack as an
	/// ordinary argument and is not the ThisCall object pointer. Each sbyte* is paired with the int
	/// that follows it.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Concatenate(ATL.bb* p0, sbyte* p1, int p2, sbyte* p3, int p4);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetAtGrow(CStringArray* p0, int p1, ATL.ba* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetSize(CStringArray* p0, int p1, int p2);

	/// <summary>
	/// The string is passed as a raw sbyte*, so it must be null-terminated. Nothing here marks a
	/// string that cannot be parsed other than the int result itself.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ParseInt(sbyte* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* AssignString(ATL.ba* p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyCompanyPathInfo(CCompanyPathInfo* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void EmptySimpleString(ATL.bb* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetLength(ATL.bb* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* ConstructString(ATL.ba* p0, ATL.ba* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* SetParent(HWND__* p0, HWND__* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetClientRect(HWND__* p0, tagRECT* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyWnd(CWnd* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* ConstructWnd(CWnd* p0);

	/// <summary>
	/// Passing p5 as 0 asks only for the required output size in bytes, and nothing is written to
	/// p4. With p3 as -1 the input is read up to its terminator and the count includes it, so a
	/// five-letter ASCII word needs 6 bytes.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	/// <summary>
	/// The factory pointer is passed unchanged, and the int result is returned as is.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int AfxRegisterSiteFactory(IControlSiteFactory* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyControlSite(COleControlSite* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe COleControlSite* ConstructControlSite(COleControlSite* p0, COleControlContainer* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseControlSite(COleControlSite* p0);

	/// <summary>
	/// The type is spelled in full, namespace included, because it lives in a different namespace
	/// from the other pointer types here.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyWinFormsControlSite(Microsoft.VisualC.MFC.CWinFormsControlSite* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int Compare(ATL.ba* p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetWindowTextA(HWND__* p0, sbyte* p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetDialogID(HWND__* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseBuffer(ATL.bb* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetBuffer(ATL.bb* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetClassNameA(HWND__* p0, sbyte* p1, int p2);

	/// <summary>
	/// Seven arguments are passed with ThisCall, so p0 is the window object that receives the call.
	/// The point and size arrive by pointer and are not copied by the marshaler.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CreateControl(CWnd* p0, CControlCreationInfo* p1, uint p2, tagPOINT* p3, tagSIZE* p4, CWnd* p5, uint p6);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxmEnsureManagedInitialization();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CopyRect(tagRECT* p0, tagRECT* p1);

	/// <summary>
	/// SendMessageA waits until the target window has handled the message and returns its result.
	/// PostMessageA, declared earlier, only queues the message and returns at once.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);

	/// <summary>
	/// The name arrives as a raw sbyte*, and the one-byte result is read as a bool with nonzero
	/// meaning true.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FeatureEnabled(sbyte* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CControlCreationInfo* ConstructControlCreationInfo(CControlCreationInfo* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* FromHandle(HWND__* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* GetParent(HWND__* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* FromHandlePermanent(HWND__* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTypedValue* ConstructTypedValue(CTypedValue* p0, CTypedValue* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTypedValue* AssignTypedValue(CTypedValue* p0, CTypedValue* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetRecordIndex(S_L_RecIDUnion* p0);

	/// <summary>
	/// The caller supplies the _GUID storage through p1 and receives a _GUID* back, so that storage
	/// must stay valid and fixed until the call returns.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _GUID* GetRecordGuid(S_L_RecIDUnion* p0, _GUID* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _CppAllocate(void** p0, uint p1, sbyte* p2, int p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SelectReport(CRptSelectionAccess* p0, ushort p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetRecordSelection(CRptSelectionAccess* p0, S_L_RecIDUnion* p1, short p2);

	/// <summary>
	/// ConstructRecId has four overloads: from a string, from a _GUID*, from an int, and with no
	/// value. RecIdIsGuid, RecIdIsInteger and RecIdIsString, declared below, each test one of these
	/// kinds.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe S_L_RecIDUnion* ConstructRecId(S_L_RecIDUnion* p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe S_L_RecIDUnion* ConstructRecId(S_L_RecIDUnion* p0, _GUID* p1);

	/// <summary>
	/// Both the bool argument and the bool result are marshaled as single bytes. RecIdIsSet,
	/// declared below, uses the same marshaling.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool RecIdIsNull(S_L_RecIDUnion* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe S_L_RecIDUnion* ConstructRecId(S_L_RecIDUnion* p0, int p1);

	/// <summary>
	/// The input is a short and the output a ushort. The output has the same type as the report
	/// parameter of SelectReport, ClearSelection and SetSelectionValue, while IsReportAvailable
	/// takes a short.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ushort ConvertReportType(short p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyRecId(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetSelectionValue(CRptSelectionAccess* p0, ushort p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetRecIdString(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool RecIdIsGuid(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool RecIdIsInteger(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool RecIdIsSet(S_L_RecIDUnion* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool RecIdIsString(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool GetRecordSelection(CRptSelectionAccess* p0, S_L_RecIDUnion* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ClearRecId(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe S_L_RecIDUnion* ConstructRecId(S_L_RecIDUnion* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ClearSelection(CRptSelectionAccess* p0, ushort p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsReportAvailable(short p0);

	/// <summary>
	/// p1 is untyped, so the compiler accepts any pointer here.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRptSelectionAccess* ConstructSelectionAccess(CRptSelectionAccess* p0, void* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DisplayDefaultLimitsDialog(void* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* GetActiveWindow();

	/// <summary>
	/// The return value is the CTypedValue.VType enum, which the marshaler converts from its
	/// underlying integer type without any check.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTypedValue.VType GetValueType(CTypedValue* p0);

	/// <summary>
	/// SetTypedValue has five overloads, for int*, sbyte*, DatesType*, bool* and short* sources.
	/// The pointer's static type chooses the overload, so passing an int* where a short* was meant
	/// sets a different kind of value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetTypedValue(CTypedValue* p0, int* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetTypedValue(CTypedValue* p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetTypedValue(CTypedValue* p0, DatesType* p1);

	/// <summary>
	/// A C# bool occupies one byte in unsafe code, so the bool* points at a single byte. In
	/// GetTypedValue's bool* overload below, the callee writes through this pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetTypedValue(CTypedValue* p0, bool* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetTypedValue(CTypedValue* p0, short* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyTypedValue(CTypedValue* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _RealDeAllocate(void* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ba* FormatTypedValue(CTypedValue* p0, bool* p1);

	/// <summary>
	/// Each GetTypedValue overload writes through the pointer it receives and returns a one-byte
	/// bool. When the result is false, the caller should not rely on what the pointed-to value
	/// contains.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool GetTypedValue(CTypedValue* p0, int* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool GetTypedValue(CTypedValue* p0, DatesType* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool GetTypedValue(CTypedValue* p0, bool* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool GetTypedValue(CTypedValue* p0, short* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTypedValue* ConstructTypedValue(CTypedValue* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IsServiceRunning(SmartPostingServiceState* p0);

	/// <summary>
	/// p1 and p6 are each marshaled as one byte. The four ints between them are passed in order,
	/// and the compiler cannot tell them apart.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetServiceState(SmartPostingServiceState* p0, [MarshalAs(UnmanagedType.U1)] bool p1, int p2, int p3, int p4, int p5, [MarshalAs(UnmanagedType.U1)] bool p6);

	/// <summary>
	/// The ATL module functions use the default Winapi convention and leave SetLastError false.
	/// Each one takes the module object pointer as its only argument.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void DestroyAtlComModule(ATL.CAtlComModule* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void TermAtlComModule(ATL.CAtlComModule* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* GetAncestor(HWND__* p0, uint p1);

	/// <summary>
	/// The int return cannot hold a pointer-sized value on 64-bit Windows. The value is read as a
	/// plain 32-bit integer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetWindowLongA(HWND__* p0, int p1);

	/// <summary>
	/// SetWindowLongA returns the previous value. Zero can mean either failure or a previous value
	/// of zero, so only the saved last error tells the two apart.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetWindowLongA(HWND__* p0, int p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// The return is a pointer to a pointer. The caller reads through it once to reach the stored
	/// context pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception_context();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// The argument is in milliseconds. With 0, the thread gives up the rest of its time slice to
	/// another ready thread and returns at once if none is waiting.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	/// <summary>
	/// Like the four declarations after it, this one takes no pointers and uses the default
	/// convention without saving the last error.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// This method and _Init_thread_notify, _Init_thread_unlock and _Init_thread_lock share one
	/// native library. Only the wait call takes an argument, a uint.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern void _Init_thread_unlock();

	/// <summary>
	/// The method is declared without parameters, and the default calling convention applies.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern void _Init_thread_lock();
}
