/*
 * Declares a COM context menu whose items are added with AddMenuItem, read back by index through
 * MenuItem, displayed by ShowMenu and removed by ClearMenu, plus a dispatch-only event interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	[Guid(COMInterfaceDefs.IptContextMenuGuid)]
	public interface IptContextMenu
	{
		[DispId(1)]
		ptMenuItem MenuItem(Int32 Index);

		[DispId(2)]
		void AddMenuItem(String sCaption, Boolean bIsEnabled, Object oTag);

		[DispId(3)]
		void ShowMenu();

		[DispId(4)]
		void ClearMenu();
	}

	/// <summary>
	/// Events asscociated with IptContextMenu
	/// </summary>
	[Guid(COMInterfaceDefs.IptContextMenu_EventsGuid),InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IptContextMenu_Events
	{
		/// <summary>
		/// Event dispatch IDs start at 5, after the menu methods' 1 to 4.
		/// </summary>
		[DispId(5)]
		void Show();

		[DispId(6)]
		void Click(Int32 index);
	}

}
