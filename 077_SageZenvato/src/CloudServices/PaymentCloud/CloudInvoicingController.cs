/*
 * Runs the e-invoicing and payment-provider workflows behind the application's menus.
 * LaunchWorkFlow, reached through the lazily created singleton, checks product activation, takes
 * the Invoicing single-user lock and shows either the provider selection dialog or the manage
 * dialog, depending on PaymentModel's current view. The static helpers open the manage dialog,
 * start Payment Cloud setup, or disconnect the current provider after a confirmation. Every dialog
 * path first checks the internet connection. When a switch of provider is completed, the same
 * workflow is re-entered so that the newly chosen provider's view is shown.
 */
using System;
using System.Windows.Forms;

using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Activation;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    public class CloudInvoicingController
    {
        /// <summary>
        /// (Singleton pattern) CloudInvoicingController's one and only instance
        /// </summary>
        private static CloudInvoicingController m_instance;
        /// <summary>
        /// Created on first access, with no locking.
        /// </summary>
        public static CloudInvoicingController Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CloudInvoicingController();
                }
                return m_instance;
            }
        }

        protected CloudInvoicingController() { }

        /// <summary>
        /// Launch the Cloud Invoicing work flow.
        /// 
        /// </summary>
        public void LaunchWorkFlow()
        {
            // product check
            if (!ActivationModel.IsProductActivated())
            {
                ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0, ResourceManager.Instance.GetString("PaymentCloud.ProductActivationRequired"), MessageBoxIcon.None, MessageBoxExButtons.None);
                return;
            }

            // Implement concurrency check
            SingleUserAccess sua = new SingleUserAccess(SingleUserAccess.Area.Invoicing);
            // If another user already holds the Invoicing area, nothing opens and the else branch
            // warns instead.
            if (sua.Start())
            {
                try
                {
                    // The view is read again after the selection dialog closes, so if that dialog
                    // moved it to ManageServiceProvider, the manage dialog follows in the same
                    // call.
                    if (PaymentModel.CurrentDetailCloudInvoicingView == CloudInvoicingView.SelectServiceProvider)
                    {
                        if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
                        {
                            ActivationController.ShowNonInternetConnectionMessage();
                        }
                        else
                        {
                            using (CloudInvoicingDialog dialog = new CloudInvoicingDialog())
                            {
                                dialog.ShowDialog();
                            }
                        }
                    }

                    if (PaymentModel.CurrentDetailCloudInvoicingView == CloudInvoicingView.ManageServiceProvider)
                    {

                        bool refreshProvider = false;
                        if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
                        {
                            ActivationController.ShowNonInternetConnectionMessage();
                            // Returning here still runs the finally block, so the lock is
                            // released.
                            return;
                        }

                        using (ManageCloudInvoicingDialog dialog = new ManageCloudInvoicingDialog())
                        {
                            dialog.ShowDialog();
                            refreshProvider = dialog.SwitchServiceProviderComplete;
                        }

                        // A completed switch restarts the whole workflow, which repeats the
                        // activation, lock and view checks.
                        if (refreshProvider)
                        {
                            LaunchWorkFlow();
                        }

                    }
                }
                finally
                {
                    // Releases the lock on every exit from the try block, including early returns
                    // and exceptions.
                    sua.End();
                }
            }
            else
            {
                ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0,
                    String.Format(ResourceManager.Instance.GetString("PaymentCloud.Setup.SingleUserAccess"),
                        ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Title")),
                    MessageBoxIcon.Warning, MessageBoxExButtons.None);
            }
        }

        /// <summary>
        /// Launch the Payment Cloud workflow.
        /// </summary>
        public static void PaymentCloudManage()
        {
            // Shows the manage dialog without the activation check or the lock that LaunchWorkFlow
            // uses.
            bool refreshProvider = false;
            if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
            {
                ActivationController.ShowNonInternetConnectionMessage();
                return;
            }

            using (ManageCloudInvoicingDialog dialog = new ManageCloudInvoicingDialog())
            {
                dialog.ShowDialog();
                refreshProvider = dialog.SwitchServiceProviderComplete;
            }

            if (refreshProvider)
            {
                // Reopens the dialog after each completed switch and stops only when it is closed
                // without one.
                PaymentCloudManage();
            }
        }

        /// <summary>
        /// Launch the Payment Cloud setup workflow.
        /// </summary>
        public static void PaymentCloudSetup()
        {
            // Saved here so that the finally block restores it, including after the early return.
            Cursor cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                PaymentModel paymentModel = new PaymentModel();
                // Does nothing if Payment Cloud is already onboarded; otherwise a user who is not
                // entitled is only shown the how-to page and setup is not started.
                if (!paymentModel.PaymentCloudOnboarded)
                {
                    if (!PaymentModel.PaymentCloudEntitled)
                    {
                        WebUtility.LaunchURL(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.PaymentCloudEntitlementHowTo"));
                        return;
                    }
                    PaymentCloudManager.ShowSetupCloudServices();
                }
            }
            finally
            {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Cancel the Payment Service activation
        /// </summary>
        public static void PaymentServiceDisconnect()
        {
            PaymentModel paymentModel = new PaymentModel();
            PaymentProvider paymentProvider = paymentModel.GetPaymentProvider();
            // Stays empty for any provider other than the two below, and the confirmation is still
            // shown with a blank name.
            string paymentProviderDescription = string.Empty;

            if (paymentProvider == PaymentProvider.Tordalor)
            {
                paymentProviderDescription = ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR");
            }
            else if (paymentProvider == PaymentProvider.PaymentCloud)
            {
                paymentProviderDescription = ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.PaymentCloud");
            }

            string message = String.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.DisconnectLinkClickedText"), paymentProviderDescription);
            if (ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, message, MessageBoxIcon.Information, MessageBoxExButtons.Yes | MessageBoxExButtons.No) == DialogResult.Yes)
            {
                // On Yes with any other provider, nothing is changed.
                if (paymentProvider == PaymentProvider.PaymentCloud)
                {
                    // The marketplace is shown first, and preferences are then loaded fresh so
                    // that any account change made there is seen.
                    PaymentCloudManager.ShowPaymentProviderMarketplace();
                    PaymentSystemPreferences paymentSystemPreferences = new PaymentSystemPreferences();
                    // The provider is reset and the cloud details cleared only when no account
                    // remains after the marketplace.
                    if (!paymentSystemPreferences.HasAvailableAccount)
                    {
                        paymentModel.UpdatePaymentProvider(PaymentProvider.Unknown);
                        PaymentCloudManager.ClearCloudServiceDetails(paymentSystemPreferences);
                    }
                }
                else if (paymentProvider == PaymentProvider.Tordalor)
                {
                    paymentModel.UpdatePaymentProvider(PaymentProvider.Unknown);
                }
            }
        }
    }
}
