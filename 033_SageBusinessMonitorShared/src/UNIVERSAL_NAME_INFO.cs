/*
 * Native-interop layout of a structure whose single field is an ANSI string pointer holding a
 * universal name.
 */
using System.Security;
using System.Security.Permissions; //  SecurityPermission
using System.Runtime.InteropServices;

namespace Sage.BusinessMonitor.Shared
{
    [StructLayout(LayoutKind.Sequential)]
    public struct UNIVERSAL_NAME_INFO
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpUniversalName;
    }
}
