/*
 * Opens the sync wizard as an HTML dialog for COM callers.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Interop.PTWeb;
using Sage.Zenvato.InternetProducts.HTMLDialogTools;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    using TxSourceProxy = Interop.PTWeb.TxSourceProxy; // TxSourceProxyClass

    [GuidAttribute("2E5CFA13-96E6-49D6-9019-BCC928C60319")]
    [ProgId("InternetProducts25.WebSyncWiz")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IWebSyncWiz))]
    public class WebSyncWiz : IWebSyncWiz
    {
        /// <summary>
        /// Does nothing if a wizard dialog instance already exists or the store adapter is null.
        /// Otherwise it sets the payroll service type and sizes the dialog to 630 by 355. It then
        /// sets the error page, shows the wizard URL and finally releases the store adapter.
        /// </summary>
        public void LaunchSyncWizard(IWin32Window owner, int payrollServiceType)
        {
            // only if wizard isn't already running...
            if ((HTMLDialogForm.CurrentInstance == null) && (txStoreAdapter.Instance != null))
            {
                using(var dialog = new HTMLDialogForm())
                {
                    ptTXServerInfo.PayrollServiceType = payrollServiceType;
                    var oDialog = new HTMLDialog();
                    // always set the size
                    oDialog.setSize(630, 355);
                    oDialog.ErrorPage = ptTXServerInfo.SyncWizardErrorUrl;
                    oDialog.ShowDialogHTML(owner, ptTXServerInfo.SyncWizardUrl);
                    // Runs after ShowDialogHTML returns, so the shared adapter is released once
                    // the dialog call ends.
                    txStoreAdapter.ReleaseInstance();
                }
            }
        }
        
    }
}
