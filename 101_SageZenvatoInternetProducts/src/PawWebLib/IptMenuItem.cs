/*
 * Declares the COM interface for one context menu item; each property's getter and setter take
 * their own dispatch IDs, 1 through 10.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	[Guid(COMInterfaceDefs.IptMenuItemGuid)]
	public interface IptMenuItem
	{
		String Caption{[DispId(1)] get;[DispId(2)] set;} 

		Boolean IsEnabled{[DispId(3)] get;[DispId(4)] set;} 

		Object Tag{[DispId(5)] get;[DispId(6)] set;} 

		Boolean Checked{[DispId(7)] get;[DispId(8)] set;} 
		Boolean Visible{[DispId(9)] get;[DispId(10)] set;} 
	}

}
