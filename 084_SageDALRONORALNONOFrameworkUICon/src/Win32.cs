using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// The user32 calls, structures and word helpers the controls of this library use (edit
	/// margins, caret, window style and messages passed to a native host window).
	/// </summary>
	public static class Win32
	{
		public const int WM_MOUSEWHEEL = 0x020A;
		public static readonly IntPtr TRUE = new IntPtr(1);

		/// <summary>Messages the text box watches in a native host's message loop.</summary>
		public enum MSGWMS
		{
			WM_KEYDOWN = 0x0100,
			WM_SYSKEYDOWN = 0x0104,
			WM_SYSKEYUP = 0x0105
		}

		public enum WindowLongAttribute
		{
			GWL_STYLE = -16,
			GWL_EXSTYLE = -20
		}

		[Flags]
		public enum WindowStyle : uint
		{
			WS_VISIBLE = 0x10000000
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;

			public POINT(int x, int y)
			{
				this.x = x;
				this.y = y;
			}

			public Point Point
			{
				get { return new Point(x, y); }
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public static readonly RECT Empty = new RECT();

			public Rectangle Rect
			{
				get { return Rectangle.FromLTRB(left, top, right, bottom); }
			}
		}

		/// <summary>Low 16 bits of a message parameter, sign-extended (wheel deltas, coordinates).</summary>
		public static int LoWord(int value)
		{
			return (short)(value & 0xFFFF);
		}

		/// <summary>High 16 bits of a message parameter, sign-extended.</summary>
		public static int HiWord(int value)
		{
			return (short)((value >> 16) & 0xFFFF);
		}

		/// <summary>Packs two words into one message parameter (low word first).</summary>
		public static int MakeLong(int low, int high)
		{
			return (high << 16) | (low & 0xFFFF);
		}

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern int GetWindowLong(IntPtr hWnd, WindowLongAttribute nIndex);

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

		[DllImport("user32.dll")]
		public static extern int GetCaretBlinkTime();

		[DllImport("user32.dll")]
		public static extern bool GetCaretPos(ref POINT point);
	}

	/// <summary>Focus messages the text box forwards to a native host window.</summary>
	public enum WindowMessage
	{
		WM_SETFOCUS = 0x0007,
		WM_KILLFOCUS = 0x0008
	}
}
