using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	/// <summary>
	/// Exposes a raw window handle as an IWin32Window, for example as an owner for ShowDialog; the
	/// handle is neither checked nor released.
	/// </summary>
	public sealed class NativeWindowWrapper : IWin32Window
	{
		private IntPtr _hwnd;

		// Summary:
		//     Initializes a new instance of the NativeWindowWrapper class.
		public NativeWindowWrapper(IntPtr handle)
		{
			_hwnd = handle;
		}

		public IntPtr Handle
		{
			get
			{
				return _hwnd;
			}
		}
	}
}
