/*
 * Declares the static native entry points that managed code calls into, together with the static
 * fields that hold process-wide start-up, exit-list and lock state. The entry points cover
 * database record and transaction routines, company open, close, backup and restore, licensing and
 * serial number checks, report-tree navigation, window and menu messaging, and a large set of
 * runtime, heap, string and COM helpers reached through NativeImage. Every method is an extern
 * P/Invoke stub, so none of them adds checks of its own. Each call's behaviour at the boundary
 * comes only from its attributes: calling convention, whether the last Win32 error is captured,
 * and how bool and string arguments are marshalled. Data moves mostly as raw pointers: callers
 * build native objects in their own storage, pass them as the first argument of thiscall imports,
 * and read results back through out pointers or returned pointers.
 */
using b;
using std;
using ATL;
using System;
using System.Text;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using Sage.Zenvato.InterOp.Managed;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static value at one address for its whole lifetime, so a
	/// pointer taken to it stays valid when handed to native code. The same attribute on every
	/// field below gives each of them that guarantee.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress InitializedVtables;

	/// <summary>
	/// A plain int, unlike the Progress fields beside it, so it is read and written as a raw 32-bit
	/// value with no staged states.
	/// </summary>
	[FixedAddressValueType]
	internal static int Initialized;

	[FixedAddressValueType]
	internal static Progress InitializedNative;

	/// <summary>
	/// A separate int from Initialized, so the start-up and teardown states are tracked
	/// independently rather than as one value.
	/// </summary>
	[FixedAddressValueType]
	internal static int Uninitialized;

	[FixedAddressValueType]
	internal static Progress InitializedPerProcess;

	/// <summary>
	/// A one-byte managed bool held at a fixed address, so native code that receives its address
	/// reads or writes exactly one byte.
	/// </summary>
	[FixedAddressValueType]
	internal static bool IsDefaultDomain;

	[FixedAddressValueType]
	internal static Progress InitializedPerAppDomain;

	/// <summary>
	/// Typed as a pointer to delegate*&lt;void&gt; slots, so each slot holds an unmanaged-callable
	/// function taking and returning nothing. Together with __onexitbegin_app_domain, this field
	/// can bound a table of such callbacks.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// An untyped native pointer kept at a fixed address, so a native routine can be given the
	/// address of this field and store a handle into it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* LockHandle;

	/// <summary>
	/// A raw int flag stored beside LockHandle, so lock set-up can be tested without touching the
	/// handle itself.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockInitialized;

	/// <summary>
	/// Unsigned, so a count in this field cannot go negative; it sits apart from the begin and end
	/// pointers and has to be kept in step with them by whatever code fills the table.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Returns a raw byte, not a marshalled bool, so callers compare it with zero themselves.
	/// SetLastError makes the runtime save the thread's Win32 error right after the call, for
	/// Marshal.GetLastWin32Error to read.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AbortTrx@@YGEXZ", ExactSpelling = true, SetLastError = true)]
	public static extern byte InteropAbortTrx();

	/// <summary>
	/// Shares the byte return and parameterless shape of InteropAbortTrx, so callers read its
	/// result the same way.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?EndTrx@@YGEXZ", ExactSpelling = true, SetLastError = true)]
	public static extern byte InteropEndTrx();

	/// <summary>
	/// fileName is passed unchanged as a pointer, so the caller supplies a null-terminated byte
	/// string that stays fixed for the call. ApplyingPayload has no MarshalAs, so it travels as a
	/// four-byte value, 1 for true and 0 for false.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?BeginTrx@@YGEPBD_N@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern byte InteropBeginTrx(sbyte* fileName, bool ApplyingPayload);

	/// <summary>
	/// tableName is a pointer to a native object, not a managed string, so it must already be
	/// constructed. The native side learns how many bytes of record to use only from size; for
	/// example, a 128-byte record structure is passed with size 128. key is a 16-bit value from
	/// -32768 to 32767.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?InteropUpdateFile@@YGHV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@PAXHJF@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern int InteropUpdateFile(fi* tableName, void* record, int size, int position, short key);

	/// <summary>
	/// Takes only a table and a position, with no record buffer, and returns an int code rather
	/// than a bool.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?InteropDeleteRecord@@YGHV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@J@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern int InteropDeleteRecord(fi* tableName, int position);

	/// <summary>
	/// Same argument order as InteropInsertRecord with a trailing 16-bit key, and the same int
	/// result; InteropInsertEx is the bool-returning form of this shape.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?InteropInsertRecordByKey@@YGHV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@PAXHF@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern int InteropInsertRecordByKey(fi* tableName, void* record, int size, short key);

	/// <summary>
	/// The shortest insert form: table, record pointer and byte count, with no key argument.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?InteropInsertRecord@@YGHV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@PAXH@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern int InteropInsertRecord(fi* tableName, void* record, int size);

	/// <summary>
	/// This differs from InteropInsertRecordByKey only in returning a bool, marshalled as a one-byte
	/// bool, instead of an int code.
	/// </summary>
	[DllImport("DbEngine.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?InteropInsertEx@@YG_NV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@PAXHF@Z", ExactSpelling = true, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool InteropInsertEx(fi* tableName, void* record, int size, short key);

	/// <summary>
	/// No CallingConvention is given, so the platform default for DllImport applies. Because the
	/// import is declared void, no result of the native call reaches managed code.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?ForceCloudOnboardingMessage@ForceCloudOnboarding@@SG?AW4FCOStatus@1@XZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern void CallForceCloudOnboarding();

	/// <summary>
	/// Both object arguments are native pointers passed unchanged; the include flag is an enum
	/// passed by value as its underlying integer. ConstructCompanyPathInfo returns the same
	/// CCompanyPathInfo* type taken by aCompany.
	/// </summary>
	[DllImport("PAWMFC.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?ProcessDirectory@CDataPathCompanyList@@SGHVCPathNameString@@AAVCCompanyPathInfo@@W4CompanyInclude@1@@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern int ProcessDirectory(CPathNameString* sCompanyPath, CCompanyPathInfo* aCompany, CDataPathCompanyList.CompanyInclude eCompanyIncludeFlag);

	/// <summary>
	/// path is read as a null-terminated byte string. validatedPath points at an fg object the call
	/// may write into, so it must already be constructed, for example through one of the
	/// ConstructString overloads, which return fg*.
	/// </summary>
	[DllImport("PAWMFC.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?ValidatePath@CPawRecentFileList@@SGXPBDAAV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern void ValidatePath(sbyte* path, fg* validatedPath);

	/// <summary>
	/// readOnly has no MarshalAs, so the runtime sends a four-byte value, 1 for true and 0 for
	/// false.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?SetSageDriveCompanyToReadOnly@CCompanyData@@QAEX_N@Z", ExactSpelling = true, SetLastError = true)]
	public static extern void CallSetSageDriveCompanyToReadOnly(bool readOnly);

	/// <summary>
	/// Returns an int rather than a bool, so callers treat any nonzero value as true themselves.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?IsSageDriveCompanyReadOnlyMode@@YGHXZ", ExactSpelling = true, SetLastError = true)]
	public static extern int CallIsSageDriveCompanyReadOnly();

	/// <summary>
	/// Both arguments are raw pointers passed as they are. The bool result has no MarshalAs, so the
	/// runtime reads a four-byte value and maps any nonzero value to true.
	/// </summary>
	[DllImport("PchUp.dll", EntryPoint = "?IsFeatureEnabledForSerialNumber@@YG_NABV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@PBD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public unsafe static extern bool IsFeatureEnabledForSerialNumberInterop(fg* serialNumber, sbyte* featureName);

	/// <summary>
	/// This takes no arguments, and the result is marshalled as a one-byte bool.
	/// </summary>
	[DllImport("PchUp.dll", EntryPoint = "?IsTerminalServicesSession@@YG_NXZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool IsTermainalServicesSessionInterop();

	/// <summary>
	/// The bool result has no MarshalAs, so a four-byte value is read back and any nonzero value
	/// becomes true.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?IsCompanyFullyOpen@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern bool CallIsCompanyFullyOpen();

	/// <summary>
	/// Returns an int status rather than a bool, so callers interpret its value themselves.
	/// </summary>
	[DllImport("PAWLegacy.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?DisconnectSageDrive@@YGHXZ", ExactSpelling = true, SetLastError = true)]
	public static extern int CallDisconnectSageDrive();

	/// <summary>
	/// Both values are plain integers passed by value; no string conversion takes place, whatever
	/// the parameter names suggest.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?SendUpdateSageDriveActiveMessage@@YGXIJ@Z", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern void CallSendUpdateSageDriveActiveMessage(uint bSageDriveActive, int strDatasetID);

	/// <summary>
	/// Four-byte bool return, read the same way as CallIsCompanyFullyOpen: nonzero is true.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?SwitchBackToSmartPostingForSageDriveShareFailure@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern bool CallSwitchBackToSmartPostingForSageDriveShareFailure();

	/// <summary>
	/// Shares the parameterless, four-byte bool shape of
	/// CallSwitchBackToSmartPostingForSageDriveShareFailure.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?BeginTransitionToRealTimePostingForSageDrive@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern bool CallBeginTransitionToRealTimePostingForSageDrive();

	/// <summary>
	/// The three string-like inputs are fg objects passed by pointer, so each must be constructed
	/// before the call. useCurrentCredentials is an int, so callers pass 0 or 1 directly rather
	/// than a marshalled bool.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?OpenSageDriveCompanyAfterRestore@@YGHV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@00H@Z", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public unsafe static extern bool OpenSageDriveCompanyAfterRestoreInterop(fg* strRestoreDestinationDirectory, fg* strSageDriveDataSetID, fg* strSageDriveKey, int useCurrentCredentials);

	/// <summary>
	/// szRestoreLocation is an fg object, while the two names are raw byte strings.
	/// overwriteLocalCopy has no MarshalAs and goes out as four bytes.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?RestoreRebase@@YGHAAV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@PBD1_N@Z", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public unsafe static extern bool RestoreRebaseInterop(fg* szRestoreLocation, sbyte* szDefaultFileName, sbyte* szCompanyName, bool overwriteLocalCopy);

	/// <summary>
	/// Nine positional arguments, most of them int flags meant as 0 or 1. The runtime checks
	/// neither their count nor their order, so a mismatch with the native signature is not
	/// detected. szFinalPathWithName is an fg object the call can write into.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?DotheBackup@@YGHHPBDHPAUHWND__@@HHPAV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@HH@Z", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public unsafe static extern bool DoTheBackupInterop(int bAllowOverwrite, sbyte* szDefaultFileName, int bInConversion, HWND__* hWnd, int bInExclusiveAccessMode, int bIncludeChildArchives, fg* szFinalPathWithName, int bIncludeAttachments, int bIsSageDriveBackup);

	/// <summary>
	/// bShowReminderDlg and hideOnlineBackup are bools without MarshalAs, so each is sent as a
	/// four-byte value; the other flags are plain ints.
	/// </summary>
	[DllImport("PAWLegacy.dll", EntryPoint = "?BackupWizard@@YGHPAUHWND__@@HH_N1@Z", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public unsafe static extern bool LaunchBackupWizardInterop(HWND__* hDlg, int DoReminder, int bInExclusiveAccessMode, bool bShowReminderDlg, bool hideOnlineBackup);

	/// <summary>
	/// action is declared int, so callers pass the numeric value of whatever action they mean;
	/// nothing on this side checks the range.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?vOptionDB@@YGXHW4EVENTDB_ACTION@@@Z", ExactSpelling = true, SetLastError = true)]
	public static extern void vOptionDB(int postOrder, int action);

	/// <summary>
	/// Four-byte bool return: any nonzero result reads as true.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?IsObsoleteNotificationEnabled@@YG_NXZ", ExactSpelling = true, SetLastError = true)]
	public static extern bool CallIsObsoleteNotificationEnabled();

	/// <summary>
	/// Both buffers are raw byte pointers and no sizes go with them, so the native side has no way
	/// to learn how much room either buffer has.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?GetDatabaseInfo@@YGXPAD0@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern void GetDatabaseInfo(sbyte* A_0, sbyte* A_1);

	/// <summary>
	/// Returns a raw byte rather than a bool, so a caller tests the result against zero. Path is
	/// passed by pointer, so the object must stay alive for the call.
	/// </summary>
	[DllImport("PeachLib.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?SetFullDir@@YGEABVCPathNameString@@@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern byte SetFullDir(CPathNameString* Path);

	/// <summary>
	/// showAll is an int, so callers pass 0 or 1 rather than a bool.
	/// </summary>
	[DllImport("PeachLib.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?ShowAllWindows@@YGXH@Z", ExactSpelling = true, SetLastError = true)]
	public static extern void ShowAllWindows(int showAll);

	/// <summary>
	/// key is an enum passed by value; contactString points at an fg object that receives the text,
	/// so it must already be constructed.
	/// </summary>
	[DllImport("PeachLib.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?GetContactInfoString@@YGXW4ContactInfoKey@@AAV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern void GetContactInfoString(ContactInfoKey key, fg* contactString);

	/// <summary>
	/// bufferSize is a 16-bit value, so at most 32767 bytes can be described, and the buffer must
	/// really hold that many bytes. key and defaultValue are null-terminated byte strings passed
	/// unchanged.
	/// </summary>
	[DllImport("PeachLib.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?GetPAWProfileString@@YGFW4PeachIniSections@@PBD1PADF@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern short GetPAWProfileString(PeachIniSections section, sbyte* key, sbyte* defaultValue, sbyte* buffer, short bufferSize);

	/// <summary>
	/// Cdecl means the caller clears the arguments off the stack after the call. CharSet.Unicode
	/// has no effect because the only argument is an int.
	/// </summary>
	[DllImport("OLBankBillPay.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "PurgeAllRecordsForGLAccount", SetLastError = true)]
	public static extern void PurgeAllRecordsForGLAccount(int zenvatoAccountNumber);

	/// <summary>
	/// fileName is a raw byte pointer, so CharSet.Unicode does not widen it; the buffer reaches the
	/// native side exactly as given.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "AmyuniDriverFileOptionsInterOp", SetLastError = true)]
	public unsafe static extern void AmyuniDriverFileOptionsInterOp(sbyte* fileName, int options);

	/// <summary>
	/// url is passed as an unchanged byte-string pointer; the import returns nothing, so nothing on
	/// this side shows whether the page opened.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "LaunchServicePage", SetLastError = true)]
	public unsafe static extern void LaunchServicePage(sbyte* url);

	/// <summary>
	/// ItemID is an input byte string; value is an fg object the call fills, so it must already be
	/// constructed.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "GetInventoryItemSDEQuantityOnHand", SetLastError = true)]
	public unsafe static extern void GI_GetInventoryItemSDEQuantityOnHand(sbyte* ItemID, fg* value);

	/// <summary>
	/// sUrl is an fg object passed by pointer, not a managed string.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "OnWebFeedbackFromInterOp", SetLastError = true)]
	public unsafe static extern void GI_OnWebFeedback(fg* sUrl);

	/// <summary>
	/// Takes no arguments and returns a raw uint message value, for use in later message
	/// comparisons or sends.
	/// </summary>
	[DllImport("PchCtls.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "_GetQAP_GETITEMTEXTMessageValue@0", ExactSpelling = true, SetLastError = true)]
	public static extern uint GetQAP_GETITEMTEXTMMsgValue();

	/// <summary>
	/// text is passed unchanged as a pointer to a null-terminated byte string.
	/// </summary>
	[DllImport("PchCtls.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "_SendStringToSilk@4", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern void SendStringToSilk(sbyte* text);

	/// <summary>
	/// No MarshalAs on the result, so the runtime reads four bytes and maps any nonzero value to
	/// true.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "IsArchivedCompany", SetLastError = true)]
	public static extern bool IsArchivedCompany();

	/// <summary>
	/// Same four-byte bool reading as IsArchivedCompany.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "IsCompanyRealtime", SetLastError = true)]
	public static extern bool IsCompanyRealtime();

	/// <summary>
	/// Declared StdCall with no CharSet; sendSplitData is an opaque pointer passed straight
	/// through. needsIntegrityCheck has no MarshalAs, so it is sent as four bytes.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "SaveInvoiceFromTicketsInterop", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern void SaveInvoiceFromTicketsInterop(fg* serializedInvoice, fg* result, void* sendSplitData, bool needsIntegrityCheck);

	/// <summary>
	/// nCmdId is passed by value and the result is an int, so callers test it for nonzero
	/// themselves.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "AtLeastReadAccess", SetLastError = true)]
	public static extern int AtLeastReadAccess(int nCmdId);

	/// <summary>
	/// lpszDataPath must be a null-terminated byte string; the int result is left for the caller to
	/// interpret.
	/// </summary>
	[DllImport("PawNcs.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "?CreateNewPreferenceFile@@YGHPBD@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern int CreateNewPreferenceFile(sbyte* lpszDataPath);

	/// <summary>
	/// Returns an fg pointer rather than a managed string, so callers read the result through the
	/// native object it points at.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "URLEncodeInterop", SetLastError = true)]
	public unsafe static extern fg* URLEncodeInterop(fg* URL);

	/// <summary>
	/// Both arguments point at fg objects the call writes into, so both must be constructed first.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "GetCustomerIDSerialNumberInterop", SetLastError = true)]
	public unsafe static extern void GetCustomerIDSerialNumberInterop(fg* sCustomerNumber, fg* sSerialNumber);

	/// <summary>
	/// No CharSet is given, so the default ANSI setting applies; this makes no difference here
	/// because every argument is a pointer. Date points at a native CTime value.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "OpenPreviewAndPrintFormInterop", SetLastError = true)]
	public unsafe static extern void OpenPreviewAndPrintFormInterop(fg* FileName, fg* FormName, fg* SerializedJournalKeys, CTime* Date);

	/// <summary>
	/// nRptArea is the only argument, passed by value; nothing comes back.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "ForceRecentReportRefreshInterop", SetLastError = true)]
	public static extern void ForceRecentReportRefreshInterop(int nRptArea);

	/// <summary>
	/// Four-byte bool result: any nonzero value reads as true.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "AtLeastReadAccessForReportArea", SetLastError = true)]
	public static extern bool AtLeastReadAccessForReportArea(int nRptType);

	/// <summary>
	/// Each string is copied into a temporary null-terminated ANSI buffer for the call and released
	/// afterward. A null string arrives as a null pointer, and characters missing from the ANSI
	/// code page can be replaced by best-fit mapping.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "DoesReportExistInterop", SetLastError = true)]
	public static extern bool DoesReportExistInterop(int nReportId, string lpRep, int enSelectionType, int enOutputSource, string lpFileName);

	/// <summary>
	/// Same ANSI string marshalling as DoesReportExistInterop, with two extra arguments: the output
	/// destination and the options string.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "OpenReportInterop", SetLastError = true)]
	public static extern void OpenReportInterop(int nReportId, string lpRep, int enReportOutputDestination, int enSelectionType, int enOutputSource, string lpOptions, string lpFileName);

	/// <summary>
	/// aReportAreaItems is a native array object passed by pointer, for example one set up through
	/// ConstructReportAreaItemArray; enInitType is passed as its enum value.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "InitializeReportAreaItems", SetLastError = true)]
	public unsafe static extern void InitializeReportAreaItems(CSelectReportAreaItemArray* aReportAreaItems, INIT_TYPE enInitType);

	/// <summary>
	/// nReportAreaIndex picks the area within the array. bNeedForms has no MarshalAs, so it is sent
	/// as four bytes.
	/// </summary>
	[DllImport("PAWMFC.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "LoadReportArea", SetLastError = true)]
	public unsafe static extern void LoadReportArea(CSelectReportAreaItemArray* aReportAreaItems, int nReportAreaIndex, bool bNeedForms);

	/// <summary>
	/// Each element of serialNumbersLines is passed as a pointer to a null-terminated ANSI string.
	/// SizeParamIndex names arraySize as the element count, so with three lines arraySize is 3.
	/// returnValue is filled as a buffer whose room is set by its Capacity, and serialSize passes
	/// that room to the native side.
	/// </summary>
	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_GetSerialWithHighestFlavorAndSeatCount@16", ExactSpelling = true)]
	public static extern void GetSerialWithHighestFlavorAndSeatCountInterop([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1, ArraySubType = UnmanagedType.LPStr)] string[] serialNumbersLines, int arraySize, StringBuilder returnValue, int serialSize);

	/// <summary>
	/// unformatted is copied to a temporary ANSI buffer; the bool result is read as four bytes.
	/// </summary>
	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_IsTrialSubscriptionSerialNumber@4", ExactSpelling = true)]
	public static extern bool IsTrialSubscriptionSerialNumberInterop(string unformatted);

	/// <summary>
	/// Same string and result handling as IsTrialSubscriptionSerialNumberInterop.
	/// </summary>
	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_IsTrialSerialNumber@4", ExactSpelling = true)]
	public static extern bool IsTrialSerialNumberInterop(string unformatted);

	/// <summary>
	/// formatted is marshalled as a buffer of the StringBuilder's Capacity, and no length goes with
	/// it. Its capacity must therefore be set large enough before the call;
	/// GetMaximumDecoratedSerialNumberLengthInterop returns a length that can be used for this.
	/// </summary>
	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_FormatSerialNumber@8", ExactSpelling = true)]
	public static extern void FormatSerialNumberInterop(string unformatted, StringBuilder formatted);

	/// <summary>
	/// Takes nothing and returns an int length, which callers can use to size a StringBuilder
	/// before FormatSerialNumberInterop.
	/// </summary>
	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_GetMaximumDecoratedSerialNumberLength@0", ExactSpelling = true)]
	public static extern int GetMaximumDecoratedSerialNumberLengthInterop();

	/// <summary>
	/// Both arguments point at fg objects that receive text, so each must be constructed first.
	/// </summary>
	[DllImport("PAWLegacy.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?GetCustomerIDSerialNumber@CWelvivioApp@PAWLegacy@@UAEXAAV?$CStringT@DV?$StrTraitMFC_DLL@DV?$ChTraitsCRT@D@ATL@@@@@ATL@@0@Z", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	public unsafe static extern void GetCustomerIDSerialNumber(fg* sCustomerNumber, fg* sSerialNumber);

	/// <summary>
	/// ThisCall passes mainFrame as the instance pointer, so it must point at a live native frame
	/// object of the kind the entry point expects.
	/// </summary>
	[DllImport("PAWLegacy.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?OnWebChat@CMainFrame@@IAEXXZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public unsafe static extern void CallOnWebChat(void* mainFrame);

	/// <summary>
	/// Declared with a four-byte bool return, so any nonzero value reads as true.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?SetObsolescenceGracePeriod@@YGXXZ", ExactSpelling = true, SetLastError = true)]
	public static extern bool CallSetObsolescenceGracePeriod();

	/// <summary>
	/// The three tg pointers are passed unchanged; each must point at a native object that the call
	/// can fill.
	/// </summary>
	[DllImport("Basics.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?GetObsoleteServiceList@@YGXAAV?$vector@UObsoleteServiceRecord@@V?$allocator@UObsoleteServiceRecord@@@std@@@std@@00@Z", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern bool CallGetObsoleteServiceList(tg* obsoleteWarningServices, tg* obsoleteServices, tg* retiredWarningServices);

	/// <summary>
	/// Restores a pointer produced by EncodePointer in the same process, so
	/// DecodePointer(EncodePointer(p)) gives back p. The ReliabilityContract marks the call as
	/// usable inside a constrained execution region, and SuppressUnmanagedCodeSecurity skips the
	/// runtime's permission stack walk.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// The encoded value is not a usable address; it has to go through DecodePointer before it is
	/// called or dereferenced.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// The size is a 32-bit uint, so a single request is capped at 4294967295 bytes. No calling
	/// convention is given, so the platform default applies.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* NewArray(uint p0);

	/// <summary>
	/// The native code of the mixed-mode image is reached through NativeImage, the one library
	/// name that every such import of this assembly uses.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ThrowLengthError(sbyte* p0);

	/// <summary>
	/// Takes only the data pointer; no size or ownership flag is passed with it.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

	/// <summary>
	/// Both arguments are raw pointers to __std_exception_data values; the call returns no status.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	/// <summary>
	/// StdCall with an untyped object pointer and a throw-info pointer; the import is declared to
	/// return, but the call itself raises a native exception.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Takes no arguments and is declared void; callers should expect the call not to return to
	/// them.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// One-argument form of DeleteArray; the overload below adds a uint size. Neither form sets
	/// EntryPoint, so both look up the same export name.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteArray(void* p0);

	/// <summary>
	/// Standard argument order: code page, flags, source, source length, destination, destination
	/// size, default character and used-default flag. A source length of -1 converts through the
	/// terminator and counts it, so "abc" gives 4. A destination size of 0 returns the bytes needed
	/// without writing anything. For the UTF-8 code page the last two pointers must be null.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the method name, and the export looked up is
	/// new. The size is a uint byte count.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	/// <summary>
	/// Two-argument form that passes a uint size with the pointer; it binds the same export name as
	/// the one-argument form.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteArray(void* p0, uint p1);

	/// <summary>
	/// Sized form of delete; the one-argument form declared further down binds the same name.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0, uint p1);

	/// <summary>
	/// ThisCall makes p0 the instance pointer; p1 is a UTF-16 character pointer, unlike the
	/// byte-string arguments used elsewhere. The overload taking an fg* source copies from another
	/// object instead.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* AssignString(fg* p0, char* p1);

	/// <summary>
	/// This is the only import here that returns IAtlStringMgr*, the type ConstructSimpleString
	/// takes as its manager argument.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern IAtlStringMgr* AfxGetStringManager();

	/// <summary>
	/// p0 is caller-provided storage passed as the instance pointer, and p1 is the string manager
	/// it uses; DestroySimpleString takes the same ga* type.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ga* ConstructSimpleString(ga* p0, IAtlStringMgr* p1);

	/// <summary>
	/// Three uint values and two fg objects go in, and a one-byte bool comes out;
	/// CallIsCAGCalcFieldAdd has the same shape.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallIsCAGCalcFieldDeduction(int p0, uint p1, uint p2, uint p3, fg* p4, fg* p5);

	/// <summary>
	/// ThisCall on the ga* instance; it is the destroy counterpart by type to
	/// ConstructSimpleString.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroySimpleString(ga* p0);

	/// <summary>
	/// ThisCall on an fg instance; it takes the same pointer type returned by the ConstructString
	/// overloads.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyString(fg* p0);

	/// <summary>
	/// Same argument shape as CallIsCAGCalcFieldDeduction, with a one-byte bool result.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallIsCAGCalcFieldAdd(int p0, uint p1, uint p2, uint p3, fg* p4, fg* p5);

	/// <summary>
	/// p0 is a raw window handle pointer; p1 is an int passed by value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallLaunchEmployeeRaiseHistory(HWND__* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallLaunchEmployeeBeginningBalances(HWND__* p0, int p1);

	/// <summary>
	/// p0 is an fg object holding the path; the int result is left for the caller to interpret.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CallGetPathType(fg* p0);

	/// <summary>
	/// Takes a window, a kx pointer and two path objects, and returns an int;
	/// CallPrintSinglePRCheckToPDF has the same shape.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CallPrintSingleInvoiceToPDF(HWND__* p0, kx* p1, CPathNameString* p2, CPathNameString* p3);

	/// <summary>
	/// Returns a raw byte pointer read from the ga instance; callers copy it to a managed string if
	/// they need it to outlive the object.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetSimpleString(ga* p0);

	/// <summary>
	/// StdCall with two byte-string pointers and an int; the return is a byte pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* sstrcpy(sbyte* p0, sbyte* p1, int p2);

	/// <summary>
	/// Same parameter and result shape as CallPrintSingleInvoiceToPDF.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CallPrintSinglePRCheckToPDF(HWND__* p0, kx* p1, CPathNameString* p2, CPathNameString* p3);

	/// <summary>
	/// Three ints after the window handle, and an int result.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CallPrintSingleChangeOrder(HWND__* p0, int p1, int p2, int p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallSetGlobalDBName(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Fills the tm at p0 from the 64-bit time at p1 in local time, and returns 0 on success or an
	/// error code such as EINVAL for a null pointer or an out-of-range time.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _localtime64_s(tm* p0, long* p1);

	/// <summary>
	/// Takes and returns fg pointers; the result is a native pointer, not managed memory.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallGetString(fg* p0);

	/// <summary>
	/// ThisCall destroy for a CCompanyPathInfo instance, taking the same pointer type as
	/// ConstructCompanyPathInfo.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyCompanyPathInfo(CCompanyPathInfo* p0);

	/// <summary>
	/// p0 is storage that becomes the instance, and the same pointer type is returned; that object
	/// can then be passed to ProcessDirectory as aCompany.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CCompanyPathInfo* ConstructCompanyPathInfo(CCompanyPathInfo* p0);

	/// <summary>
	/// Two fg arguments in and an fg pointer back; no string conversion happens at the boundary.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallGeneratePCPayNowUrl(fg* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetBCAppInfo(fg* p0);

	/// <summary>
	/// MarshalAs U1 reads a one-byte bool, unlike the four-byte default on the named-library
	/// imports.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallCloseAllWindows();

	/// <summary>
	/// p0 is an int selector; p1 and p2 are fg objects the call can fill.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetS1ClientInfo(int p0, fg* p1, fg* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetS1AppInfo(int p0, fg* p1, fg* p2);

	/// <summary>
	/// The window handle comes back as an int, not a pointer, so callers convert it before passing
	/// it where HWND__* is expected.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CallGetMainWindowHandle();

	/// <summary>
	/// Both CallValidateFile overloads omit EntryPoint, so both bind the export named
	/// CallValidateFile; this one passes two byte strings and reads a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallValidateFile(sbyte* p0, sbyte* p1);

	/// <summary>
	/// One-argument overload with no result; it binds the same export name as the two-argument
	/// form.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallValidateFile(sbyte* p0);

	/// <summary>
	/// Takes four fg pointers and returns an fg pointer; all four must point at constructed
	/// objects.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallBuildString(fg* p0, fg* p1, fg* p2, fg* p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallGetKeyInfo(fg* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetTORDALORMessageInfo(fg* p0, fg* p1, fg* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetTORDALORAppInfo(fg* p0, fg* p1);

	/// <summary>
	/// MarshalAs U1 on p2 sends exactly one byte, 1 or 0, unlike the four-byte default used by bool
	/// parameters without the attribute.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallProcessStringPairWithFlag(fg* p0, fg* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallExecuteCommand(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallToRunDiagnostics(fg* p0);

	/// <summary>
	/// These exclusive-access imports take no receiver object, so they act on state held on the
	/// native side rather than on anything passed from here.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallCompanyInExclusiveAccess();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CallEndExclusiveAccess();

	/// <summary>
	/// p0 goes out as a single byte through MarshalAs U1, and the result comes back the same way.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallStartExclusiveAccess([MarshalAs(UnmanagedType.U1)] bool p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CallRemoveExclusiveAccess();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallGetExclusiveAccess();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallStartSmartPostingService();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CallAddPervasiveLicensesForQuantum();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CallAddSwitchVersionMenu();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallPayrollRequiresPayrollPlan();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallEntitlementTestAllowed();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CallResetEntitlementService();

	/// <summary>
	/// p2 is a one-byte bool; p0 is an fg object and the result is an fg pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallGetTaxServiceSubscriptionLevelFormattedText(fg* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	/// <summary>
	/// DatesType is an enum passed by value as its underlying integer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CallGetTaxServiceSubscriptionLevel(DatesType p0);

	/// <summary>
	/// Both the argument and the result are one-byte bools.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallHasCurrentPPUSubscription([MarshalAs(UnmanagedType.U1)] bool p0);

	/// <summary>
	/// p0 is an int; the result is a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallHasCurrentPayrollSubscriptionByQuarter(int p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallLaunchAddressBook(HWND__* p0, fg* p1);

	/// <summary>
	/// Writes the session id of process p0 into the uint at p1, and returns nonzero on success or
	/// zero on failure.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ProcessIdToSessionId(uint p0, uint* p1);

	/// <summary>
	/// p0 is an int; p1 is an fg object passed by pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void StoreMessageXML(int p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetZenvatoInstallDate(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void GetConvertOnDemandVersionPref(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetCurrentTaxTableVersion(fg* p0);

	/// <summary>
	/// The window and the opaque record pointer p1 are passed unchanged, followed by four ints; the
	/// result is a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallCheckForOversell(HWND__* p0, void* p1, int p2, int p3, int p4, int p5);

	/// <summary>
	/// ThisCall on a ga instance with an int length; it is paired by type with GetBuffer, which
	/// takes the same ga* receiver.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ReleaseBuffer(ga* p0, int p1);

	/// <summary>
	/// p1 is a null-terminated byte string passed as is.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SaveTheMessage(int p0, sbyte* p1);

	/// <summary>
	/// p1 is a one-byte bool; the result comes back as a one-byte bool too.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallPostAllJournals(HWND__* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	/// <summary>
	/// Appends an item to the menu at p0, where p1 holds the flags, p2 the identifier and p3 an
	/// ANSI text pointer. It returns nonzero on success.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int AppendMenuA(HMENU__* p0, uint p1, uint p2, sbyte* p3);

	/// <summary>
	/// p2 chooses between removing by command id or by position; it returns nonzero on success.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int RemoveMenu(HMENU__* p0, uint p1, uint p2);

	/// <summary>
	/// Returns the number of items, or -1 on failure, so a loop over positions must check for -1
	/// before using the value as a count.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetMenuItemCount(HMENU__* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* GetMainFrameWindow();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* GetActiveViewWindow();

	/// <summary>
	/// Takes a window, a message and two parameters, and returns a one-byte bool; HandleWindowMenu
	/// has the same arguments and returns an int.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallHandleWindowMessage(HWND__* p0, uint p1, uint p2, int p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int HandleWindowMenu(HWND__* p0, uint p1, uint p2, int p3);

	/// <summary>
	/// Six int options follow the window handle; a one-byte bool comes back.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallCompanyClose(HWND__* p0, int p1, int p2, int p3, int p4, int p5, int p6);

	/// <summary>
	/// The last three flags are one-byte bools; p1 is a byte-string path and p2 is a second window
	/// handle.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallCompanyOpenAuto(HWND__* p0, sbyte* p1, HWND__* p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4, [MarshalAs(UnmanagedType.U1)] bool p5);

	/// <summary>
	/// _GUID is passed by value, so its bytes are copied onto the call stack rather than
	/// referenced.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallAddCompanyAndOpenSilently(HWND__* p0, _GUID p1, sbyte* p2, sbyte* p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallCashFlowPostFirst(HWND__* p0);

	/// <summary>
	/// The three ConstructString overloads differ by argument type, and each names its own
	/// EntryPoint: ConstructStringCopy takes another fg, ConstructEmptyString only the storage, and
	/// ConstructStringFromChars a byte string.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "ConstructStringCopy")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* ConstructString(fg* p0, fg* p1);

	/// <summary>
	/// Builds an empty object in the storage at p0, passed as the instance pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "ConstructEmptyString")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* ConstructString(fg* p0);

	/// <summary>
	/// ThisCall on the CException instance; nothing is returned.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteException(CException* p0);

	/// <summary>
	/// p1 is an int passed after the object pointer; nothing is returned.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	/// <summary>
	/// Takes two untyped pointers and returns an int; the caller chooses how the result is used.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// Allocates p0 elements of p1 bytes each and zero-fills them, so calloc(4, 8) gives 32 zero
	/// bytes. It returns null when memory runs out or the product p0 times p1 overflows.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* calloc(uint p0, uint p1);

	/// <summary>
	/// Sets the variant to the empty type without freeing any earlier contents, so it belongs only
	/// on new or already cleared storage.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void VariantInit(tagVARIANT* p0);

	/// <summary>
	/// Memory from this allocator must go back through the COM task allocator, not through free or
	/// HeapFree. A null result means the allocation failed.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* CoTaskMemAlloc(uint p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	/// <summary>
	/// p0 is the error code passed on to the raised exception.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowOleException(int p0);

	/// <summary>
	/// Frees whatever the destination p0 held, then copies p1 into it; the HRESULT result reports
	/// failure, so p0 must start initialized, for example through VariantInit.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	/// <summary>
	/// Overload of AssignString that copies from another fg object instead of a UTF-16 buffer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* AssignString(fg* p0, fg* p1);

	/// <summary>
	/// The three values are passed straight through; nothing comes back to show the outcome.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SendMessageToMainWindow(uint p0, uint p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void PostMessageToMainWindow(uint p0, uint p1, int p2);

	/// <summary>
	/// Copies p2 bytes from p1 to p0 correctly even when the ranges overlap, and returns p0.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	/// <summary>
	/// Returns null when the request cannot be met; the block is not zeroed, unlike calloc.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* malloc(uint p0);

	/// <summary>
	/// p1 is the destination size including the terminator, so copying "abc" needs at least 4. It
	/// returns 0 on success; when the buffer is too small it empties the destination and reports an
	/// error.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallSetCurrentUserLoginCredentials(fg* p0, fg* p1);

	/// <summary>
	/// p1 and p2 are raw bool pointers, and a C# bool is one byte, so the native side writes one
	/// byte into each. The int at p3 is the extra output that CallGetFirstLicensedUser lacks.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallGetNextLicensedUser(fg* p0, bool* p1, bool* p2, int* p3, fg* p4);

	/// <summary>
	/// Same outputs as CallGetNextLicensedUser without the int pointer; the result is a one-byte
	/// bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallGetFirstLicensedUser(fg* p0, bool* p1, bool* p2, fg* p3);

	/// <summary>
	/// The result is an enum read from its underlying integer, so callers compare it against
	/// LicenseManagement.ErrorType members.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LicenseManagement.ErrorType CallInsertNewLicensedUser(fg* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2, fg* p3);

	/// <summary>
	/// Same argument layout and enum result as CallInsertNewLicensedUser.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LicenseManagement.ErrorType CallUpdateNewLicensedUser(fg* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2, fg* p3);

	/// <summary>
	/// Takes only the fg object and returns the same enum type.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LicenseManagement.ErrorType CallDeleteNewLicensedUser(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallDeleteAllUsers();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallIsSessionStarted();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallGetUsername(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallSetLicenseFlagForUsername(fg* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallSetLicenseFlagForAllUsers([MarshalAs(UnmanagedType.U1)] bool p0);

	/// <summary>
	/// Returns an unsigned count; compared with CallGetLicensedUserCount, both values stay
	/// non-negative.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint CallGetAllowedUserCount();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint CallGetLicensedUserCount();

	/// <summary>
	/// ThisCall with p0 as the instance and p1 as a second fg object; p2 is an int count.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* StringLeft(fg* p0, fg* p1, int p2);

	/// <summary>
	/// Like StringLeft, but with two int values, p2 and p3, after the two objects.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* StringMid(fg* p0, fg* p1, int p2, int p3);

	/// <summary>
	/// AppendString has two overloads that bind the same export name: this one takes a byte string,
	/// the next another ga object.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* AppendString(fg* p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* AppendString(fg* p0, ga* p1);

	/// <summary>
	/// ThisCall on a ga instance with an int length.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void TruncateString(ga* p0, int p1);

	/// <summary>
	/// Builds a new object in p0 from the null-terminated byte string at p1.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "ConstructStringFromChars")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* ConstructString(fg* p0, sbyte* p1);

	/// <summary>
	/// p1 is a 16-bit unsigned value, so it ranges from 0 to 65535.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetLowestTaxInfoVersion(sbyte* p0, ushort p1);

	/// <summary>
	/// ThisCall on a ga instance with an int length, returning a writable byte pointer;
	/// ReleaseBuffer takes the same receiver type.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetBuffer(ga* p0, int p1);

	/// <summary>
	/// Returns a raw byte rather than a bool; p1 is passed as a byte too.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte RemoveWindowFromTable(HWND__* p0, byte p1);

	/// <summary>
	/// p1 is a 16-bit unsigned value and p2 a byte; the result is a raw byte.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte AddWindowToTable(HWND__* p0, ushort p1, byte p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallIsFeatureActive();

	/// <summary>
	/// Destroy counterpart by type to ConstructCriticalProcess.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyCriticalProcess(CCriticalProcess* p0);

	/// <summary>
	/// p0 is the storage that becomes the instance, and the same pointer type is returned.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CCriticalProcess* ConstructCriticalProcess(CCriticalProcess* p0);

	/// <summary>
	/// One-argument overload of delete; it binds the same export as the two-argument form declared
	/// earlier.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0);

	/// <summary>
	/// ThisCall on a CPAWEncryptedString instance with an fg argument, returning a one-byte bool;
	/// DecryptString and the ...Value pair share this shape.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool EncryptString(CPAWEncryptedString* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool DecryptString(CPAWEncryptedString* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern fg* CallGetStringForIds(fg* p0, int p1, int p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool EncryptStringValue(CPAWEncryptedString* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool DecryptStringValue(CPAWEncryptedString* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyEncryptedString(CPAWEncryptedString* p0);

	/// <summary>
	/// p1 is a byte string and p2 the encryption level enum; DestroyEncryptedString takes the same
	/// pointer type as the result.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CPAWEncryptedString* ConstructEncryptedString(CPAWEncryptedString* p0, sbyte* p1, CPAWEncrypt.enEncryptionLevelTypes p2);

	/// <summary>
	/// The flag is sent as a single byte; IsWhatsThisHelpOn reads it back as a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetWhatsThisHelpOn([MarshalAs(UnmanagedType.U1)] bool p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsWhatsThisHelpOn();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetHelpLevel();

	/// <summary>
	/// Takes the level as an int and returns an int; GetHelpLevel reads the level back.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int SetHelpLevel(int p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetFinStatementTemplateNameInDB(fg* p0, fg* p1);

	/// <summary>
	/// Two overloads bind the same export name: this one passes an fg object, the next a 16-bit id.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetReportTemplateNameFromDB(fg* p0, fg* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetReportTemplateNameFromDB(ushort p0, fg* p1);

	/// <summary>
	/// Reads the tm at p0 as local time, normalizes its fields and returns the 64-bit time, or -1
	/// on failure. For example, January 32 comes back as February 1.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long _mktime64(tm* p0);

	/// <summary>
	/// ThisCall on a report area item; the enum is read from the native result's integer value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern REPORT_OUTPUT_TYPE GetAreaOutputType(CSelectReportAreaItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetAreaName(CSelectReportAreaItem* p0);

	/// <summary>
	/// These report-item predicates take a CSelectReportListItem* as the instance pointer and
	/// return one-byte bools.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsPreviewableReport(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsPrintableReport(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsReportFolder(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsCustomReport(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern REPORT_OUTPUT_DESTINATION GetOutputDestination(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern REPORT_OUTPUT_SOURCE GetOutputSource(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern REPORT_SELECTION_TYPE GetSelectionType(CSelectReportListItem* p0);

	/// <summary>
	/// Returns a raw uint read from the list item, with no conversion.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint GetReportData(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint GetReportViewId(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint GetReportId(CSelectReportListItem* p0);

	/// <summary>
	/// Returns a byte pointer owned by the native item; callers copy it before the item goes away.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetReportDOSName(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetReportPath(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetReportTitle(CSelectReportListItem* p0);

	/// <summary>
	/// Builds the array object in p0, which can then be passed to InitializeReportAreaItems,
	/// LoadReportArea, GetAreaItemCount and GetAreaItem.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CSelectReportAreaItemArray* ConstructReportAreaItemArray(CSelectReportAreaItemArray* p0);

	/// <summary>
	/// Count for the array that GetAreaItem indexes.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetAreaItemCount(CSelectReportAreaItemArray* p0);

	/// <summary>
	/// Count for the children that GetChildItem indexes on the same list item.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetChildItemCount(CSelectReportListItem* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetReportDescription(CSelectReportListItem* p0);

	/// <summary>
	/// Takes an area item and an index, and returns a list item pointer; GetListItemCount on the
	/// same area gives the number available.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CSelectReportListItem* GetListItem(CSelectReportAreaItem* p0, int p1);

	/// <summary>
	/// Child lookup on a list item, forming the next level of the tree below GetListItem.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CSelectReportListItem* GetChildItem(CSelectReportListItem* p0, int p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetListItemCount(CSelectReportAreaItem* p0);

	/// <summary>
	/// One-byte bool read on an area item; LoadReportArea takes the array and the area's index
	/// rather than the area pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool AreaNeedsLoading(CSelectReportAreaItem* p0);

	/// <summary>
	/// Indexes into the array built by ConstructReportAreaItemArray and returns an area item
	/// pointer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CSelectReportAreaItem* GetAreaItem(CSelectReportAreaItemArray* p0, int p1);

	/// <summary>
	/// p0 is an fg object holding the serial number; nothing comes back.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallSetCurrentSerialNumber(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CallGetSalesChannelFromSerialNumber(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallIsPreReleaseSerialNumber(fg* p0);

	/// <summary>
	/// WelvivioProductTypeCode is an enum passed as its underlying integer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallIsVersionRegistered(WelvivioProductTypeCode p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallIsProductOnlineTrial();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallIsSerialNumberValid(fg* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CallGetNumberOfEnvironmentVersions();

	/// <summary>
	/// Four fg objects and a one-byte bool go in; the result is an error enum value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LicenseManagement.ErrorType CallStoreRegistrationInfo(fg* p0, fg* p1, fg* p2, fg* p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LicenseManagement.ErrorType CallValidateRegistrationInfo(fg* p0, fg* p1, fg* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	/// <summary>
	/// Returns an int rather than a bool, so callers interpret the value themselves.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CallIsProductActivated();

	/// <summary>
	/// The result is an enum value read from the native integer.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern WelvivioProductTypeCode CallGetProductTypeFromSerialNumber(fg* p0);

	/// <summary>
	/// Takes two tf pointers and returns a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallCompareValues(tf* p0, tf* p1);

	/// <summary>
	/// Queues the message without waiting for it to be handled, and returns nonzero on success.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CWinThread* AfxGetThread();

	/// <summary>
	/// p1 and p2 are byte strings, p3 a 16-bit unsigned value, and p4 a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallEditCommentDialog(HWND__* p0, sbyte* p1, sbyte* p2, ushort p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	/// <summary>
	/// Areas is an enum passed by value; p1 is a byte string.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool CallIsAreaLocked(CPAWSingleUserAccess.Areas p0, sbyte* p1);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallStartExclusiveAccessMsg(uint p0);

	/// <summary>
	/// Destroy counterpart by type to ConstructSingleUserAccess.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroySingleUserAccess(CPAWSingleUserAccess* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void UnlockArea(CPAWSingleUserAccess* p0, sbyte* p1);

	/// <summary>
	/// ThisCall on the access object, with an int, a LockMode enum, a byte string and a one-byte
	/// flag; the result is a one-byte bool.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool LockArea(CPAWSingleUserAccess* p0, int p1, CPAWSingleUserAccess.LockMode p2, sbyte* p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	/// <summary>
	/// Shorter form with only the mode and the byte string after the receiver.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool TryLockArea(CPAWSingleUserAccess* p0, CPAWSingleUserAccess.LockMode p1, sbyte* p2);

	/// <summary>
	/// Like LockArea with one more one-byte flag at the end.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool LockAreaWithRetry(CPAWSingleUserAccess* p0, int p1, CPAWSingleUserAccess.LockMode p2, sbyte* p3, [MarshalAs(UnmanagedType.U1)] bool p4, [MarshalAs(UnmanagedType.U1)] bool p5);

	/// <summary>
	/// p0 is the storage that becomes the instance, and p1 selects the area enum; the same pointer
	/// type is returned.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CPAWSingleUserAccess* ConstructSingleUserAccess(CPAWSingleUserAccess* p0, CPAWSingleUserAccess.Areas p1);

	/// <summary>
	/// ThisCall on the state object, with the leading and trailing flags as one-byte bools and four
	/// ints between them.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void InitializeSmartPostingServiceState(SmartPostingServiceState* p0, [MarshalAs(UnmanagedType.U1)] bool p1, int p2, int p3, int p4, int p5, [MarshalAs(UnmanagedType.U1)] bool p6);

	/// <summary>
	/// p1 is the spin count and p2 the flags; it returns nonzero on success. The section must be
	/// passed to DeleteCriticalSection only when no thread owns it.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	/// <summary>
	/// No calling convention is set, so the platform default applies; the result has the same
	/// pointer type as p0.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CAtlComModule* ConstructAtlComModule(CAtlComModule* p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyAtlComModule(CAtlComModule* p0);

	/// <summary>
	/// Takes the module instance only; DestroyAtlComModule takes the same pointer type.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void TermAtlComModule(CAtlComModule* p0);

	/// <summary>
	/// ThisCall on a _Locinfo with p1 as the output storage; the result has the same pointer type
	/// as p1.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern _Cvtvec* GetConversionVector(_Locinfo* p0, _Cvtvec* p1);

	/// <summary>
	/// Returns a 16-bit character pointer; GetMonthNames has the same shape.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ushort* GetDayNames(_Locinfo* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ushort* GetMonthNames(_Locinfo* p0);

	/// <summary>
	/// Returns the process heap handle. That handle must never be passed to HeapDestroy.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* GetProcessHeap();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void free(void* p0);

	/// <summary>
	/// Returns null on success, or the handle it was given when the free fails.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* LocalFree(void* p0);

	/// <summary>
	/// Returns nonzero on success; every block from the heap becomes invalid afterwards.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int HeapDestroy(void* p0);

	/// <summary>
	/// Accepts a null pointer and does nothing with it.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SysFreeString(char* p0);

	/// <summary>
	/// p0 is the heap, p1 the flags and p2 the byte count; a null result means failure unless flags
	/// ask for an exception.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* HeapAlloc(void* p0, uint p1, uint p2);

	/// <summary>
	/// p0 is the code and p1 the flags, where 1 makes the exception non-continuable. p2 counts the
	/// arguments at p3 and is capped at 15.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void RaiseException(uint p0, uint p1, uint p2, uint* p3);

	/// <summary>
	/// A null result leaves the original block at p2 valid and unchanged.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* HeapReAlloc(void* p0, uint p1, void* p2, uint p3);

	/// <summary>
	/// Returns the byte length excluding the terminator, and 0 for a null string.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint SysStringByteLen(char* p0);

	/// <summary>
	/// Copies p1 bytes from p0 into a new string and adds a terminator; with a null p0 the new
	/// content is left uninitialized.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	/// <summary>
	/// Returns the calling thread's last Win32 error code.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrDestroy(void* p0);

	/// <summary>
	/// Returns the block's size, or 4294967295, the uint form of -1, on failure.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint HeapSize(void* p0, uint p1, void* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowBadAlloc();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _com_issue_error(int p0);

	/// <summary>
	/// Returns nonzero on success; it fails while any window of the class still exists.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);

	/// <summary>
	/// Returns nonzero on success; p2 must have come from the same heap p0.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int HeapFree(void* p0, uint p1, void* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _Mbrtowc(char* p0, sbyte* p1, uint p2, _Mbstatet* p3, _Cvtvec* p4);

	/// <summary>
	/// Returns a raw window pointer; CallCreateQuoteView has the same result type but takes an
	/// opaque argument.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* CallCreateSalesProposalView();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* CallCreateQuoteView(void* p0);

	/// <summary>
	/// Both the argument and the result are one-byte bools.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallResetTrialUseCount([MarshalAs(UnmanagedType.U1)] bool p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CallLaunchTrialDialog();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CallGetRemainingTrialDays();

	/// <summary>
	/// Both remaining-count imports return unsigned values, so neither can report a negative count.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint CallGetRemainingUseCount();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint CallGetRemainingPromptDelayCount();

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Runs the registered exit-time cleanup but returns instead of ending the process.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Pauses the calling thread for p0 milliseconds; 0 gives up the rest of the time slice.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	/// <summary>
	/// Sets up the stack-protection cookie; it has to run before any function that checks that
	/// cookie.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void** __current_exception_context();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Returns a pointer to the slot holding the current exception, which
	/// __current_exception_context pairs with for the context.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void** __current_exception();

	/// <summary>
	/// p0 is a timeout passed by value; _Init_thread_notify is the import that wakes threads
	/// waiting here.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	/// <summary>
	/// Pairs with _Init_thread_unlock; each lock needs a matching unlock on the same thread.
	/// </summary>
	[DllImport(NativeImage)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();
}
