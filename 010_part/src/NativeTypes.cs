using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native C++ types of the MFC/WinForms bridge image that its managed code reaches only by pointer (or
// holds as a pinned static slot). They are opaque, after the pattern of 070_Sage/src/std/exception_ptr.cs:
// the native side owns their layout; the managed code reads them by raw offsets. The decompiler's
// short names (ATL.ba, std.al, bs, ...) are the image's template instances (strings, containers, and
// the gcroot slots that hold managed objects for native windows); their enums keep the members the
// code names.

[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct AFX_MODULE_STATE { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct AttachmentInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct AttachmentListItem { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CBroadcastTransactionsManager { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CBudgetsViewBridge { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CCompanyPathInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CControlCreationInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CControlCreationInfoEx { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CConversionLog { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDashboardWnd { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CDumpContext { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CMFCNetWnd { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CObject { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct COleControlContainer { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct COleControlSite { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPAWManagedInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPathNameString { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPayrollUpdateLauncher { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPepBridge { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPrebuilder { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CProcessFlowHost { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CReportOptionsReportInfoData { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CReportSpecificData { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CRptSelectionAccess { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CSize { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CStringArray { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CWinThread { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct DataReadyInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct DatesType { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IControlSiteFactory { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IUnknown { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct InteropToBLL { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct OpenCompanyViewLauncher { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct S_L_RecIDUnion { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct SmartPostingServiceState { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _variant_t { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct tagPOINT { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct tagRECT { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct tagSIZE { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ai { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct br { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bs { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bt { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct cb { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ce { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct cf { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct cn { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ct { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct cu { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct dg { }

[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CManagedView
{
	internal enum IDParameterType { Invoice, Payment, PaymentBatch, Ticket, LClaim }
}
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CTypedValue
{
	internal enum VType { Empty }
}
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAdvisorAccess
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct BookMarkedHistory { }
}
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CZenvatoLogFile
{
	internal enum LogCategory { }
}
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _bstr_t
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct Data_t { }
}

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ba { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bb { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IAtlStringMgr { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlComModule { }
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ah { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct aj { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ak { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct am { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct an { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bk { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bm { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bn { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct al
	{
		[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Bxty { }
	}
}

namespace a
{
	/// <summary>the slot of the native bridge object</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct bh { }
}

namespace b
{
	/// <summary>the gcroot slot of a progress window</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct Progress { }
}

namespace msclr.interop.details
{
	/// <summary>the GCHandle holder of the marshalling context</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct cs { }
}

namespace Microsoft.VisualC.MFC
{
	/// <summary>MFC's native control site for a hosted Windows Forms control (its managed half: CWinFormsEventsHelper)</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CWinFormsControlSite { }
}
