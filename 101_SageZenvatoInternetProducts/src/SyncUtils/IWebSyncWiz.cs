/*
 * Declares the COM entry point that opens the sync wizard over an owner window for a payroll
 * service type.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [Guid("A9ED111E-CD46-4181-9BC8-D6354C2E74AF")]
    public interface IWebSyncWiz
    {
        [DispId(1)]
        void LaunchSyncWizard(IWin32Window owner, int payrollServiceType);
    }
}
