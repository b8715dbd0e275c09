using System;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;

/// <summary>
/// The image's managed helpers that its hand-offs call and whose bodies the decompiled files do
/// not hold: the list-view launch and the handler of a managed exception that reaches the bridge.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// Opens the list window of a list dialog, modeless, through the window manager, handing it the
	/// list's filter (a customer ID or the related-transaction data) when there is one. Like the
	/// other launches of the bridge it shows the wait cursor meanwhile and hands a failure to
	/// HandleManagedException rather than back to the native side.
	/// </summary>
	internal static void ShowListView(DialogID dialogID, object filter)
	{
		try
		{
			Cursor.Current = Cursors.WaitCursor;
			if (filter != null)
				ZenvatoWindowManager.LaunchWindow(dialogID, filter);
			else
				ZenvatoWindowManager.LaunchWindow(dialogID);
		}
		catch (Exception e)
		{
			HandleManagedException(e);
		}
		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// A managed exception that reached a hand-off of the bridge: it is logged and shown to the
	/// user (owned by the active native window) instead of crossing into native code.
	/// </summary>
	internal static void HandleManagedException(Exception e)
	{
		try
		{
			ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.LEGACYINTEROP, e.ToString());
			ZenvatoMessageBox.Show(GetOwnerWindow(), ZenvatoMessageBox.NO_HELP_ID, e.Message, MessageBoxIcon.Error);
		}
		catch (Exception)
		{
			// Reporting the failure must never throw back into the native caller.
		}
	}
}
