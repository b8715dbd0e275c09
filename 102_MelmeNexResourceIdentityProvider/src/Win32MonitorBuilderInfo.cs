/*
 * Holds a fixed snapshot of a Win32 window's handle, technology and role, pattern and reader names
 * for monitor building.
 */
using System;

namespace MelmeNex.ResourceIdentityProvider
{
    public class Win32MonitorBuilderInfo: IWin32MonitorBuilderInfo
    {
        /// <summary>
        /// Internal: only code in this assembly, such as MonitorBulder.FromEntityRole, can create
        /// instances, and the properties are set only here.
        /// </summary>
        internal Win32MonitorBuilderInfo(IntPtr hwnd, Techkind tech, string roleName, string pattern, string valueRdr)
        {
            this.Hwnd = hwnd;
            this.WindowTechnology = tech;
            this.RoleName = roleName;
            this.PatternAdapterName = pattern;
            this.ValueReaderName = valueRdr;
        }

        public IntPtr Hwnd
        {
            get;
            private set;
        }

        public Techkind WindowTechnology
        {
            get;
            private set;
        }

        public string RoleName
        {
            get;
            private set;
        }

        public string PatternAdapterName
        {
            get;
            private set;
        }

        public string ValueReaderName
        {
            get;
            private set;
        }
    }
}
