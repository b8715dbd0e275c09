/*
 * Turns an identified window role into monitor builder data by copying the handle, the technology
 * and the role, pattern and reader names.
 */
using System;

namespace MelmeNex.ResourceIdentityProvider
{
    public struct MonitorBulder
    {
        public static IMonitorBuilderInfo FromEntityRole(WinEntityRole entityRole)
        {
            IMonitorBuilderInfo monitorBldr = null;
            // A null role or any non-Win32 entity throws NotSupportedException; the Win32 check is
            // what lets the cast to WinEntity32 succeed.
            if (entityRole != null && entityRole.Entity.WindowTechnology == Techkind.Win32)
            {
                monitorBldr = new Win32MonitorBuilderInfo(((WinEntity32)entityRole.Entity).Hwnd, entityRole.Entity.WindowTechnology,
                    entityRole.RoleName, entityRole.PatternAdapterName, entityRole.ValueReaderName);
            }
            else
            {
                throw new NotSupportedException("Monitor Builder for Wpf not supported.");
            }

            return monitorBldr;
        }
    }
}
