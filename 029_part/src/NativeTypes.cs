using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native C++ types of the PAWPosting mixed-mode image that its managed code reaches only by pointer
// (or passes by value as a tag or a small native value). They are opaque, after the pattern of
// 070_Sage/src/std/exception_ptr.cs: the native side owns their layout; the managed code reads them
// by raw offsets. Only the sizes that the code allocates, deletes or passes by value are given.

// Host records and files of the posting engine (the native application's record database)
/// <summary>an open record file</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct BtrvFile { }
/// <summary>a journal header with its lines</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CJournalRecord { }
/// <summary>an inventory item</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct LineItemRecord { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CustomerRecord { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct VendorRecord { }
/// <summary>the journal file set</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct JrnlDBFilesType { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct FileSet { }
/// <summary>company general data</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct GeneralDataType { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct GLdataType { }
/// <summary>account totals gathered for PostAccount</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct PostAccountHandler { }
/// <summary>a database engine transaction</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct Transaction { }
/// <summary>the database engine</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct Engine { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CNotificationManager { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ThreadData { }
/// <summary>the engine singleton that GetPeachMin hands out</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPeachMin { }
/// <summary>deleted with size 12</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct CPAWPostingBridgeInterface { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CollectDataInterop { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPAWCriticalSection { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPawRecentFileList { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CRecentFileList { }
/// <summary>A MAX_PATH path buffer (AssignPathName copies up to 260 chars).</summary>
[StructLayout(LayoutKind.Sequential, Size = 260)] [NativeCppClass] internal struct CPathNameString { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CFixedStringParamRef { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CConstFixedStringParamRef { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CBaseTaxEntry { }
/// <summary>a database change callback</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct DBCallback { }
/// <summary>callback id and key; 8 bytes per entry of the deque</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct DBCallbackInfo { }
/// <summary>the deque of DBCallbackInfo</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct DBCallbackInfoList { }

// ATL / MFC / OLE DB classes
namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CComBSTR { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct CComVariant { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct CComCriticalSection { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CRegKey { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CHandle { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CWin32Heap { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlStringMgr { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IAtlStringMgr { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CNilStringData { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlComModule { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlBaseModule { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlReleaseManagedClassFactories { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlStringMgrStaticInitializer { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _ATL_WIN_MODULE70 { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDataConnection { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDataSource { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CSession { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDBPropSet { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDBPropIDSet { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct SafeArrayPtr { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CArchive { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDumpContext { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CException { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CFileTimeSpan { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct AFX_MODULE_STATE { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _variant_t { }
}

// C++ standard library internals
namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Container_base0 { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct _Container_base12 { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _Container_proxy { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _Iterator_base12 { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Fake_allocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Fake_proxy_ptr_impl { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _Basic_container_proxy_ptr12 { }
	/// <summary>tag</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Zero_then_variadic_args_t { }
	/// <summary>tag</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _One_then_variadic_args_t { }
	/// <summary>tag</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Equal_allocators { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct exception_ptr { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Locinfo { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Cvtvec { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _Mbstatet { }
}

// Win32, COM and CRT
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HKEY__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct tagDEC { }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IDBInitialize { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IOpenRowset { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _s__ThrowInfo { }
/// <summary>tag</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct __clr_placement_new_t { }
/// <summary>the module start-up state</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct LanguageSupport { }

// Decompiler short names of the image's template instances (their use in Module1 named beside each).
/// <summary>deque iterator (end)</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct em { }
/// <summary>amount</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct eo { }
/// <summary>exception object</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ep { }
/// <summary>char buffer</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct eq { }
/// <summary>deque of DBCallbackInfo</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fg { }
/// <summary>name buffer</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fj { }
/// <summary>container proxy holder</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fk { }
/// <summary>proxy allocator</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fl { }
/// <summary>deque value</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fn { }
/// <summary>DBCallbackInfo allocator</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fo { }
/// <summary>allocator/value pair</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fs { }
/// <summary>map allocator</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ft { }
/// <summary>deque iterator</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct fy { }
/// <summary>deque guard</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct fz { }
/// <summary>backout of an allocation</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct gc { }
/// <summary>CString</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct gk { }
/// <summary>short-code string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct gu { }
/// <summary>file name string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct gv { }
/// <summary>directory name string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct gw { }
/// <summary>fixed string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct hj { }
/// <summary>fixed string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct hk { }
/// <summary>fixed string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct hl { }
/// <summary>string with manager</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct hx { }
/// <summary>deque iterator</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct ig { }
/// <summary>deque iterator (const)</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct jz { }
/// <summary>key string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct kl { }
/// <summary>code string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct kz { }
/// <summary>char allocator</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct lb { }
/// <summary>string pair</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct lc { }
/// <summary>std::string value</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct le
{
	[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _Bxty { }
}
/// <summary>std::string</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct lf { }
/// <summary>std::wstring value</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct ny { }
/// <summary>session pointer</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct pk { }
/// <summary>data-source pointer</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct pp { }
/// <summary>IOpenRowset pointer</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct rj { }
/// <summary>IDBInitialize pointer</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct rs { }
/// <summary>char array</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct sw { }
/// <summary>word array</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct wk { }
/// <summary>std::wstring</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct wz { }
/// <summary>wide string value</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct xc
{
	[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _Bxty { }
}
/// <summary>wide char allocator</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct xk { }
/// <summary>a copyable tag value (CopyOf)</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct of { }
/// <summary>GC handle that holds a string</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct alo { }
/// <summary>ATL trace category 01</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yn { }
/// <summary>ATL trace category 02</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yp { }
/// <summary>ATL trace category 03</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yr { }
/// <summary>ATL trace category 04</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yt { }
/// <summary>ATL trace category 05</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yv { }
/// <summary>ATL trace category 06</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yx { }
/// <summary>ATL trace category 07</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct yz { }
/// <summary>ATL trace category 08</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zb { }
/// <summary>ATL trace category 09</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zd { }
/// <summary>ATL trace category 10</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zf { }
/// <summary>ATL trace category 11</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zh { }
/// <summary>ATL trace category 12</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zj { }
/// <summary>ATL trace category 13</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zl { }
/// <summary>ATL trace category 14</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zn { }
/// <summary>ATL trace category 15</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zp { }
/// <summary>ATL trace category 16</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zr { }
/// <summary>ATL trace category 17</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zt { }
/// <summary>ATL trace category 18</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zv { }
/// <summary>ATL trace category 19</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zx { }
/// <summary>ATL trace category 20</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct zz { }
/// <summary>ATL trace category 21</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct aab { }
/// <summary>ATL trace category 22</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct aad { }
/// <summary>ATL trace category 23</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct aaf { }

namespace std
{
	/// <summary>std::string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct fi { }
}

/// <summary>CTaxCompanyFile and the entries it keeps.</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct CTaxCompanyFile
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct structTaxCompanyEntry { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CTaxCompanyEntry { }
}

namespace ATL
{
	/// <summary>CComTypeInfoHolder and its name-to-DISPID cache entry.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct CComTypeInfoHolder
	{
		[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct stringdispid { }
	}
}

/// <summary>Native date passed by value: byte 0 the day, byte 1 the month, bytes 2-3 the year.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct DatesType { }

// Native enums passed by value or read through a pointer; the values are the native ones, carried as ints.
internal enum JournalTypes { }
internal enum JournalTypesEx { }
internal enum TypesOfItems { }
internal enum TypesOfCost { }
internal enum ModuleType { }
internal enum DBEngineTypes { }

namespace b
{
	/// <summary>Start-up progress of the C++/CLI module initialisation.</summary>
	internal enum Progress
	{
		NotStarted,
		Started,
		Finished
	}
}

// Namespaces that Module1 imports and whose members the decompiler gave other names.
namespace ATL.ATLImplementationDetails { }
namespace msclr.interop.details { }
namespace Bti { }
namespace u { }

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlTransactionManager { }
}

/// <summary>The native C++ exception record that TerminateFilter reads.</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct EHExceptionRecord { }
