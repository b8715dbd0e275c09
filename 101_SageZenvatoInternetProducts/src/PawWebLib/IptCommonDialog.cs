using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	/// <summary>
	/// ptCommonDialog interface used to access the MSComDlg Common dialog control. Atype library including
	/// Interop.MSCOMMDL.v3.x86 is required by your project to use the interface.
	/// </summary>
	[Guid(COMInterfaceDefs.IptCommonDialogGuid)]
	public interface IptCommonDialog
    {
		/// <summary>
		/// Object type used to access the properties and methods of the ActiveX Control Library Common Dialog object
		/// </summary>
	    ICommonDialogCtlClass CommonDialogCtl {[DispId(0)] get; }
	}

}
