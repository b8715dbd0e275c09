/*
 * Connects the accounting company to a cloud payments service. It builds service details from
 * stored payment preferences and license data, wraps an account model that calls the cloud API,
 * and exposes static entry points for setup, pay-now links, token refresh, receipt download and
 * offline-payment notices. Many entry points build a fresh PaymentCloudManager, whose constructor
 * checks access and then derives service details and an account model from a lazily created
 * preferences object. Setup writes company ID, admin email and account availability back into
 * preferences, and a tracking store links invoice journal GUIDs to cloud payment IDs.
 * InitializeCompany hooks cash receipt posting so that manual receipts are reported in the
 * background and their tracking entries removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using Sage.CloudServices.Client.UI;
using Sage.CloudServices.Client.PaymentCloud.Models;
using Sage.CloudServices.Client.PaymentCloud.BusinessLogic;
using Sage.CloudServices.Client.Common.Utils;
using Sage.CloudServices.Client.Common;
using Sage.CloudServices.Client.Common.Models;
using Sage.CloudServices.Client.Common.UI;
using Sage.CloudServices.Common;
using Sage.CloudServices.Client.Common.Defaults;
using System.Reflection;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.InterOp.Managed;
using System.Net;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.UI;
using Sage.Zenvato.Banking.BusinessLogic;
using System.ComponentModel;
using Sage.Zenvato.UI.CloudOnboarding;
using System.Runtime.CompilerServices;
using Sage.CloudServices.Client.UI.PaymentCloud.UI.Controls;
using Sage.Common.Browser.Interface;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Account = Sage.CloudServices.Client.PaymentCloud.Models.Account;
using SerialNumberManager = Sage.Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    /// <summary>
    /// This class will provide a management interface into the Payment Cloud sub-system.
    /// </summary>
    public class PaymentCloudManager
    {
        /// <summary>
        /// Path segment appended to the configured API base URL to form the payments-in endpoint
        /// that CreateCloudServiceDetails puts into the service details.
        /// </summary>
        private static readonly string API_PAYMENTSIN_FOLDER = "/paymentsin-v1";

        /// <summary>
        /// Upper-case payment method names used by DetermineOfflinePaymentMethod when the text does
        /// not parse as an OfflinePaymentMethod; the four card brands all map to creditCard and
        /// CHECK maps to check.
        /// </summary>
        private const string PYMTH_VISA = "VISA";
        private const string PYMTH_MASTERCARD = "MASTERCARD";
        private const string PYMTH_AMEX = "AMEX";
        private const string PYMTH_DISCOVER = "DISCOVER";
        private const string PYMTH_CHECK = "CHECK";

        /// <summary>
        /// One logger is shared by every instance and by the static helpers, and it is created
        /// before any static member is used.
        /// </summary>
        static PaymentCloudManager()
        {
            Logger = new CloudServiceLogger();
        }

        /// <summary>
        /// Throws "Access denied." when the access check in ValidateFileHelper(true) fails, so
        /// every caller that constructs a manager must expect that exception. ServiceDetails must
        /// be built before AccountModel, which is constructed from it.
        /// </summary>
        public PaymentCloudManager()
        {
            if (!ValidateFileHelper(true))
            {
                throw new Exception("Access denied.");
            }

            // Reading PaymentCloudSysPrefs here creates the preferences object on first use; the
            // service details keep a reference to that same object, so later OrgID writes go into
            // it.
            ServiceDetails = CreateCloudServiceDetails(PaymentCloudSysPrefs);
            AccountModel = new PaymentAccountModelEx(ServiceDetails, Logger);
        }

        /// <summary>
        /// Gets/Sets the Payment Cloud Logger 
        /// </summary>
        protected static CloudServiceLogger Logger
        {
            get;
            set;
        }

        private PaymentSystemPreferences m_paymentSystemPrefs = null;

        /// <summary>
        /// Creates the preferences object on first read. Assigning null through the setter causes a
        /// fresh object to be created on the next read.
        /// </summary>
        protected PaymentSystemPreferences PaymentCloudSysPrefs
        {
            get
            {
                if (m_paymentSystemPrefs == null)
                {
                    m_paymentSystemPrefs = new PaymentSystemPreferences();
                }
                return m_paymentSystemPrefs;
            }

            set
            {
                m_paymentSystemPrefs = value;
            }
        }

        /// <summary>
        /// Built once in the constructor and handed by reference to the crud manager in
        /// CreateCrudManager, so changes made during setup are visible here afterwards.
        /// </summary>
        protected S50USCloudServiceDetails ServiceDetails
        {
            get;
            set;
        }

        internal PaymentAccountModelEx AccountModel
        {
            get;
            set;
        }

        /// <summary>
        /// Example: with an API base URL X, the result is X followed by "/paymentsin-v1".
        /// </summary>
        internal static string APIPaymentsInBaseUrl
        {
            get
            {
                return CommonCloudConfig.APIBaseUrl + API_PAYMENTSIN_FOLDER;
            }
        }

        /// <summary>
        /// Web UI root with a trailing slash, used as ViewSettings.BaseUrl for the embedded
        /// browser.
        /// </summary>
        public static string PCWebUIBaseUrl
        {
            get
            {
                return CommonCloudConfig.WebUIBaseUrl + "/";
            }
        }

        /// <summary>
        /// Guards InitializeCompany so that the CashReceipt.PostedAndSaved handler is attached only
        /// once, however many times companies are initialized.
        /// </summary>
        private static bool Initialized { get; set; }

        /// <summary>
        /// Shows the setup dialog with provider onboarding, writes the resulting details to
        /// preferences and, when an account is available, asks for the fees G/L account; payment
        /// downloads start only after that dialog succeeds. Returns false when offline or not
        /// onboarded, when no account is available, when the dialog is cancelled or the provider
        /// update fails, and on any exception, which is logged rather than shown.
        /// </summary>
        public static bool ShowSetupCloudServices()
        {
            //If not onboarded for SageNetwork then do not allow Invoicing setup
            if (!CloudConnect.IsCloudOnboardedAndOnline())
            {
                return false;
            }

            // The result of this overload is not used here; the constructor below performs the
            // access check that can throw, and that exception is caught and logged by this method.
            ValidateFileHelper(false);

            bool ret = false;
            try
            {
                PaymentCloudManager mgr = new PaymentCloudManager();
                PaymentCloudCrudManager crudMgr = CreateCrudManager(mgr);
                SetupAccountEx.ShowSetupWithProviderOnboarding(CreateAppInfo(mgr.PaymentCloudSysPrefs), crudMgr, CreateViewSettings());

                // Runs whether or not the user finished setup, so preferences are cleared and
                // rewritten from whatever the crud manager's details hold at this point.
                UpdateCloudServiceDetails(crudMgr.PaymentCloudServiceDetails, mgr.PaymentCloudSysPrefs);

                if (crudMgr.PaymentCloudServiceDetails.HasAvailableAccount)
                {
                    ret = ShowGLAcctSelectionDlg();
                    if (ret)
                    {
                        PaymentDownloadManager.Initialize();
                    }
                }
                
            }
            catch (Exception exc)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, string.Format("PAYMENTCLOUD - ShowSetupCloudServices Unexpected Error (outside of common component):\n{0}", exc.ToString()));
            }
            return ret;
        }

        /// <summary>
        /// Stores the current provider through PaymentModel. A false result is logged through the
        /// shared logger and returned, and ShowGLAcctSelectionDlg uses it as its own result.
        /// </summary>
        public static bool UpdateProvider()
        {
            ValidateFileHelper(false);

            bool ret = new PaymentModel().UpdatePaymentProvider(PaymentProvider.Provider);
            if (!ret)
            {
                Logger.Error("Failed setting Payment Provider");
            }
            return ret;
        }

        /// <summary>
        /// Returns the pay-now URL with metadata for an invoice whose journal GUID is given as
        /// text. A reference that is null or not GUID-shaped throws from the Guid constructor. An
        /// empty string is returned when the cloud call yields no URI.
        /// </summary>
        public static string GeneratePayNowUrl(string reference)
        {
            string payNowUrl = string.Empty;
            Guid invoiceJournalGUID = new Guid(reference);

            PayInvoiceRequest request = PayInvoiceRequest.Load(invoiceJournalGUID);
            PaymentCloudManager mgr = new PaymentCloudManager();
            bool requiresKeyRefresh = false;
            string logErrorMessage = string.Empty;
            
            // Check if we already posted a payment for this invoice, if so update the payment and get a new PayNowUri
            string paymentId = TrackPaymentSystemPreference.LoadPaymentId(invoiceJournalGUID);
            // A tracked payment ID means this invoice was already posted. Fetching the URL by that
            // ID avoids creating a second cloud payment, and the new URL and metadata are copied
            // onto the loaded request before the combined string is built.
            if (!String.IsNullOrEmpty(paymentId))
            {
                PaymentMetadata responseMetadata;
                Uri uri = mgr.AccountModel.GetPayNowUrlWithMetadata(paymentId, out requiresKeyRefresh, out logErrorMessage, out responseMetadata);
                if (null != uri)
                {
                    request.payNowUrl = uri.ToString();
                    request.metadata = responseMetadata;
                    payNowUrl = request.PayNowUrlAndMetaData;
                }
            }
            else
            {
                // GeneratePayNowRequestAndUrlEx fills paymentId, payNowUrl and metadata on request
                // itself, which is why request.PayNowUrlAndMetaData and request.paymentId are read
                // afterwards.
                Uri uri = mgr.AccountModel.GeneratePayNowRequestAndUrlEx(request, out requiresKeyRefresh, out logErrorMessage);
                if (null != uri)
                {
                    payNowUrl = request.PayNowUrlAndMetaData;

                    // Track that the invoice has already been sent to the cloud so that if an update triggered
                    // by printing an invoice it doesn't attempt to post an additional payment
                    TrackPaymentSystemPreference.AddInvoiceWithPaymentId(invoiceJournalGUID, request.paymentId);
                }
            }
            return payNowUrl;
        }

        /// <summary>
        /// Reports a manual receipt by invoice number. Every guard must pass: a non-blank number, a
        /// positive customer record number, the service available and enabled, and an internet
        /// connection; otherwise nothing happens. The lookup and cloud call run on a thread-pool
        /// task so the caller is not held up. Task failures are only logged by the OnlyOnFaulted
        /// continuation, and the outer catch sees only errors raised before the task starts.
        /// </summary>
        public static void TrackManualReceipt(string invoiceNumber, string paymentMethod, long custVendRecordNumber)
        {
            try
            {
                PaymentModel paymentModel = new PaymentModel();

                if (!string.IsNullOrWhiteSpace(invoiceNumber)
                    && custVendRecordNumber > 0
                    && PaymentModel.PaymentCloudAvailable 
                    && paymentModel.PaymentCloudEnabled
                    && Win32.IsInternetConnected())
                {
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        PropertyFilterGroup filterGroup = new PropertyFilterGroup();

                        // The filters are combined with And, so an invoice must match both the
                        // number and the customer; only the first match is reported.
                        filterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;

                        SalesInvoiceList invoiceList = new SalesInvoiceList();

                        PropertyFilter invoiceCustomerFilter = new PropertyFilter(
                          PropertyEnums.SalesInvoiceProperty.CustomerRecordNumber,
                          PropertyFilter.ComparisonOperator.EqualTo,
                          custVendRecordNumber);

                        PropertyFilter invoiceNumberFilter = new PropertyFilter(
                            PropertyEnums.SalesInvoiceProperty.InvoiceNumber,
                            PropertyFilter.ComparisonOperator.EqualTo,
                            invoiceNumber);

                        filterGroup.Operands.Add(invoiceNumberFilter);
                        filterGroup.Operands.Add(invoiceCustomerFilter);

                        invoiceList.LoadAll(filterGroup);

                        if (invoiceList.Count > 0)
                        {
                            NotifyAndDeleteSystemPref(invoiceList[0].JournalGUID, paymentMethod);
                        }
                    })
                    .ContinueWith(t =>
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, "PAYMENTCLOUD - TrackManualReceipt Error:\n" + t.Exception.ToString());
                    },
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
                }
            }
            catch (Exception e) 
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, "PAYMENTCLOUD - TrackManualReceipt Error:\n" + e.ToString());
            }
        }

        /// <summary>
        /// Overload used by the posting event. The availability checks run while an interop wrapper
        /// for the company data path is alive, and that wrapper is disposed before the task starts.
        /// Unlike the string overload, the access check ValidateFileHelper(true) must also pass.
        /// </summary>
        internal static void TrackManualReceipt(CashReceipt savedRec)
        {
            bool licensedAndConnected = false;
            using (new InteropWrapper<IInteropCaller>("PAWPosting.dll", "PAWPosting.InteropCaller", new object[] { CompanyContext.Instance.CompanyDataPath }))
            {
                PaymentModel paymentModel = new PaymentModel();

                licensedAndConnected = PaymentModel.PaymentCloudAvailable
                                        && paymentModel.PaymentCloudEnabled
                                        && Win32.IsInternetConnected();
            }

            if (licensedAndConnected && ValidateFileHelper(true))
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    // A receipt applied to several invoices sends one notice per invoice. Rows
                    // without a sales invoice are skipped, and NotifyAndDeleteSystemPref does
                    // nothing for invoices that have no tracked payment ID.
                    foreach (CashReceiptDetail detRow in savedRec.CashReceiptDetails)
                    {
                        if (null != detRow.SalesInvoice)
                        {
                            NotifyAndDeleteSystemPref(detRow.SalesInvoice.JournalGUID, savedRec.PaymentMethod);
                        }
                    }
                })
                .ContinueWith(t =>
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, "PAYMENTCLOUD - TrackManualReceipt Error:\n" + t.Exception.ToString());
                },
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        /// <summary>
        /// Exactly one account returns that account's own status string. Two or more accounts
        /// return a localized multiple-accounts text. A null or empty list returns the localized
        /// error text. Exceptions from the constructor are not caught here.
        /// </summary>
        public static string GetAccountStatus()
        {
            bool account_keyRefreshRequired = false;
            string accout_logError = string.Empty;
            PaymentCloudManager mgr = new PaymentCloudManager();
            CloudServicesCollection<Account> allAccounts = mgr.AccountModel.GetAllAccounts(out account_keyRefreshRequired, out accout_logError);

            string status = string.Empty;
            if (allAccounts != null && allAccounts.Count > 0)
            {
                if (allAccounts.Count == 1)
                {
                    status = allAccounts.FirstOrDefault().status;
                }
                else
                {
                    status = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.MultipleAccountsText");
                }
            }
            else
            {
                status = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.StatusTypeError");
            }
            return status;
        }

        /// <summary>
        /// True when the payment service is available and enabled, or else when the network service
        /// is available and onboarded and a fees account is already set. The HasFeesAccount call
        /// here never shows a dialog, but it does log an error when no fees account exists.
        /// </summary>
        public static bool CanDownloadPayments()
        {
            PaymentModel paymentModel = new PaymentModel();
            
            return (PaymentModel.PaymentCloudAvailable && paymentModel.PaymentCloudEnabled)
                    || (SageNetworkModel.IsSageNetworkAvailable && SageNetworkModel.IsSageNetworkOnboarded() && HasFeesAccount(false, false));
        }

        /// <summary>
        /// With the default arguments this is a silent check. Example: with no fees account, show
        /// set to true and update set to false, the result is true if the user clicks OK and false
        /// otherwise, and an error is logged on false.
        /// </summary>
        public static bool HasFeesAccount(bool shouldShowSelectionDialogIfNotSet = false, bool shouldUpdateProviderAfterSelection = false)
        {
            var paymentModel = new PaymentModel();

            bool feesAccountSelected = paymentModel.FeesAccountRecordNumberExists;
            
            // Show the G/L account selection if a Fees Account hasn't been set, this is necessary if they have 
            // the very old cloud configuration with no payment provider or fee account selected at all
            if (!feesAccountSelected && shouldShowSelectionDialogIfNotSet)
            {
                feesAccountSelected = ShowGLAcctSelectionDlg(shouldUpdateProviderAfterSelection);
            }

            if (!feesAccountSelected)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudServices, "PAYMENTCLOUD - HasFeesAccount : Processing fee account is not set up");
            }

            return feesAccountSelected;
        }

        /// <summary>
        /// Tries for a token only when downloads are possible, and the token is discarded. The
        /// effect is that a rejected key brings up the manual refresh dialog.
        /// </summary>
        public static void ValidateToken()
        {
            if (PaymentCloudManager.CanDownloadPayments())
            {
                GetAccessTokenWithRefresh();
            }
        }

        /// <summary>
        /// Returns an empty string when offline. When the first call reports that a key refresh is
        /// needed, the manual refresh dialog always runs because of the operand order in the
        /// condition. Only if that refresh succeeds and retryOnceAfterRefresh is true is the token
        /// requested again; otherwise the first value is returned.
        /// </summary>
        public static string GetAccessTokenWithRefresh(bool retryOnceAfterRefresh = false)
        {
            string access_token = string.Empty;
            if (Win32.IsInternetConnected())
            {
                PaymentCloudManager mgr = new PaymentCloudManager();

                //Blocking on Refresh Token 
                bool keyRefreshRequired = false;
                string refreshErrorMessage;
                access_token = mgr.AccountModel.GetAccessToken(out keyRefreshRequired, out refreshErrorMessage);

                //requeue a refresh error
                if (keyRefreshRequired && ManualKeyRefresh(mgr.PaymentCloudSysPrefs) 
                    && retryOnceAfterRefresh)
                {
                    // A new manager rebuilds its service details from a new preferences object
                    // rather than reusing the one held by the old manager.
                    mgr = new PaymentCloudManager();
                    access_token = mgr.AccountModel.GetAccessToken(out keyRefreshRequired, out refreshErrorMessage);
                }
            }

            return access_token;
        }

        /// <summary>
        /// The parameter only feeds CreateAppInfo. The crud manager and the signing key come from a
        /// newly constructed manager. The invalid-password message places the toll-free support
        /// number into a localized template.
        /// </summary>
        internal static bool ManualKeyRefresh(PaymentSystemPreferences paymentCloudSysPrefs)
        {
            ValidateFileHelper(false);
            PaymentCloudCrudManager mgr = CreateCrudManager(new PaymentCloudManager());

            string forgotPassword = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport);
            string invalidPasswordMessage = string.Format(ResourceManager.Instance.GetString("PaymentCloud.IncorrectEmailInstructions"), forgotPassword);

            return Sage.CloudServices.Client.PaymentCloud.UI.SetupAccount.SetupAccount.ManualSigningKeyRefresh(CreateAppInfo(paymentCloudSysPrefs), mgr, invalidPasswordMessage, mgr.ProductCloudServiceDetails.SigningKey, CreateViewSettings());
        }

        /// <summary>
        /// Downloads paid payments since sinceDate and passes them to SyncReceipts. Returns -1 for
        /// a null list or failed processing, 0 when nothing came back, and otherwise the count.
        /// lastPaymentDate is always set by the finally block, even when an exception escapes.
        /// Example: a sinceDate of 10:00:00.000 and a newest processed payment at 10:05:00.000 give
        /// 10:05:00.001.
        /// </summary>
        public static int SyncReceiptTransactionsSince(DateTime sinceDate, BackgroundWorker worker, out bool refresh, out string logErrorMessage, out DateTime lastPaymentDate)
        {
            lastPaymentDate = DateTime.MinValue;

            int downloadCount = -1;
            try
            {
                PaymentCloudManager mgr = new PaymentCloudManager();
                var payments = mgr.AccountModel.GetPaidPaymentsSince(sinceDate, out refresh, out logErrorMessage);
                if (payments != null)
                {
                    downloadCount = payments.Count();

                    if (downloadCount > 0)
                    {
                        SyncReceipts syncTool = new SyncReceipts(Logger)
                                                    {
                                                        BGWorker = worker
                                                    };
                        if (!syncTool.ProcessDownloadedReceipts(payments, out lastPaymentDate))
                        {
                            downloadCount = -1;
                        }
                    }
                }
            }
            finally
            {
                // Set last payment date to the next posible date to avoid double download of the last payment    
                lastPaymentDate = GetNextPaymentDownloadedDate(sinceDate, lastPaymentDate); 
            }
            return downloadCount;
        }

        /// <summary>
        /// Preferences are rewritten from the manager's service details only when the marketplace
        /// call reports success.
        /// </summary>
        public static void ShowPaymentProviderMarketplace()
        {
            var mgr = new PaymentCloudManager();

            if (SetupAccountEx.ShowPaymentProviderMarketplace(CreateAppInfo(mgr.PaymentCloudSysPrefs), CreateCrudManager(mgr), CreateViewSettings()))
            {
                UpdateCloudServiceDetails(mgr.ServiceDetails, mgr.PaymentCloudSysPrefs);
            }
        }

        /// <summary>
        /// Resets the download dates and the account flag, then saves. Other values are left as
        /// they are, unlike UpdateCloudServiceDetails, which calls Clear first.
        /// </summary>
        public static void ClearCloudServiceDetails(PaymentSystemPreferences prefs)
        {
            ValidateFileHelper(false);

            prefs.LastPaymentDate = null;
            prefs.LastDownloadCompleted = null;
            prefs.HasAvailableAccount = false;

            prefs.Save();
        }

        /// <summary>
        /// The posting handler is attached only on the first call, but PaymentModel's per-company
        /// setup runs on every call.
        /// </summary>
        public static void InitializeCompany()
        {
            if (!Initialized)
            {
                CashReceipt.PostedAndSaved += new EventHandler(CashReceipt_PostedAndSaved);
                Initialized = true;
            }

            PaymentModel.InitializeCompany();
        }

        /// <summary>
        /// Service details whose OrgID reads from and writes to the preferences object, saving on
        /// each set, so an organization ID assigned during setup is stored immediately.
        /// PaymentCloudSysPrefs must be assigned before OrgID is used, and
        /// CreateCloudServiceDetails does this.
        /// </summary>
        protected class S50USCloudServiceDetails : PaymentServiceDetails
        {
            public override string OrgID
            {
                get
                {
                    return PaymentCloudSysPrefs.OrganizationId;
                }
                set
                {
                    ValidateFileHelper(false);

                    PaymentCloudSysPrefs.OrganizationId = value;
                    PaymentCloudSysPrefs.Save();
                }
            }

            internal PaymentSystemPreferences PaymentCloudSysPrefs
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Extends the library account model with an offline-payment notice and a pay-now call that
        /// copies server-assigned values back onto the caller's object.
        /// </summary>
        internal class PaymentAccountModelEx : PaymentAccountModel
        {
            public PaymentAccountModelEx(ICloudServiceDetails servDetails, ILogger logger)
               : base(servDetails, logger)
            {
            }

            /// <summary>
            /// Exposes the base model's API wrapper so that CreateCrudManager can give the crud
            /// manager the same API instance.
            /// </summary>
            public ApiWrapper API
            {
                get
                {
                    return base.PaymentCloudAPI;
                }
            }

            /// <summary>
            /// Returns the server's transaction, or null on any exception. A 401 response sets
            /// keyRefreshRequired, and every failure fills logErrorMessage and is logged. A
            /// paymentId that is not a GUID throws inside the try and is handled the same way.
            /// </summary>
            public PaymentTransaction NotifyOfflinePayment(string paymentId, string productPaymentMethod, out bool keyRefreshRequired, out string logErrorMessage)
            {
                PaymentTransaction payment = null;

                keyRefreshRequired = false;
                logErrorMessage = string.Empty;
                try
                {
                    // Determine which kind of offline payment from Sage 50, map other manual options to Other
                    // then attach a textual description of what they actually selected
                    string otherOfflinePaymentMethod;
                    var offlinePaymentMethod = DetermineOfflinePaymentMethod(productPaymentMethod, out otherOfflinePaymentMethod);

                    PaymentOfflineSubmission offlinePayment = new PaymentOfflineSubmission
                    {
                        PaymentId = new Guid(paymentId),
                        offlineMethod = offlinePaymentMethod,
                        otherOfflineMethod = otherOfflinePaymentMethod
                    };

                    payment = base.PaymentCloudAPI.PostPaymentPaidOffline(base.PaymentServiceDetails.OrgID, base.PaymentServiceDetails.CompanyID, offlinePayment);
                }
                catch (Exception exc)
                {
                    if (exc.CheckWebException( HttpStatusCode.Unauthorized))
                    {
                        keyRefreshRequired = true;
                    }

                    logErrorMessage = exc.ExceptionInfoWithWebResponse();

                    base.Logger.Error(string.Format("Exception getting response from NotifyOfflinePayment Cloud API call:\n{0}", exc.ToString()));
                }

                return payment;
            }

            /// <summary>
            /// Blank input gives unknown. Enum.TryParse is case-sensitive and the text is
            /// upper-cased first, so it matches only enum names written in capitals; numeric text
            /// also parses. When parsing fails, the switch decides. Example: "Visa" becomes "VISA"
            /// and maps to creditCard, while "Wire" becomes other with "WIRE" as the description.
            /// </summary>
            protected OfflinePaymentMethod DetermineOfflinePaymentMethod(string productPaymentMethod, out string otherPaymentMethod)
            {
                OfflinePaymentMethod offlinePaymentMethod = OfflinePaymentMethod.unknown;
                otherPaymentMethod = string.Empty;
                if (!string.IsNullOrWhiteSpace(productPaymentMethod))
                {
                    productPaymentMethod = productPaymentMethod.ToUpper();

                    if (Enum.TryParse<OfflinePaymentMethod>(productPaymentMethod, out offlinePaymentMethod))
                    {
                        if (offlinePaymentMethod == OfflinePaymentMethod.other)
                        {
                            otherPaymentMethod = OfflinePaymentMethod.other.ToString();
                        }
                    }
                    else
                    {
                        switch (productPaymentMethod)
                        {
                            case PYMTH_VISA:
                            case PYMTH_MASTERCARD:
                            case PYMTH_AMEX:
                            case PYMTH_DISCOVER:
                                offlinePaymentMethod = OfflinePaymentMethod.creditCard;
                                break;

                            case PYMTH_CHECK:
                                offlinePaymentMethod = OfflinePaymentMethod.check;
                                break;

                            default:
                                offlinePaymentMethod = OfflinePaymentMethod.other;
                                otherPaymentMethod = productPaymentMethod;
                                break;
                        }
                    }
                }
                return offlinePaymentMethod;
            }

            /// <summary>
            /// Posts the payment and copies the server's paymentId, payNowUrl and metadata onto the
            /// caller's object. A URI is built only when a payment ID came back. On an exception it
            /// returns null, with a 401 setting keyRefreshRequired. A warning is logged whenever no
            /// link results, including when the ID is blank and logErrorMessage is therefore empty.
            /// </summary>
            public Uri GeneratePayNowRequestAndUrlEx(PaymentTransaction payment, out bool keyRefreshRequired, out string logErrorMessage)
            {
                keyRefreshRequired = false;
                logErrorMessage = string.Empty;

                Uri payLink = null;
                try
                {
                    PaymentTransaction transaction = base.PaymentCloudAPI.PostPayment(base.PaymentServiceDetails.OrgID, base.PaymentServiceDetails.CompanyID, payment);
                    payment.paymentId = transaction.paymentId;
                    payment.payNowUrl = transaction.payNowUrl;
                    payment.metadata = transaction.metadata;
                    if (!string.IsNullOrWhiteSpace(payment.paymentId))
                    {
                        // A malformed payNowUrl throws a UriFormatException, which the catch below
                        // handles; by then paymentId has already been copied onto payment.
                        payLink = new Uri(string.Format(payment.payNowUrl));
                    }
                }
                catch (Exception exc)
                {
                    if (exc.CheckWebException(HttpStatusCode.Unauthorized))
                    {
                        keyRefreshRequired = true;
                    }

                    logErrorMessage = exc.ExceptionInfoWithWebResponse();
                }

                if (null == payLink)
                {
                    base.Logger.Error(string.Format("Warning error getting paynow Uri:\n{0}", logErrorMessage));
                }

                return payLink;
            }
        }     

        /// <summary>
        /// Holds the account-availability flag that setup reads after its dialogs and that
        /// UpdateCloudServiceDetails stores.
        /// </summary>
        public class PaymentServiceDetails : DefaultCloudServiceDetails
        {
            public bool HasAvailableAccount
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Receives the same API wrapper as the account model and keeps a typed reference to the
        /// payment details, so setup code can read HasAvailableAccount directly.
        /// </summary>
        public class PaymentCloudCrudManager : DefaultCloudServiceCrudManager
        {
            public PaymentCloudCrudManager(PaymentServiceDetails productCloudServiceDetails, ICompanyInfo productCompanyInfo, ApiWrapper sharedApi)
                : base(productCloudServiceDetails, productCompanyInfo)
            {
                CloudServiceAPI = sharedApi;
                PaymentCloudServiceDetails = productCloudServiceDetails;
            }

            public PaymentServiceDetails PaymentCloudServiceDetails
            {
                get;
                protected set;
            }
        }
        
        /// <summary>
        /// License data is filled only when no organization ID is stored. The production product
        /// ID, compared case-insensitively, sends the serial, customer ID, stock code, product year
        /// and company GUID; any other product ID sends fixed development values. The admin email
        /// is pre-filled from payment preferences, otherwise from banking preferences, otherwise
        /// not at all.
        /// </summary>
        private static S50USCloudServiceDetails CreateCloudServiceDetails(PaymentSystemPreferences paymentCloudSysPrefs)
        {
            Dictionary<string, string> licenseData = new Dictionary<string, string>();

            if (string.IsNullOrWhiteSpace(paymentCloudSysPrefs.OrganizationId))
            {
                string crmID;
                string serialno;
                GetSNMInfo(out crmID, out serialno);

                var flavor = System.Convert.ToString(FlavorManager.GetFlavor(serialno));

                if (string.Equals(CommonCloudConfig.ProductID, "sage.us.50.accounts", StringComparison.OrdinalIgnoreCase))
                {
                    licenseData.Add("serialNumber", serialno);
                    licenseData.Add("customerId",   crmID);
                    licenseData.Add("stockCode",    flavor);
                    licenseData.Add("productYear",  FlavorManager.GetMarketingProductNumber().ToString());
                    licenseData.Add("companyId",    Company.Instance.Guid.ToString());
                }
                else
                {
                    //For DEV - these default settings directly from Demo StayIntoSuite serial numbers
                    licenseData.Add("accountNumber", "63523106");
                    licenseData.Add("serialNumber", "H740111");
                }
            }

            S50USCloudServiceDetails mergedDetails = new S50USCloudServiceDetails()
            {
                ProductID              = CommonCloudConfig.ProductID,
                ProviderHeader         = CommonCloudConfig.ProviderHeader,
                APIAuthEndpoint        = CommonCloudConfig.APIAuthBaseUrl,
                APIPaymentsInEndpoint  = PaymentCloudManager.APIPaymentsInBaseUrl,
                APITokenServiceEndpoint= CommonCloudConfig.TokenServiceUrl,
                PaymentCloudSysPrefs   = paymentCloudSysPrefs,
                CompanyID              = paymentCloudSysPrefs.CompanyId,
                AdminUserID            = paymentCloudSysPrefs.AdminEmail,
                SigningKey             = paymentCloudSysPrefs,
                HasAvailableAccount    = paymentCloudSysPrefs.HasAvailableAccount,
                ClientData             = new Dictionary<string, string>(),
                LicenseData            = licenseData,
            };

            BankingSystemPrefs bankSyspref = new BankingSystemPrefs();

            //prepop admin
            if (!string.IsNullOrWhiteSpace(mergedDetails.AdminUserID))
            {
                mergedDetails.ClientData.Add("PREPOP_ADMIN_EMAIL", mergedDetails.AdminUserID);
            }
            else if (!string.IsNullOrWhiteSpace(bankSyspref.AdminEmail))
            {
                mergedDetails.ClientData.Add("PREPOP_ADMIN_EMAIL", bankSyspref.AdminEmail);
            }

            return mergedDetails;
        }

        /// <summary>
        /// Reads the customer ID and the current serial number while an interop wrapper for the
        /// company data path is alive. Both outputs start empty, and a blank customer ID is
        /// replaced with ten zeros.
        /// </summary>
        private static void GetSNMInfo(out string crmID, out string serialno)
        {
            crmID = string.Empty;
            serialno = string.Empty;

            using (new InteropWrapper<IInteropCaller>("PAWPosting.dll", "PAWPosting.InteropCaller", new object[] { CompanyContext.Instance.CompanyDataPath }))
            {
                // Work around for S50CA-5604 throughout Payment Cloud, always send CRMID
                // Demo data does not get a CRMID and backend requires non-empty string in search API
                crmID = SerialNumberManager.Instance.CustomerID;
                if (string.IsNullOrWhiteSpace(crmID))
                {
                    crmID = "0000000000";
                }

                serialno = SerialNumberManager.Instance.CurrentSerialNumber;
            }
        }

        /// <summary>
        /// Falls back to the main window handle when no window is active, so the cloud dialogs
        /// always get an owner window. The manual refresh delegate captures the preferences object
        /// passed in.
        /// </summary>
        private static DefaultAppInfo CreateAppInfo(PaymentSystemPreferences paymentCloudSysPrefs)
        {
            IntPtr hwnd = Win32.GetActiveWindow();

            if (IntPtr.Zero == hwnd)
            {
                hwnd = ApplicationSession.MainWindow.Handle;
            }

            var defaultOptions = new DefaultAppInfo()
            {
                AppWindow              = hwnd,
                ProductName            = ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),
                DefaultPrimaryCountry  = "USA",
                EmbeddedResource       = "/Sage.Zenvato.Banking;component/PaymentCloud/PaymentCloudCustomSkin.xaml",
                Logger                 = new CloudServiceLogger(),
                SupportNumber          = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport),

                DoManualKeyRefresh     = () => { ManualKeyRefresh(paymentCloudSysPrefs); },
                AppIcon                = ResourceManager.Instance.GetIcon("PEACH.ICO"),
                DefaultLanguageTag     = null,
                SageProductId          = CommonCloudConfig.ProductID,

                UserExperienceJsonString=null,
                ProviderEndpoint       = null,
            };
            return defaultOptions;
        }

        /// <summary>
        /// Uses an embedded WebView2 browser created through the factory. Cookies are not
        /// persisted, error messages are shown, and the debugger and home page are off.
        /// </summary>
        private static ViewSettings CreateViewSettings()
        {

            var defaultSettings = new ViewSettings()
            {
                BaseUrl                 = PCWebUIBaseUrl,
                OpenInExternalBrowser   = false,
                ShowDebugger            = false,
                ShowErrorMessage        = true,
                ShowHomePage            = false,
                SuppressCookiePersistence = true,
                BrowserType              = Sage.CloudServices.Client.UI.PaymentCloud.UI.Controls.BrowserType.WebView2,
                BrowserControlFactory    = () => BrowserControlFactory(),
            };
            return defaultSettings;
        }

        /// <summary>
        /// An empty zip code or user ID is sent as the literal text "null", not as a null
        /// reference. The crud manager shares mgr's service details and API wrapper.
        /// </summary>
        private static PaymentCloudCrudManager CreateCrudManager(PaymentCloudManager mgr)
        {
            ValidateFileHelper(false);

            string zipCode = String.IsNullOrEmpty(Company.Instance.Name.Zip)
                                    ? "null"
                                    : Company.Instance.Name.Zip;

            string userID = String.IsNullOrEmpty(CompanyContext.Instance.CurrentUser.UserID)
                                    ? "null"
                                    : CompanyContext.Instance.CurrentUser.UserID;

            string crmID;
            string serialno;
            GetSNMInfo(out crmID, out serialno);

            DefaultCompanyInfo compinfo = new DefaultCompanyInfo()
            {
                CompanyName  = Company.Instance.CompanyName,
                CrmID        = crmID,
                ZipCode      = zipCode,
                UserID       = userID,
                CompanyID    = Company.Instance.Guid.ToString(),
            };

            return new PaymentCloudCrudManager(mgr.ServiceDetails, compinfo, mgr.AccountModel.API);
        }

        /// <summary>
        /// Clear runs before the company ID, admin email and account flag are written and saved, so
        /// only those three values are set by this call.
        /// </summary>
        private static void UpdateCloudServiceDetails(PaymentServiceDetails auth, PaymentSystemPreferences paymentCloudSysPrefs)
        {
            ValidateFileHelper(false);

            paymentCloudSysPrefs.Clear();
            paymentCloudSysPrefs.CompanyId = auth.CompanyID;
            paymentCloudSysPrefs.AdminEmail = auth.AdminUserID;
            paymentCloudSysPrefs.HasAvailableAccount = auth.HasAvailableAccount;

            paymentCloudSysPrefs.Save();
        }

        /// <summary>
        /// Returns true only when the dialog is confirmed and, if shouldUpdateProvider is set,
        /// UpdateProvider succeeds; cancelling the dialog returns false.
        /// </summary>
        private static bool ShowGLAcctSelectionDlg(bool shouldUpdateProvider = true)
        {
            bool feesAccountSelected = false;
            using (GLAccountSelectionDialog dlg = new GLAccountSelectionDialog())
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    if (shouldUpdateProvider)
                    {
                        feesAccountSelected = UpdateProvider();
                    }
                    else
                    {
                        feesAccountSelected = true;
                    }
                }
            }
            return feesAccountSelected;
        }

        /// <summary>
        /// Does nothing when the invoice has no tracked payment ID. Otherwise it sends the offline
        /// notice, logs any refresh flag or error, and removes the tracking entry whether or not
        /// the notice succeeded.
        /// </summary>
        private static void NotifyAndDeleteSystemPref(Guid invoiceGuid, string paymentMethod)
        {
            string paymentId = TrackPaymentSystemPreference.LoadPaymentId(invoiceGuid);

            if (!string.IsNullOrEmpty(paymentId))
            {
                PaymentCloudManager mgr = new PaymentCloudManager();
                bool keyRefreshRequired = false;
                string logErrorMessage;

                mgr.AccountModel.NotifyOfflinePayment(paymentId, paymentMethod, out keyRefreshRequired, out logErrorMessage);

                // Log any unexpected errors but don't interrupt the users workflow with message boxes
                if (keyRefreshRequired || !string.IsNullOrWhiteSpace(logErrorMessage))
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices,
                            string.Format("PAYMENTCLOUD - NotifyOfflinePayment: Unexpected Error - refreshRequired is {0} and error is {1}", keyRefreshRequired, logErrorMessage));
                }

                // Stop tracking the invoice's GUID by the payment ID token generated by Payment Cloud
                TrackPaymentSystemPreference.DeleteInvoice(invoiceGuid);
            }
        }

        /// <summary>
        /// Attached by InitializeCompany. Only receipts that were neither paid online nor cross
        /// payments are reported. Exceptions are logged here, so they do not propagate to whoever
        /// raised the event.
        /// </summary>
        private static void CashReceipt_PostedAndSaved(object sender, EventArgs e)
        {
            try
            {
                CashReceipt payment = sender as CashReceipt;
                if ((null != payment) && (!payment.PaidOnline && !payment.IsCrossPayment))
                {
                    // Just save / track that this was a manual receipt
                    TrackManualReceipt(payment);
                }
            }
            catch (System.Exception exc)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, "PAYMENTCLOUD - CashReceipt_PostedAndSaved Error:\n" + exc.ToString());
            }
        }

        /// <summary>
        /// With checkAccess set, it returns the result of the company access check. Without it, it
        /// runs the plain file validation and returns true unless that call throws.
        /// </summary>
        private static bool ValidateFileHelper(bool checkAccess = false)
        {
            if (checkAccess)
            {
                return GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location, PaymentModel.CompanyAccess);
            }
            else
            {
                GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);
                return true;
            }
        }

        /// <summary>
        /// Each call creates a new browser control and initializes it with null.
        /// </summary>
        private static IBrowserControl<System.Windows.Forms.Control> BrowserControlFactory()
        {
            var ret = new PCWebViewBrowser();
            ret.Initialize(null);
            return ret;
        }

        /// <summary>
        /// Wraps the library setup dialogs, adding provider onboarding and a server check for a
        /// usable account.
        /// </summary>
        public static class SetupAccountEx
        {
            private const string CANCELLED_ACCOUNT = "CANCELLED";

            /// <summary>
            /// The marketplace is shown only when setup created a company that still has no usable
            /// account.
            /// </summary>
            public static void ShowSetupWithProviderOnboarding(IAppInfo appinfo, PaymentCloudCrudManager crudManager, ViewSettings settings)
            {
                Sage.CloudServices.Client.PaymentCloud.UI.SetupAccount.SetupAccount.ShowSetup(appinfo, crudManager, settings);

                if (crudManager.CompanyCreated && !crudManager.PaymentCloudServiceDetails.HasAvailableAccount)
                {
                    ShowPaymentProviderMarketplace(appinfo, crudManager, settings);
                }
            }

            /// <summary>
            /// Gets a token first. If a refresh is needed and a callback exists, it runs the
            /// callback and tries once more. When the refresh is still needed, the marketplace is
            /// skipped and false is returned. When no callback exists, the marketplace is still
            /// shown. Exceptions are shown, logged and return false.
            /// </summary>
            public static bool ShowPaymentProviderMarketplace(IAppInfo appinfo, PaymentCloudCrudManager crudManager, ViewSettings settings)
            {
                bool succeeded = true;
                try
                {
                    bool refreshRequired = false;
                    string logErrErrorMessage = string.Empty;
                    var model = new PaymentAccountModel(crudManager.ProductCloudServiceDetails, appinfo.Logger);
                    model.GetAccessToken(out refreshRequired, out logErrErrorMessage);

                    bool requeueRefresh = true;
                    if (refreshRequired && appinfo.DoManualKeyRefresh != null)
                    {
                        // In this file the callback comes from CreateAppInfo and runs
                        // ManualKeyRefresh.
                        appinfo.DoManualKeyRefresh();
                        model.GetAccessToken(out refreshRequired, out logErrErrorMessage);
                        if (refreshRequired) // still failing after the refresh - will not be able to display.
                        {
                            requeueRefresh = false;
                            succeeded = false;
                        }
                    }

                    if (requeueRefresh)
                    {
                        Sage.CloudServices.Client.PaymentCloud.UI.SetupAccount.SetupAccount.ShowPaymentProviderMarketplace(appinfo, crudManager, settings);

                        // Overwrites the flag with a fresh server query after the marketplace
                        // closes, so accounts added there are picked up.
                        crudManager.PaymentCloudServiceDetails.HasAvailableAccount = CheckHasAvailableAccountOnServer(appinfo, model);
                    }
                }
                catch (Exception exc)
                {
                    HandleUnexpectedError(exc, appinfo);
                    succeeded = false;
                }
                    
                return succeeded;
            }

            /// <summary>
            /// Returns false for a null list (an error box is shown first), an empty list, a list
            /// where every account is cancelled, or an exception. Example: statuses "Active" and
            /// "cancelled" give true; "CANCELLED" alone gives false, since case is ignored.
            /// </summary>
            internal static bool CheckHasAvailableAccountOnServer(IAppInfo appinfo, PaymentAccountModel model)
            {
                bool hasAvailableAccount = false;

                try
                {
                    string logErrorMessage = string.Empty;
                    bool keyRefreshRequired = false;

                    var allAccounts = model.GetAllAccounts(out keyRefreshRequired, out logErrorMessage);

                    if (allAccounts == null)
                    {
                        ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0,
                        "Invoice Payments is not available at this time and cannot process your request. Please try again later.",
                            MessageBoxIcon.Error, MessageBoxExButtons.OK);
                    }
                    else if (allAccounts.Count > 0)
                    {
                        var nonCancelledAccounts = allAccounts.Where(x => !string.Equals(x.status, CANCELLED_ACCOUNT, StringComparison.OrdinalIgnoreCase)); // a cancelled account acnnot be reactivated - a new processing account must be provisioned     
                        hasAvailableAccount = nonCancelledAccounts != null && nonCancelledAccounts.Count() > 0;
                    }
                }
                catch (Exception exc)
                {
                    HandleUnexpectedError(exc, appinfo);
                }

                return hasAvailableAccount;
            }

            #region Error Handling

            /// <summary>
            /// Shows a generic localized error box, then logs the error with memberName, which is
            /// filled in automatically with the calling method's name. Any failure in logging is
            /// swallowed.
            /// </summary>
            private static void HandleUnexpectedError(Exception exc, IAppInfo appinfo, [CallerMemberName] string memberName = null)
            {
                ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0,
                    ResourceManager.Instance.GetString("BelviVan.UnexpectedError", false),
                    MessageBoxIcon.Error,
                    MessageBoxExButtons.OK);

                if (appinfo.Logger != null)
                {
                    try
                    {
                        appinfo.Logger.Error(string.Format("{0} Unexpected Error:\n{1}", memberName, exc.ToString()));
                    }
                    catch
                    {
                        // Do nothing - cannot let things break if logging framework is broken
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Finds the next Payment Downloaded Date
        /// - Initially filter based on prevDownloadedPaymentDate (which is LastPaymentDate in PaymentPreferences)
        /// - If the Last Downloaded Payment Date is 0 then return prevDownloadedPaymentDate
        /// - If the lastDownloadedPaymentDate equals prevDownloadedPaymentDate then add one millisecond to avoid selecting the same transaction as previous
        /// - Else use the lastDownloadedPaymentDate plus one millisecond if it is greater than prevDownloadedPaymentDate, otherwise use prevDownloadedPaymentDate
        /// </summary>
        /// <param name="prevDownloadedPaymentDate"></param>
        /// <param name="lastDownloadedPaymentDate"></param>
        /// <returns></returns>
        private static DateTime GetNextPaymentDownloadedDate(DateTime prevDownloadedPaymentDate, DateTime lastDownloadedPaymentDate)
        {
            // Examples with a previous date of 10:00: no payment (MinValue) gives 10:00; a last
            // date of 10:00 gives 10:00:00.001; 10:05 gives 10:05:00.001; an earlier 09:55 gives
            // 10:00.
            DateTime nextPaymentDate = DateTime.MinValue;
            if (lastDownloadedPaymentDate == DateTime.MinValue)
            {
                nextPaymentDate = prevDownloadedPaymentDate;
            }
            else if (lastDownloadedPaymentDate == prevDownloadedPaymentDate)
            {
                nextPaymentDate = lastDownloadedPaymentDate.AddMilliseconds(1);
            }
            else
            {
                nextPaymentDate = lastDownloadedPaymentDate > prevDownloadedPaymentDate 
                    ? lastDownloadedPaymentDate.AddMilliseconds(1) 
                    : prevDownloadedPaymentDate;
            }
            return nextPaymentDate;
        }
    }
}
