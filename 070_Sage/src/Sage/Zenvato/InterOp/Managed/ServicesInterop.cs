/*
 * Static wrappers for host actions. Two of them use the main window that AfxGetMainWnd returns:
 * WebChat passes that window to the native call, and ProgramExit posts message 16 to the window's
 * handle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
namespace Sage.Zenvato.InterOp.Managed
{
	public partial class ServicesInterop
	{

		#region Methods

		#region Public EA methods

		public static void SetObsolescenceGracePeriod()
		{
			Module1.CallSetObsolescenceGracePeriod();
		}

		public static unsafe void WebChat()
		{
			Module1.CallOnWebChat(Module1.AfxGetMainWnd());
		}

		public static unsafe void ProgramExit()
		{
			int* mainWindow = (int*)Module1.AfxGetMainWnd();
			// Reads the int that lies 32 bytes into the main window object (8 ints of 4 bytes) and
			// uses it as the window handle.
			int* handleField = mainWindow + 32 / 4;
			int mainWindowHandle = *handleField;
			int lParam = 0;
			// PostMessageA queues the message and returns without waiting, so the program ends
			// after this call returns, not during it.
			int posted = Module1.PostMessageA((HWND__*)mainWindowHandle, 16u, 0u, lParam);
		}

		#endregion

		#endregion

	}
}
