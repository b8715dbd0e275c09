namespace Sage.Zenvato.Banking.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Sage.BankingCloud.Client;
    using Sage.BankingCloud.Client.Authenticators;
    using Sage.BankingCloud.Client.Interfaces;
    using Sage.BankingCloud.Client.Models;
    using Sage.BankingCloud.Common;
    using Sage.BankingCloud.Common.BusinessLogic;
    using Sage.BankingCloud.Common.UI;
    using Sage.BankingCloud.Common.UI.SetupAccount;
    using Sage.CloudServices.Client.Common.Utils;
    using Helpers = Sage.CloudServices.Client.Common.Utils.Helpers;
    using Sage.Collaboration;
    using Sage.ConnectedBridge.API.Interfaces;
    using Sage.Zenvato.Banking.UI;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.CloudServices;
    using Sage.Zenvato.CloudServices.PaymentCloud;
    using Sage.Zenvato.ConnectedBridge;
    using Sage.Zenvato.UI;
    using Sage.Zenvato.UI.CloudOnboarding;
    using Sage.Zenvato.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.Common;

    /// <summary>
    /// BankingCloudManager class
    /// </summary>
    public class BankingCloudManager
    {
        private static readonly string[] BC_API_BASE_ADDRESS = 
            new[] { "https://www.ledgerfeed.example/api/v1", "https://pp.ledgerfeed.example/api/v1", "https://qa.ledgerfeed.example/api/v1", "https://qa.ledgerfeed.example/api/v1", "https://snd01us.ledgerfeed.example/api/v1" };

        private const string BC_ACCOUNT_PENDING = "pending";

        private const string BC_ACCOUNT_REQUIRE_AUTH = "authRequired";

        private const int NUM_TRX_HIST = 90;

        private CloudSystemPreferences m_bankingSysPrefs = null; 

        /// <summary>
        /// Return values to show the status of the disconnect
        /// </summary>
        public enum BankingDisconnectStatus
        {
            /// <summary>
            /// Failed means the disconnect wasn't successful, but the error info has been logged.
            /// </summary>
            Failed = 0,

            /// <summary>
            /// Suceeded
            /// </summary>
            Succeeded = 1,

            /// <summary>
            /// NotAllowed means that the account cannot be disconnected as user has the Manage Funds page open
            /// </summary>
            NotAllowed = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BankingCloudManager" /> class.
        /// Constructor to launch banking service manager.
        /// </summary>
        public BankingCloudManager()
        {
            this.SetupWrapper();
            this.TransPagingSize = 100d;
            bcAccount = null;
        }

        /// <summary>
        /// Banking API Access object
        /// </summary>
        protected ApiWrapper Wrapper { get; set; }

        /// <summary>
        /// Selected slect account in Account Reconcile window
        /// </summary>
        protected string AccountRecSelectedAcntGUID { get; set; }

        /// <summary>
        /// Number of transactions requested per page
        /// </summary>
        protected double TransPagingSize { get; set; }

        /// <summary>
        /// Lazy Load of Banking preferences
        /// </summary>
        internal CloudSystemPreferences BankingCloudSysPrefs
        {
            get
            {
                // Loaded on first use and cached; PostMigration clears the field so the next read
                // picks up the credentials current after migration.
                if (null == m_bankingSysPrefs)
                {
                    m_bankingSysPrefs = GetLatestBCCreds();
                }
                return m_bankingSysPrefs;
            }
            set
            {
                m_bankingSysPrefs = value;
            }
        }      

        /// <summary>
        /// API base URL 
        /// </summary>
        private static string BC_APIBaseUrl => BankingCloudManager.BC_API_BASE_ADDRESS[CommonCloudConfig.GetCloudServiceEnv()];

        /// <summary>
        /// Banking cloud partner product signing key.
        /// </summary>
        private static string ProductSigningKey
        {
            get
            {
                // Any failure reading the key leaves it empty rather than throwing, so callers
                // receive an empty signing key.
                string retVal = string.Empty;
                try
                {
                    // An app setting takes precedence; the interop lookup is used only when the
                    // setting is missing or empty.
                    string appConfigKey = System.Configuration.ConfigurationManager.AppSettings.Get("BankingCloudProductSigningKey");
                    if (!string.IsNullOrEmpty(appConfigKey))
                    {
                        retVal = appConfigKey;
                    }
                    else
                    {
                        Zenvato.InterOp.Managed.GeneralInterop.GetBCAppInfo(out retVal);
                    }
                }
                catch
                {
                    // Do nothing.. keep default empty
                }
                return retVal;
            }
        }

        /// <summary>
        /// Flag member to [un]lock SUA (as needed)
        /// </summary>
        private static bool StartedMigrationSUA { get; set; }

        /// <summary>
        /// This method will call the Banking API and attempt to migrate the
        /// old data to the new Cloud.  Removing the My Bank Online registration.
        /// UI will come into play for the existing end user when displaying
        /// data for the checking or savings account window.
        /// </summary>
        /// <param name="accountRecSelectedAcntGUID"> AccountRecSelectedAcntGUID selected slect account GUID</param> 
        /// <returns>true if connected, false if an error happened</returns>
        public static bool ShowSetupBankAccount(string accountRecSelectedAcntGUID)
        {
            if (!CloudConnect.IsCloudOnboardedAndOnline((int)Zenvato.Common.CloudServiceType.BankingCloud))
            {
                return false;
            }

            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);
            CollaborationUtil.Instance.StartPayloadBundling();
            bool created = false;
            try
            {
                // Every entry point runs the migration check first; nothing else is done unless it
                // reports true.
                if (ShowMigration())
                {
                    CloudSystemPreferences bcCreds = GetLatestBCCreds();
                
                    DefaultBankCloudCrudManager bc_auth = BankingCloudManager.CreateCrudManager(ProductSigningKey, bcCreds);
                
                    SetupAccount.ShowWizard(BankingCloudManager.CreateAppInfo(bcCreds), bc_auth);

                    BankingCloudManager.UpdateBankCloudDetails(bc_auth.ProductBankCloudDetails, accountRecSelectedAcntGUID);

                    // The wizard leaves BankAccountID empty when no account was connected, which
                    // is what decides the return value.
                    created = !string.IsNullOrEmpty(bc_auth.ProductBankCloudDetails.BankAccountID);
                    if (created)
                    {
                        string message = Sage.Zenvato.Common.ResourceManager.Instance.GetString("BankingCloud.Download.StatusPending");
                        Sage.Zenvato.UI.ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0, message, MessageBoxIcon.Asterisk, MessageBoxExButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - ShowSetupBankAccount Unexpected Error (outside of common component):\n{0}", ex.ToString()));
            }
            finally
            {
                // Paired with StartPayloadBundling above and run even when an exception is logged,
                // so bundling is never left open.
                CollaborationUtil.Instance.FinishPayloadBundling();
            }

            return created;
        }

        /// <summary>
        /// This method will disconnect and unregister registration with BanKDrive
        /// for a given account.  Removing the My Bank Online registration.
        /// UI will come into play for the existing end user when displaying
        /// data for the checking or savings account window.
        /// </summary>
        /// <param name="Sage50AccountGUID">GLAccount Physical GUID to specific account</param>
        public BankingDisconnectStatus DisconnectBankAccount(string Sage50AccountGUID)
        {
            BankingDisconnectStatus disconnectStatus = BankingDisconnectStatus.Failed;

            // When not onboarded or offline the result is NotAllowed rather than Failed.
            if (!CloudConnect.IsCloudOnboardedAndOnline((int)Zenvato.Common.CloudServiceType.BankingCloud))
            {
                return BankingDisconnectStatus.NotAllowed;
            }

            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            CollaborationUtil.Instance.StartPayloadBundling();

            try
            {
                if (ShowMigration())
                {
                    // Rebuilds preferences and the wrapper so the disconnect uses credentials
                    // current after a migration.
                    this.PostMigration();

                    Cursor.Current = Cursors.WaitCursor;

                    // Parsed before the cloud call, so a malformed GUID throws here and is logged
                    // as Failed before anything is deleted remotely.
                    Guid sage50Account = new Guid(Sage50AccountGUID);
                    // The local mapping is deleted only after the remote delete succeeds, so a
                    // failed remote call leaves the link intact.
                    if (this.DisconnectBankAccountFromBankingCloud(Sage50AccountGUID))
                    {
                        //Delete entry from Db 
                        BankAcntIDMap.DeleteBankAcntIDMap(sage50Account);

                        disconnectStatus = BankingDisconnectStatus.Succeeded;
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - Unexpected error deleteing bank account information from the DB:\n{0}", ex.ToString()));
            }
            finally
            {
                CollaborationUtil.Instance.FinishPayloadBundling();
                Cursor.Current = previousCursor;
            }

            return disconnectStatus;
        }

        /// <summary>
        /// This method will retrieve all transactions from MyBankOnline for a given account.
        /// If the transactions already exist inside the database the API will not add duplicate
        /// transactions so it is safe to call this method multiple times
        /// </summary>
        /// <param name="Sage50AccountGUID">GLAccount Physical GUID to specific account</param>
        /// <param name="lastTransactionID">most recent transaction shown for account or query all if null</param>
        /// <returns>transaction information</returns>
        public BankTransactions GetAllTransactions(string Sage50AccountGUID, string lastTransactionID)
        {
            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);
            BankTransactions bankTrans = null;
            try
            {
                if (!CloudConnect.IsCloudOnboardedAndOnline((int)Zenvato.Common.CloudServiceType.BankingCloud))
                {
                    return bankTrans;
                }

                if (ShowMigration())
                {
                    this.PostMigration();

                    bankTrans =  StartDownloadProcess(Sage50AccountGUID, lastTransactionID);
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - Unexpected error getting bank account transactions from the web request:\n{0}", ex.ToString()));
            }
            return bankTrans;
        }       

        /// <summary>
        /// This method will retrieve all transactions from MyBankOnline for a given account.
        /// If the transactions already exist inside the database the API will not add duplicate
        /// transactions so it is safe to call this method multiple times
        /// </summary>
        /// <param name="Sage50AccountGUID">GLAccount Physical GUID to specific account</param>
        /// <param name="lastTransactionID">most recent transaction shown for account or query all if null</param>
        /// <returns>transaction information</returns>
        internal BankTransactions DownloadTransactions(string Sage50AccountGUID, string lastTransactionID)
        {
            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);
            BankTransactions bankTrans = null;

            // Indexes are 1-based. A numeric lastTransactionID below 1, or one that fails to parse
            // (TryParse leaves 0), restarts from 1; otherwise retrieval resumes one past it, so
            // "250" requests 251 to 351.
            double retrievalStartIndex = 1;
            if (!string.IsNullOrWhiteSpace(lastTransactionID))
            {
                double.TryParse(lastTransactionID, out retrievalStartIndex);
                if (retrievalStartIndex < 1.0)
                {
                    retrievalStartIndex = 1;
                }
                else
                {
                    ++retrievalStartIndex;
                }
            }

            // The end index is start plus the page size, so each request spans TransPagingSize + 1
            // indexes when the service treats both ends as inclusive.
            double retrievalEndIndex = retrievalStartIndex + TransPagingSize;
            bankTrans = Wrapper.GetTransactions(
                        BankingCloudSysPrefs.AdminEmail,
                        BankingCloudSysPrefs.OrganizationId,
                        BankingCloudSysPrefs.CompanyId,
                        this.RetriveBankAccountFromGLAccount(Sage50AccountGUID),
                        BuildGetTransactionsPagingQuery(retrievalStartIndex, retrievalEndIndex));

            // The service reports endIndex, total and a next link; paging continues only while
            // both say more remains, so a page whose endIndex never reaches total but has no next
            // link ends the loop rather than spinning.
            if (bankTrans.bankTransactionList.endIndex < bankTrans.bankTransactionList.total && !string.IsNullOrEmpty(bankTrans.bankTransactionList.next)) 
            {
                // request until all txs received
                List<BankTransaction> l = new List<BankTransaction>();
                l.AddRange(bankTrans.bankTransactionList.transactions.ToList());
                do
                {
                    // Each follow-up page starts one past the last index the service returned, not
                    // past the requested end, so a short page does not skip transactions. With
                    // endIndex 101 the next request is startIndex=102&endIndex=202.
                    double start = bankTrans.bankTransactionList.endIndex + 1;
                    double end = start + TransPagingSize;
                    bankTrans = Wrapper.GetTransactions(
                                            BankingCloudSysPrefs.AdminEmail,
                                            BankingCloudSysPrefs.OrganizationId,
                                            BankingCloudSysPrefs.CompanyId,
                                            RetriveBankAccountFromGLAccount(Sage50AccountGUID),
                                            BuildGetTransactionsPagingQuery(start, end));
                    l.AddRange(bankTrans.bankTransactionList.transactions.ToList());
                } while (bankTrans.bankTransactionList.endIndex < bankTrans.bankTransactionList.total && !string.IsNullOrEmpty(bankTrans.bankTransactionList.next));               
                // The collected pages replace the transaction array of the last response, so the
                // returned object carries the last page's paging fields but every transaction
                // fetched.
                bankTrans.bankTransactionList.transactions = l.ToArray();
            }

            return bankTrans;
        }

        /// <summary>
        /// Gets or sets the BCAccount - The Services BCAccountID is used temporarily to verify account connectivity
        /// </summary>
        private string bcAccount;

        /// <summary>
        /// Manually refreshes the signing key for the given credentials.
        /// </summary>
        /// <param name="bankingCloudSysPrefs">Cloud Sys Prefs to use for credentials</param>
        /// <returns>True if the manual refresh is invoked.</returns>
        internal static bool ManualKeyRefresh(CloudSystemPreferences bankingCloudSysPrefs)
        {
            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);
            
            bool retVal = false;
            DefaultBankCloudCrudManager crudManager = BankingCloudManager.CreateCrudManager(string.Empty, bankingCloudSysPrefs);
            string supportEmailAddress = Zenvato.Common.ContactIni.ReadValue(Zenvato.Common.ContactIni.ContactIniKeyEnum.ContactGeneralInfo);
            string body = string.Format(Zenvato.Common.ResourceManager.Instance.GetString("BankingCloud.IncorrectEmailInstructions"), supportEmailAddress);
            string subject = Zenvato.Common.ResourceManager.Instance.GetString("BankingCloud.EmailMessage");

            // Returns whether the manual refresh was invoked; callers retry only when it is true.
            retVal = SetupAccount.ManualSigningKeyRefresh(BankingCloudManager.CreateAppInfo(bankingCloudSysPrefs), crudManager, body, subject, crudManager.ProductBankCloudDetails.SigningKey);
            return retVal;
        }

        private string BuildGetTransactionsPagingQuery(double startIndex, double endIndex)
        {
            string startIndexParam = "?startIndex=";
            string endIndexParam = "&endIndex=";

            startIndexParam = string.Format("{0}{1}{2}{3}", startIndexParam, startIndex, endIndexParam, endIndex);
            return startIndexParam;
        }

        /// <summary>
        /// Handles previewing JSON data, if we actually want to show it to the user.
        /// </summary>
        /// <param name="data">The data</param>
        private static void PreviewActionHandler(ref ApiPreviewData data)
        {
        }

        /// <summary>
        /// This method retrives Integrated Bank account ID from the Db for given 50US account GUID
        /// </summary>
        /// <param name="MappedAccountGUID">MappedAccountGUID corresponding to 50US account</param>
        /// <returns>The mapped bank account ID, or empty if it could not be read</returns>
        private string RetriveBankAccountFromGLAccount(string MappedAccountGUID)
        {
            string bankAccountID = string.Empty;
            try
            {
                BankAcntIDMap bankAccountMap = new BankAcntIDMap();
                Guid PhysicalAccountId = new Guid(MappedAccountGUID);

                // Records the GL account last looked up as a side effect of every mapping read.
                AccountRecSelectedAcntGUID = MappedAccountGUID;
                bankAccountMap.Load(PhysicalAccountId);
                // An unreadable mapping leaves the ID empty, which is then sent to the service as
                // the account ID.
                bankAccountID = bankAccountMap.BKAcctID.ToString();
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - Unexpected error reading bank account information from the DB:\n{0}", ex.ToString()));
            }

            return bankAccountID;
        }

        /// <summary>
        /// This method stores mapped Integrated Bank account details to the Db against a 50US account GUID
        /// </summary>
        /// <param name="auth">IBankCloudDetails</param>
        /// <param name="accountRecSelectedAcntGUID">GUID of the 50US account ID mapped to integrated bank account</param>
        private static void UpdateBankCloudDetails(Sage.BankingCloud.Common.BusinessLogic.IBankCloudDetails auth, string accountRecSelectedAcntGUID)
        {
            BankAcntIDMap bankAccountMap = new BankAcntIDMap();

            // A missing GL account GUID is stored as Guid.Empty; the mapping is saved only when
            // the cloud account ID is non-empty.
            Guid PhysicalAccountId = (string.IsNullOrEmpty(accountRecSelectedAcntGUID))
                                        ? Guid.Empty
                                        : new Guid(accountRecSelectedAcntGUID);

            Guid BCAccountId = (string.IsNullOrEmpty(auth.BankAccountID))
                                        ? Guid.Empty
                                        : new Guid(auth.BankAccountID);

            //store the integrated account in Db
            if (!Guid.Equals(BCAccountId, Guid.Empty))
            {
                bankAccountMap.BKAcctID = BCAccountId;
                bankAccountMap.S50AcctID = PhysicalAccountId;
                bankAccountMap.Save();
            }
        }

        /// <summary>
        /// Create DefaultAppInfo
        /// </summary>
        /// <param name="bankingCloudSysPrefs">Cloud Sys Prefs to use as account info</param>
        /// <returns>DefaultAppInfo</returns>
        private static DefaultAppInfo CreateAppInfo(CloudSystemPreferences bankingCloudSysPrefs)
        {
            ZenvatoWebViewBrowser browser = new ZenvatoWebViewBrowser();
            browser.LaunchNewExternalBrowserWindow = false;

            return new DefaultAppInfo
            {
                AppWindow = Win32.GetActiveWindow(),
                ProductName = Zenvato.Common.ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),           
                SupportedRegion = "USA",
                EmbeddedResource = "/Sage.Zenvato.Banking;component/BCCUICustomSkin.xaml",
                Logger = new BankingCloudLogger(),
                DoManualKeyRefresh = new Action(() => { ManualKeyRefresh(bankingCloudSysPrefs); }), 
                AppIcon = Zenvato.Common.ResourceManager.Instance.GetIcon("PEACH.ICO"),
                WebUIEndpoint = Zenvato.CloudServices.CommonCloudConfig.WebUIBaseUrl,
                MultipleAccounts = false, // NOTE: Hard-coded to false 
                CustomBrowser = browser,
            };
        }

        /// <summary>
        /// Create DefaultBankCloudCrudManager
        /// </summary>
        /// <param name="productSigningKey">Banking component signing key</param>
        /// <param name="bankingCloudSysPrefs">Cloud Sys Prefs to use for credentials</param>
        /// <returns>DefaultBankCloudCrudManager</returns>
        private static DefaultBankCloudCrudManager CreateCrudManager(string productSigningKey, CloudSystemPreferences bankingCloudSysPrefs)
        {
            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);

            DefaultBankCloudDetails aub_auth = new DefaultBankCloudDetails();
            aub_auth.ProductID = CommonCloudConfig.ProductID;
            aub_auth.ProviderHeader = CommonCloudConfig.ProviderHeader;
            aub_auth.ProductSigningKey = productSigningKey;
            aub_auth.APIRegion = "US";
            aub_auth.APIEndpoint = BankingCloudManager.BC_APIBaseUrl;
            aub_auth.APITokenServiceEndpoint = CommonCloudConfig.TokenServiceUrl;
            aub_auth.APIAuthEndpoint = CommonCloudConfig.APIAuthBaseUrl;
            aub_auth.OrgID = bankingCloudSysPrefs.OrganizationId;
            aub_auth.CompanyID = bankingCloudSysPrefs.CompanyId;
            aub_auth.AdminUserID = bankingCloudSysPrefs.AdminEmail;
            aub_auth.SigningKey = (IKeyStorage)bankingCloudSysPrefs;
            aub_auth.BankAccountID = string.Empty;
            // Pass the Company Name from 50US
            aub_auth.CompanyName = Zenvato.BusinessLogic.Company.Instance.CompanyName;
            // Transaction history starts NUM_TRX_HIST days before today: 90 days back.
            aub_auth.TransactionStartDate = DateTime.Today.AddDays(-NUM_TRX_HIST);

            DefaultBankCloudCrudManager crudMan = new DefaultBankCloudCrudManager(aub_auth, false);

            return crudMan;
        }

        /// <summary>
        /// Disconnect and unregister registration with Banking Cloud
        /// for a given account. Removing the My Bank Online registration.
        /// UI will come into play for the end user when displaying
        /// data for the checking or savings account window.
        /// </summary>
        /// <param name="Sage50AccountGUID">GLAccount Physical GUID to specific account</param>
        private bool DisconnectBankAccountFromBankingCloud(string Sage50AccountGUID)
        {
            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);
            bool disconnected = false;
            try 
            {
                // bcAccount is cached per instance; once set, later calls with another GL account
                // GUID still query the first cached account.
                if (null == bcAccount)
                {
                    bcAccount = RetriveBankAccountFromGLAccount(Sage50AccountGUID);
                }

                BankAccount bcBankAcct = Wrapper.GetBankAccount(
                                        BankingCloudSysPrefs.AdminEmail,
                                        BankingCloudSysPrefs.OrganizationId,
                                        BankingCloudSysPrefs.CompanyId,
                                        bcAccount,
                                        String.Empty);

                // The warning is informational only; the account is deleted whether or not it is a
                // direct feed.
                if (false == BankAccountModelHelpers.IsIndirectBank(bcBankAcct.dataProvider)) 
                {
                    string message = Sage.Zenvato.Common.ResourceManager.Instance.GetString("BankingCloud.Disconnect.DirectFeedWarning");
                    Sage.Zenvato.UI.ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0, message, MessageBoxIcon.Asterisk, MessageBoxExButtons.OK);                    
                }

                Wrapper.DeleteBankAccount(
                    BankingCloudSysPrefs.AdminEmail,
                    BankingCloudSysPrefs.OrganizationId,
                    BankingCloudSysPrefs.CompanyId,
                    this.RetriveBankAccountFromGLAccount(Sage50AccountGUID));
                disconnected = true;
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - Unexpected error deleting bank account in Banking Cloud:\n{0}", ex.ToString()));
            }

            return disconnected;
        }

        /// <summary>
        /// This method will call the Banking API to retrieve the bank transactions.
        /// If the transactions already exist inside the database the API will not add duplicate
        /// transactions so it is safe to call this method multiple times
        /// </summary>
        /// <param name="Sage50AccountGUID">GLAccount Physical GUID to specific account</param>
        /// <param name="lastTransactionID">most recent transaction shown for account or query all if null</param>
        /// <returns>transaction information</returns>
        private BankTransactions StartDownloadProcess(string Sage50AccountGUID, string lastTransactionID)
        {
            Zenvato.InterOp.Managed.GeneralInterop.ValidateFile(Assembly.GetExecutingAssembly().Location);

            BankTransactions bankTrans = null;
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The Services BCAccountID is used temporarily to verify account connectivity
                if (null == bcAccount)
                {
                    bcAccount = RetriveBankAccountFromGLAccount(Sage50AccountGUID);
                }

                BankAccount bcAccountResult = Wrapper.GetBankAccount(
                                    BankingCloudSysPrefs.AdminEmail,
                                    BankingCloudSysPrefs.OrganizationId,
                                    BankingCloudSysPrefs.CompanyId,
                                    bcAccount,
                                    String.Empty);

                // Restore pointer
                Cursor.Current = previousCursor;

                // A pending account yields an empty BankTransactions rather than null, so callers
                // can tell it apart from a failure.
                bool goGetIt = true;
                if (BC_ACCOUNT_PENDING.Equals(bcAccountResult.status, StringComparison.OrdinalIgnoreCase))
                {
                    goGetIt = false;
                    bankTrans = new BankTransactions();
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - GetAllTransactions: BC account {0} has pending status.", bcAccount));
                }

                // Check authRequired (or authAlwaysRequired true)
                else if (bcAccountResult.authAlwaysRequired || BC_ACCOUNT_REQUIRE_AUTH.Equals(bcAccountResult.status, StringComparison.OrdinalIgnoreCase))
                {
                    DefaultAppInfo bcAppInfo = BankingCloudManager.CreateAppInfo(BankingCloudSysPrefs);
                    DefaultBankCloudCrudManager bc_auth = BankingCloudManager.CreateCrudManager(string.Empty, BankingCloudSysPrefs);
                    bc_auth.ProductBankCloudDetails.BankAccountID = bcAccount;

                    // The download dialog runs only when this is true; otherwise null is returned.
                    goGetIt = (HttpStatusCode.OK == SetupAccount.IndirectReAuth(bcAppInfo, bc_auth, true));
                }

                if (goGetIt) 
                {
                    using (DownloadProgressBar pgObj = new DownloadProgressBar(this, Sage50AccountGUID, lastTransactionID))
                    {
                        // pgObj.BankTrans will be null if something happens
                        pgObj.ShowDialog(NativeWindow.FromHandle(Win32.GetActiveWindow()));
                        bankTrans = pgObj.BankTrans;
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - Unexpected error getting bank account transactions from the web request:\n{0}", ex.ToString()));

                if ((ex.InnerException != null) && Helpers.CheckWebException(ex.InnerException, HttpStatusCode.Unauthorized))
                {
                    // After a successful manual key refresh the whole download is retried by
                    // recursion; each retry needs another unauthorized error and another
                    // successful refresh to recurse again.
                    if (BankingCloudManager.ManualKeyRefresh(BankingCloudSysPrefs))
                    {
                        bankTrans = StartDownloadProcess(Sage50AccountGUID, lastTransactionID);
                    }
                }
            }
            finally 
            {
                // Restores the cursor even though it was restored after the account lookup,
                // covering an exception thrown before that point.
                Cursor.Current = previousCursor;
            }
            return bankTrans;
        }        

        /// <summary>
        /// Setup the wrapper object with all header data.
        /// </summary>
        public void SetupWrapper()
        {
            BankingCloudLogger iLog = new BankingCloudLogger();

            // Reading BankingCloudSysPrefs here triggers the lazy load, so the wrapper is bound to
            // whichever credentials are current when it is built.
            Wrapper = new ApiWrapper(iLog, null, 
                                    new RequestSigningAuth(iLog),
                                    (IKeyStorage)BankingCloudSysPrefs);

            Wrapper.SetBankingCloudAPIBaseAddress(BC_APIBaseUrl);
            Wrapper.SetProductHeader(CommonCloudConfig.ProductID);
            Wrapper.SetProviderHeader(CommonCloudConfig.ProviderHeader);
            Wrapper.SetTokenServiceAPIBaseAddress(CommonCloudConfig.TokenServiceUrl);
            Wrapper.SetPreviewAction(new PreviewAction(BankingCloudManager.PreviewActionHandler));
        }

        /// <summary>
        /// Make sure the migration has been completed.
        /// </summary>
        /// <returns>boolean if migration has occurred</returns>
        private static bool ShowMigration()
        {
            bool migrationShown = false;

            // Clear flag
            StartedMigrationSUA = false;

            CloudSystemPreferences bcCreds = GetLatestBCCreds();
            DefaultBankCloudCrudManager bc_auth = BankingCloudManager.CreateCrudManager(ProductSigningKey, bcCreds);
            DefaultAppInfo appInfo = BankingCloudManager.CreateAppInfo(bcCreds);

            Cursor previousCursor = Cursor.Current;
            AuthServiceMigrateResult authResult = null;
            try
            {
                bool logMismatch = false;
                // PrepareForMigration is passed as a callback and may take exclusive company
                // access; the finally block below releases it whatever the outcome, so the flag
                // must be cleared first to avoid ending access this call never started.
                HttpStatusCode migrationResult = SetupAccount.ShowMigration(appInfo, bc_auth, out authResult, PrepareForMigration);
                if (HttpStatusCode.OK == migrationResult)
                {
                    // We need to be sure we are migrating a valid companyId
                    if (null != authResult &&
                        BankAccountModelHelpers.IsMigrationCompleted(authResult))
                    {
                        // Verify 50US company number equals companyMappings[0] (the one the Auth Service looked up)
                        string current50USCompanyNumber = new Zenvato.BusinessLogic.CreditCard.PaymentSystemPreferences().CompanyId;
                        // Only the first mapping is compared; the ordinal, case-sensitive
                        // comparison must match exactly, and a mismatch leaves the old banking
                        // preferences in place and reports failure.
                        if (0 != string.Compare(authResult.companyMappings[0].authServiceCompanyId, current50USCompanyNumber, false))
                        {
                            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, "BANKCLOUD - ShowMigration company mismatch: 50US " + current50USCompanyNumber + " BC " + authResult.companyMappings[0].authServiceCompanyId + "!");
                            logMismatch = true;
                        }
                        else
                        {
                            // (BCIntegrationEndpoint is already removed by SetupAccount code)
                            BusinessLogic.BankingSystemPrefs bankingSysPrefs = new BusinessLogic.BankingSystemPrefs();
                            // Old banking preferences are removed only after the company check
                            // passes, so GetLatestBCCreds falls through to the payment preferences
                            // from now on.
                            bankingSysPrefs.DeleteAll();
                            Cursor.Current = Cursors.WaitCursor;

                            // Execute CB call
                            NotifyConnectedBridgeHelper();
                        }
                    }

                    migrationShown = true;
                }

                // Status success check
                if (((HttpStatusCode.OK != migrationResult) && (HttpStatusCode.Gone != migrationResult)) || logMismatch)
                {
                    migrationShown = false;
                    Zenvato.UI.ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()), 0, Zenvato.Common.ResourceManager.Instance.GetString("BankingCloud.Migration.Error"), MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, string.Format("BANKCLOUD - ShowMigration Unexpected Error (outside of common component):\n{0}", ex.ToString()));
            }
            finally
            {
                // Unlock SUA if set
                if (StartedMigrationSUA)
                {
                    // Exclusive access is ended only when PrepareForMigration obtained it, and the
                    // flag is cleared so a later call does not end it twice.
                    Zenvato.InterOp.Managed.SingleUserAccess.EndExclusiveAccess();
                    StartedMigrationSUA = false;
                }

                Cursor.Current = previousCursor;
            }
            return migrationShown;
        }

        /// <summary>
        /// Gets/returns the banking system preferences for bankingCloudSysPrefs.
        /// </summary>
        /// <returns>The banking cloud system prefs to use</returns>
        private static CloudSystemPreferences GetLatestBCCreds()
        {
            CloudSystemPreferences bankingCloudSysPrefs;
            // The older banking preferences win while they hold an organization ID; once they are
            // blank or deleted after migration, the payment preferences are used instead.
            if (string.IsNullOrWhiteSpace((bankingCloudSysPrefs = new BankingSystemPrefs()).OrganizationId))
            {
                // Try the new route
                bankingCloudSysPrefs = new Zenvato.BusinessLogic.CreditCard.PaymentSystemPreferences();
            }
            return bankingCloudSysPrefs;
        }

        /// <summary>
        /// Puepare the migration
        /// </summary>
        /// <returns>The representation of a migration.</returns>
        private static AuthServiceMigration PrepareForMigration()
        {
            AuthServiceMigration authServiceMigration = null;

            // Exit any windows that might have DB connections, CB to CanCloseWindow, etc
            Zenvato.InterOp.Managed.GeneralInterop.CloseAllWindows();

            // Attempt exclusive access
            StartedMigrationSUA = Zenvato.InterOp.Managed.SingleUserAccess.StartExclusiveAccessMsg(1832u);
            if (StartedMigrationSUA)
            {
                CloudSystemPreferences paymentCloudSysPrefs = null;
                try
                {
                    // Copy Creds
                    BankingSystemPrefs bankingCloudSysPrefs = new BankingSystemPrefs();
                    paymentCloudSysPrefs = new Zenvato.BusinessLogic.CreditCard.PaymentSystemPreferences();

                    // Get Account Model
                    PaymentCloudManager paymentCloudManager = new PaymentCloudManager();
                    // Build Request
                    authServiceMigration = new AuthServiceMigration();
                    authServiceMigration.authServiceOrganisationId = paymentCloudSysPrefs.OrganizationId;
                    authServiceMigration.authServiceToken = paymentCloudManager.AccountModel.API.GetAccessToken(paymentCloudSysPrefs.OrganizationId, null).token;
                    // If we have company Id (in the old BC Integration), we will use them as information 
                    // otherwise, we will pass nothing to Auth Service
                    if (!string.IsNullOrWhiteSpace(bankingCloudSysPrefs.CompanyId))
                    {
                        authServiceMigration.companyMappings = new AuthServiceCompanyMapping[1];
                        authServiceMigration.companyMappings[0] = new AuthServiceCompanyMapping();
                        authServiceMigration.companyMappings[0].authServiceCompanyId = paymentCloudSysPrefs.CompanyId;
                        authServiceMigration.companyMappings[0].bankingServiceCompanyId = bankingCloudSysPrefs.CompanyId;
                    }
                    else
                    {
                        // Empty mapping array required to get the new default connection
                        authServiceMigration.companyMappings = new AuthServiceCompanyMapping[0];
                    }                   
                }
                catch (Exception ex)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, "BANKCLOUD - PrepareForMigration Unexpected failure!\n" + ex.ToString());

                    // After auto refresh on first call
                    if ((ex.InnerException != null) && Helpers.CheckWebException(ex.InnerException, HttpStatusCode.Unauthorized))
                    {
                        //Pass in the 50us credentials so in the event the creds are out of date, we can update w/ current cloud prefs
                        if (!ManualKeyRefresh(paymentCloudSysPrefs))
                        {
                            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, "BANKCLOUD - PrepareForMigration Auth Service Manual Key Refresh failed!");
                        }

                        // Cancel migration
                        authServiceMigration = null;
                    }
                }
            }

            return authServiceMigration;
        }

        /// <summary>
        /// Notify Connected Bridge helper (provision account migration)
        /// </summary>
        private static void NotifyConnectedBridgeHelper()
        {
            // NOTE: General Exception catch OK, log below
            string exStr = string.Empty;
            ProvisionAccountResult provisionResult = null; // success is null OR BridgeResult.Success
            try
            {
                // We know SUA is unlocked here, register background thread remains sync (blocking)
                Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager.Instance.EnsureThreadSafe = true;

                // Provision
                provisionResult = Task.Run(() => { return ConnectedBridgeService.Instance.ProvisionAccountMigration(); }).Result;
            }
            catch (Exception ex)
            {
                exStr = ex.ToString();
                if (null != provisionResult)
                {
                    provisionResult.BridgeResult = Sage.ConnectedBridge.API.Interfaces.BridgeResult.UnhandledException;
                }
            }
            finally
            {
                Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager.Instance.EnsureThreadSafe = false;
            }

            // Status success check
            if (!string.IsNullOrEmpty(exStr) || ((null != provisionResult) && (Sage.ConnectedBridge.API.Interfaces.BridgeResult.Success != provisionResult.BridgeResult)))
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ExceptionDl, "BANKCLOUD - NotifyConnectedBridgeHelper Unexpected failure!\n" + exStr);
            }
        }

        /// <summary>
        /// Post Migration
        /// </summary>
        private void PostMigration()
        {
            // Clear lazy load of prefs
            m_bankingSysPrefs = null;

            // Recreate wrapper
            SetupWrapper();

            // Banking Auth
            var logger = new BankingCloudLogger();
            var crud_man = CreateCrudManager(string.Empty, BankingCloudSysPrefs);
            var API = new BankAccountModel(crud_man, logger);
            // The cast assumes the lazy load yields payment preferences, which holds once
            // migration has removed the old banking preferences.
            API.AuthServiceAPI.SetKeyStorage((Zenvato.BusinessLogic.CreditCard.PaymentSystemPreferences)BankingCloudSysPrefs);

            // JWT Context
            var authReq = new AuthServiceJwtAuth(API.AuthServiceAPI, BankingCloudSysPrefs.OrganizationId, BankingCloudSysPrefs.CompanyId, logger);

            // Reset
            Wrapper.SetAuthenticationHandler(authReq);
        }
    }
}
