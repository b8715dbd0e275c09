using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using NavMgr = Sage.Zenvato.UI.Controls.NavigationManager;
using Sage.Zenvato.UI.Controls;
using ConnServiceHub = Sage.ConnectedServicesHub.Control;
using SageDriveConnectLib = Sage.ConnectedServicesHub.SageDriveConnect;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.BusinessLogic.Pendo;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.UI.SageOverDrive;
using Sage.Zenvato.UI.CloudID;
using SagePendo = Sage.Core.Pendo;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// User control for the UI inside browser
    /// </summary>
    [DesignTimeVisible( false ) ]
    public class ConnectedJourneyServicePage : SimpleNavWebViewContentPanel, ConnServiceHub.Common.IParameterProvider, SageDriveConnectLib.IParameterProviderCustomText
    {
        /// <summary>
        /// Hub page URL
        /// </summary>
        private static readonly string HUB_URL = AppConfigAccessor.GetAppConfigValue("ConnectedServicesJourneyURL", "https://connectedserviceshub.example/Home/Hubpage");

        /// <summary>
        ///  Name of the product being displayed
        /// </summary>
        public static readonly string PRODUCT_LINE_NAME = ResourceManager.Instance.GetString("ConnectedServicesProductName");

        /// <summary>
        /// Default Guid for the Dashboard pre-created panels.
        /// </summary>
        private static readonly Guid DefaultPanelGuid = DashboardDefaultModules.CLOUD_AND_MOBILITY_PANEL_GUID;

        /// <summary>
        /// Language code passed to the browser for localization
        /// </summary>
        private const string LANGUAGE_CODE = "en-US";

        /// <summary>
        /// Window messages and menu command ids sent to the main application window
        /// </summary>
        private const int WM_DRIVE_RESTORE = 5068;
        private const int WM_MANAGE_SAGE_DRIVE = 5069;
        private const int WM_END_SHARING_SAGE_DRIVE = 5070;
        private const int WM_MANAGE_CLOUD_INVOICING = 5064;
        private const int PAYMENT_CENTER_MSG = 30386;
        private const int ZENVATO_MSG = 2;
        private const int VENDOR_PAYMENTS_PANEL_ID = 21;
        private const int WM_CONNECT_TO_PRITEBEX = 30480;
        private const int WM_DISCONNECT_FROM_PRITEBEX = 30485;
        private const int WM_CONNECT_TO_SAGE_CONNECT = 30490;
        private const int WM_MANAGE_SAGE_CONNECT = 30492;
        private const int WM_DISCONNECT_FROM_SAGE_CONNECT = 30493;
        private const int WM_CONNECT_AIDOCCAPTURE = 30900;
        private const int WM_OPEN_AIDOCCAPTURE = 30901;
        private const int WM_DISCONNECT_AIDOCCAPTURE = 30902;

        /// <summary>
        /// Dialog used to share or download a company through Sage Drive
        /// </summary>
        private SageDriveConnectLib.SageDriveConnectControl SageDriveConnect;

        /// <summary>
        /// Payment model used to query the selected payment provider
        /// </summary>
        private PaymentModel model;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        ///  Indicates which server this product is connected to
        /// </summary>
        /// 0 - Production
        /// 1 - Staging
        public int ServerConfig
        {
            get
            {
                // A missing or non-numeric setting parses as 0, which selects production.
                string serverInt = AppConfigAccessor.GetAppConfigValue("ConnectedServicesJourneyServerLevel", "0");
                int serverInteger = 0;
                int.TryParse(serverInt, out serverInteger);
                return serverInteger;
            }
        }

        /// <summary>
        /// Returns the Product Name
        /// </summary>
        public string ProductLine
        {
            get { return PRODUCT_LINE_NAME; }
        }

        /// <summary>
        /// Returns the version of Sage 50
        /// </summary>
        public string Version
        {
            get { return FlavorManager.GetFullVersion(); }
        }

        /// <summary>
        /// Returns the edition of Sage 50
        /// </summary>
        public string Edition
        {
            // The edition is passed to the hub in upper case.
            get { return FlavorManager.GetRealFlavorBasedOnSerialNumber().ToUpper(); }
        }

        /// <summary>
        /// Returns the user's language
        /// </summary>
        public string Language
        {
            get { return LANGUAGE_CODE; }
        }

        /// <summary>
        /// Returns the CustomerID saved in the activation server.
        /// </summary>
        public string CustomerID
        {
            get { return SerialNumberManager.Instance.CustomerID; }
        }

        /// <summary>
        /// Returns the pendo visitorID
        /// </summary>
        public String VisitorID
        {
            get { return PendoTracking.VisitorID; }
        }

        /// <summary>
        /// Returns whether the banner section should be displayed or not.
        /// </summary>
        public bool ShowBannerSection
        {
            get { return !Company.Instance.IsCloudOnboarded; }
        }

        /// <summary>
        /// Returns a name/value pair dictionary of the service statuses
        /// </summary>
        public Dictionary<string, string> Services
        {
            get
            {
                // The keys are the service names passed to the hub. A retired or disabled service
                // is left out entirely rather than reported with a status.
                var serviceStatus = new Dictionary<string, string>();

                // Attempt to add sage drive status
                if (!ObsoleteService.IsFeatureRetired("Remote Data Access"))
                {
                    var serviceStatusSageDrive = GetServiceStatusHelperSageDrive();
                    serviceStatus.Add("Sage Drive", serviceStatusSageDrive);
                }

                // Attempt to add Office 365 status
                if (FlavorManager.FeatureEnabled("Office 365 Integration") &&
                    !ObsoleteService.IsFeatureRetired("Office 365 Integration"))
                {
                    var serviceStatusOffice365 = GetServiceStatusHelperOffice365();
                    serviceStatus.Add("Microsoft Office 365", serviceStatusOffice365);
                }

                // Attempt to add Office 365 Cloud Backup status
                if (FlavorManager.FeatureEnabled("Cloud Backup") &&
                    !ObsoleteService.IsFeatureRetired("Cloud Backup"))
                {
                    var serviceStatusOffice365Backup = GetServiceStatusHelperOffice365Backup();
                    serviceStatus.Add("Cloud Backup", serviceStatusOffice365Backup);
                }

                // Attempt to add Payment Service(TORDALOR/Paya)
                var serviceStatusInvoicePayment = GetServiceStatusHelperInvoicePayment();
                serviceStatus.Add("Invoice Payments", serviceStatusInvoicePayment);

                // Attempt to add Banking Cloud
                var serviceStatusBankingCloud = GetServiceStatusHelperBankingCloud();
                serviceStatus.Add("Sage Bank Feeds", serviceStatusBankingCloud);

                var serviceStatusPaya = GetServiceStatusHelperPaya();
                serviceStatus.Add("Paya", serviceStatusPaya);

                var serviceStatusHR = GetServiceStatusHelperHR();
                serviceStatus.Add("PriteBex", serviceStatusHR);

                if (!SageNetworkModel.SageNetwork_Retired)
                {
                    var serviceStatusSageConnect = GetServiceStatusHelperSageConnect();
                    serviceStatus.Add("Sage Connect", serviceStatusSageConnect);
                }

                // Attempt to add AI Document Capture
                if (AIDocCaptureModel.AIDocCapture_FeatureAccessible)
                {
                    var serviceStatusAIDC = GetAIDocCaptureServiceStatus();
                    serviceStatus.Add("AI Document Capture", serviceStatusAIDC);
                }

                return serviceStatus;
            }
            // The hub only reads this property; setting it always throws.
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Stores previously retrieved service statuses
        /// </summary>
        private string PreviousSageDriveStatus { get; set; }
        private string PreviousOffice365Status { get; set; }
        private string PreviousPaymentCloudStatus { get; set; }
        private string PreviousBankingCloudStatus { get; set; }
        private string PreviousCloudBackupStatus { get; set; }
        private string PreviousPayaStatus { get; set; }
        private string PreviousHRStatus { get; set; }
        private string PreviousSageConnectStatus { get; set; }
        private string PreviousAIDocCaptureStatus { get; set; }

        /// <summary>
        /// Additional parameters.  Not used
        /// </summary>
        public Dictionary<string, string> AdditionalParameters
        {
            // A new, empty dictionary is returned on each read.
            get { return new Dictionary<string, string>(); }
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// class containing the browser.  Sage Drive Control requirement
        /// </summary>
        private readonly ZenvatoWebViewBrowser m_browser;

        /// <summary>
        /// Provides access to the browser functionality.
        /// </summary>
        public override ZenvatoWebViewBrowser Browser { get { return m_browser; } }

        /// <summary>
        /// Returns the Hub Title
        /// </summary>
        public string ShareTitle
        {
            get { return "Share your Company"; }
        }


        /// <summary>
        /// Strings used for sage drive and file options
        /// </summary>
        public string ShareDetails
            => $"Remote Data Access lets you share your Sage 50 company online and in real time. Once shared, you can access the company anywhere.{Environment.NewLine}{Environment.NewLine}You'll be asked to log in with your email address and password. You'll be able to create one if needed.";

        public string ShareButtonText
        {
            get { return "Share this Company"; }
        }

        public string DownloadTitle
        {
            get { return "Download a Shared Company"; }
        }

        public string DownloadDetail
            => $"If you've uploaded your Sage 50 company to Remote Data Access or been invited to work in a company shared through Remote Data Access, you can download the company from Remote Data Access to your computer. Any changes you make will be uploaded when you close the company.{Environment.NewLine}{Environment.NewLine}You will be asked to log in with your email address and password.";

        public string DownloadButtonText
        {
            get { return "Download a shared Company"; }
        }

        /// <summary>
        /// Provides access to the control being used and its settings
        /// </summary>
        private ConnServiceHub.WinForm.ConnectedServicesHubControl myControl { get; set; }

        /// <summary>
        /// Provides access to the littleModule for the custom control
        /// </summary>
        private LayoutModule myModule { get; set; }

        /// <summary>
        /// Page of the hub to navigate to once the document is loaded
        /// </summary>
        public CSJDestinationPage DestinationPage { get; set; }

        /// <summary>
        /// Initializes an instance of this class
        /// </summary>
        /// <param name="panelId">Id of the panel assigned in the panel manager</param>
        /// <param name="TargetPoolId">Target pool associated with this control - used when processing actions that take some time in nature.</param>
        /// <param name="strName">Name of this panel</param>
        /// <param name="clrSelBk">Background color of the link.</param>
        /// <param name="clrSelText">Text color of the link</param>
        public ConnectedJourneyServicePage(NavMgr.PanelIds panelId, ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, string strName, Color clrSelBk, Color clrSelText)
            : base(panelId, DefaultPanelGuid, TargetPoolId, strName, clrSelBk, clrSelText, false)
        {
            InitializeComponent();

            // These are static events, and each one keeps a reference to this page until the
            // page is unloaded or disposed.
            SubscribeToServiceEvents(true);

            m_browser = new ZenvatoWebViewBrowser();
        }

        /// <summary>
        /// Detaches the static service event handlers and, when requested, attaches them again.
        /// </summary>
        private void SubscribeToServiceEvents(bool subscribe)
        {
            OverDriveInterface.Office365Connected -= ServiceEventRefresh;
            OverDriveInterface.CloudBackupConnected -= ServiceEventRefresh;
            SageNetworkModel.SageNetworkOnboardingEnded -= ServiceEventRefresh;
            AIDocCaptureModel.AIDCOnboardingUpdated -= ServiceEventRefresh;
            if (subscribe)
            {
                OverDriveInterface.Office365Connected += ServiceEventRefresh;
                OverDriveInterface.CloudBackupConnected += ServiceEventRefresh;
                SageNetworkModel.SageNetworkOnboardingEnded += ServiceEventRefresh;
                AIDocCaptureModel.AIDCOnboardingUpdated += ServiceEventRefresh;
            }
        }

        /// <summary>
        /// Runs when the instance of this class goes out of scope and gets garbage collected.
        /// </summary>
        ~ConnectedJourneyServicePage()
        {
            // Unsubscribe from all events. Necessary to prevents memory leaks.
            OverDriveInterface.Office365Connected -= ServiceEventRefresh;
            OverDriveInterface.CloudBackupConnected -= ServiceEventRefresh;
            SageNetworkModel.SageNetworkOnboardingEnded -= ServiceEventRefresh;
            AIDocCaptureModel.AIDCOnboardingUpdated -= ServiceEventRefresh;
        }

        /// <summary>
        /// Helper function to refresh the panel.
        /// </summary>
        protected override void RefreshPanelInternal()
        {
            base.RefreshPanelInternal();

            // Clearing the stored statuses makes the following ServiceStatusesChanged call return
            // true, which forces RefreshBrowser to relaunch the hub even when nothing has changed.
            ResetPreviousServiceStatuses();
            RefreshBrowser();
        }

        /// <summary>
        /// Handles refreshing the browser when a service event occurs with a company list query.
        /// </summary>
        private void ServiceEventRefresh(object sender, EventArgs e)
        {
            // Service events can be raised off the UI thread. Invoke marshals the call back onto
            // the control's thread and waits for it to finish before returning.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    ServiceEventRefresh(sender, e);
                });
            }
            else
            {
                RefreshBrowser();
            }
        }

        /// <summary>
        /// Performs the actions requested by the hub through custom URI schemes.
        /// </summary>
        private void CustomUriSchemeAction(object sender, ConnServiceHub.Common.CustomUriSchemeEventArgs args)
        {
            // Only the scheme is compared without regard to case. The action names in the inner
            // switch must match exactly, including case.
            switch (args.Url.Scheme.ToLower())
            {
                case "clienturl":
                    // Only the scheme prefix is removed; everything after it, trimmed, is passed
                    // to Navigate unchanged.
                    String url = args.Url.ToString().Replace("clienturl:", String.Empty).Trim();
                    myControl.Navigate(url);
                    break;
                case "internal":
                    // Action names with no matching case below are ignored and not logged. Only
                    // unknown schemes reach the error log.
                    String schemeAction = args.Url.ToString().Replace("internal:", String.Empty).Trim();
                    switch (schemeAction)
                    {
                        case "SageDriveConnect":
                            // A new dialog is created each time. Its button events are
                            // unsubscribed in ShareSageDrive and DownloadSageDrive, so a dialog
                            // closed any other way keeps its handlers attached.
                            SageDriveConnect = new SageDriveConnectLib.SageDriveConnectControl();
                            SubscribeToSageDriveConnectEvents(true);
                            SageDriveConnect.Delegate = this;
                            SageDriveConnect.Show();
                            break;

                        case "SageDrivePauseResume":
                            // Post the message to the sage drive manager to pause/resume the service.
                            Win32.SendMessage(ApplicationSession.MainWindow.Handle, WM_MANAGE_SAGE_DRIVE, 0, 0);

                            // Reset the hub page.
                            RefreshBrowser();
                            break;

                        case "SageDriveEndSharing":
                            // Post a message to the sage drive manager clicked window to stop sharing to sage drive.
                            Win32.SendMessage(ApplicationSession.MainWindow.Handle, WM_END_SHARING_SAGE_DRIVE, 0, 0);

                            // Reset the hub page.
                            RefreshBrowser();
                            break;

                        case "SageDriveDownloadCompany":
                            // Download using the windows api
                            LaunchUnmanagedWindow.AccessSageDrive();
                            break;

                        case "Office365Connect":
                            OverDriveInterface.Office365Sync();
                            break;

                        case "Office365Manage":
                            OverDriveInterface.Office365Settings();
                            break;

                        case "Office365Sync":
                            OverDriveInterface.OnDemandOffice365Sync();
                            break;

                        case "Office365Disconnect":
                            OverDriveInterface.DisconnectOffice365Sync();
                            break;

                        case "CloudBackupConnect":
                            OverDriveInterface.ConfigureCloudBackup();
                            break;

                        case "CloudBackupManage":
                            OverDriveInterface.ConfigureCloudBackup();
                            break;

                        case "CloudBackupCreate":
                            OverDriveInterface.RunOnDemandBackup();
                            break;

                        case "CloudBackupRestore":
                            // PostMessage returns at once and no refresh follows. The restore runs
                            // later on the main window's message loop.
                            Win32.PostMessage(ApplicationSession.MainWindow.Handle, WM_DRIVE_RESTORE, 0, 0);
                            break;

                        case "InvoicePaymentConnect":
                            if (model.GetPaymentProvider() == PaymentProvider.NotSelected)
                            {
                                PaymentCloudDoWorkHelper(startPaymentCloudSetup);

                            }
                            else { 
                                var dialog = new ServiceSwitchDialog(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.PayaSwitchMessage"));
                                if (dialog.ShowDialog() == DialogResult.OK)
                                {
                                    // The current provider is cleared only after the user confirms
                                    // the switch. If the user cancels, the existing provider stays
                                    // as it is and setup is not started.
                                    model.UpdatePaymentProvider(PaymentProvider.NotSelected);
                                    PaymentCloudDoWorkHelper(startPaymentCloudSetup);
                                }
                            }
                            break;

                        case "InvoicePaymentDisconnect":
                            PaymentCloudDoWorkHelper(paymentServiceDisconnect);
                            break;

                        case "InvoicePaymentManage":
                        case "PayaManage":
                            // This null check only requires that the manage method exists; the
                            // method itself is never invoked here. The work is done by the window
                            // message posted to the main window.
                            if (startPaymentCloudManage != null)
                            {
                                // Post a message to the paymentcloud clicked window to manage cloud invoicing.
                                Win32.PostMessage(ApplicationSession.MainWindow.Handle, WM_MANAGE_CLOUD_INVOICING, 0, 0);
                            }
                            break;

                        case "PayaConnect":
                            if (model.GetPaymentProvider() == PaymentProvider.NotSelected)
                            {
                                TORDALORCreditCardController.OnBoardTORDALORForEInvoicing(ApplicationSession.MainWindow);
                            }
                            else
                            {
                                var dialog = new ServiceSwitchDialog(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.InvoicePaymentSwitchMessage"));
                                if (dialog.ShowDialog() == DialogResult.OK)
                                {
                                    // Same rule as InvoicePaymentConnect: the selected provider is
                                    // reset to NotSelected before TORDALOR onboarding starts, and only
                                    // when the user confirms.
                                    model.UpdatePaymentProvider(PaymentProvider.NotSelected);
                                    TORDALORCreditCardController.OnBoardTORDALORForEInvoicing(ApplicationSession.MainWindow);
                                }
                            }
                            // The refresh runs whether onboarding went ahead or the switch was
                            // cancelled. It relaunches the hub only if a status actually changed.
                            RefreshBrowser(); 
                            break;

                        case "PayaDisconnect":
                            if (paymentServiceDisconnect != null)
                            {
                                // Unlike InvoicePaymentDisconnect, this call runs synchronously
                                // inside the URI handler. Because of that, the refresh that
                                // follows already sees the result.
                                paymentServiceDisconnect.Invoke(null, null);
                                RefreshBrowser();
                            }
                            break;

                        case "PayaPaymentCenter":
                            LaunchUnmanagedWindow.LaunchMessage(PAYMENT_CENTER_MSG, ZENVATO_MSG, VENDOR_PAYMENTS_PANEL_ID);
                            break;

                        case "BankingCloudConnect":
                            // The using block disposes the modal form once ShowDialog returns.
                            using (var myForm = new BankFeedAccountSelection())
                            {
                                myForm.ShowDialog();
                            }
                            break;

                        case "BankingCloudManage":
                            using (var myForm = new BankFeedAccountSelection())
                            {
                                myForm.ShowDialog();
                            }
                            break;

                        case "CloudOnboarding":
                            Sage.Zenvato.UI.CloudOnboarding.CloudConnect.Connect(false, 3);
                            break;

                        case "PriteBexConnect":
                            // Connecting and disconnecting are both gated on the same
                            // administrative permission. A user without it gets a message instead
                            // of the menu command.
                            if (PriteBexModel.AdministrativeTaskAllowed())
                            {
                                LaunchUnmanagedWindow.LaunchMenuCommandID(WM_CONNECT_TO_PRITEBEX);
                            }
                            else
                            {
                                ZenvatoMessageBox.Show(Helpers.GetOwnerWindow(), 0, ResourceManager.Instance.GetString("PriteBex.CSJ.UnauthorizedConnect"), MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                            }
                            break;

                        case "PriteBexDisconnect":
                            if (PriteBexModel.AdministrativeTaskAllowed())
                            {
                                LaunchUnmanagedWindow.LaunchMenuCommandID(WM_DISCONNECT_FROM_PRITEBEX);
                            }
                            else
                            {
                                ZenvatoMessageBox.Show(Helpers.GetOwnerWindow(), 0, ResourceManager.Instance.GetString("PriteBex.CSJ.UnauthorizedDisconnect"), MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                            }
                            break;

                        case "SageConnect":
                            LaunchUnmanagedWindow.LaunchMenuCommandID(WM_MANAGE_SAGE_CONNECT);
                            break;

                        case "SageNetworkConnect":
                            if (SageNetworkModel.AdministrativeTaskAllowed())
                            {
                                LaunchUnmanagedWindow.LaunchMenuCommandID(WM_CONNECT_TO_SAGE_CONNECT);
                            }
                            else
                            {
                                ZenvatoMessageBox.Show(Helpers.GetOwnerWindow(), 0, ResourceManager.Instance.GetString("SageConnect.CSJ.UnauthorizedConnect"), MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                            }
                            break;

                        case "SageNetworkDisconnect":
                            if (SageNetworkModel.AdministrativeTaskAllowed())
                            {
                                LaunchUnmanagedWindow.LaunchMenuCommandID(WM_DISCONNECT_FROM_SAGE_CONNECT);
                            }
                            else
                            {
                                ZenvatoMessageBox.Show(Helpers.GetOwnerWindow(), 0, ResourceManager.Instance.GetString("SageConnect.CSJ.UnauthorizedDisconnect"), MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                            }
                            break;

                        case "AIDocumentCaptureOpen":
                            LaunchUnmanagedWindow.LaunchMenuCommandID(WM_OPEN_AIDOCCAPTURE);
                            break;

                        case "AIDocumentCaptureConnect":
                            LaunchUnmanagedWindow.LaunchMenuCommandID(WM_CONNECT_AIDOCCAPTURE);
                            break;

                        case "AIDocumentCaptureDisconnect":
                            LaunchUnmanagedWindow.LaunchMenuCommandID(WM_DISCONNECT_AIDOCCAPTURE);
                            break;
                    }

                    break;

                default:
                    ZenvatoErrorLog.Write(0, "Unhandled Custom URI Event. URI: " + args.Url.ToString());
                    break;
            }
        }

        /// <summary>
        /// Handles the behavior when the control is instantiated when loading this panel.
        /// </summary>
        protected override void LoadPanelConfig()
        {
            // moduleManager is created in InitializeComponent, which the constructor runs before
            // this method can be called.
            base.LoadPanelConfig();

            SubscribeToServiceEvents(true);

            moduleManager.SuspendLayout();
            moduleManager.Controls.Clear();

            int nPanelCount = 0;

            Browser.BrowserControl.Visible = true;

            // We need to kick off the initial navigation after the document was loaded
            Browser.DOMContentLoaded += OnBrowserDOMContentLoaded;

            // Set up the hub's config and events.
            myControl = new ConnServiceHub.WinForm.ConnectedServicesHubControl(Browser);

            // Assign to the delegate
            myControl.Delegate = this;

            myControl.CustomUriSchemeEvent += CustomUriSchemeAction;
            myControl.Name = "ConnectedJourney";
            myControl.Dock = DockStyle.Fill;

            myModule = new LayoutModule();
            myModule.Controls.Add(myControl);
            myModule.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            myModule.Location = new Point(0, 0);

            moduleManager.Controls.Add(myModule);
            // nPanelCount starts at 0, so the hub module is placed at child index 0.
            moduleManager.Controls.SetChildIndex(myModule, nPanelCount++);

            moduleManager.ResumeLayout();

            // The first check finds no stored statuses, so it stores them and launches the hub.
            RefreshBrowser();
        }

        /// <summary>
        /// Gets the service status for Sage Drive
        /// </summary>
        private string GetServiceStatusHelperSageDrive()
        {
            String sageDriveServiceStatus;

            // A read-only Sage Drive company reports NotEntitled before any other check. The same
            // order is used in every status helper below.
            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                sageDriveServiceStatus = "NotEntitled";
            }
            else if (Company.Instance.IsSageDriveInUse)
            {
                sageDriveServiceStatus = "Connected";
            }
            else
            {
                sageDriveServiceStatus = "NotConnected";
            }

            return sageDriveServiceStatus;
        }

        /// <summary>
        /// Gets the service status for Office365
        /// </summary>
        private string GetServiceStatusHelperOffice365()
        {
            String office365ServiceStatus;

            // For Office 365, a failed server verification also counts as NotEntitled. Cloud
            // Backup treats the same failure as NotConnected instead.
            if (GeneralInterop.IsSageDriveCompanyReadOnly() || !OverDriveController.VerifyOnServer())
            {
                office365ServiceStatus = "NotEntitled";
            }
            else
            {
                if (OverDriveController.Instance.IsSyncEnabled)
                {
                    office365ServiceStatus = "Connected";
                }
                else
                {
                    office365ServiceStatus = "NotConnected";
                }
            }

            return office365ServiceStatus;
        }

        /// <summary>
        /// Gets the service status for Office365 Cloud Backup
        /// </summary>
        private string GetServiceStatusHelperOffice365Backup()
        {
            String office365ServiceStatus;

            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                office365ServiceStatus = "NotEntitled";
            }
            else
            {
                if (OverDriveController.VerifyOnServer() && OverDriveController.IsCloudBackupScheduledForCurrentCompany())
                {
                    office365ServiceStatus = "Connected";
                }
                else
                {
                    office365ServiceStatus = "NotConnected";
                }
            }

            return office365ServiceStatus;
        }

        /// <summary>
        /// Gets the service status for Invoice Payment
        /// </summary>
        private string GetServiceStatusHelperInvoicePayment()
        {
            String invoicePaymentServiceStatus;

            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                invoicePaymentServiceStatus = "NotEntitled";
            }
            else
            {
                // The provider preference is reloaded on every call, so a provider change made
                // through a dialog shows up on the next check.
                model.InitializeProviderPreference();
                if (model.GetPaymentProvider() == PaymentProvider.Tordalor)
                {
                    invoicePaymentServiceStatus = "Connected";
                }
                else
                {
                    invoicePaymentServiceStatus = "NotConnected";
                }
            }

            return invoicePaymentServiceStatus;
        }

        /// <summary>
        /// Gets the service status for Paya
        /// </summary>
        private string GetServiceStatusHelperPaya()
        {
            String payaServiceStatus;

            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                payaServiceStatus = "NotEntitled";
            }
            else
            {
                model.InitializeProviderPreference();
                if (model.GetPaymentProvider() == PaymentProvider.Paya)
                {
                    payaServiceStatus = "Connected";
                }
                else
                {
                    payaServiceStatus = "NotConnected";
                }
            }

            return payaServiceStatus;
        }

        /// <summary>
        /// Gets the service status for Banking Cloud
        /// </summary>
        private string GetServiceStatusHelperBankingCloud()
        {
            String serviceStatus;

            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                serviceStatus = "NotEntitled";
            }
            else 
            { 
                var bankAcntIdMapList = new Sage.Zenvato.BusinessLogic.Collections.BankAcntIDMapList();

                // Bank Feeds counts as connected when at least one bank account mapping exists.
                if (bankAcntIdMapList.Count > 0)
                {
                    serviceStatus = "Connected";
                }
                else
                {
                    serviceStatus = "NotConnected";
                }
            }

            return serviceStatus;
        }

        private string GetServiceStatusHelperHR()
        {
            string serviceStatus;
            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                serviceStatus = "NotEntitled";
            }
            else if (PriteBexModel.IsPriteBexOnboarded())
            {
                serviceStatus = "Connected";
            }
            else
            {
                serviceStatus = "NotConnected";
            }

            return serviceStatus;
        }

        private string GetServiceStatusHelperSageConnect()
        {
            string serviceStatus = string.Empty;
            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                serviceStatus = "NotEntitled";
            }
            else if (SageNetworkModel.IsSageNetworkOnboarded())
            {
                serviceStatus = "Connected";
            }
            else
            {
                serviceStatus = "NotConnected";
            }

            return serviceStatus;
        }

        private string GetAIDocCaptureServiceStatus()
        {
            // Defaults to NotConnected, so only the read-only and onboarded cases need to assign a
            // value.
            string serviceStatus = "NotConnected";

            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                serviceStatus = "NotEntitled";
            }
            else if (AIDocCaptureModel.IsAIDocCaptureOnboarded())
            {
                serviceStatus = "Connected";
            }

            return serviceStatus;
        }


        /// <summary>
        /// Specifies the location of the content being loaded
        /// </summary>
        /// <param name="location">enumerated constant representing the pages within the hub</param>
        public override void SetLocation(int location)
        {
            // update the destination page
            if (location >= 0 && Enum.IsDefined(typeof(CSJDestinationPage), (uint)location))
            {
                DestinationPage = (CSJDestinationPage)location;
            }
        }


        private void SubscribeToSageDriveConnectEvents(bool subscribe)
        {
            if (subscribe)
            {
                SageDriveConnect.ShareButtonEvent += ShareSageDrive;
                SageDriveConnect.DownloadButtonEvent += DownloadSageDrive;
            }
            else
            {
                SageDriveConnect.ShareButtonEvent -= ShareSageDrive;
                SageDriveConnect.DownloadButtonEvent -= DownloadSageDrive;
            }
        }

        private void ShareSageDrive()
        {
            // The dialog is closed before its events are detached, so this handler cannot be
            // raised again for the same dialog.
            SageDriveConnect.Close();
            SubscribeToSageDriveConnectEvents(false);

            // Post a message to the sage drive manager clicked window to set up sage drive.
            LaunchUnmanagedWindow.SetupSageDrive();

            // Reset the hub page.
            RefreshBrowser();
        }

        private void DownloadSageDrive()
        {
            SageDriveConnect.Close();
            SubscribeToSageDriveConnectEvents(false);

            // Download using the windows api
            LaunchUnmanagedWindow.AccessSageDrive();
        }

        /// <summary>
        /// Refresh browser.  Relaunches the hub when any service status has changed.
        /// </summary>
        public void RefreshBrowser()
        {
            // The hub is relaunched only when some status differs from the stored snapshot. This
            // method runs on every Paint, so without this check each repaint would reload the hub
            // page.
            if (ServiceStatusesChanged())
            {
                Control[] Controls = this.Controls.Find("ConnectedJourney", true);
                if (Controls.Count() > 0)
                {
                    ((ConnServiceHub.WinForm.ConnectedServicesHubControl)Controls[0]).LaunchHub();
                }
            }
        }

        /// <summary>
        /// Cleanup when the panel goes away
        /// </summary>
        protected override void UnloadPanelInternal()
        {
            // Find searches all child controls recursively by the name assigned in
            // LoadPanelConfig.
            ConnServiceHub.WinForm.ConnectedServicesHubControl ctrl = (ConnServiceHub.WinForm.ConnectedServicesHubControl)Controls.Find("ConnectedJourney", true)[0];
            ctrl.CustomUriSchemeEvent -= CustomUriSchemeAction;
            SubscribeToServiceEvents(false);
            Browser.BrowserControl.Visible = false;

            // Get rid of the webview2 control
            Browser?.Stop();
            Browser?.ResetPageEvents();
            // This detaches the WebView2 control from its parent before the hub control is
            // disposed.
            Browser?.BrowserControl?.Parent?.Controls?.Remove(Browser?.BrowserControl);

            myModule.Controls.Remove(ctrl);
            ctrl.Dispose();
            ctrl = null;
            base.UnloadPanelInternal();
        }

        public override bool HasAccess()
        {
            return true;
        }

        private void ConnectedJourneyServicePage_Paint(object sender, PaintEventArgs e)
        {
            // Every repaint queries all service statuses again. The hub itself is relaunched only
            // when ServiceStatusesChanged reports a difference.
            RefreshBrowser();
        }

        /// <summary>
        /// Check the values of new fetched service statuses versus the previously fetched
        /// ones stored to determine if a refresh is needed. Update the previous service
        /// statuses
        /// </summary>
        /// <returns>true if any service status has changed since the last fetch, false otherwise</returns>
        private bool ServiceStatusesChanged()
        {
            // A fresh PaymentModel is created on every status check. The action handlers and the
            // Services getter use whatever model the last check left behind, so at least one
            // RefreshBrowser call must run before the hub can raise an action. LoadPanelConfig
            // makes that call.
            this.model = new PaymentModel();

            var sageDriveServiceStatus = GetServiceStatusHelperSageDrive();
            var office365ServiceStatus = GetServiceStatusHelperOffice365();
            var invoicePaymentServiceStatus = GetServiceStatusHelperInvoicePayment();
            var bankingCloudServiceStatus = GetServiceStatusHelperBankingCloud();
            var payaServiceStatus = GetServiceStatusHelperPaya();
            var cloudBackupServiceStatus = GetServiceStatusHelperOffice365Backup();
            var hrServiceStatus = GetServiceStatusHelperHR();
            var SageConnectServiceStatus = GetServiceStatusHelperSageConnect();
            var aiDocCaptureServiceStatus = GetAIDocCaptureServiceStatus();

            // Can't assume that all service statuses are fetched together (some may be retired). To account for cases
            // where one service status is fetched but others may not be, null check the previous service statuses
            // before comparing. For simplicity, only one of the statuses need to be null to assume that all need to
            // be refetched
            if (string.IsNullOrEmpty(PreviousSageDriveStatus) || string.IsNullOrEmpty(PreviousOffice365Status) ||
               string.IsNullOrEmpty(PreviousPaymentCloudStatus) || string.IsNullOrEmpty(PreviousBankingCloudStatus) || 
               !PreviousSageDriveStatus.Equals(sageDriveServiceStatus) || !PreviousOffice365Status.Equals(office365ServiceStatus) || 
               !PreviousPaymentCloudStatus.Equals(invoicePaymentServiceStatus) || !PreviousBankingCloudStatus.Equals(bankingCloudServiceStatus) || 
               !PreviousPayaStatus.Equals(payaServiceStatus) || !PreviousCloudBackupStatus.Equals(cloudBackupServiceStatus) || 
               !PreviousHRStatus.Equals(hrServiceStatus)         || !PreviousSageConnectStatus.Equals(SageConnectServiceStatus) ||
               !PreviousAIDocCaptureStatus.Equals(aiDocCaptureServiceStatus))
            {
                // Update the previous service statutes
                PreviousSageDriveStatus = sageDriveServiceStatus;
                // All nine statuses are stored together, so the next call compares against a
                // complete snapshot taken at the same moment.
                PreviousOffice365Status = office365ServiceStatus;
                PreviousPaymentCloudStatus = invoicePaymentServiceStatus;
                PreviousBankingCloudStatus = bankingCloudServiceStatus;
                PreviousPayaStatus = payaServiceStatus;
                PreviousCloudBackupStatus = cloudBackupServiceStatus;
                PreviousHRStatus = hrServiceStatus;
                PreviousSageConnectStatus = SageConnectServiceStatus;
                PreviousAIDocCaptureStatus = aiDocCaptureServiceStatus;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Helper function for resetting previous service statuses. Call when the previous service
        /// statuses need to be refetched for any reason other than a service event
        /// </summary>
        private void ResetPreviousServiceStatuses()
        {
            PreviousSageDriveStatus = null;
            PreviousOffice365Status = null;
            PreviousPaymentCloudStatus = null;
            PreviousBankingCloudStatus = null;
            PreviousPayaStatus = null;
            PreviousCloudBackupStatus = null;
            PreviousHRStatus = null;
        }

        /// <summary>
        /// DOM Content Loaded event. We want to initiate Navigation after the document was loaded.
        /// Otherwise we encounter a race condition since the navigate API
        /// and DOM loading are run on different threads
        /// </summary>
        private void OnBrowserDOMContentLoaded(object sender, EventArgs e)
        {
            NavigateToPage();
        }

        // Gets the page URL identifier depending on the connected server
        private string GetPageIdentifier(CSJDestinationPage destinationPage)
        {
            string pageIdentifier = String.Empty;
            // Server levels other than 0 and 1 return an empty identifier, which means no
            // navigation takes place.
            switch (ServerConfig)
            {
                case 0:
                    pageIdentifier = GetProductionPageIdentifier(destinationPage);
                    break;
                case 1:
                    pageIdentifier = GetStagingPageIdentifier(destinationPage);
                    break;
            }

            return pageIdentifier;
        }

        private string GetProductionPageIdentifier(CSJDestinationPage destinationPage)
        {
            var pageIdentifier = String.Empty;
            switch (destinationPage)
            {
                case CSJDestinationPage.SageDrive:
                    pageIdentifier = "productPageUrl=LearnMore%3A168";
                    break;
                case CSJDestinationPage.InvoicePayment:
                    pageIdentifier = "productPageUrl=LearnMore%3A197";
                    break;
                case CSJDestinationPage.InvoicePaymentManage:
                    pageIdentifier = "productPageUrl=LearnMore%3A212";
                    break;
                case CSJDestinationPage.SageConnect:
                    pageIdentifier = "productPageUrl=LearnMore%3A89";
                    break;
                case CSJDestinationPage.BankFeeds:
                    pageIdentifier = "productPageUrl=LearnMore%3A93";
                    break;
                case CSJDestinationPage.PriteBex:
                    pageIdentifier = "productPageUrl=LearnMore%3A83";
                    break;
            }
            return pageIdentifier;
        }

        private string GetStagingPageIdentifier(CSJDestinationPage destinationPage)
        {
            var pageIdentifier = String.Empty;
            switch (destinationPage)
            {
                case CSJDestinationPage.SageDrive:
                    pageIdentifier = "productPageUrl=LearnMore%3A216";
                    break;
                case CSJDestinationPage.InvoicePayment:
                    pageIdentifier = "productPageUrl=LearnMore%3A254";
                    break;
                case CSJDestinationPage.InvoicePaymentManage:
                    pageIdentifier = "productPageUrl=LearnMore%3A264";
                    break;
                case CSJDestinationPage.SageConnect:
                    pageIdentifier = "productPageUrl=LearnMore%3A7";
                    break;
                case CSJDestinationPage.BankFeeds:
                    pageIdentifier = "productPageUrl=LearnMore%3A11";
                    break;
                case CSJDestinationPage.PriteBex:
                    pageIdentifier = "productPageUrl=LearnMore%3A1";
                    break;
            }
            return pageIdentifier;
        }


        private void NavigateToPage()
        {
            // Called on every DOMContentLoaded event. Only a pending destination causes a script
            // to run.
            if (DestinationPage != CSJDestinationPage.None)
            {
                var pageIdentifier = GetPageIdentifier(DestinationPage);
                if (!string.IsNullOrEmpty(pageIdentifier))
                {
                    // The resource string is a format with a {0} placeholder, which receives the
                    // productPageUrl query fragment.
                    var script = string.Format(ResourceManager.Instance.GetString("CSJ.HubPage.ClickLearnMoreBtnScript"), pageIdentifier);
                    Browser.ExecuteAndHandleScript(script, null);
                    // The destination is cleared only after a script has been sent. Later DOM
                    // loads then keep the hub's default page, while a destination with no
                    // identifier stays pending.
                    DestinationPage = CSJDestinationPage.None;
                }
            }
        }
        /// <summary>
        /// Initialize payment cloud type and its method
        /// </summary>
        private static Type paymentCloudType = Type.GetType(String.Format("Sage.Zenvato.CloudServices.PaymentCloud.CloudInvoicingController, Sage.Zenvato.Banking, Version={0}, Culture=neutral, PublicKeyToken=d06c16dde04d83e4", "2026.2.00.0234"));
        /// <summary>
        /// The payment methods are looked up once, by name, as public static members of the type
        /// loaded above. Any name that is not found leaves its field null.
        /// </summary>
        private static MethodInfo startPaymentCloudSetup = paymentCloudType.GetMethod("PaymentCloudSetup", BindingFlags.Public | BindingFlags.Static);
        private static MethodInfo startPaymentCloudManage = paymentCloudType.GetMethod("PaymentCloudManage", BindingFlags.Public | BindingFlags.Static);
        private static MethodInfo paymentServiceDisconnect = paymentCloudType.GetMethod("PaymentServiceDisconnect", BindingFlags.Public | BindingFlags.Static);


        private void PaymentCloudDoWorkHelper(MethodInfo pcMethod)
        {
            // When the method was not found by reflection it is null, and the action does nothing.
            if (pcMethod != null)
            {
                // BeginInvoke queues the payment call, so the custom URI handler returns before
                // the payment UI runs. The hub refresh happens only after the payment call has
                // returned.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    // Call payment cloud API
                    pcMethod.Invoke(null, null);
                    RefreshBrowser();
                });
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SubscribeToServiceEvents(false);
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // moduleManager
            // 
            BalancedLayoutManager componentName = new BalancedLayoutManager();
            componentName.AllowScrolling = true;
            componentName.Dock = DockStyle.Fill;
            componentName.Location = new System.Drawing.Point(0, 0);
            componentName.MaxColumnCount = 2;
            componentName.Name = "moduleManager";
            componentName.Size = new System.Drawing.Size(976, 568);
            componentName.TabIndex = 0;
            componentName.Text = "moduleManager";
            this.moduleManager = componentName;
            this.Controls.Add(this.moduleManager);
            this.Name = "ConnectedJourneyServicePage";
            this.Size = new System.Drawing.Size(1176, 507);
            Paint += new System.Windows.Forms.PaintEventHandler(this.ConnectedJourneyServicePage_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
