using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Shell path functions of Windows (shlwapi.dll).
    /// </summary>
    internal static class Win32PInvoke
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PathIsUNC(string pszPath);
    }
}
