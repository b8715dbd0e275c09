using System;
using System.Runtime.InteropServices;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// P/Invoke declarations for Win32 calls. The strings use the default ANSI marshalling because
    /// no CharSet is set.
    /// </summary>
    public class Win32Invoke
    {
        [DllImport("Kernel32.dll")]
        public static extern bool Beep(UInt32 dwFreq,UInt32 dwDuration);

        [DllImport("user32.dll")]
        public static extern bool MessageBeep(UInt32 soundtype);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        public static extern UInt32 GetProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            [Out] System.Text.StringBuilder lpReturnedString,
            UInt32 nSize);

        //lpBuffer - Buffer that receives the computer name.
        //nSize [in] - Pointer to a variable that receives the size of the computer name buffer, in TCHARs. The size should include the terminating null character.
        //  If the buffer pointed to by lpBuffer is not large enough, the function fails and the 
        //  last error code is set to ERROR_BUFFER_OVERFLOW. The lpnSize parameter receives 
        //  the required buffer size, including the terminating null character.
        [DllImport("kernel32.dll")]
        public static extern bool GetComputerName(
            [Out] System.Text.StringBuilder lpBuffer ,
            ref UInt32 nSize);

        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// The high-order bit of the result is set when the key is down, and the low-order bit when
        /// a toggle key is on.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);

        [DllImport("user32.dll")]
        public static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

	    [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);
		
	}
}
