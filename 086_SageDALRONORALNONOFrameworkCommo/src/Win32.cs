using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// Operating-system services the program's parts share: workstation name, connectivity,
    /// path forms, profile (.ini) files and window messages. The profile, path and network
    /// members are done in managed code with the Win32 semantics the callers rely on, so they
    /// behave alike on every platform; window functions go to user32 (icons to shell32).
    /// </summary>
    public static class Win32
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_NEXTDLGCTL = 0x0028;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_COMMAND = 0x0111;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_MOUSEWHEEL = 0x020A;
        public const int WM_WINDOWPOSCHANGING = 0x0046;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_PARENTNOTIFY = 0x0210;
        public const int htClient = 1;
        public const int SWP_HIDEWINDOW = 0x0080;

        public const int GWL_EXSTYLE = -20;
        public const int GW_OWNER = 4;
        public const int WS_EX_TOOLWINDOW = 0x00000080;
        public const int WS_EX_APPWINDOW = 0x00040000;
        public const uint FLASHW_ALL = 3;

        /// <summary>
        /// The system's user32.dll, whose icon resources hold the message box icons.
        /// </summary>
        public static readonly string User32DLLPath = Path.Combine(Environment.SystemDirectory, "user32.dll");

        public enum VirtualKeys
        {
            VK_RETURN = 0x0D
        }

        public enum ShowCommand
        {
            SW_NORMAL = 1
        }

        public enum WindowLongAttribute
        {
            GWL_EXSTYLE = -20
        }

        public enum MapVirtualKeyType : uint
        {
            MAPVK_VK_TO_VSC = 0,
            MAPVK_VK_TO_CHAR = 2
        }

        /// <summary>
        /// Index of each message box icon among the icons of user32.dll.
        /// </summary>
        public enum MessageBoxIcons
        {
            Exclamation = 1,
            Question = 2,
            Error = 3,
            Asterisk = 4
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public int Width { get { return right - left; } }
            public int Height { get { return bottom - top; } }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public POINT pt;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public ShowCommand showCmd;
            public POINT ptMinPosition;
            public POINT ptMaxPosition;
            public RECT rcNormalPosition;

            public WINDOWPLACEMENT(ShowCommand command)
            {
                this = default(WINDOWPLACEMENT);
                length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
                showCmd = command;
            }
        }

        public delegate int EnumWindowsProcDelegate(int hWnd, int lParam);

        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Packs two 16-bit values into a message parameter, the first in the low word.
        /// </summary>
        public static int MakeWParam(int low, int high)
        {
            return (low & 0xFFFF) | (high << 16);
        }

        #region Session and network

        /// <summary>
        /// Name of the workstation the user sits at: the client's name in a remote (terminal)
        /// session, else this machine's name. Stored with session and lock records.
        /// </summary>
        public static string SessionWorkstationName
        {
            get
            {
                string client = Environment.GetEnvironmentVariable("CLIENTNAME");
                if (!string.IsNullOrEmpty(client) && !string.Equals(client, "Console", StringComparison.OrdinalIgnoreCase))
                    return client;
                return GetWorkstationName();
            }
        }

        /// <summary>
        /// This machine's name.
        /// </summary>
        public static string GetWorkstationName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// True when a network connection other than loopback is up.
        /// </summary>
        public static bool IsInternetConnected()
        {
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
            catch (NetworkInformationException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when connected and web requests go through a proxy. Only the proxy settings are
        /// read; nothing is sent.
        /// </summary>
        public static bool IsInternetConnectedViaProxy()
        {
            if (!IsInternetConnected())
                return false;
            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            Uri probe = new Uri("http://proxy-probe.invalid/");
            return proxy != null && !proxy.IsBypassed(probe);
        }

        #endregion

        #region Paths

        /// <summary>
        /// The long form of a path (short 8.3 names expanded). Paths here never carry short names,
        /// so the path comes back as it was given.
        /// </summary>
        public static string GetLongPathName(string path)
        {
            return path;
        }

        /// <summary>
        /// The short form of a path; without 8.3 names it is the path itself.
        /// </summary>
        public static string GetShortPathName(string path)
        {
            return path;
        }

        #endregion

        #region Profile (.ini) files

        /// <summary>
        /// Reads a value from a profile file. Section and key match without regard to case; the
        /// value is trimmed and loses one pair of enclosing quotes. A missing file, section or key
        /// gives the default. With a null key the section's key names are returned, with a null
        /// section the section names (each ended by a null character; as with the native call, the
        /// buffer shows the text up to the first of them). The text is cut to size - 1 characters.
        /// Returns the number of characters placed.
        /// </summary>
        public static int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string fileName)
        {
            string result;
            List<string> lines = ReadProfileLines(fileName);
            if (section == null)
            {
                var names = new StringBuilder();
                foreach (string line in lines)
                    if (IsSectionHeader(line))
                        names.Append(SectionName(line)).Append('\0');
                result = names.ToString();
            }
            else if (key == null)
            {
                var names = new StringBuilder();
                int start = FindSection(lines, section);
                for (int i = start + 1; start >= 0 && i < lines.Count && !IsSectionHeader(lines[i]); i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0 && !IsComment(lines[i]))
                        names.Append(lines[i].Substring(0, eq).Trim()).Append('\0');
                }
                result = names.ToString();
            }
            else
            {
                int index = FindKey(lines, section, key);
                if (index >= 0)
                {
                    string line = lines[index];
                    result = line.Substring(line.IndexOf('=') + 1).Trim();
                    if (result.Length >= 2 && (result[0] == '"' || result[0] == '\'') && result[result.Length - 1] == result[0])
                        result = result.Substring(1, result.Length - 2);
                }
                else
                {
                    result = (defaultValue ?? string.Empty).TrimEnd(' ');
                }
            }

            if (size <= 0)
                return 0;
            if (result.Length > size - 1)
                result = result.Substring(0, size - 1);
            returnedString.Length = 0;
            int nul = result.IndexOf('\0');
            returnedString.Append(nul >= 0 ? result.Substring(0, nul) : result);
            return result.Length;
        }

        /// <summary>
        /// Reads an integer from a profile file: the leading digits of the value, or the default
        /// when the key is missing.
        /// </summary>
        public static int GetPrivateProfileInt(string section, string key, int defaultValue, string fileName)
        {
            List<string> lines = ReadProfileLines(fileName);
            int index = FindKey(lines, section, key);
            if (index < 0)
                return defaultValue;
            string value = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            int i = 0;
            bool negative = value.StartsWith("-");
            if (negative)
                i++;
            long number = 0;
            for (; i < value.Length && char.IsDigit(value[i]) && number < int.MaxValue; i++)
                number = number * 10 + (value[i] - '0');
            return (int)(negative ? -number : Math.Min(number, int.MaxValue));
        }

        /// <summary>
        /// Writes a value into a profile file, adding the section or key when missing and creating
        /// the file. A null value removes the key, a null key the whole section. Returns non-zero on
        /// success, zero when the file can't be written.
        /// </summary>
        public static int WritePrivateProfileString(string section, string key, string value, string fileName)
        {
            try
            {
                List<string> lines = ReadProfileLines(fileName);
                int start = FindSection(lines, section);
                if (key == null)
                {
                    if (start >= 0)
                    {
                        int end = start + 1;
                        while (end < lines.Count && !IsSectionHeader(lines[end]))
                            end++;
                        lines.RemoveRange(start, end - start);
                    }
                }
                else
                {
                    int index = FindKey(lines, section, key);
                    if (value == null)
                    {
                        if (index >= 0)
                            lines.RemoveAt(index);
                    }
                    else if (index >= 0)
                    {
                        lines[index] = key + "=" + value;
                    }
                    else
                    {
                        if (start < 0)
                        {
                            lines.Add("[" + section + "]");
                            start = lines.Count - 1;
                        }
                        int end = start + 1;
                        while (end < lines.Count && !IsSectionHeader(lines[end]))
                            end++;
                        while (end > start + 1 && lines[end - 1].Trim().Length == 0)
                            end--;
                        lines.Insert(end, key + "=" + value);
                    }
                }
                File.WriteAllLines(fileName, lines.ToArray(), Encoding.Default);
                return 1;
            }
            catch (IOException)
            {
                return 0;
            }
            catch (UnauthorizedAccessException)
            {
                return 0;
            }
        }

        private static List<string> ReadProfileLines(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return new List<string>();
            return new List<string>(File.ReadAllLines(fileName, Encoding.Default));
        }

        private static bool IsComment(string line)
        {
            return line.TrimStart().StartsWith(";");
        }

        private static bool IsSectionHeader(string line)
        {
            string t = line.Trim();
            return t.StartsWith("[") && t.IndexOf(']') > 0;
        }

        private static string SectionName(string line)
        {
            string t = line.Trim();
            return t.Substring(1, t.IndexOf(']') - 1).Trim();
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
                if (IsSectionHeader(lines[i]) && string.Equals(SectionName(lines[i]), section.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int start = FindSection(lines, section);
            for (int i = start + 1; start >= 0 && i < lines.Count && !IsSectionHeader(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && !IsComment(lines[i]) && string.Equals(lines[i].Substring(0, eq).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        #endregion

        #region Windows

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, StringBuilder lParam);

        [DllImport("user32.dll")]
        public static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        public static extern int EnumWindows(EnumWindowsProcDelegate lpEnumFunc, int lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(int hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(int hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(int hWnd, ref int lpdwProcessId);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLongPtr(int hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, WindowLongAttribute nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, WindowLongAttribute nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern int GetParent(int hWnd);

        [DllImport("user32.dll")]
        public static extern int GetWindow(int hWnd, int uCmd);

        [DllImport("user32.dll")]
        public static extern int GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern int IsWindowVisible(int hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetNextDlgTabItem(IntPtr hDlg, IntPtr hCtl, bool bPrevious);

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsDialogMessage(IntPtr hDlg, ref MSG lpMsg);

        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(uint uCode, uint uMapType);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern uint RealGetWindowClass(IntPtr hwnd, StringBuilder pszType, uint cchType);

        /// <summary>The high-order word of a message parameter.</summary>
        public static int HiWord(int value)
        {
            return (value >> 16) & 0xFFFF;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ExtractAssociatedIconEx(IntPtr hInst, string lpIconPath, ref IntPtr lpiIconIndex, out IntPtr lpiIconId);

        #endregion
    }
}
