using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native C++ types of the host image whose managed hand-offs Module1 holds, reached only by pointer
// (or, for the tax-field enums, by value as plain ints). They are opaque, after the pattern of
// 070_Sage/src/std/exception_ptr.cs: the native side owns their layout.

namespace ATL
{
	/// <summary>the host's MFC/ATL string; filled only through AssignCString</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CString { }
}

/// <summary>the host's copy-on-write string; filled only through AssignStdString</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct COWStr { }

/// <summary>a window handle</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HWND__ { }

/// <summary>the native record that an AI-captured purchase document is copied into</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct ManagedAIDocTransactionNative { }

/// <summary>the native tax-field record; Module1 uses only its three enums</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct GenericTaxFieldInteropData
{
	internal enum TaxLiabilityReportSection { }
	internal enum GovernmentType { }
	internal enum PRStatusTracking { }
}
