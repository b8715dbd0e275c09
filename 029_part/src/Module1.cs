/*
 * Declares the native entry points this assembly calls and implements, over raw pointers, the
 * small helpers that manipulate those native objects word by word. The helpers cover deque
 * bookkeeping for callback-info lists, string and allocator routines, COM and registry wrappers,
 * journal-record arrays, and overflow-checked arithmetic that returns HRESULTs. Module start-up
 * and shutdown run through Initialize, DomainUnload and Cleanup. These keep a failure message in a
 * GCHandle and count default-domain users so that only the last one uninitializes. Exit callbacks
 * are appended to an EncodePointer-protected array by _atexit_helper, under a reference-counted
 * Monitor lock. Pointer slots are read and written as 4-byte ints throughout, so every layout
 * offset here assumes 4-byte pointers.
 */
using ATL;
using ATL.ATLImplementationDetails;
using b;
using Bti;
using msclr.interop;
using msclr.interop.details;
using PAWPosting;
using Sage.Zenvato.Common;
using std;
using u;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
internal partial class Module1
{
	/// <summary>
	/// Set back to Progress.NotStarted by ResetNativeProgress. FixedAddressValueType keeps each of
	/// these statics at one address, so native code holding a pointer to it stays valid.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress nativeProgress;

	/// <summary>
	/// Guard used by DomainUnload: Interlocked.Exchange sets it to 1, and only the caller that saw
	/// 0 runs the unload path. ResetUninitializeStarted clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitializeStarted;

	[FixedAddressValueType]
	internal static Progress vtablesProgress;

	/// <summary>
	/// DomainUnload does nothing while this is 0. ResetInitialized sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int isInitialized;

	[FixedAddressValueType]
	internal static Progress perAppDomainProgress;

	[FixedAddressValueType]
	internal static bool startupFlag;

	[FixedAddressValueType]
	internal static Progress perProcessProgress;

