using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Sage.Zenvato.UI;

// The image's own managed classes that the decompiled files use and do not hold (its C++/CLI
// ref classes: the event catchers of windows the native side opened, and the password keeper).

/// <summary>
/// Catches the events of a managed view that a native bridge opened: holds the view while it is
/// open (GetSafeView gives null once it closed) and lets go of it on Uninitialize.
/// </summary>
internal class BaseCatchEvents
{
	private ZenvatoForm m_view;

	internal BaseCatchEvents(ZenvatoForm view)
	{
		m_view = view;
		if (view != null)
			view.FormClosed += OnViewClosed;
	}

	internal ZenvatoForm GetSafeView()
	{
		return m_view;
	}

	internal virtual void Uninitialize()
	{
		if (m_view != null)
			m_view.FormClosed -= OnViewClosed;
		m_view = null;
	}

	protected virtual void OnViewClosed(object sender, FormClosedEventArgs e)
	{
		Uninitialize();
	}
}

/// <summary>The catcher of the budgets window that the native budgets bridge opened.</summary>
internal unsafe class BudgetsViewEvents : BaseCatchEvents
{
	private readonly CBudgetsViewBridge* m_bridge;

	internal BudgetsViewEvents(ZenvatoForm view, CBudgetsViewBridge* bridge) : base(view)
	{
		m_bridge = bridge;
	}
}

/// <summary>
/// Keeps the password the native log-in typed, character by character, in a SecureString, and
/// hands it back into a native character buffer on request.
/// </summary>
internal static class CSecurePasswordSingleton
{
	private static SecureString s_password;

	internal static void Create()
	{
		if (s_password != null)
			s_password.Dispose();
		s_password = new SecureString();
	}

	internal static void AddChar(sbyte c)
	{
		s_password.AppendChar((char)(byte)c);
	}

	/// <summary>Copies the password, zero-terminated, into the native buffer.</summary>
	internal static unsafe void GetPassword(cb* buffer)
	{
		IntPtr text = Marshal.SecureStringToGlobalAllocAnsi(s_password ?? new SecureString());
		try
		{
			byte* from = (byte*)text;
			byte* to = (byte*)buffer;
			do
				*to++ = *from;
			while (*from++ != 0);
		}
		finally
		{
			Marshal.ZeroFreeGlobalAllocAnsi(text);
		}
	}
}
