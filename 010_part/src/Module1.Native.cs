using System.Runtime.InteropServices;
using Microsoft.VisualC.MFC;

/// <summary>
/// The rest of the image's globals: the library name of its own native code.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The native half of the MFC/WinForms bridge image (its MFC windows, ATL/CRT and the host
	/// functions it links). Every import that had no library of its own names this one.
	/// </summary>
	internal const string NativeImage = "MFCNet.Native";

	/// <summary>
	/// Whether the company chosen in the open-recent dialog opens with the local login (set on OK,
	/// read by the native open).
	/// </summary>
	internal static bool jc;

	// Functions of the image's native half that its managed code calls (their names were lost in
	// decompilation; these are the MFC/ATL/STL members the calls stand for).

	/// <summary>CWnd::Default: the window's default handling of the current message.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe int Default(CWnd* p0);

	/// <summary>CWnd::DestroyWindow.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe int DestroyWindow(CWnd* p0);

	/// <summary>AfxGetMainWnd: the application's main window (null when there is none).</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall)]
	internal static extern unsafe CWnd* AfxGetMainWnd();

	/// <summary>The message maps of the dashboard window and of the managed-control window.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall)]
	internal static extern unsafe AFX_MSGMAP* GetDashboardMessageMap();

	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall)]
	internal static extern unsafe AFX_MSGMAP* GetMFCNetWndMessageMap();

	/// <summary>The control site's handlers of its Windows Forms control's handle being made and destroyed.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe void OnControlHandleCreated(CWinFormsControlSite* p0);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe void DetachWindow(COleControlSite* p0);

	/// <summary>The prebuilder's native work (true when it ran).</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool Prebuild(CPrebuilder* p0);

	/// <summary>The attachment list (a vector of 48-byte AttachmentInfo): copy-construct in place, and grow to insert.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe AttachmentInfo* ConstructAttachmentInfo(AttachmentInfo* p0, AttachmentInfo* p1);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe AttachmentInfo* EmplaceReallocateAttachment(std.ah* p0, AttachmentInfo* p1, AttachmentInfo* p2);

	/// <summary>The STL's throw of an array too long to allocate.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void _Throw_bad_array_new_length();

	/// <summary>_bstr_t::Data_t::Release: drops a reference, freeing both strings and the block at the last.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal static extern unsafe void ReleaseBstrData(_bstr_t.Data_t* p0);
}
