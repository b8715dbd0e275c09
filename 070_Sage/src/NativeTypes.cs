using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native C++ types of the mixed-mode image that the managed code reaches only by pointer. They are
// opaque here, after the pattern of std/exception_ptr.cs: the native side owns their layout; only the
// sizes that the managed code allocates or reads are given. _GUID, which is passed by value, has its
// fields, so that it travels as the platform passes such a struct.

namespace ATL
{
	/// <summary>MFC CString (CStringT&lt;char&gt;): one pointer to the shared string data.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct fg { }

	/// <summary>CSimpleStringT&lt;char&gt;, the base that fg is read through.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct ga { }
}

namespace std
{
	/// <summary>std::string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct fi { }

	/// <summary>std::vector&lt;ObsoleteServiceRecord&gt;.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct tg { }
}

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

[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct tf { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct kx { }
[StructLayout(LayoutKind.Sequential, Size = 36)] [NativeCppClass] internal struct tm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HMENU__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] public struct _GUID { public uint Data1; public ushort Data2, Data3; public ulong Data4; /* Data4's eight bytes */ }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CSelectReportListItem { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CSelectReportAreaItem { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CSelectReportAreaItemArray { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct CPAWEncryptedString { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CPathNameString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CCriticalProcess { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CCompanyPathInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CAtlComModule { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct IAtlStringMgr { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CWinThread { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CTime { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct CException { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct SmartPostingServiceState { }
[StructLayout(LayoutKind.Sequential, Size = 22)] [NativeCppClass] internal struct UnmanagedMessageParameters { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Locinfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] [NativeCppClass] internal struct _Cvtvec { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _Mbstatet { }

/// <summary>Native date passed by value: byte 0 the day, byte 1 the month, bytes 2-3 the year.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct DatesType { }

/// <summary>CPAWSingleUserAccess; its enums take the values of SingleUserAccess.Area/LockMode.</summary>
[StructLayout(LayoutKind.Sequential, Size = 10)]
[NativeCppClass]
internal struct CPAWSingleUserAccess
{
	internal enum Areas { }
	internal enum LockMode { }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct CDataPathCompanyList
{
	internal enum CompanyInclude { }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct CPAWEncrypt
{
	internal enum enEncryptionLevelTypes { }
}

namespace LicenseManagement
{
	/// <summary>Licence-store result; 0 is success, the callers cast it to their ErrorType.</summary>
	internal enum ErrorType { }
}

// Native enums passed by value; the values are the native ones, carried as ints.
internal enum WelvivioProductTypeCode { }
internal enum INIT_TYPE { }
internal enum REPORT_OUTPUT_TYPE { }
internal enum REPORT_SELECTION_TYPE { }
internal enum REPORT_OUTPUT_SOURCE { }
internal enum REPORT_OUTPUT_DESTINATION { }
