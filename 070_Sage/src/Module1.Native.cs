using System;
using System.Runtime.InteropServices;
using ATL;
using System.Security;

/// <summary>
/// The rest of the image's globals: the library name of its own native code, and the native
/// functions that the managed classes call but Module1.cs does not declare.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The native half of this mixed-mode image. Every import that had no library of its own
	/// names this one.
	/// </summary>
	internal const string NativeImage = "Sage.Zenvato.InterOp.Native";

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* AfxGetMainWnd();

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int PegMenuCmdToCompCmd(uint p0);

	/// <summary>
	/// Builds the launch block that WM_USER_LAUNCH carries: window type, the null-terminated ID
	/// array, two reserved ints, the modal flag and the focus value.
	/// </summary>
	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern UnmanagedMessageParameters* ConstructUnmanagedMessageParameters(UnmanagedMessageParameters* p0, int p1, sbyte** p2, int p3, int p4, [MarshalAs(UnmanagedType.U1)] bool p5, int p6);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallEnterCriticalProcess(CCriticalProcess* p0);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CallIsCriticalProcessRunning();

	[DllImport("PchCtls.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "_FindModalWindow@0", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern HWND__* FindModalWindow();

	[DllImport("PchCtls.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "_FindModalWindowInProcess@0", ExactSpelling = true, SetLastError = true)]
	public unsafe static extern HWND__* FindModalWindowInProcess();

	// Evdavia activation codes: decided in PchUp.dll like the serial-number checks above.
	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_ValidateEvdaviaActivationCode@4", ExactSpelling = true)]
	public static extern bool ValidateEvdaviaActivationCodeInterop(string activationCode);

	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_ValidateEvdaviaActivationCodeWithSerialNumber@8", ExactSpelling = true)]
	public static extern bool ValidateEvdaviaActivationCodeWithSerialNumberInterop(string serialNumber, string activationCode);

	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_GetProductTypeFromEvdaviaActivationCode@4", ExactSpelling = true)]
	public static extern int GetProductTypeFromEvdaviaActivationCodeInterop(string activationCode);

	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_GetEvdaviaRelease@4", ExactSpelling = true)]
	public static extern int GetEvdaviaReleaseInterop(string activationCode);

	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_GetEvdaviaSeatCount@4", ExactSpelling = true)]
	public static extern int GetEvdaviaSeatCountInterop(string activationCode);

	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_GetEvdaviaFeatures@4", ExactSpelling = true)]
	public static extern int GetEvdaviaFeaturesInterop(string activationCode);

	[DllImport("PchUp.dll", CharSet = CharSet.Ansi, EntryPoint = "_IsEvdaviaResetCode@4", ExactSpelling = true)]
	public static extern bool IsEvdaviaResetCodeInterop(string activationCode);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallSendUpdateSageDriveActiveMessage(uint p0, fg* p1, fg* p2);

	[DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CallGetUnknownTaxVersion(fg* p0);

	// CString (fg) helpers for the wrappers: the object is 4 bytes from the native allocator,
	// constructed in place, and destroyed and freed with the matching 4-byte delete, as in
	// GeneralInterop.GetContactInfoString.

	/// <summary>A new empty native string, or null when the allocation fails.</summary>
	internal unsafe static fg* NewString()
	{
		fg* p = (fg*)@new(4u);
		return p != null ? ConstructString(p) : null;
	}

	/// <summary>A new native string holding the ANSI form of value (a null value gives an empty one).</summary>
	internal unsafe static fg* NewString(string value)
	{
		fg* p = (fg*)@new(4u);
		if (p == null)
		{
			return null;
		}
		IntPtr ansi = Marshal.StringToHGlobalAnsi(value ?? string.Empty);
		try
		{
			return ConstructString(p, (sbyte*)ansi.ToPointer());
		}
		finally
		{
			Marshal.FreeHGlobal(ansi);
		}
	}

	/// <summary>The managed copy of a native string; null for a null pointer.</summary>
	internal unsafe static string ToManagedString(fg* value)
	{
		return value != null ? new string(GetSimpleString((ga*)value)) : null;
	}

	/// <summary>Destroys and frees a string from NewString; null is ignored.</summary>
	internal unsafe static void FreeString(fg* value)
	{
		if (value != null)
		{
			DestroyString(value);
			delete(value, 4u);
		}
	}
}