	/// <summary>
	/// End cursor of the app-domain exit list, stored in EncodePointer form. It equals the begin
	/// cursor while the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw form of the GCHandle that GetLockObjectHandle rebuilds with GCHandle.FromIntPtr. Null
	/// means no handle exists yet.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	/// <summary>
	/// Number of InitializeLock/AddLockRef calls not yet matched by ReleaseLock/RemoveLockRef.
	/// FreeLockHandle runs when the count drops back to zero.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static int lockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list, counted in entries rather than bytes.
	/// _initatexit_app_domain starts it at 32.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Begin cursor of the app-domain exit list, stored encoded. Decode it with DecodePointer
	/// before any arithmetic.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// The managed name differs from the exported name given in EntryPoint. Strings would marshal
	/// as Unicode, and the native last-error value is captured after the call.
	/// </summary>
	[DllImport("OLBankBillPay.DLL", EntryPoint = "PurgeAllRecordsForGLAccount", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
	public static extern void PurgeAllRecordsForGLAccountInternal(int zenvatoAccountNumber);

	/// <summary>
	/// Used with EncodePointer by _atexit_helper so the exit-list cursors are never kept in plain
	/// form between calls.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Wraps the exit-list cursors before they are written back to their static slots.
	/// DecodePointer must be applied before they are used again.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* EncodePointer(void* _Ptr);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ReleaseNativeString(sbyte* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxQueryExceptionSize();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// ThisCall means p0 is passed as the native object instance, so p0 must point at a live native
	/// object.
	/// </summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ep* CopyException(eo* p0, ep* p1, int p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyBridgeInterface(CPAWPostingBridgeInterface* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ExceptionsEqual(eo* p0, eo* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteArray(void* p0, uint p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyPawRecentFileList(CPawRecentFileList* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyRecentFileList(CRecentFileList* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* NewArray(uint p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0, uint p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteArray(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern gk* ConstructString(gk* p0, gk* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyString(gk* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern gk* InitString(gk* p0, gk* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyLineItemRecord(LineItemRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyJournalRecord(CJournalRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _RealDeAllocate(void* p0);

	/// <summary>
	/// Called with a this pointer into a caller-owned block, as AllocateJournalRecords does for
	/// each record slot. It builds the record in place and does not allocate.
	/// </summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CJournalRecord* ConstructJournalRecord(CJournalRecord* p0, JournalTypes p1, JournalTypesEx p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _RealAllocate(uint p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ushort GetErrorCode(BtrvFile* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte GetFileEqual(BtrvFile* p0, ushort p1, uint p2, void* p3, short p4);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte ReCostItem(BtrvFile* p0, BtrvFile* p1, BtrvFile* p2, BtrvFile* p3, LineItemRecord* p4, DatesType p5, PostAccountHandler* p6);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte InsertBlankDailyRec(BtrvFile* p0, LineItemRecord* p1, uint p2, DatesType p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern byte AdjustAvgCostForDay(BtrvFile* p0, LineItemRecord* p1, DatesType p2, PostAccountHandler* p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern byte UpdateInvTagRecsFromJournal(BtrvFile* p0, CJournalRecord* p1, int p2, int p3, int p4, short p5, PostAccountHandler* p6, byte p7);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetFileEqual(JrnlDBFilesType* p0, ushort p1, CJournalRecord* p2, short p3);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte UnCostItem(BtrvFile* p0, BtrvFile* p1, TypesOfCost p2, int p3, DatesType p4);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CloseJrnlFile(JrnlDBFilesType* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte RealCloseFile(BtrvFile** p0, sbyte* p1, int p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int OpenJournalFile(JrnlDBFilesType* p0, ushort p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int OpenRecptTagFile(BtrvFile** p0, ushort p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int OpenInvTagFile(BtrvFile** p0, BtrvFile** p1, ushort p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int OpenItemFile(BtrvFile** p0, ushort p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern LineItemRecord* ConstructLineItemRecord(LineItemRecord* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void DestroyTaxCompanyEntry(CTaxCompanyFile.structTaxCompanyEntry* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CTaxCompanyFile.structTaxCompanyEntry* CopyTaxCompanyEntry(CTaxCompanyFile.structTaxCompanyEntry* p0, CTaxCompanyFile.structTaxCompanyEntry* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern ulong ReadNativeCounter();

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void AssignGUID(_GUID* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern DBEngineTypes GetDefaultDatabaseEngineType();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern Engine* GetDatabaseEngine(DBEngineTypes p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CNotificationManager* GetNotificationManager(Engine* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CTaxCompanyFile.structTaxCompanyEntry* ConstructTaxCompanyEntry(CTaxCompanyFile.structTaxCompanyEntry* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern sbyte* sstrcpy(sbyte* p0, sbyte* p1, int p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ClearCustomerRecord(CustomerRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern gk* ConstructString(gk* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern IAtlStringMgr* AfxGetStringManager();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern hx* ConstructStringWithManager(hx* p0, IAtlStringMgr* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern byte EndTrx();

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte BeginTrx(sbyte* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern byte AbortTrx();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CommitTransaction(Transaction* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void DestroyTransaction(Transaction* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern Transaction* ConstructTransaction(Transaction* p0, Engine* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte GetGeneralDataPtr(BtrvFile* p0, GeneralDataType** p1, ModuleType p2, ushort p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern sbyte* GetStringBuffer(hx* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyManagedString(hx* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern void vInvAlarm(LineItemRecord* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern byte GetLineItemRecByRecordNumber(int p0, LineItemRecord* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern void vVendAlarm(VendorRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ClearVendorRecord(VendorRecord* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern BtrvFile* GetVendorFile();

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyVendorRecord(VendorRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern VendorRecord* ConstructVendorRecord(VendorRecord* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern void vCustAlarm(CustomerRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyCustomerRecord(CustomerRecord* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern BtrvFile* GetCustomerFile();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern CustomerRecord* ConstructCustomerRecord(CustomerRecord* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte WrtGeneralDataPtrNoClose(BtrvFile* p0, GeneralDataType* p1, byte p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern GLdataType* GetGLData(GeneralDataType* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte GetGeneralDataPtrNoOpen(BtrvFile* p0, GeneralDataType** p1, ModuleType p2, ushort p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern byte RealOpenBFileOwner(BtrvFile** p0, sbyte* p1, ushort p2, ushort p3, sbyte* p4, sbyte* p5, int p6);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern short PostAccount(PostAccountHandler* p0, BtrvFile* p1, byte* p2, byte p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int OpenChartFile(BtrvFile** p0, ushort p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern void AddAccountAmount(PostAccountHandler* p0, int p1, int p2, eo* p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern PostAccountHandler* ConstructPostAccountHandler(PostAccountHandler* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern eo* ConstructAmountFromDecimal(eo* p0, tagDEC* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsZeroAmount(eo* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CompareStrNoCase(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int MyLoadString(uint p0, CFixedStringParamRef* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void ReleaseThreadData(ThreadData* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int GetNewOwner(CFixedStringParamRef* p0, sbyte* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte SetFullDir(CPathNameString* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HINSTANCE__* LoadLibraryA(sbyte* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyThreadData(ThreadData* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ThreadData* ConstructThreadData(ThreadData* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* TlsGetValue(uint p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte PostAllJournals(HWND__* p0, byte p1, byte p2, byte p3);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int FreeLibrary(HINSTANCE__* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern byte ReadOptions();

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern gk* ConstructString(gk* p0, sbyte* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern AFX_MODULE_STATE* AfxGetModuleState();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern uint SSCE_SetOption(short p0, uint p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern short SSCE_GetSid();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern short SSCE_SetKey(uint p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern short SSCE_SetRegTreeName(sbyte* p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CAtlComModule* ConstructAtlComModule(CAtlComModule* p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void TermAtlComModule(CAtlComModule* p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyAtlComModule(CAtlComModule* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern _Cvtvec* GetCvtvec(_Locinfo* p0, _Cvtvec* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern sbyte* GetLocaleDays(_Locinfo* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetLocaleMonths(_Locinfo* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern ushort* GetLocaleWideDays(_Locinfo* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern ushort* GetLocaleWideMonths(_Locinfo* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern gk* InitString(gk* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern void VariantInit(tagVARIANT* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* GetProcessHeap();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void free(void* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* LocalFree(void* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int HeapDestroy(void* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SysFreeString(char* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* HeapAlloc(void* p0, uint p1, uint p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void RaiseException(uint p0, uint p1, uint p2, uint* p3);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern void* HeapReAlloc(void* p0, uint p1, void* p2, uint p3);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint SysStringByteLen(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern void AfxThrowOleException(int p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern uint GetLastError();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrDestroy(void* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint HeapSize(void* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void ThrowBadAlloc();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern void _com_issue_error(int p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern void* CoTaskMemAlloc(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int HeapFree(void* p0, uint p1, void* p2);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* calloc(uint p0, uint p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _Mbrtowc(char* p0, sbyte* p1, uint p2, _Mbstatet* p3, _Cvtvec* p4);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void DeleteException(CException* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal unsafe static extern void* _getFiberPtrId();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void abort();

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void** __current_exception_context();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void** __current_exception();

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(NativeImage)]
	internal static extern void _Init_thread_unlock();

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	/// <summary>
	/// Copies the base part first with CopyRecentFileList, then the two extra ints at words 8 and
	/// 9. Because the base copy copy-constructs its strings into self, self must not hold live
	/// strings beforehand.
	/// </summary>
	internal unsafe static CPawRecentFileList* CopyPawRecentFileList(CPawRecentFileList* self, CPawRecentFileList* other)
	{
		CopyRecentFileList((CRecentFileList*)(void*)self, (CRecentFileList*)(void*)other);
		((int*)self)[8] = ((int*)other)[8];
		((int*)self)[9] = ((int*)other)[9];
		return self;
	}

	/// <summary>
	/// Words 1, 2, 5 and 6 are copied as plain values. Words 3, 4 and 7 are copy-constructed with
	/// ConstructString so each string gets its own native copy rather than a shared pointer. Word 0
	/// is not touched.
	/// </summary>
	internal unsafe static CRecentFileList* CopyRecentFileList(CRecentFileList* self, CRecentFileList* other)
	{
		((int*)self)[1] = ((int*)other)[1];
		((int*)self)[2] = ((int*)other)[2];
		ConstructString((gk*)((int*)self + 3), (gk*)((int*)other + 3));
		ConstructString((gk*)((int*)self + 4), (gk*)((int*)other + 4));
		((int*)self)[5] = ((int*)other)[5];
		((int*)self)[6] = ((int*)other)[6];
		ConstructString((gk*)((int*)self + 7), (gk*)((int*)other + 7));
		return self;
	}

	/// <summary>
	/// Bit 0 of flags chooses between destroying in place and also freeing the 40-byte block. For
	/// example, flags 1 destroys and frees, while flags 0 only destroys. The pointer is returned
	/// either way, so the caller must not use it after a freeing call.
	/// </summary>
	internal unsafe static void* DeletePawRecentFileList(CPawRecentFileList* self, uint flags)
	{
		DestroyPawRecentFileList(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 40u);
		}
		return self;
	}

	/// <summary>
	/// Passes the first int of the info as the registration key and the low 16 bits of the second
	/// int as its extra argument. For example, a second word of 0x10005 is sent as 5.
	/// </summary>
	internal unsafe static void RegisterCallbackInfo(DBCallbackInfo* self, CNotificationManager* NotifyMan)
	{
		RegisterNotification(NotifyMan, *(int*)self, (ushort)((int*)self)[1]);
	}

	/// <summary>
	/// Only the first int is needed to unregister, so the second word plays no part in removal.
	/// </summary>
	internal unsafe static void UnregisterCallbackInfo(DBCallbackInfo* self, CNotificationManager* NotifyMan)
	{
		UnregisterNotification(NotifyMan, *(int*)self);
	}

	/// <summary>
	/// A shallow copy of the two ints. The entry owns nothing that needs deep copying.
	/// </summary>
	internal unsafe static DBCallbackInfo* CopyCallbackInfo(DBCallbackInfo* self, DBCallbackInfo* other)
	{
		*(int*)self = *(int*)other;
		((int*)self)[1] = ((int*)other)[1];
		return self;
	}

	/// <summary>
	/// The nesting count in word 0 starts at 1, not 0, and the deque occupies the words that
	/// follow. GetNestingCount reads that first word back.
	/// </summary>
	internal unsafe static DBCallbackInfoList* ConstructCallbackInfoList(DBCallbackInfoList* self)
	{
		*(int*)self = 1;
		ConstructDeque((fg*)((int*)self + 1));
		return self;
	}

	internal unsafe static uint GetNestingCount(DBCallbackInfoList* self)
	{
		return (uint)(*(int*)self);
	}

	internal unsafe static void DestroyCallbackInfoList(DBCallbackInfoList* self)
	{
		DestroyDeque((fg*)((int*)self + 1));
	}

	/// <summary>
	/// Copy construction duplicates the nesting count and deep-copies the deque through
	/// ConstructDeque's two-argument overload.
	/// </summary>
	[SpecialName]
	internal unsafe static DBCallbackInfoList* ConstructCallbackInfoList(DBCallbackInfoList* self, DBCallbackInfoList* other)
	{
		*(int*)self = *(int*)other;
		ConstructDeque((fg*)((int*)self + 1), (fg*)((int*)other + 1));
		return self;
	}

	/// <summary>
	/// Copies the count, but moves the deque so its storage passes from other to self instead of
	/// being duplicated.
	/// </summary>
	internal unsafe static DBCallbackInfoList* MoveCallbackInfoList(DBCallbackInfoList* self, DBCallbackInfoList* other)
	{
		*(int*)self = *(int*)other;
		MoveConstructDeque((fg*)((int*)self + 1), (fg*)((int*)other + 1));
		return self;
	}

	/// <summary>
	/// Reads the shared static flag. The flag is global, so every DBCallback sees the same value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsCallbackEnabled()
	{
		return callbacksEnabled;
	}

	/// <summary>
	/// DBCallback has the same layout as DBCallbackInfoList: a count in word 0 starting at 1, then
	/// the deque. That shared layout is what lets AssignDBCallback and the nesting helpers cast
	/// between the two types.
	/// </summary>
	internal unsafe static DBCallback* ConstructDBCallback(DBCallback* self)
	{
		*(int*)self = 1;
		ConstructDeque((fg*)((int*)self + 1));
		return self;
	}

	internal unsafe static void DestroyDBCallback(DBCallback* self)
	{
		DestroyDeque((fg*)((int*)self + 1));
	}

	[SpecialName]
	internal unsafe static DBCallback* ConstructDBCallback(DBCallback* self, DBCallback* other)
	{
		*(int*)self = *(int*)other;
		ConstructDeque((fg*)((int*)self + 1), (fg*)((int*)other + 1));
		return self;
	}

	internal unsafe static DBCallback* MoveDBCallback(DBCallback* self, DBCallback* other)
	{
		*(int*)self = *(int*)other;
		MoveConstructDeque((fg*)((int*)self + 1), (fg*)((int*)other + 1));
		return self;
	}

	/// <summary>
	/// Assignment is delegated to the list version by reinterpreting both pointers. This only works
	/// while the two types share a layout.
	/// </summary>
	internal unsafe static DBCallback* AssignDBCallback(DBCallback* self, DBCallback* other)
	{
		AssignCallbackInfoList((DBCallbackInfoList*)self, (DBCallbackInfoList*)other);
		return self;
	}

	internal unsafe static DBCallback* MoveAssignDBCallback(DBCallback* self, DBCallback* other)
	{
		MoveAssignCallbackInfoList((DBCallbackInfoList*)self, (DBCallbackInfoList*)other);
		return self;
	}

	/// <summary>
	/// Copies words 1 and 2 and leaves word 0 of self as it was.
	/// </summary>
	internal unsafe static CPAWPostingBridgeInterface* CopyBridgeInterface(CPAWPostingBridgeInterface* self, CPAWPostingBridgeInterface* other)
	{
		((int*)self)[1] = ((int*)other)[1];
		((int*)self)[2] = ((int*)other)[2];
		return self;
	}

	/// <summary>
	/// Same scalar-delete pattern as the other Delete* helpers: destroy, then free 12 bytes only
	/// when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DeleteBridgeInterface(CPAWPostingBridgeInterface* self, uint flags)
	{
		DestroyBridgeInterface(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 12u);
		}
		return self;
	}

	/// <summary>
	/// The type carries no copied state; copy and move both just return self.
	/// </summary>
	internal unsafe static CollectDataInterop* CopyCollectDataInterop(CollectDataInterop* self, CollectDataInterop* other)
	{
		return self;
	}

	internal unsafe static CollectDataInterop* MoveCollectDataInterop(CollectDataInterop* self, CollectDataInterop* other)
	{
		return self;
	}

	/// <summary>
	/// Forwards to the helper with false as the third argument, so callers of this wrapper cannot
	/// set that argument.
	/// </summary>
	internal static void CollectPayrollTransactionData(int PostOrder, int status, [MarshalAs(UnmanagedType.U1)] bool needsToken)
	{
		CollectDataInteropHelper.CollectPayrollTransactionData(PostOrder, status, false, needsToken);
	}

	internal static void StartPayrollCollectDataSession()
	{
		CollectDataInteropHelper.StartPayrollCollectDataSession();
	}

	internal static void EndPayrollCollectDataSession()
	{
		CollectDataInteropHelper.EndPayrollCollectDataSession();
	}

	internal unsafe static sbyte* AsCharPointer(ep* self)
	{
		return (sbyte*)self;
	}

	/// <summary>
	/// Hands the buffer to the caller and zeroes the slot. After that, freeing the buffer is the
	/// caller's job and DestroyCharBuffer gets a null slot.
	/// </summary>
	internal unsafe static sbyte* ReleaseBuffer(eq* self)
	{
		sbyte* value = *(sbyte**)self;
		*(int*)self = 0;
		return value;
	}

	internal unsafe static sbyte* GetBuffer(eq* self)
	{
		return *(sbyte**)self;
	}

	internal unsafe static void DestroyCharBuffer(eq* self)
	{
		DeleteArray(*(void**)self);
	}

	/// <summary>
	/// Allocates _size bytes with NewArray and stores the pointer in word 0. DestroyCharBuffer
	/// releases it with DeleteArray, so the two must be paired.
	/// </summary>
	internal unsafe static eq* ConstructCharBuffer(eq* self, uint _size)
	{
		sbyte* ptr = (sbyte*)NewArray(_size);
		*(sbyte**)self = ptr;
		return self;
	}

	/// <summary>
	/// Word 0 first holds 0 and word 1 holds the allocator. Then an 8-byte proxy is allocated,
	/// pointed back at _Mycont with its second word cleared, and its address copied into the
	/// container's first word. This links container and proxy in both directions.
	/// </summary>
	internal unsafe static fk* ConstructContainerProxyPtr(fk* self, fl* _Al_, _Container_base12* _Mycont)
	{
		*(int*)self = 0;
		*(fl**)((int*)self + 1) = _Al_;
		_Container_proxy* value = AllocateContainerProxy(_Al_, 1u);
		*(_Container_proxy**)self = value;
		*(_Container_base12**)value = _Mycont;
		((int*)value)[1] = 0;
		*(int*)_Mycont = *(int*)self;
		return self;
	}

	internal unsafe static _Basic_container_proxy_ptr12* ConstructBasicContainerProxyPtr(_Basic_container_proxy_ptr12* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static fn* GetDequeValue(fg* self)
	{
		return (fn*)self;
	}

	internal unsafe static fo* GetDequeAllocator(fg* self)
	{
		return (fo*)self;
	}

	internal unsafe static fo* GetDequeAllocatorConst(fg* self)
	{
		return (fo*)self;
	}

	/// <summary>
	/// The deque header holds the proxy in word 0, the map pointer in word 1, the map size in word
	/// 2, the start offset in word 3 and the element count in word 4. The end offset is start plus
	/// count; for example, start 3 with 4 elements gives 7.
	/// </summary>
	internal unsafe static em* DequeEnd(fg* self, em* iterator)
	{
		uint offset = (uint)(*(int*)((int*)self + 3) + *(int*)((int*)self + 4));
		*(fg**)iterator = self;
		*(int*)((int*)iterator + 1) = (int)offset;
		return iterator;
	}

	internal unsafe static em* DequeBegin(fg* self, em* iterator)
	{
		uint offset = (uint)(*(int*)((int*)self + 3));
		*(fg**)iterator = self;
		*(int*)((int*)iterator + 1) = (int)offset;
		return iterator;
	}

	/// <summary>
	/// Clears self's storage before taking _Right's. Reversing the order would free what was just
	/// taken.
	/// </summary>
	internal unsafe static void MoveAssignEqual(fg* self, fg* _Right, _Equal_allocators tag)
	{
		TidyDeque(self);
		TakeDequeContents(self, _Right);
	}

	internal unsafe static fo* CopyAllocator(fo* self, fo* _Al)
	{
		return self;
	}

	internal unsafe static em* ConstructConstIterator(em* self, uint _Off, _Container_base12* _Pdeque)
	{
		*(_Container_base12**)self = _Pdeque;
		*(int*)((int*)self + 1) = (int)_Off;
		return self;
	}

	internal unsafe static _Container_proxy* AllocateContainerProxy(fl* self, uint _Count)
	{
		uint byteCount;
		void* memory;
		// 536870911 is the largest count whose 8-byte size still fits in 32 bits. Anything larger
		// goes to ThrowBadArrayNewLength() before the multiplication can wrap.
		if (_Count > 536870911u)
		{
			ThrowBadArrayNewLength();
		}
		byteCount = _Count * 8u;
		// Blocks of 4096 bytes or more take the padded, 32-byte-aligned path. Smaller non-zero
		// blocks use plain @new, and a count of zero yields null without allocating.
		if (byteCount >= 4096u)
		{
			memory = AllocateAligned(byteCount);
		}
		else if (byteCount != 0u)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}
		return (_Container_proxy*)memory;
	}

	internal unsafe static fo* GetPairAllocator(fs* self)
	{
		return (fo*)self;
	}

	internal unsafe static fo* GetPairAllocatorConst(fs* self)
	{
		return (fo*)self;
	}

	/// <summary>
	/// GetSizeRef, GetOffsetRef, GetMapSizeRef and GetMapRef return addresses of words 4, 3, 2 and
	/// 1 of the deque header, so writing through them changes the deque directly.
	/// </summary>
	internal unsafe static uint* GetSizeRef(fg* self)
	{
		return (uint*)((int*)self + 4);
	}

	internal unsafe static uint* GetOffsetRef(fg* self)
	{
		return (uint*)((int*)self + 3);
	}

	internal unsafe static uint* GetMapSizeRef(fg* self)
	{
		return (uint*)((int*)self + 2);
	}

	internal unsafe static DBCallbackInfo*** GetMapRef(fg* self)
	{
		return (DBCallbackInfo***)((int*)self + 1);
	}

	internal unsafe static fn* GetDequeValueConst(fg* self)
	{
		return (fn*)self;
	}

	internal unsafe static void OrphanAll(fg* self)
	{
	}

	/// <summary>
	/// Empty means the count in word 4 is zero, whatever the start offset is.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDequeEmpty(fg* self)
	{
		int value;
		if (*(int*)((int*)self + 4) == 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	internal unsafe static uint* GetSizeRefConst(fg* self)
	{
		return (uint*)((int*)self + 4);
	}

	internal unsafe static uint* GetOffsetRefConst(fg* self)
	{
		return (uint*)((int*)self + 3);
	}

	/// <summary>
	/// Each map block holds two elements, so halving the offset gives the block number. The mask
	/// with map size minus one wraps it round the circular map, and acts as a modulo only when the
	/// map size is a power of two. For example, offset 5 with map size 8 gives 2 &amp; 7 = 2.
	/// </summary>
	internal unsafe static uint GetBlockIndex(fg* self, uint _Off)
	{
		return _Off / 2u & (uint)(*(int*)((int*)self + 2) - 1);
	}

	/// <summary>
	/// Same calculation as GetBlockIndex, reading the map size from word 2 of the value struct
	/// instead of the deque.
	/// </summary>
	internal unsafe static uint GetBlockIndexFromValue(fn* self, uint _Off)
	{
		return _Off / 2u & (uint)(*(int*)((int*)self + 2) - 1);
	}

	internal unsafe static fg* MoveDeque(fg* _Val)
	{
		return _Val;
	}

	internal unsafe static fl* ConvertAllocator(fl* self, fo* allocator)
	{
		return self;
	}

	/// <summary>
	/// Returns the old proxy pointer and stores the new one in its place, copying the pointer as a
	/// 4-byte int.
	/// </summary>
	internal unsafe static _Container_proxy* ExchangeProxy(_Container_proxy** _Val, void** _New_val)
	{
		_Container_proxy* value = *_Val;
		*(int*)_Val = *(int*)_New_val;
		return value;
	}

	internal unsafe static fg* ForwardDeque(fg* _Val)
	{
		return _Val;
	}

	internal unsafe static fo* ForwardAllocator(fo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes all five header words: proxy, map, map size, offset and count. The allocator argument
	/// holds no state, so nothing is taken from it.
	/// </summary>
	internal unsafe static fs* ConstructPairWithAllocator(fs* self, _One_then_variadic_args_t tag, fo* _Val1)
	{
		*(int*)self = 0;
		*(int*)((int*)self + 1) = 0;
		*(int*)((int*)self + 2) = 0;
		*(int*)((int*)self + 3) = 0;
		*(int*)((int*)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Allocates one 8-byte proxy, points it at this container with its second word cleared, and
	/// stores it in the container's first word. The back-link is written twice; the result is the
	/// same either way.
	/// </summary>
	internal unsafe static void AllocateProxy(_Container_base12* self, fl* _Al)
	{
		_Container_proxy* value = AllocateContainerProxy(_Al, 1u);
		*(_Container_base12**)value = self;
		*(int*)((int*)value + 1) = 0;
		*(_Container_proxy**)self = value;
		*(_Container_base12**)value = self;
	}

	internal unsafe static void PushBack(fg* self, DBCallbackInfo* value)
	{
		PushBackCallbackInfo(self, value);
	}

	internal unsafe static fs* ConstructPairDefault(fs* self, _Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((int*)self + 1) = 0;
		*(int*)((int*)self + 2) = 0;
		*(int*)((int*)self + 3) = 0;
		*(int*)((int*)self + 4) = 0;
		return self;
	}

	internal unsafe static _Container_proxy* UnfancyProxy(_Container_proxy* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static _Container_base12* ForwardContainer(_Container_base12* _Val)
	{
		return _Val;
	}

	internal unsafe static void ConstructProxyAt(_Container_proxy* _Obj, _Container_base12** _Val2)
	{
		_Container_proxy* ptr = _Obj;
		_Container_base12* container = *_Val2;
		*(_Container_base12**)ptr = container;
		*(int*)((int*)ptr + 1) = 0;
	}

	internal unsafe static ft* ConvertMapAllocator(ft* self, fo* allocator)
	{
		return self;
	}

	internal unsafe static void DestroyCallbackInfoPointer(DBCallbackInfo** _Obj)
	{
	}

	internal unsafe static fn* ForwardDequeValue(fn* _Val)
	{
		return _Val;
	}

	internal unsafe static void SwapAllocator(fo* _Left, fo* _Right)
	{
	}

	internal unsafe static em* ForwardIterator(em* _It)
	{
		return _It;
	}

	internal unsafe static void PropagateAllocator(fo* _Left, fo* _Right)
	{
	}

	/// <summary>
	/// Returns the byte size of _Count 8-byte elements. 536870911 is the largest count whose
	/// product still fits in 32 bits; anything above it goes to ThrowBadArrayNewLength instead of
	/// wrapping.
	/// </summary>
	internal static uint GetByteSize8(uint _Count)
	{
		if (_Count > 536870911u)
		{
			ThrowBadArrayNewLength();
		}
		return _Count * 8u;
	}

	internal unsafe static DBCallbackInfo* UnfancyCallbackInfo(DBCallbackInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void DestroyAllocatedCallbackInfo(fo* allocator, DBCallbackInfo* _Ptr)
	{
	}

	/// <summary>
	/// Iterators carry an absolute offset in word 1, so their distance is a plain subtraction, e.g.
	/// 9 - 4 = 5. This only means something for iterators into the same deque.
	/// </summary>
	internal unsafe static int IteratorDifference(fy* self, em* _Right)
	{
		return *(int*)((int*)self + 1) - *(int*)((int*)_Right + 1);
	}

	internal unsafe static fy* IncrementIterator(fy* self)
	{
		*(int*)((int*)self + 1) = *(int*)((int*)self + 1) + 1;
		return self;
	}

	internal unsafe static DBCallbackInfo* DereferenceIterator(fy* self)
	{
		return DereferenceConstIterator((em*)self);
	}

	/// <summary>
	/// A non-zero first word marks a deque that still needs cleaning up. Zeroing that word
	/// beforehand is how a caller keeps the guard from tidying it.
	/// </summary>
	internal unsafe static void DestroyDequeGuard(fz* self)
	{
		if (*(int*)self != 0)
		{
			TidyDeque(*(fg**)self);
		}
	}

	/// <summary>
	/// Compares only the offsets in word 1, not the owning container, so iterators over different
	/// deques with equal offsets count as equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorsDiffer(em* self, em* _Right)
	{
		int equal;
		int differ;
		if (*(int*)((int*)self + 1) == *(int*)((int*)_Right + 1))
		{
			equal = 1;
		}
		else
		{
			equal = 0;
		}
		if ((byte)equal == 0)
		{
			differ = 1;
		}
		else
		{
			differ = 0;
		}
		return (byte)differ != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorsEqual(em* self, em* _Right)
	{
		int value;
		if (*(int*)((int*)self + 1) == *(int*)((int*)_Right + 1))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	internal unsafe static em* IncrementConstIterator(em* self)
	{
		*(int*)((int*)self + 1) = *(int*)((int*)self + 1) + 1;
		return self;
	}

	/// <summary>
	/// Pops from the back one element at a time, _Count times. A count of zero pops nothing.
	/// </summary>
	internal unsafe static void RepeatPop(fg* self, uint _Count)
	{
		while (0u < _Count)
		{
			PopBackCallbackInfo(self);
			_Count--;
		}
	}

	internal unsafe static fy* DequeEnd(fg* self, fy* iterator)
	{
		uint offset = (uint)(*(int*)((int*)self + 3) + *(int*)((int*)self + 4));
		*(fg**)iterator = self;
		*(int*)((int*)iterator + 1) = (int)offset;
		return iterator;
	}

	internal unsafe static fy* DequeBegin(fg* self, fy* iterator)
	{
		uint offset = (uint)(*(int*)((int*)self + 3));
		*(fg**)iterator = self;
		*(int*)((int*)iterator + 1) = (int)offset;
		return iterator;
	}

	internal unsafe static fn* ConstructDequeValue(fn* self)
	{
		*(int*)self = 0;
		*(int*)((int*)self + 1) = 0;
		*(int*)((int*)self + 2) = 0;
		*(int*)((int*)self + 3) = 0;
		*(int*)((int*)self + 4) = 0;
		return self;
	}

	internal unsafe static fo* ConstructAllocator(fo* self)
	{
		return self;
	}

	internal unsafe static fy* ConstructIterator(fy* self, uint _Voff, _Container_base12* _Pdeque)
	{
		*(_Container_base12**)self = _Pdeque;
		*(int*)((int*)self + 1) = (int)_Voff;
		return self;
	}

	internal unsafe static _Container_base12* ConstructContainerBase(_Container_base12* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static int ConstIteratorDifference(em* self, em* _Right)
	{
		return *(int*)((int*)self + 1) - *(int*)((int*)_Right + 1);
	}

	internal unsafe static fo* ForwardAllocatorArg(fo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static DBCallbackInfo* ForwardCallbackInfo(DBCallbackInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static _Container_proxy* ForwardProxy(_Container_proxy* _Val)
	{
		return _Val;
	}

	internal unsafe static void* ProxyAddress(_Container_proxy* _It)
	{
		return _It;
	}

	internal unsafe static _Container_base12** ForwardContainerPointer(_Container_base12** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void VerifyRange(em* _First, em* _Last)
	{
	}

	internal unsafe static fn* MoveDequeValue(fn* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same size rules as AllocateContainerProxy, for 8-byte callback-info entries.
	/// MaxCallbackInfoCount reports the same 536870911 ceiling.
	/// </summary>
	internal unsafe static DBCallbackInfo* AllocateCallbackInfos(fo* self, uint _Count)
	{
		uint byteCount;
		void* memory;
		if (_Count > 536870911u)
		{
			ThrowBadArrayNewLength();
		}
		byteCount = _Count * 8u;
		if (byteCount >= 4096u)
		{
			memory = AllocateAligned(byteCount);
		}
		else if (byteCount != 0u)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}
		return (DBCallbackInfo*)memory;
	}

	/// <summary>
	/// The map holds 4-byte pointers, so the ceiling is 1073741823 entries and the byte size is the
	/// count times 4. For example, 1024 entries need 4096 bytes and go through the aligned path.
	/// </summary>
	internal unsafe static DBCallbackInfo** AllocateCallbackInfoPointers(ft* self, uint _Count)
	{
		uint byteCount;
		void* memory;
		if (_Count > 1073741823u)
		{
			ThrowBadArrayNewLength();
		}
		byteCount = _Count * 4u;
		if (byteCount >= 4096u)
		{
			memory = AllocateAligned(byteCount);
		}
		else if (byteCount != 0u)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}
		return (DBCallbackInfo**)memory;
	}

	internal unsafe static uint MaxCallbackInfoCount(fo* allocator)
	{
		return 536870911u;
	}

	internal unsafe static DBCallbackInfo** CopyPointerRange(DBCallbackInfo** _First, DBCallbackInfo** _Last, DBCallbackInfo** _Dest)
	{
		_Dest = CopyMemmoveRange(_First, _Last, _Dest);
		return _Dest;
	}

	internal unsafe static DBCallbackInfo** GetPointer(DBCallbackInfo*** _It)
	{
		return *_It;
	}

	/// <summary>
	/// Divides the byte gap by 4, the pointer size, to get an element count. For example, a gap of
	/// 20 bytes is 5 pointers.
	/// </summary>
	internal unsafe static int PointerDistance(DBCallbackInfo*** _First, DBCallbackInfo*** _Last)
	{
		return *(int*)_Last - *(int*)_First >> 2;
	}

	internal unsafe static DBCallbackInfo** GetPointerAt(DBCallbackInfo*** _It, int _Off)
	{
		return *_It;
	}

	/// <summary>
	/// Advances by _Count pointers, _Count times 4 bytes, to find the end of the range.
	/// </summary>
	internal unsafe static DBCallbackInfo** GetRangeEnd(DBCallbackInfo** _UFirst, uint _Count)
	{
		return GetUnwrappedRange(_UFirst, (DBCallbackInfo**)((byte*)_UFirst + (int)(_Count * 4)));
	}

	internal unsafe static void VerifyPointerRange(DBCallbackInfo** _First, DBCallbackInfo** _Last)
	{
	}

	internal unsafe static void* CallbackInfoAddress(DBCallbackInfo* _It)
	{
		return _It;
	}

	internal unsafe static void VerifyMapRange(DBCallbackInfo*** _First, DBCallbackInfo*** _Last)
	{
	}

	internal unsafe static DBCallbackInfo** CopyMemmoveRange(DBCallbackInfo** _First, DBCallbackInfo** _Last, DBCallbackInfo** _Dest)
	{
		return CopyMemmove(_First, _Last, _Dest);
	}

	internal unsafe static void SeekWrapped(DBCallbackInfo*** _It, DBCallbackInfo*** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	internal unsafe static DBCallbackInfo** UnwrapPointer(DBCallbackInfo*** _Val)
	{
		return *_Val;
	}

	/// <summary>
	/// Sets the start equal to the current end so the backout no longer covers the constructed
	/// elements, then returns that end. Without this call, the constructed range would be left to
	/// the backout.
	/// </summary>
	internal unsafe static DBCallbackInfo** ReleaseBackout(gc* self)
	{
		*(int*)self = *(int*)((int*)self + 1);
		return *(DBCallbackInfo***)((int*)self + 1);
	}

	internal unsafe static void DestroyBackout(gc* self)
	{
	}

	/// <summary>
	/// Start and end both begin at _Dest, so the backout covers nothing until EmplaceBackout
	/// advances the end.
	/// </summary>
	internal unsafe static gc* ConstructBackout(gc* self, DBCallbackInfo** _Dest)
	{
		*(DBCallbackInfo***)self = _Dest;
		*(DBCallbackInfo***)((int*)self + 1) = _Dest;
		return self;
	}

	/// <summary>
	/// Uses memmove rather than a forward copy, so overlapping source and destination are handled.
	/// Returns the position just past the copied bytes; for example, copying 3 pointers moves 12
	/// bytes and returns _Dest plus 12.
	/// </summary>
	internal unsafe static DBCallbackInfo** CopyMemmove(DBCallbackInfo** _First, DBCallbackInfo** _Last, DBCallbackInfo** _Dest)
	{
		uint byteCount;
		sbyte* dest;
		sbyte* first;
		sbyte* last;
		first = (sbyte*)_First;
		last = (sbyte*)_Last;
		dest = (sbyte*)_Dest;
		byteCount = (uint)(int)(last - first);
		memmove(dest, first, byteCount);
		return (DBCallbackInfo**)(dest + (int)byteCount);
	}

	/// <summary>
	/// Stores the pointer at the current end, then moves the end forward by 4 bytes so a later
	/// release or cleanup knows how many slots were filled.
	/// </summary>
	internal unsafe static void EmplaceBackout(gc* self, DBCallbackInfo** _Val)
	{
		DBCallbackInfo** ptr = *(DBCallbackInfo***)((int*)self + 1);
		*(int*)ptr = *(int*)_Val;
		*(int*)((int*)self + 1) = *(int*)((int*)self + 1) + 4;
	}

	internal unsafe static DBCallbackInfo*** ForwardMap(DBCallbackInfo*** _Arg)
	{
		return _Arg;
	}

	internal unsafe static DBCallbackInfo** ForwardPointer(DBCallbackInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructPointer(DBCallbackInfo** _Obj, DBCallbackInfo** _Val2)
	{
		*(int*)_Obj = *(int*)_Val2;
	}

	internal unsafe static DBCallbackInfo** MovePointer(DBCallbackInfo** _Val)
	{
		return _Val;
	}

	internal unsafe static void* PointerAddress(DBCallbackInfo** _It)
	{
		return _It;
	}

	/// <summary>
	/// 1073741823 is the largest count whose 4-byte size fits in 32 bits. Larger counts raise
	/// ThrowBadArrayNewLength before the multiplication can wrap.
	/// </summary>
	internal static uint GetByteSize4(uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadArrayNewLength();
		}
		return _Count * 4u;
	}

	internal static int MaxIntValue()
	{
		return int.MaxValue;
	}

	/// <summary>
	/// Compares the pointed-to values as unsigned and returns the right pointer only when its value
	/// is strictly smaller, so a tie returns _Left. MaxOf also returns _Left on a tie.
	/// </summary>
	internal unsafe static uint* MinOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if ((uint)(*(int*)_Right) < (uint)(*(int*)_Left))
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}
		return result;
	}

	internal unsafe static _Container_proxy* ConstructProxy(_Container_proxy* self, _Container_base12* _Mycont_)
	{
		*(_Container_base12**)self = _Mycont_;
		*(int*)((int*)self + 1) = 0;
		return self;
	}

	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	internal unsafe static void DestroyContainerBase(_Container_base12* self)
	{
	}

	/// <summary>
	/// Over-allocates by 35 bytes, rounds up to a 32-byte boundary, and stores the raw pointer just
	/// below the aligned address. AdjustAlignedPointer relies on that stored pointer to recover the
	/// raw block when freeing.
	/// </summary>
	internal unsafe static void* AllocateAligned(uint _Bytes)
	{
		void* raw;
		void* ptr;
		uint paddedBytes = _Bytes + 35;
		// If adding 35 wraps past uint.MaxValue the sum comes out no larger than _Bytes, which
		// signals an oversize request.
		if (paddedBytes <= _Bytes)
		{
			ThrowBadArrayNewLength();
		}
		raw = @new(paddedBytes);
		if (raw == null)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		// Adding 35 then masking the low five bits leaves at least 4 bytes for the saved pointer.
		// For example, raw 0x1004 becomes 0x1027, masked to 0x1020, a gap of 28 bytes.
		ptr = (void*)(((nint)raw + 35) & ~(nint)31);
		*((void**)ptr - 1) = raw;
		return ptr;
	}

	internal unsafe static void* AllocateDefault(uint _Bytes)
	{
		return @new(_Bytes);
	}

	internal unsafe static void* Allocate(uint _Bytes)
	{
		void* result;
		if (_Bytes >= 4096u)
		{
			result = AllocateAligned(_Bytes);
		}
		else if (_Bytes != 0)
		{
			result = @new(_Bytes);
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal static int GetDefaultBlockSize()
	{
		return 256;
	}

	internal unsafe static void ReleaseContainerProxyPtr(_Basic_container_proxy_ptr12* self)
	{
		*(int*)self = 0;
	}

	internal unsafe static sbyte* GetNameBuffer(fj* self)
	{
		return (sbyte*)self;
	}

	/// <summary>
	/// Day goes in byte 0, month in byte 1 and year in the short at byte 2. Day and month are
	/// narrowed to sbyte, so values above 127 would wrap.
	/// </summary>
	internal unsafe static DatesType* ConstructDate(DatesType* self, int nMonth, int nDay, int nYear)
	{
		*(sbyte*)self = (sbyte)nDay;
		((sbyte*)self)[1] = (sbyte)nMonth;
		((short*)self)[1] = (short)nYear;
		return self;
	}

	/// <summary>
	/// Inverse of AllocateAligned. It adds back the 35 padding bytes to the size, reads the saved
	/// raw pointer from the slot just below the aligned address, and replaces *_Ptr with it. For
	/// example, aligned 0x1020 with saved 0x1004 gives a gap of 28 and yields 0x1004.
	/// </summary>
	internal unsafe static void AdjustAlignedPointer(void** _Ptr, uint* _Bytes)
	{
		*(int*)_Bytes = *(int*)_Bytes + 35;
		uint* _Ptr2 = *(uint**)_Ptr;
		uint rawPointer = (uint)(*(int*)((int*)_Ptr2 - 1));
		uint gap = (uint)(*(int*)_Ptr) - rawPointer;
		// AllocateAligned always leaves a gap from 4 to 35 bytes. Any other gap means the pointer
		// did not come from it, and the call does not return.
		if (gap < 4u || gap > 35u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		*(int*)_Ptr = (int)rawPointer;
	}

	/// <summary>
	/// The CPAWCriticalSection pointer is passed directly as the OS critical-section structure.
	/// ConstructCriticalSection must run before use and DestroyCriticalSection once afterwards.
	/// </summary>
	internal unsafe static void DestroyCriticalSection(CPAWCriticalSection* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	internal unsafe static CPAWCriticalSection* ConstructCriticalSection(CPAWCriticalSection* self)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return self;
	}

	/// <summary>
	/// True only for the stored item-type values 1 and 10.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStockItemType(TypesOfItems* itemType)
	{
		int value;
		if (*(int*)itemType != 1 && *(int*)itemType != 10)
		{
			value = 0;
		}
		else
		{
			value = 1;
		}
		return (byte)value != 0;
	}

	/// <summary>
	/// True only for the stored item-type values 3 and 11.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAssemblyItemType(TypesOfItems* itemType)
	{
		int value;
		if (*(int*)itemType != 3 && *(int*)itemType != 11)
		{
			value = 0;
		}
		else
		{
			value = 1;
		}
		return (byte)value != 0;
	}

	/// <summary>
	/// Accepts the stock values 1 and 10, the assembly values 3 and 11, and also 9.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInventoryItemType(TypesOfItems* itemType)
	{
		int value;
		if (*(int*)itemType == 3 || *(int*)itemType == 11 || *(int*)itemType == 1 || *(int*)itemType == 10 || *(int*)itemType == 9)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	/// <summary>
	/// Scalar-delete pattern for the 5088-byte line-item record: destroy, then free only when bit 0
	/// of flags is set.
	/// </summary>
	internal unsafe static void* DeleteLineItemRecord(LineItemRecord* self, uint flags)
	{
		DestroyLineItemRecord(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 5088u);
		}
		return self;
	}

	/// <summary>
	/// Allocates a block sized for one journal record. FreeJournalRecords must be used to release
	/// it, because it walks the count word placed before the records.
	/// </summary>
	internal unsafe static int AllocateJournalRecord(CJournalRecord** new_me)
	{
		return AllocateJournalRecords(new_me, 1);
	}

	internal unsafe static void FreeJournalRecords(CJournalRecord** delete_me)
	{
		DeleteJournalRecords(delete_me);
	}

	internal unsafe static int AllocateJournalRecords(CJournalRecord** new_me, int nCount)
	{
		// A request for zero records is turned into one, so a non-null result always holds at
		// least one constructed record.
		if (nCount == 0)
		{
			nCount++;
		}
		*new_me = (CJournalRecord*)_RealAllocate((uint)(nCount * 7121 + 4));
		int* ptr;
		// The block starts with a 4-byte count followed by 7121-byte records. The caller's pointer
		// is moved past the count, and each pass constructs the record at index *ptr and then
		// bumps the count. For 3 records the block is 3 * 7121 + 4 = 21367 bytes.
		if (*new_me != null)
		{
			ptr = (int*)*new_me;
			*new_me = (CJournalRecord*)(ptr + 1);
			do
			{
				// The record's address is worked out from the count word, so the count doubles as
				// the loop index and as the number of records built so far.
				CJournalRecord* ptr2 = (CJournalRecord*)((byte*)*new_me + *ptr * 7121);
				ConstructJournalRecord(ptr2, (JournalTypes)14, (JournalTypesEx)0);
				(*ptr)++;
			}
			while (*ptr < nCount);
		}
		// Returns 1 when the block was allocated and 0 when _RealAllocate returned null. In the
		// failure case nothing was constructed.
		int value;
		if (*new_me != null)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return value;
	}

	/// <summary>
	/// Handles a null argument or a null stored pointer by doing nothing. Otherwise it destroys
	/// records from the last index down to 0, releases the block from its count word, and nulls the
	/// caller's pointer.
	/// </summary>
	internal unsafe static void DeleteJournalRecords(CJournalRecord** delete_me)
	{
		if (delete_me != null && *delete_me != null)
		{
			// The count sits 4 bytes before the first record, where AllocateJournalRecords put it.
			int* countWord = (int*)*delete_me - 1;
			CJournalRecord* record;
			do
			{
				(*countWord)--;
				// Decrementing before the address is worked out turns the count of 3 into index 2
				// for the first record destroyed. Records are therefore destroyed in reverse order
				// of construction.
				record = (CJournalRecord*)((byte*)*delete_me + *countWord * 7121);
				DestroyJournalRecord(record);
			}
			while (*countWord != 0);
			// The free starts at the count word, the true start of the block, not at the first
			// record.
			_RealDeAllocate(countWord);
			*delete_me = null;
		}
	}

	/// <summary>
	/// Single 7121-byte record variant of the scalar-delete pattern. It must not be used on records
	/// from AllocateJournalRecords, which live inside one shared block.
	/// </summary>
	internal unsafe static void* DeleteJournalRecord(CJournalRecord* self, uint flags)
	{
		DestroyJournalRecord(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 7121u);
		}
		return self;
	}

	/// <summary>
	/// Leaves the three words zeroed; the second round of writes gives the same result as the
	/// first.
	/// </summary>
	internal unsafe static JrnlDBFilesType* ConstructJrnlDBFiles(JrnlDBFilesType* self)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		return self;
	}

	/// <summary>
	/// Zeroes the same three words the constructor sets.
	/// </summary>
	internal unsafe static void ClearJrnlDBFiles(JrnlDBFilesType* self)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
	}

	/// <summary>
	/// Clears all 17 int words of the set, words 0 to 16.
	/// </summary>
	internal unsafe static void ClearFileSet(FileSet* self)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		((int*)self)[3] = 0;
		((int*)self)[4] = 0;
		((int*)self)[5] = 0;
		((int*)self)[6] = 0;
		((int*)self)[7] = 0;
		((int*)self)[8] = 0;
		((int*)self)[9] = 0;
		((int*)self)[10] = 0;
		((int*)self)[11] = 0;
		((int*)self)[12] = 0;
		((int*)self)[13] = 0;
		((int*)self)[14] = 0;
		((int*)self)[15] = 0;
		((int*)self)[16] = 0;
	}

	/// <summary>
	/// After the three leading words are cleared, ClearFileSet zeroes all 17 words, so the set
	/// starts fully zeroed.
	/// </summary>
	internal unsafe static FileSet* ConstructFileSet(FileSet* self)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		ClearFileSet(self);
		return self;
	}

	/// <summary>
	/// Skips word 0 of both objects and copies the entry structure that begins at byte 4.
	/// </summary>
	internal unsafe static void CopyTaxEntry(CTaxCompanyFile.CTaxCompanyEntry* self, CBaseTaxEntry* entry)
	{
		CopyTaxCompanyEntry((CTaxCompanyFile.structTaxCompanyEntry*)((int*)self + 1), (CTaxCompanyFile.structTaxCompanyEntry*)((int*)entry + 1));
	}

	/// <summary>
	/// The index is the short at byte 64 (word 16), and GetTaxEntryKind reads the short at byte 62.
	/// These fixed offsets must track the native layout of CTaxCompanyEntry.
	/// </summary>
	internal unsafe static short GetTaxEntryIndex(CTaxCompanyFile.CTaxCompanyEntry* self)
	{
		return *(short*)((int*)self + 16);
	}

	internal unsafe static short GetTaxEntryKind(CTaxCompanyFile.CTaxCompanyEntry* self)
	{
		return *(short*)((byte*)self + 62);
	}

	/// <summary>
	/// The flag starts at byte 2968 (word 742) and the name at byte 2971, both inside the same
	/// native entry.
	/// </summary>
	internal unsafe static sbyte* GetTaxEntryFlag(CTaxCompanyFile.CTaxCompanyEntry* self)
	{
		return (sbyte*)((int*)self + 742);
	}

	internal unsafe static sbyte* GetTaxEntryName(CTaxCompanyFile.CTaxCompanyEntry* self)
	{
		return (sbyte*)((byte*)self + 2971);
	}

	/// <summary>
	/// Copies the container word and the offset in word 2. Word 1 is left at zero instead of being
	/// copied from other.
	/// </summary>
	internal unsafe static ig* ConstructDequeIterator(ig* self, ig* other)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		*(int*)self = *(int*)other;
		((int*)self)[2] = ((int*)other)[2];
		return self;
	}

	/// <summary>
	/// Lowers the nesting count, then turns the shared callback flag on. Refresh depends on this
	/// pair running between BeginRefresh and ApplyRefresh.
	/// </summary>
	internal unsafe static void DecrementAndEnable(DBCallback* self)
	{
		DecrementCallbackNesting((DBCallbackInfoList*)self);
		SetCallbacksOn(self);
	}

	internal unsafe static void IncrementNesting(DBCallback* self)
	{
		IncrementCallbackNesting((DBCallbackInfoList*)self);
	}

	/// <summary>
	/// SetCallbacksOn and SetCallbacksOff ignore self and change the single static flag, so they
	/// affect every callback object at once.
	/// </summary>
	internal unsafe static void SetCallbacksOn(DBCallback* self)
	{
		callbacksEnabled = true;
	}

	internal unsafe static void SetCallbacksOff(DBCallback* self)
	{
		callbacksEnabled = false;
	}

	/// <summary>
	/// The order matters: begin, unnest and enable, apply, then end. ApplyRefresh therefore runs
	/// with callbacks already on.
	/// </summary>
	internal unsafe static void Refresh(DBCallback* self)
	{
		BeginRefresh(self);
		DecrementAndEnable(self);
		ApplyRefresh(self);
		EndRefresh(self);
	}

	/// <summary>
	/// Reads the nesting count from word 0 before any change, runs the decrement that many times,
	/// and turns callbacks off. The original count is returned so RestoreNesting can put it back.
	/// For example, a count of 2 causes two decrements and returns 2.
	/// </summary>
	internal unsafe static uint SuspendAll(DBCallback* self)
	{
		int i;
		uint nestingCount = (uint)(*(int*)self);
		for (i = 0; i < (int)nestingCount; i++)
		{
			DecrementCallbackNesting((DBCallbackInfoList*)self);
		}
		SetCallbacksOff(self);
		return nestingCount;
	}

	/// <summary>
	/// Increments the nesting once for each level that SuspendAll removed. Pass the value
	/// SuspendAll returned.
	/// </summary>
	internal unsafe static void RestoreNesting(DBCallback* self, uint nestingCount)
	{
		for (int i = 0; i < (int)nestingCount; i++)
		{
			IncrementCallbackNesting((DBCallbackInfoList*)self);
		}
	}

	/// <summary>
	/// Compares only the offset in word 2; the container words are not checked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DequeIteratorsDiffer(ig* self, ig* _Right)
	{
		int equal;
		int differ;
		if (((int*)self)[2] == ((int*)_Right)[2])
		{
			equal = 1;
		}
		else
		{
			equal = 0;
		}
		if ((byte)equal == 0)
		{
			differ = 1;
		}
		else
		{
			differ = 0;
		}
		return (byte)differ != 0;
	}

	internal unsafe static ig* IncrementDequeIterator(ig* self)
	{
		((int*)self)[2]++;
		return self;
	}

	internal unsafe static DBCallbackInfo* DereferenceDequeIterator(ig* self)
	{
		return DereferenceDequeValue(self);
	}

	/// <summary>
	/// Builds an iterator whose offset in word 2 is start plus count. Word 0 gets the deque's first
	/// word, or 0 for a null deque. DequeBeginIterator does the same with the start offset alone.
	/// </summary>
	internal unsafe static jz* DequeEndIterator(fg* self, jz* iterator)
	{
		uint offset = (uint)(*(int*)((int*)self + 3) + *(int*)((int*)self + 4));
		*(int*)iterator = 0;
		((int*)iterator)[1] = 0;
		((int*)iterator)[2] = (int)offset;
		if (self != null)
		{
			*(int*)iterator = *(int*)self;
		}
		else
		{
			*(int*)iterator = 0;
		}
		return iterator;
	}

	internal unsafe static jz* DequeBeginIterator(fg* self, jz* iterator)
	{
		uint offset = (uint)(*(int*)((int*)self + 3));
		*(int*)iterator = 0;
		((int*)iterator)[1] = 0;
		((int*)iterator)[2] = (int)offset;
		if (self != null)
		{
			*(int*)iterator = *(int*)self;
		}
		else
		{
			*(int*)iterator = 0;
		}
		return iterator;
	}

	internal unsafe static void EmplaceBack(fg* self, DBCallbackInfo* _Val)
	{
		EmplaceBackCallbackInfo(self, _Val);
	}

	/// <summary>
	/// The size given to sstrcpy, 21 here, matches GetLength21. The CopyString and Assign helpers
	/// pass their own fixed sizes of 17, 16, 15, 13, 9 or 260 in the same way.
	/// </summary>
	[SpecialName]
	internal unsafe static fi* CopyString21(fi* self, fi* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 21);
		return self;
	}

	[SpecialName]
	internal unsafe static hk* CopyString17(hk* self, hk* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 17);
		return self;
	}

	internal unsafe static jz* ConstructJzIterator(jz* self, uint offset, _Container_base12* container)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = (int)offset;
		if (container != null)
		{
			*(int*)self = *(int*)container;
		}
		else
		{
			*(int*)self = 0;
		}
		return self;
	}

	internal unsafe static DBCallbackInfo* ForwardCallbackValue(DBCallbackInfo* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DequeIteratorsEqual(ig* self, ig* _Right)
	{
		int value;
		if (((int*)self)[2] == ((int*)_Right)[2])
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	internal unsafe static ig* ConstructDequeIterator(ig* self, uint _Off, _Container_base12* _Pdeque)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = (int)_Off;
		if (_Pdeque != null)
		{
			*(int*)self = *(int*)_Pdeque;
		}
		else
		{
			*(int*)self = 0;
		}
		return self;
	}

	internal unsafe static _Iterator_base12* ConstructIteratorBase(_Iterator_base12* self)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		return self;
	}

	internal unsafe static void AdoptDeque(ig* self, fn* _Pdeque)
	{
		if (_Pdeque != null)
		{
			*(int*)self = *(int*)_Pdeque;
		}
		else
		{
			*(int*)self = 0;
		}
	}

	internal unsafe static void CompareIteratorsCompat(ig* self, ig* _Right)
	{
	}

	internal unsafe static DBCallbackInfo* ForwardCallbackInfoArg(DBCallbackInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static DBCallbackInfo* MoveCallbackInfo(DBCallbackInfo* _Val)
	{
		return _Val;
	}

	internal unsafe static DBCallbackInfo* PassCallbackInfo(DBCallbackInfo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Compares the two 16-byte GUIDs byte by byte and stops at the first difference. It returns 1
	/// when all bytes match and 0 otherwise, discarding the sign of the difference.
	/// </summary>
	internal unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		uint remaining = 16u;
		int result = 0;
		_GUID* leftCursor;
		_GUID* rightCursor = rguid2;
		leftCursor = rguid1;
		byte right;
		byte left;
		if (remaining != 0)
		{
			while (true)
			{
				left = *(byte*)leftCursor;
				right = *(byte*)rightCursor;
				if (left < right)
				{
					result = -1;
					break;
				}
				if (left > right)
				{
					result = 1;
					break;
				}
				// The loop ends after the sixteenth matching byte, leaving result at 0.
				if (remaining == 1)
				{
					break;
				}
				remaining--;
				leftCursor = (_GUID*)((byte*)leftCursor + 1);
				rightCursor = (_GUID*)((byte*)rightCursor + 1);
			}
		}
		return ((result == 0) ? 1 : 0);
	}

	/// <summary>
	/// Converts IsEqualGUID's int result to bool; any non-zero result means equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GuidsEqual(_GUID* guidOne, _GUID* guidOther)
	{
		int value;
		if (IsEqualGUID(guidOne, guidOther) != 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	/// <summary>
	/// Takes the parent's first word, its proxy pointer, or 0 when the parent is null.
	/// </summary>
	internal unsafe static void AdoptContainer(_Iterator_base12* self, _Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)self = *(int*)_Parent;
		}
		else
		{
			*(int*)self = 0;
		}
	}

	internal unsafe static _Iterator_base12* AssignIteratorBase(_Iterator_base12* self, _Iterator_base12* _Right)
	{
		*(int*)self = *(int*)_Right;
		return self;
	}

	[SpecialName]
	internal unsafe static _Iterator_base12* ConstructIteratorBase(_Iterator_base12* self, _Iterator_base12* _Right)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		*(int*)self = *(int*)_Right;
		return self;
	}

	[SpecialName]
	internal unsafe static hj* CopyString16(hj* self, hj* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 16);
		return self;
	}

	internal unsafe static sbyte* GetShortCodeChars(gu* self)
	{
		return (sbyte*)self;
	}

	internal unsafe static sbyte* GetKeyChars(kl* self)
	{
		return (sbyte*)self;
	}

	internal unsafe static fi* AssignString21(fi* self, fi* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 21);
		return self;
	}

	internal static int GetLength16()
	{
		return 16;
	}

	internal unsafe static DatesType* ConstructDate(DatesType* self)
	{
		*(sbyte*)self = 0;
		((sbyte*)self)[1] = 0;
		((short*)self)[1] = 0;
		return self;
	}

	internal static int GetLength17()
	{
		return 17;
	}

	internal static int GetLength21()
	{
		return 21;
	}

	/// <summary>
	/// CPeachMin holds a library handle in word 0 and an embedded DBCallback from word 1. That
	/// DBCallback's deque starts at word 2, which is what gets destroyed here.
	/// </summary>
	internal unsafe static void DestroyPeachMin(CPeachMin* self)
	{
		DBCallback* ptr = (DBCallback*)((int*)self + 1);
		DestroyDeque((fg*)((int*)ptr + 1));
	}

	/// <summary>
	/// Copies the library handle and the nesting count as plain ints and deep-copies the deque.
	/// Both objects then hold the same handle value.
	/// </summary>
	[SpecialName]
	internal unsafe static CPeachMin* CopyPeachMin(CPeachMin* self, CPeachMin* other)
	{
		*(int*)self = *(int*)other;
		DBCallback* ptr;
		DBCallback* ptr2 = (DBCallback*)((int*)other + 1);
		ptr = (DBCallback*)((int*)self + 1);
		*(int*)ptr = *(int*)ptr2;
		ConstructDeque((fg*)((int*)ptr + 1), (fg*)((int*)ptr2 + 1));
		return self;
	}

	internal unsafe static CPeachMin* MovePeachMin(CPeachMin* self, CPeachMin* other)
	{
		*(int*)self = *(int*)other;
		DBCallback* ptr;
		DBCallback* ptr2 = (DBCallback*)((int*)other + 1);
		ptr = (DBCallback*)((int*)self + 1);
		*(int*)ptr = *(int*)ptr2;
		MoveConstructDeque((fg*)((int*)ptr + 1), (fg*)((int*)ptr2 + 1));
		return self;
	}

	/// <summary>
	/// Copies the handle word, then assigns the embedded callback list through the shared list
	/// layout.
	/// </summary>
	internal unsafe static CPeachMin* AssignPeachMin(CPeachMin* self, CPeachMin* other)
	{
		*(int*)self = *(int*)other;
		DBCallback* ptr = (DBCallback*)((int*)self + 1);
		AssignCallbackInfoList((DBCallbackInfoList*)ptr, (DBCallbackInfoList*)((int*)other + 1));
		return self;
	}

	internal unsafe static CPeachMin* MoveAssignPeachMin(CPeachMin* self, CPeachMin* other)
	{
		*(int*)self = *(int*)other;
		DBCallback* ptr = (DBCallback*)((int*)self + 1);
		MoveAssignCallbackInfoList((DBCallbackInfoList*)ptr, (DBCallbackInfoList*)((int*)other + 1));
		return self;
	}

	/// <summary>
	/// Scalar-delete pattern for the 4-byte string object.
	/// </summary>
	internal unsafe static void* DeleteString(gk* self, uint flags)
	{
		DestroyString(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 4u);
		}
		return self;
	}

	internal unsafe static IAtlStringMgr* GetStringManager()
	{
		return AfxGetStringManager();
	}

	internal static int GetPathLength()
	{
		return 260;
	}

	/// <summary>
	/// Copies into a fixed 260-character buffer; GetPathLength returns the same 260.
	/// </summary>
	internal unsafe static gv* AssignFileName(gv* self, sbyte* s)
	{
		sstrcpy((sbyte*)self, s, 260);
		return self;
	}

	internal unsafe static gw* AssignDirName(gw* self, sbyte* s)
	{
		sstrcpy((sbyte*)self, s, 260);
		return self;
	}

	internal unsafe static CPathNameString* AssignPathName(CPathNameString* self, sbyte* s)
	{
		sstrcpy((sbyte*)self, s, 260);
		return self;
	}

	internal unsafe static sbyte* GetCodeChars(kz* self)
	{
		return (sbyte*)self;
	}

	internal unsafe static sbyte* GetShortCodeBuffer(gu* self)
	{
		return (sbyte*)self;
	}

	internal unsafe static lb* ForwardCharAllocator(lb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static lb* CopyCharAllocator(lb* self, lb* _Al)
	{
		return self;
	}

	internal unsafe static _Fake_proxy_ptr_impl* ConstructFakeProxy(_Fake_proxy_ptr_impl* self, _Fake_allocator* _Al, _Container_base0* _Alias)
	{
		return self;
	}

	/// <summary>
	/// Word 5 of the string holds a capacity value. At 16 or above the text lives in a separate
	/// buffer whose pointer is in word 0; below that the characters sit inline at the start of the
	/// object. For example, capacity 15 returns self and capacity 31 returns the stored pointer.
	/// </summary>
	internal unsafe static sbyte* GetStringPointer(le* self)
	{
		sbyte* ptr = (sbyte*)self;
		int value;
		if (16u <= (uint)(*(int*)((int*)self + 5)))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		if ((byte)value != 0)
		{
			ptr = *(sbyte**)self;
		}
		return ptr;
	}

	internal unsafe static uint MaxCharCount(lb* allocator)
	{
		return uint.MaxValue;
	}

	internal unsafe static lb* GetCharAllocator(lc* self)
	{
		return (lb*)self;
	}

	internal unsafe static lb* GetStringAllocator(lf* self)
	{
		return (lb*)self;
	}

	internal unsafe static uint* MaxOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if ((uint)(*(int*)_Left) < (uint)(*(int*)_Right))
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}
		return result;
	}

	internal static uint GetByteSize1(uint _Count)
	{
		return _Count;
	}

	/// <summary>
	/// Elements are one byte each, so the count is the byte size, and no overflow check is needed
	/// before using the same aligned or plain split as the other allocators.
	/// </summary>
	internal unsafe static sbyte* AllocateChars(lb* self, uint _Count)
	{
		void* ptr;
		if (_Count >= 4096u)
		{
			ptr = AllocateAligned(_Count);
		}
		else if (_Count != 0u)
		{
			ptr = @new(_Count);
		}
		else
		{
			ptr = null;
		}
		return (sbyte*)ptr;
	}

	internal unsafe static void* CharPointerAddress(sbyte** _It)
	{
		return _It;
	}

	internal unsafe static sbyte** MoveCharPointer(sbyte** _Val)
	{
		return _Val;
	}

	internal unsafe static sbyte** ForwardCharPointer(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructCharPointer(sbyte** _Obj, sbyte** _Val2)
	{
		*(int*)_Obj = *(int*)_Val2;
	}

	internal unsafe static sbyte* UnfancyChars(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ReleaseFakeProxy(_Fake_proxy_ptr_impl* self)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLargeString(le* self)
	{
		int value;
		if (16u <= (uint)(*(int*)((int*)self + 5)))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	internal unsafe static lb* GetCharAllocatorConst(lc* self)
	{
		return (lb*)self;
	}

	internal unsafe static lb* GetStringAllocatorConst(lf* self)
	{
		return (lb*)self;
	}

	internal unsafe static le._Bxty* ConstructStringBuffer(le._Bxty* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static void DestroyStringBuffer(le._Bxty* self)
	{
	}

	internal unsafe static void DestroyStringValue(le* self)
	{
	}

	internal unsafe static void DestroyStringPair(lc* self)
	{
	}

	internal unsafe static eo* ConstructAmount(eo* self)
	{
		InitAmount(self);
		return self;
	}

	/// <summary>
	/// Case-insensitive comparison: any non-zero result from CompareStrNoCase means the names
	/// differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DirNamesDiffer(gw* self, gw* s1)
	{
		int value;
		if (CompareStrNoCase((sbyte*)self, (sbyte*)s1) != 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	internal unsafe static int CompareFileName(gv* self, sbyte* lpsz)
	{
		return CompareStrNoCase((sbyte*)self, lpsz);
	}

	/// <summary>
	/// Builds a reference to the short-code buffer with size 9, matching GetLength9 and
	/// AssignShortCode.
	/// </summary>
	internal unsafe static CFixedStringParamRef* GetShortCodeRef(gu* self, CFixedStringParamRef* reference)
	{
		*(gu**)reference = self;
		((int*)reference)[1] = 9;
		return reference;
	}

	internal unsafe static CConstFixedStringParamRef* ConstructConstParamRef(CConstFixedStringParamRef* self, sbyte* pData, int nSize)
	{
		*(sbyte**)self = pData;
		((int*)self)[1] = nSize;
		return self;
	}

	internal unsafe static CFixedStringParamRef* ConstructParamRef(CFixedStringParamRef* self, sbyte* pData, int nSize)
	{
		*(sbyte**)self = pData;
		((int*)self)[1] = nSize;
		return self;
	}

	internal unsafe static sbyte* GetFileNameChars(gv* self)
	{
		return (sbyte*)self;
	}

	internal unsafe static sbyte* GetDirNameChars(gw* self)
	{
		return (sbyte*)self;
	}

	internal static int GetLength9()
	{
		return 9;
	}

	internal unsafe static gu* AssignShortCode(gu* self, gu* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 9);
		return self;
	}

	[SpecialName]
	internal unsafe static gv* AssignFileName(gv* self, gv* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 260);
		return self;
	}

	[SpecialName]
	internal unsafe static gw* AssignDirName(gw* self, gw* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 260);
		return self;
	}

	[SpecialName]
	internal unsafe static CPathNameString* AssignPathName(CPathNameString* self, CPathNameString* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 260);
		return self;
	}

	/// <summary>
	/// Returns 0 without doing any work.
	/// </summary>
	internal static int DllInitPAWPosting()
	{
		return 0;
	}

	internal unsafe static CPeachMin* GetPeachMin()
	{
		return thePeachMin;
	}

	/// <summary>
	/// Does nothing if the global is null. Otherwise it shuts the object down, destroys its deque,
	/// frees its 28 bytes and nulls the global, so a second call does nothing.
	/// </summary>
	internal unsafe static void ReleasePeachMin()
	{
		if (thePeachMin != null)
		{
			ShutdownPeachMin(thePeachMin);
			CPeachMin* ptr = thePeachMin;
			if (ptr != null)
			{
				DBCallback* ptr2 = (DBCallback*)((int*)ptr + 1);
				DestroyDeque((fg*)((int*)ptr2 + 1));
				delete(ptr, 28u);
			}
			thePeachMin = null;
		}
	}

	/// <summary>
	/// Destroys only the embedded deque, then frees the 28-byte object when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DeletePeachMin(CPeachMin* self, uint flags)
	{
		DBCallback* ptr = (DBCallback*)((int*)self + 1);
		DestroyDeque((fg*)((int*)ptr + 1));
		if ((flags & 1u) != 0u)
		{
			delete(self, 28u);
		}
		return self;
	}

	/// <summary>
	/// Raises the callback nesting before freeing the library in word 0. A zero handle skips
	/// FreeLibrary.
	/// </summary>
	internal unsafe static void ShutdownPeachMin(CPeachMin* self)
	{
		IncrementNesting((DBCallback*)((int*)self + 1));
		if (*(int*)self != 0)
		{
			FreeLibrary(*(HINSTANCE__**)self);
		}
	}

	/// <summary>
	/// Writes the handle into word 3 of the module state returned by AfxGetModuleState.
	/// </summary>
	internal unsafe static void AfxSetResourceHandle(HINSTANCE__* hInstResource)
	{
		*(HINSTANCE__**)((int*)AfxGetModuleState() + 3) = hInstResource;
	}

	/// <summary>
	/// Placement form: no memory is allocated and _Where is returned as it is. The matching delete
	/// is empty.
	/// </summary>
	internal unsafe static void* @new(uint size, void* _Where, __clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void delete(void* ptr, void* where, __clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Values that are zero or negative as int are returned unchanged. A positive code keeps its
	/// low 16 bits and has 0x70000 and the top bit set. For example, 5 becomes 0x80070005.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint hresult;
		if ((int)x <= 0)
		{
			hresult = x;
		}
		else
		{
			uint code = x & 0xFFFFu;
			hresult = code | 0x70000u | 0x80000000u;
		}
		return (int)hresult;
	}

	/// <summary>
	/// Multiplies in 64 bits to detect overflow. On overflow it returns (534 &amp; 0xFFFF) |
	/// 0x70000 | top bit, which is 0x80070216, and leaves *piResult unchanged. For example, 70000 *
	/// 70000 = 4,900,000,000 exceeds uint.MaxValue and fails, while 1000 * 4 stores 4000 and
	/// returns 0.
	/// </summary>
	internal unsafe static int SafeMultiply(uint* piResult, uint iLeft, uint iRight)
	{
		int win32Error = 534;
		int result;
		ulong product = (ulong)iLeft * (ulong)iRight;
		if (product > uint.MaxValue)
		{
			int hresult;
			if (win32Error <= 0)
			{
				hresult = 534;
			}
			else
			{
				hresult = (win32Error & 0xFFFF) | 0x70000 | int.MinValue;
			}
			result = hresult;
		}
		else
		{
			*piResult = (uint)product;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Same rules as SafeMultiply, giving 0x80070216 on overflow and 0 with the product stored
	/// otherwise.
	/// </summary>
	internal unsafe static int SafeMultiplyCount(uint* piResult, uint iLeft, uint iRight)
	{
		int win32Error = 534;
		int result;
		ulong product = (ulong)iLeft * (ulong)iRight;
		if (product > uint.MaxValue)
		{
			int hresult;
			if (win32Error <= 0)
			{
				hresult = 534;
			}
			else
			{
				hresult = (win32Error & 0xFFFF) | 0x70000 | int.MinValue;
			}
			result = hresult;
		}
		else
		{
			*piResult = (uint)product;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Uses the SafeMultiply test on nCount * nSize and returns null when the product overflows 32
	/// bits. Otherwise it allocates exactly that many bytes with CoTaskMemAlloc.
	/// </summary>
	internal unsafe static void* AllocateTaskMemoryArray(uint nCount, uint nSize)
	{
		int win32Error = 534;
		void* result;
		int hresult;
		ulong product;
		uint byteCount = 0u;
		product = (ulong)nCount * (ulong)nSize;
		if (product > uint.MaxValue)
		{
			int overflowHresult;
			if (win32Error <= 0)
			{
				overflowHresult = 534;
			}
			else
			{
				overflowHresult = (win32Error & 0xFFFF) | 0x70000 | int.MinValue;
			}
			hresult = overflowHresult;
		}
		else
		{
			byteCount = (uint)product;
			hresult = 0;
		}
		if (hresult < 0)
		{
			result = null;
		}
		else
		{
			result = CoTaskMemAlloc(byteCount);
		}
		return result;
	}

	/// <summary>
	/// EmptyHook01 through EmptyHook23 take no arguments and have empty bodies.
	/// </summary>
	internal static void EmptyHook01()
	{
	}

	internal static void EmptyHook02()
	{
	}

	internal static void EmptyHook03()
	{
	}

	internal static void EmptyHook04()
	{
	}

	internal static void EmptyHook05()
	{
	}

	internal static void EmptyHook06()
	{
	}

	internal static void EmptyHook07()
	{
	}

	internal static void EmptyHook08()
	{
	}

	internal static void EmptyHook09()
	{
	}

	internal static void EmptyHook10()
	{
	}

	internal static void EmptyHook11()
	{
	}

	internal static void EmptyHook12()
	{
	}

	internal static void EmptyHook13()
	{
	}

	internal static void EmptyHook14()
	{
	}

	internal static void EmptyHook15()
	{
	}

	internal static void EmptyHook16()
	{
	}

	internal static void EmptyHook17()
	{
	}

	internal static void EmptyHook18()
	{
	}

	internal static void EmptyHook19()
	{
	}

	internal static void EmptyHook20()
	{
	}

	internal static void EmptyHook21()
	{
	}

	internal static void EmptyHook22()
	{
	}

	internal static void EmptyHook23()
	{
	}

	/// <summary>
	/// Raises a native exception with no arguments, passing only the code and flags through.
	/// </summary>
	internal unsafe static void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
	}

	/// <summary>
	/// Maps one HRESULT value to AfxThrowMemoryException. Every other value, success codes
	/// included, goes to AfxThrowOleException, so only call this with a failure.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		else
		{
			AfxThrowOleException(hr);
		}
	}

	internal unsafe static void DestroyComCriticalSection(CComCriticalSection* self)
	{
	}

	/// <summary>
	/// InitializeCriticalSectionEx returns 0 on failure. GetLastError is then converted with the
	/// HRESULT_FROM_WIN32 rule shown above, and 0 is returned on success.
	/// </summary>
	internal unsafe static int InitComCriticalSection(CComCriticalSection* self)
	{
		uint lastError;
		int result = 0;
		if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)self, 0u, 0u) == 0)
		{
			lastError = GetLastError();
			uint hresult;
			if ((int)lastError <= 0)
			{
				hresult = lastError;
			}
			else
			{
				uint code = lastError & 0xFFFFu;
				hresult = code | 0x70000u | 0x80000000u;
			}
			result = (int)hresult;
		}
		return result;
	}

	/// <summary>
	/// Deletes the section and always reports success.
	/// </summary>
	internal unsafe static int TermComCriticalSection(CComCriticalSection* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return 0;
	}

	internal unsafe static HINSTANCE__* GetModuleInstance(CAtlBaseModule* self)
	{
		return *(HINSTANCE__**)((int*)self + 1);
	}

	/// <summary>
	/// The heap handle lives in word 1 of CWin32Heap. HeapAllocate, HeapRelease and HeapGetSize all
	/// pass it with zero flags.
	/// </summary>
	internal unsafe static void* HeapAllocate(CWin32Heap* self, uint nBytes)
	{
		return HeapAlloc(*(void**)((int*)self + 1), 0u, nBytes);
	}

	/// <summary>
	/// A null pointer is skipped, so releasing null is a no-op.
	/// </summary>
	internal unsafe static void HeapRelease(CWin32Heap* self, void* p)
	{
		if (p != null)
		{
			HeapFree(*(void**)((int*)self + 1), 0u, p);
		}
	}

	internal unsafe static uint HeapGetSize(CWin32Heap* self, void* p)
	{
		return HeapSize(*(void**)((int*)self + 1), 0u, p);
	}

	/// <summary>
	/// Allocates a copy of the source string. A copy failure is only treated as an error when the
	/// source was non-null; a null source legitimately yields a null copy. On failure ThrowHResult
	/// is given the value it maps to the memory exception.
	/// </summary>
	[SpecialName]
	internal unsafe static CComBSTR* CopyComBstr(CComBSTR* self, CComBSTR* src)
	{
		*(char**)self = ComBstrCopy(src);
		int sourceEmpty;
		if (*(int*)src == 0)
		{
			sourceEmpty = 1;
		}
		else
		{
			sourceEmpty = 0;
		}
		if ((byte)sourceEmpty == 0)
		{
			int copyFailed;
			if (*(int*)self == 0)
			{
				copyFailed = 1;
			}
			else
			{
				copyFailed = 0;
			}
			if ((byte)copyFailed != 0)
			{
				ThrowHResult(-2147024882);
			}
		}
		return self;
	}

	/// <summary>
	/// A null source returns null. Otherwise it allocates a new string with the same byte length,
	/// taken from SysStringByteLen.
	/// </summary>
	internal unsafe static char* ComBstrCopy(CComBSTR* self)
	{
		int value;
		if (*(int*)self == 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		char* result;
		if ((byte)value != 0)
		{
			result = null;
		}
		else if (*(int*)self != 0)
		{
			result = SysAllocStringByteLen((sbyte*)*(char**)self, SysStringByteLen(*(char**)self));
		}
		else
		{
			result = SysAllocStringByteLen(null, 0u);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ComBstrIsEmpty(CComBSTR* self)
	{
		int value;
		if (*(int*)self == 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	/// <summary>
	/// Frees the held string with SysFreeString; the pointer is not cleared afterwards.
	/// </summary>
	internal unsafe static void DestroyComBstr(CComBSTR* self)
	{
		SysFreeString(*(char**)self);
	}

	/// <summary>
	/// Sets the type tag to 0 first so VariantCopy sees an empty destination. On failure the tag
	/// becomes 10 with the failing HRESULT stored at word 2, and the error is thrown, so the object
	/// never keeps a half-copied value.
	/// </summary>
	[SpecialName]
	internal unsafe static CComVariant* CopyComVariant(CComVariant* self, CComVariant* varSrc)
	{
		*(short*)self = 0;
		int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			*(short*)self = 10;
			((int*)self)[2] = hr;
			ThrowHResult(hr);
		}
		return self;
	}

	internal unsafe static int ComVariantCopy(CComVariant* self, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)self, pSrc);
	}

	/// <summary>
	/// Same failure handling as CopyComVariant, but without clearing the destination first, so self
	/// must already hold a valid variant.
	/// </summary>
	internal unsafe static void ComVariantInternalCopy(CComVariant* self, tagVARIANT* pSrc)
	{
		int hr = VariantCopy((tagVARIANT*)self, pSrc);
		if (hr < 0)
		{
			*(short*)self = 10;
			((int*)self)[2] = hr;
			ThrowHResult(hr);
		}
	}

	/// <summary>
	/// Clears the manager pointer in word 0 and words 1 and 2, sets word 3 to 2, and zeroes the two
	/// shorts at bytes 16 and 18. SetStringManager fills in word 0 later.
	/// </summary>
	internal unsafe static CNilStringData* ConstructNilStringData(CNilStringData* self)
	{
		*(int*)self = 0;
		((int*)self)[3] = 2;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		((short*)self)[8] = 0;
		((short*)self)[9] = 0;
		return self;
	}

	internal unsafe static void SetStringManager(CNilStringData* self, IAtlStringMgr* pMgr)
	{
		*(IAtlStringMgr**)self = pMgr;
	}

	[SpecialName]
	internal unsafe static CFileTimeSpan* CopyFileTimeSpan(CFileTimeSpan* self, CFileTimeSpan* span)
	{
		*(long*)self = *(long*)span;
		return self;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	/// <summary>
	/// Takes nothing from arSrc; it only reinitializes the string at word 5.
	/// </summary>
	[SpecialName]
	internal unsafe static CArchive* CopyArchive(CArchive* self, CArchive* arSrc)
	{
		InitString((gk*)((int*)self + 5));
		return self;
	}

	[SpecialName]
	internal unsafe static CDumpContext* CopyDumpContext(CDumpContext* self, CDumpContext* dcSrc)
	{
		return self;
	}

	/// <summary>
	/// Transfers the handle and zeroes the source, so only one object ends up holding it.
	/// </summary>
	[SpecialName]
	internal unsafe static CHandle* MoveHandle(CHandle* self, CHandle* other)
	{
		*(int*)self = 0;
		void* value = *(void**)other;
		*(int*)other = 0;
		*(void**)self = value;
		return self;
	}

	internal unsafe static void AttachHandle(CHandle* self, void* handle)
	{
		*(void**)self = handle;
	}

	/// <summary>
	/// Returns the handle and clears the slot, passing the duty to close it to the caller.
	/// </summary>
	internal unsafe static void* DetachHandle(CHandle* self)
	{
		void* value = *(void**)self;
		*(int*)self = 0;
		return value;
	}

	internal unsafe static CAtlReleaseManagedClassFactories* ConstructReleaseClassFactories(CAtlReleaseManagedClassFactories* self)
	{
		return self;
	}

	/// <summary>
	/// Registers ReleaseManagedClassFactories with the managed exit list through _atexit_m.
	/// </summary>
	internal unsafe static void RegisterAtExit()
	{
		_atexit_m(&ReleaseManagedClassFactories);
	}

	/// <summary>
	/// Takes the key handle, the access value in word 1 and the transaction manager in word 2, then
	/// zeroes all three source words. Only self keeps the key afterwards.
	/// </summary>
	[SpecialName]
	internal unsafe static CRegKey* MoveRegKey(CRegKey* self, CRegKey* key)
	{
		*(int*)self = 0;
		HKEY__* hKey;
		CAtlTransactionManager* transactionManager;
		uint sam = (uint)((int*)key)[1];
		transactionManager = *(CAtlTransactionManager**)((int*)key + 2);
		hKey = *(HKEY__**)key;
		*(int*)key = 0;
		((int*)key)[1] = 0;
		((int*)key)[2] = 0;
		*(HKEY__**)self = hKey;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		((int*)self)[1] = (int)sam;
		*(CAtlTransactionManager**)((int*)self + 2) = transactionManager;
		return self;
	}

	/// <summary>
	/// Returns the key handle and zeroes all three words, so self no longer refers to the key and
	/// the caller must close it.
	/// </summary>
	internal unsafe static HKEY__* DetachRegKey(CRegKey* self)
	{
		HKEY__* value = *(HKEY__**)self;
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		return value;
	}

	/// <summary>
	/// Stores the handle and zeroes words 1 and 2, dropping any earlier access value and
	/// transaction manager.
	/// </summary>
	internal unsafe static void AttachRegKey(CRegKey* self, HKEY__* hKey)
	{
		*(HKEY__**)self = hKey;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
	}

	/// <summary>
	/// Rejects a null pointer and any block whose first int is not 44 with the same error HRESULT.
	/// Otherwise it clears word 7 and returns the result of initializing the critical section at
	/// word 1.
	/// </summary>
	internal unsafe static int InitWinModule(_ATL_WIN_MODULE70* pWinModule)
	{
		int result;
		if (pWinModule == null)
		{
			result = -2147024809;
		}
		else if (*(int*)pWinModule != 44)
		{
			result = -2147024809;
		}
		else
		{
			((int*)pWinModule)[7] = 0;
			int hr = InitComCriticalSection((CComCriticalSection*)((int*)pWinModule + 1));
			result = hr;
		}
		return result;
	}

	internal unsafe static IAtlStringMgr* GetAtlStringManager(CAtlStringMgr* self)
	{
		return (IAtlStringMgr*)self;
	}

	/// <summary>
	/// Construction runs InitStaticStringManager, so creating one of these objects is what sets the
	/// static string manager up.
	/// </summary>
	internal unsafe static CAtlStringMgrStaticInitializer* ConstructStringMgrInitializer(CAtlStringMgrStaticInitializer* self)
	{
		InitStaticStringManager();
		return self;
	}

	internal unsafe static void* GetInitializerAddress(CAtlStringMgrStaticInitializer* self)
	{
		return self;
	}

	internal unsafe static void InitStringManager()
	{
		InitStaticStringManager();
	}

	internal unsafe static void DestroyExceptionPtr(exception_ptr* self)
	{
		__ExceptionPtrDestroy(self);
	}

	[SpecialName]
	internal unsafe static exception_ptr* CopyExceptionPtr(exception_ptr* self, exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(self, _Rhs);
		return self;
	}

	internal unsafe static void OrphanContainerBase(_Container_base0* self)
	{
	}

	internal unsafe static void SwapContainerBase(_Container_base0* self, _Container_base0* _Right)
	{
	}

	internal unsafe static void AllocContainerBase(_Container_base0* self, _Fake_allocator* _Al)
	{
	}

	[SpecialName]
	internal unsafe static of* CopyOf(of* self, of* _Right0)
	{
		return self;
	}

	internal unsafe static void DestroyStringDispId(CComTypeInfoHolder.stringdispid* self)
	{
		SysFreeString(*(char**)self);
	}

	/// <summary>
	/// Only negative HRESULTs raise an error; zero and positive success codes pass silently.
	/// </summary>
	internal static void CheckComError(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// VariantInit clears the destination before the copy, and a negative result is raised through
	/// _com_issue_error.
	/// </summary>
	[SpecialName]
	internal unsafe static _variant_t* CopyVariant(_variant_t* self, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)self);
		int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return self;
	}

	/// <summary>
	/// Copies the array pointer, but clears the byte at offset 4 instead of copying it, so the copy
	/// starts with that byte at zero.
	/// </summary>
	[SpecialName]
	internal unsafe static SafeArrayPtr* CopySafeArrayPtr(SafeArrayPtr* self, SafeArrayPtr* psa)
	{
		*(int*)self = *(int*)psa;
		*(sbyte*)((int*)self + 1) = 0;
		return self;
	}

	[SpecialName]
	internal unsafe static CConstFixedStringParamRef* ConstructConstParamRef(CConstFixedStringParamRef* self, CConstFixedStringParamRef* other)
	{
		*(int*)self = *(int*)other;
		((int*)self)[1] = ((int*)other)[1];
		return self;
	}

	[SpecialName]
	internal unsafe static CFixedStringParamRef* ConstructParamRef(CFixedStringParamRef* self, CFixedStringParamRef* other)
	{
		*(int*)self = *(int*)other;
		((int*)self)[1] = ((int*)other)[1];
		return self;
	}

	[SpecialName]
	internal unsafe static CDBPropSet* CopyPropSet(CDBPropSet* self, CDBPropSet* propset)
	{
		InternalCopyPropSet(self, propset);
		return self;
	}

	[SpecialName]
	internal unsafe static CDBPropIDSet* CopyPropIdSet(CDBPropIDSet* self, CDBPropIDSet* propidset)
	{
		InternalCopyPropIdSet(self, propidset);
		return self;
	}

	/// <summary>
	/// The source pointer at word 1 is copied before the session pointer at word 0.
	/// </summary>
	internal unsafe static CDataConnection* CopyDataConnection(CDataConnection* self, CDataConnection* ds)
	{
		CopySourcePtr((pp*)((int*)self + 1), (pp*)((int*)ds + 1));
		CopySessionPtr((pk*)self, (pk*)ds);
		return self;
	}

	internal unsafe static CSession* ConstructSession(CSession* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static CDataSource* ConstructDataSource(CDataSource* self)
	{
		*(int*)self = 0;
		return self;
	}

	[SpecialName]
	internal unsafe static hl* CopyString15(hl* self, hl* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 15);
		return self;
	}

	[SpecialName]
	internal unsafe static kz* CopyString13(kz* self, kz* s)
	{
		sstrcpy((sbyte*)self, (sbyte*)s, 13);
		return self;
	}

	internal unsafe static pk* ConstructSessionPtr(pk* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static pp* ConstructSourcePtr(pp* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IDBInitialize* GetDBInitialize(rs* self)
	{
		return *(IDBInitialize**)self;
	}

	internal unsafe static sbyte* GetCharAt(sw* self, int nIndex)
	{
		return (sbyte*)((byte*)self + nIndex);
	}

	/// <summary>
	/// Checks the index against the count in word 1 and raises a native exception with flags 1 for
	/// any value below 0 or at or above the count. Otherwise it returns the address of that 2-byte
	/// element.
	/// </summary>
	internal unsafe static ushort* GetWordAt(wk* self, int nIndex)
	{
		if (nIndex < 0 || nIndex >= ((int*)self)[1])
		{
			RaiseNativeException(3221225612u, 1u);
		}
		return *(ushort**)self + nIndex;
	}

	/// <summary>
	/// Frees the buffer only when one is held and zeroes its pointer. Words 1 and 2 are reset in
	/// either case, so the array ends up empty and holding no memory.
	/// </summary>
	internal unsafe static void RemoveAll(wk* self)
	{
		if (*(int*)self != 0)
		{
			free(*(void**)self);
			*(int*)self = 0;
		}
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
	}

	internal unsafe static int GetCount(wk* self)
	{
		return ((int*)self)[1];
	}

	internal unsafe static wk* ConstructArray(wk* self)
	{
		*(int*)self = 0;
		((int*)self)[1] = 0;
		((int*)self)[2] = 0;
		return self;
	}

	internal unsafe static void DestroyWideStringValue(wz* self)
	{
	}

	internal unsafe static void DestroyWideString(xc* self)
	{
	}

	internal static int GetLength15()
	{
		return 15;
	}

	internal static int GetLength13()
	{
		return 13;
	}

	internal unsafe static IOpenRowset* GetOpenRowset(rj* self)
	{
		return *(IOpenRowset**)self;
	}

	/// <summary>
	/// Exchanges the two interface pointers without touching reference counts.
	/// </summary>
	internal unsafe static void SwapOpenRowset(rj* self, rj* other)
	{
		IOpenRowset* value = *(IOpenRowset**)self;
		*(int*)self = *(int*)other;
		*(IOpenRowset**)other = value;
	}

	internal unsafe static rj* ConstructOpenRowsetPtr(rj* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static void SwapDBInitialize(rs* self, rs* other)
	{
		IDBInitialize* value = *(IDBInitialize**)self;
		*(int*)self = *(int*)other;
		*(IDBInitialize**)other = value;
	}

	internal unsafe static rs* ConstructDBInitializePtr(rs* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static int GetWideBufferSize()
	{
		return 8;
	}

	internal unsafe static xk* GetWideAllocator(ny* self)
	{
		return (xk*)self;
	}

	/// <summary>
	/// Marks a wide string as empty and inline: length in word 4 is 0, capacity in word 5 is 7, and
	/// the first character is the terminator.
	/// </summary>
	internal unsafe static void TidyInitWide(ny* self)
	{
		xc* ptr = (xc*)self;
		((int*)ptr)[4] = 0;
		((int*)ptr)[5] = 7;
		char c = '\0';
		*(char*)ptr = c;
	}

	internal unsafe static void DestroyWideBuffer(xc._Bxty* self)
	{
	}

	/// <summary>
	/// Wide strings store up to 8 characters inline, so the threshold is 8 rather than the 16 used
	/// for narrow strings. For example, capacity 7 means inline and capacity 15 means the pointer
	/// in word 0.
	/// </summary>
	internal unsafe static char* GetWidePointer(xc* self)
	{
		char* ptr = (char*)self;
		int value;
		if (8u <= (uint)(*(int*)((int*)self + 5)))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		if ((byte)value != 0)
		{
			ptr = *(char**)self;
		}
		return ptr;
	}

	/// <summary>
	/// Narrow counterpart of TidyInitWide: length 0, capacity 15 and an empty terminator, which
	/// puts the string in the inline form.
	/// </summary>
	internal unsafe static void TidyInitNarrow(lf* self)
	{
		le* ptr = (le*)self;
		((int*)ptr)[4] = 0;
		((int*)ptr)[5] = 15;
		sbyte terminator = 0;
		*(sbyte*)ptr = terminator;
	}

	internal unsafe static xk* GetWideAllocatorOf(wz* self)
	{
		return (xk*)self;
	}

	internal unsafe static xk* GetWideAllocatorConst(ny* self)
	{
		return (xk*)self;
	}

	internal unsafe static void SwapWideString(ny* self, ny* _Right)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLargeWideString(xc* self)
	{
		int value;
		if (8u <= (uint)(*(int*)((int*)self + 5)))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	internal unsafe static xk* CopyWideAllocator(xk* self, xk* _Al)
	{
		return self;
	}

	internal unsafe static void SwapNarrowString(lf* self, lf* _Right)
	{
	}

	internal unsafe static void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	internal unsafe static void AssignWideChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal unsafe static xk* GetWideAllocatorOfConst(wz* self)
	{
		return (xk*)self;
	}

	/// <summary>
	/// Checks the count against 2147483647 so the doubling to bytes cannot wrap. For example, 3000
	/// characters become 6000 bytes and take the aligned path.
	/// </summary>
	internal unsafe static char* AllocateWideChars(xk* self, uint _Count)
	{
		uint byteCount;
		void* memory;
		if (_Count > 2147483647u)
		{
			ThrowBadArrayNewLength();
		}
		byteCount = _Count * 2u;
		if (byteCount >= 4096u)
		{
			memory = AllocateAligned(byteCount);
		}
		else if (byteCount != 0u)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}
		return (char*)memory;
	}

	internal unsafe static uint MaxWideCharCount(xk* allocator)
	{
		return 2147483647u;
	}

	/// <summary>
	/// Tests tLeft &gt; uint.MaxValue - tRight, which avoids computing an overflowing sum. For
	/// example, 4294967290 + 10 fails with 0x80070216 and leaves *ptResult unchanged.
	/// </summary>
	internal unsafe static int SafeAdd(uint* ptResult, uint tLeft, uint tRight)
	{
		int win32Error = 534;
		int result;
		if (tLeft > uint.MaxValue - tRight)
		{
			int hresult;
			if (win32Error <= 0)
			{
				hresult = 534;
			}
			else
			{
				hresult = (win32Error & 0xFFFF) | 0x70000 | int.MinValue;
			}
			result = hresult;
		}
		else
		{
			*(int*)ptResult = (int)(tLeft + tRight);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// ConstructTraceCategory01 through ConstructTraceCategory23 each return self; the category
	/// name is not stored.
	/// </summary>
	internal unsafe static yn* ConstructTraceCategory01(yn* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static yp* ConstructTraceCategory02(yp* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static yr* ConstructTraceCategory03(yr* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static yt* ConstructTraceCategory04(yt* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static yv* ConstructTraceCategory05(yv* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static yx* ConstructTraceCategory06(yx* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static yz* ConstructTraceCategory07(yz* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zb* ConstructTraceCategory08(zb* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zd* ConstructTraceCategory09(zd* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zf* ConstructTraceCategory10(zf* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zh* ConstructTraceCategory11(zh* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zj* ConstructTraceCategory12(zj* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zl* ConstructTraceCategory13(zl* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zn* ConstructTraceCategory14(zn* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zp* ConstructTraceCategory15(zp* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zr* ConstructTraceCategory16(zr* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zt* ConstructTraceCategory17(zt* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zv* ConstructTraceCategory18(zv* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zx* ConstructTraceCategory19(zx* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static zz* ConstructTraceCategory20(zz* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static aab* ConstructTraceCategory21(aab* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static aad* ConstructTraceCategory22(aad* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal unsafe static aaf* ConstructTraceCategory23(aaf* self, sbyte* pszCategoryName)
	{
		return self;
	}

	/// <summary>
	/// Same test and result codes as SafeAdd.
	/// </summary>
	internal unsafe static int SafeAddCount(uint* ptResult, uint tLeft, uint tRight)
	{
		int win32Error = 534;
		int result;
		if (tLeft > uint.MaxValue - tRight)
		{
			int hresult;
			if (win32Error <= 0)
			{
				hresult = 534;
			}
			else
			{
				hresult = (win32Error & 0xFFFF) | 0x70000 | int.MinValue;
			}
			result = hresult;
		}
		else
		{
			*(int*)ptResult = (int)(tLeft + tRight);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Overflow is tested as int.MaxValue - tLeft &lt; tRight; on success the sum is stored and 0
	/// returned. For example, int.MaxValue - 5 plus 10 fails with 0x80070216.
	/// </summary>
	internal unsafe static int SafeAddInt(int* ptResult, int tLeft, int tRight)
	{
		int win32Error = 534;
		int result;
		if (int.MaxValue - tLeft < tRight)
		{
			int hresult;
			if (win32Error <= 0)
			{
				hresult = 534;
			}
			else
			{
				hresult = (win32Error & 0xFFFF) | 0x70000 | int.MinValue;
			}
			result = hresult;
		}
		else
		{
			*ptResult = tLeft + tRight;
			result = 0;
		}
		return result;
	}

	internal unsafe static void DestroyArray(wk* self)
	{
		RemoveAll(self);
	}

	/// <summary>
	/// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to work. For
	/// example, n 13 with nAlign 8 gives (13 + 7) &amp; ~7 = 16.
	/// </summary>
	internal static int AlignUp(int n, uint nAlign)
	{
		return n + ((int)nAlign - 1) & ~((int)nAlign - 1);
	}

	internal unsafe static xk* ForwardWideAllocator(xk* _Arg)
	{
		return _Arg;
	}

	internal unsafe static lb* ForwardNarrowAllocator(lb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyWidePointer(char** _Obj)
	{
	}

	internal unsafe static void ConstructWidePointer(char** _Obj, char** _Val2)
	{
		*(int*)_Obj = *(int*)_Val2;
	}

	internal unsafe static char* UnfancyWideChars(char* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void DestroyNarrowPointer(sbyte** _Obj)
	{
	}

	internal unsafe static void ConstructNarrowPointer(sbyte** _Obj, sbyte** _Val2)
	{
		*(int*)_Obj = *(int*)_Val2;
	}

	internal unsafe static xc* ForwardWideString(xc* _Val)
	{
		return _Val;
	}

	internal unsafe static void AssignWidePointer(char** _Obj, char** _Val2)
	{
		*(int*)_Obj = *(int*)_Val2;
	}

	internal unsafe static xc* MoveWideString(xc* _Val)
	{
		return _Val;
	}

	internal unsafe static le* ForwardNarrowString(le* _Val)
	{
		return _Val;
	}

	internal unsafe static le* MoveNarrowString(le* _Val)
	{
		return _Val;
	}

	internal static uint GetByteSize2(uint _Count)
	{
		if (_Count > 2147483647u)
		{
			ThrowBadArrayNewLength();
		}
		return _Count * 2u;
	}

	internal unsafe static xc._Bxty* ConstructWideBuffer(xc._Bxty* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Counts bytes up to and including the terminator, allocates that many zeroed bytes with
	/// calloc, raises ThrowBadAlloc on failure, and copies byte by byte. For example, "abc" needs 4
	/// bytes. The caller owns the result and must free it.
	/// </summary>
	internal unsafe static sbyte* DuplicateString(sbyte* source, sbyte* unused, _Cvtvec* locale)
	{
		uint length;
		sbyte* ptr = source;
		while (*ptr != 0)
		{
			ptr = (sbyte*)((byte*)ptr + 1);
		}
		length = (uint)(int)(ptr - source + 1);
		sbyte* target;
		sbyte* copy = (sbyte*)calloc(length, 1u);
		if (copy == null)
		{
			ThrowBadAlloc();
		}
		target = copy;
		while (0u < length)
		{
			length--;
			*target = *source;
			target = (sbyte*)((byte*)target + 1);
			source = (sbyte*)((byte*)source + 1);
		}
		return copy;
	}

	internal unsafe static xk* PassWideAllocator(xk* _Arg)
	{
		return _Arg;
	}

	internal unsafe static char** MoveWidePointer(char** _Val)
	{
		return _Val;
	}

	internal unsafe static void* WidePointerAddress(char** _It)
	{
		return _It;
	}

	internal unsafe static char** ForwardWidePointer(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** ForwardNarrowPointerArg(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static char** PassWidePointer(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Wraps both the original failure and the one raised during cleanup, so neither is lost.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// The handler is added to the shared ModuleUninitializer list, which is how DomainUnload gets
	/// wired up.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Rebuilds the GUID from its native layout: an int at byte 0, shorts at bytes 4 and 6, then
	/// the eight bytes from 8 to 15 in order.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToManagedGuid(_GUID* guid)
	{
		return new Guid(*(int*)guid, *(short*)((byte*)guid + 4), *(short*)((byte*)guid + 6), ((byte*)guid)[8], ((byte*)guid)[9], ((byte*)guid)[10], ((byte*)guid)[11], ((byte*)guid)[12], ((byte*)guid)[13], ((byte*)guid)[14], ((byte*)guid)[15]);
	}

	/// <summary>
	/// Reason values 0 and 1 return false; any other value returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint reason = __scrt_native_dllmain_reason;
		switch (reason)
		{
		case 0u:
			break;
		case 1u:
			break;
		default:
			return true;
		}
		return false;
	}

	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when per-process init exists and the default domain has not run it, or when native init
	/// exists, has not run from the default domain, and the native start-up state is still
	/// uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunNativeInit()
	{
		int value;
		if ((HasPerProcess() && !defaultDomainInitializedPerProcess) || (HasNative() && (!defaultDomainInitializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized)))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		return (byte)value != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetDefaultDomainFlag()
	{
		return defaultDomainEntered;
	}

	/// <summary>
	/// The Reset* helpers each put one start-up field back to 0, false or Progress.NotStarted. Each
	/// one clears only its own field.
	/// </summary>
	internal static void ResetInitialized()
	{
		isInitialized = 0;
	}

	internal static void ResetUninitializeStarted()
	{
		uninitializeStarted = 0;
	}

	internal static void ResetStartupFlag()
	{
		startupFlag = false;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = Progress.NotStarted;
	}

	internal static void ResetPerAppDomainProgress()
	{
		perAppDomainProgress = Progress.NotStarted;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = Progress.NotStarted;
	}

	internal static void ResetVtablesProgress()
	{
		vtablesProgress = Progress.NotStarted;
	}

	/// <summary>
	/// Updates the message held in the handle before the step starts, so a failure reports this
	/// stage.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* self)
	{
		SetHandleString((alo*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	/// <summary>
	/// Sets the failure message for this stage, then registers DomainUnload to run when the module
	/// is uninitialized.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(LanguageSupport* self)
	{
		SetHandleString((alo*)self, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and clears the per-process flag. The C runtime is exited and the
	/// native state reset only when native init happened from a static constructor. The native flag
	/// is cleared in every case.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int ExitCallback(void* cookie)
	{
		_exit_callback();
		defaultDomainInitializedPerProcess = false;
		if (defaultDomainInitializedNativeFromCctor)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
			defaultDomainInitializedNativeFromCctor = false;
		}
		defaultDomainInitializedNative = false;
		return 0;
	}

	/// <summary>
	/// The first caller to change uninitializeStarted from 0 to 1 runs the exit work; later calls
	/// return at once. The default-domain count is lowered, and only the caller that brings it to
	/// zero uninitializes the default domain.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void DomainUnload(object sender, EventArgs e)
	{
		if (isInitialized != 0 && Interlocked.Exchange(ref uninitializeStarted, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref defaultDomainCount) == 0;
			RunAppExitCallbacks();
			if (flag)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes the count increment made by Initialize. Any exception raised while doing so is
	/// rethrown together with innerException as a nested module-load exception.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup(LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref defaultDomainCount) == 0;
			RunAppExitCallbacks();
			if (flag)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception value)
		{
			ThrowNestedModuleLoadException(innerException, value);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the GCHandle that holds the current failure message. DestroyLanguageSupport frees
	/// it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* self)
	{
		AllocateHandle((alo*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void DestroyLanguageSupport(LanguageSupport* self)
	{
		FreeHandle((alo*)self);
	}

	/// <summary>
	/// The increment happens in an empty try with the work in finally so it cannot be interrupted
	/// halfway, and the flag records that it happened. On failure, Cleanup runs only if the
	/// increment was made. The exception thrown then carries whatever stage message was last stored
	/// in the handle.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void Initialize(LanguageSupport* self)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleString((alo*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref defaultDomainCount);
				flag = true;
			}
			InitializeLanguageSupport(self);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				Cleanup(self, innerException);
			}
			ThrowModuleLoadException(GetHandleString((alo*)self), innerException);
		}
		catch
		{
			if (flag)
			{
				Cleanup(self, null);
			}
			ThrowModuleLoadException(GetHandleString((alo*)self), (Exception)null);
		}
	}

	/// <summary>
	/// The handle's int value is turned back into a GCHandle and its target is read as the message
	/// string.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetHandleString(alo* self)
	{
		IntPtr v = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)v;
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static alo* SetHandleString(alo* self, string t)
	{
		IntPtr v = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)v;
		gCHandle.Target = t;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeHandle(alo* self)
	{
		IntPtr v = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)v;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Allocates a normal handle with a null target; SetHandleString fills it in later. The handle
	/// value is stored in word 0 as a 4-byte pointer.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static alo* AllocateHandle(alo* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(void**)self = value.ToPointer();
		return self;
	}

	/// <summary>
	/// Exception records whose code differs from the one value checked return 0. A matching record
	/// is stored as the current exception, its context is stored too, and terminate is called.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal unsafe static int TerminateFilter(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* ptr = *(EHExceptionRecord**)pExPtrs;
		if (*(int*)ptr != -529697949)
		{
			return 0;
		}
		*__current_exception() = ptr;
		int value = *(int*)((int*)pExPtrs + 1);
		*(int*)__current_exception_context() = value;
		terminate();
		return 0;
	}

	/// <summary>
	/// Converts the signed count to uint and passes the call on to the uint overload.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	/// <summary>
	/// Returns a boxed GCHandle rebuilt from lockHandle, or null while no handle exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetLockObjectHandle()
	{
		if (lockHandle != null)
		{
			IntPtr v = new IntPtr(lockHandle);
			return (ValueType)GCHandle.FromIntPtr(v);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		lockHandle = null;
		SetLockHandleTarget(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLockInitialized()
	{
		int value;
		if (GetLockObject() == null)
		{
			value = 0;
		}
		else
		{
			value = 1;
		}
		return (byte)value != 0;
	}

	/// <summary>
	/// Creates the lock object on first use and restarts the count at 0, then counts this
	/// reference. Each call must be matched by one RemoveLockRef.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	/// <summary>
	/// When the count reaches zero the lock handle is freed; the next AddLockRef will create a
	/// fresh object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			FreeLockHandle();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Enters the monitor only when the lock object exists and reports whether it did. TryExitLock
	/// mirrors this for leaving.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference and reports whether the lock object exists afterwards. Pair each call with
	/// ReleaseLock.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Appends func to an exit list whose begin and end cursors are kept encoded. It returns 0 on
	/// success and -1 for a null func, a lock that is not set up, or running out of memory. The
	/// cursors are decoded under the lock and written back encoded after the append.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool value = true;
		if (func == null)
		{
			return -1;
		}
		delegate*<void> result = null;
		if (TryEnterLock() == value)
		{
			try
			{
				try
				{
					delegate*<void>* ptr = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
					delegate*<void>* ptr2 = (delegate*<void>*)DecodePointer(*__ponexitend_e);
					int usedBytes = (int)((byte*)ptr2 - (byte*)ptr);
					// Growth happens only when the number of used entries, bytes divided by 4, has
					// reached the capacity. For example, capacity 32 with 128 used bytes triggers
					// it.
					if ((uint)(*(int*)__pexit_list_size - 1) < (uint)usedBytes >> 2)
					{
						try
						{
							// The block grows by its current byte size, up to 2048 extra bytes,
							// and the capacity grows by the same amount in entries, up to 512. For
							// example, 32 entries at 128 bytes become 64 at 256 bytes; 600 entries
							// at 2400 bytes become 1112 at 4448 bytes.
							uint listBytes = (uint)(*(int*)__pexit_list_size * 4);
							uint growthBytes;
							if (listBytes < 2048)
							{
								growthBytes = listBytes;
							}
							else
							{
								growthBytes = 2048u;
							}
							IntPtr newBytes = new IntPtr((int)(listBytes + growthBytes));
							IntPtr ptr3 = new IntPtr(ptr);
							IntPtr newBlock = Marshal.ReAllocHGlobal(ptr3, newBytes);
							ptr2 = (delegate*<void>*)((byte*)newBlock.ToPointer() + usedBytes);
							ptr = (delegate*<void>*)newBlock.ToPointer();
							uint entryCount = (uint)(*(int*)__pexit_list_size);
							uint extraEntries;
							if (512 < entryCount)
							{
								extraEntries = 512u;
							}
							else
							{
								extraEntries = entryCount;
							}
							*(int*)__pexit_list_size = (int)(entryCount + extraEntries);
						}
						catch (OutOfMemoryException)
						{
							// If the larger growth fails, a smaller attempt adds only 16 bytes,
							// room for four more entries. The end cursor is moved relative to the
							// reallocated block.
							IntPtr fallbackBytes = new IntPtr(*(int*)__pexit_list_size * 4 + 16);
							IntPtr ptr4 = new IntPtr(ptr);
							IntPtr fallbackBlock = Marshal.ReAllocHGlobal(ptr4, fallbackBytes);
							ptr2 = (delegate*<void>*)((byte*)fallbackBlock.ToPointer() + ((byte*)ptr2 - (byte*)ptr));
							ptr = (delegate*<void>*)fallbackBlock.ToPointer();
							*(int*)__pexit_list_size += 4;
						}
					}
					*ptr2 = func;
					// The end cursor moves forward by one 4-byte entry. Both cursors are then
					// stored encoded, so a failure before this point leaves the old list in place.
					ptr2 = (delegate*<void>*)((byte*)ptr2 + 4);
					result = func;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr);
					*__ponexitend_e = (delegate*<void>*)EncodePointer(ptr2);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				// The lock is left in finally, so an exception during the append still releases
				// it.
				TryExitLock();
			}
		}
		int result2;
		if (result != null)
		{
			result2 = 0;
		}
		else
		{
			result2 = -1;
		}
		return result2;
	}

	/// <summary>
	/// Sets up a 32-entry, 128-byte managed exit list with begin and end equal, meaning empty. It
	/// returns 1 only when the lock could be set up and 0 otherwise, in which case nothing is
	/// allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (InitializeLock())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(block.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same set-up for the app-domain exit list, except that it returns 1 even when the lock could
	/// not be set up.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (InitializeLock())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value is used as a metadata token, resolved to a method in this module, and its
	/// native function pointer is returned.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
