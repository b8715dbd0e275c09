// Stands in for the banking cloud common library (Sage.BankingCloud.Common.BusinessLogic, .UI,
// .UI.SetupAccount): the bank-feed details the program fills, the account model and the set-up screens.
// Linking a bank account signs in at the bank through the service's web pages, a sign-in this stand-in
// refuses: the wizard links no account, re-authorisation and the signing-key refresh are refused.
using System;
using System.Drawing;
using System.Net;
using Sage.BankingCloud.Client.Authenticators;
using Sage.BankingCloud.Client.Interfaces;
using Sage.BankingCloud.Client.Models;

namespace Sage.BankingCloud.Common.UI
{
    /// <summary>The browser the set-up screens show their pages in.</summary>
    public interface IBrowser
    {
    }

    public class DefaultAppInfo
    {
        public IntPtr AppWindow { get; set; }

        public string ProductName { get; set; }

        public string SupportedRegion { get; set; }

        public string EmbeddedResource { get; set; }

        public ILogger Logger { get; set; }

        public Action DoManualKeyRefresh { get; set; }

        public Icon AppIcon { get; set; }

        public string WebUIEndpoint { get; set; }

        public bool MultipleAccounts { get; set; }

        public IBrowser CustomBrowser { get; set; }
    }
}

namespace Sage.BankingCloud.Common.BusinessLogic
{
    public interface IBankCloudDetails
    {
        string BankAccountID { get; set; }
    }

    public class DefaultBankCloudDetails : IBankCloudDetails
    {
        public string ProductID { get; set; }

        public string ProviderHeader { get; set; }

        public string ProductSigningKey { get; set; }

        public string APIRegion { get; set; }

        public string APIEndpoint { get; set; }

        public string APITokenServiceEndpoint { get; set; }

        public string APIAuthEndpoint { get; set; }

        public string OrgID { get; set; }

        public string CompanyID { get; set; }

        public string AdminUserID { get; set; }

        public IKeyStorage SigningKey { get; set; }

        public string BankAccountID { get; set; }

        public string CompanyName { get; set; }

        public DateTime TransactionStartDate { get; set; }
    }

    public class DefaultBankCloudCrudManager
    {
        public DefaultBankCloudCrudManager(DefaultBankCloudDetails details, bool multipleAccounts)
        {
            ProductBankCloudDetails = details;
            MultipleAccounts = multipleAccounts;
        }

        public DefaultBankCloudDetails ProductBankCloudDetails { get; }

        public bool MultipleAccounts { get; }
    }

    public class BankAccountModel
    {
        public BankAccountModel(DefaultBankCloudCrudManager crudManager, ILogger logger)
        {
            AuthServiceAPI = new AuthServiceApi(crudManager.ProductBankCloudDetails.APITokenServiceEndpoint);
            Logger = logger;
        }

        public AuthServiceApi AuthServiceAPI { get; }

        public ILogger Logger { get; }
    }

    public static class BankAccountModelHelpers
    {
        /// <summary>An indirect bank is one reached through an aggregator rather than a direct feed from the bank.</summary>
        public static bool IsIndirectBank(string dataProvider)
        {
            return !string.Equals(dataProvider, "direct", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsMigrationCompleted(AuthServiceMigrateResult result)
        {
            return result != null && string.Equals(result.status, "completed", StringComparison.OrdinalIgnoreCase)
                && result.companyMappings != null && result.companyMappings.Length > 0;
        }
    }
}

namespace Sage.BankingCloud.Common.UI.SetupAccount
{
    using Sage.BankingCloud.Common.BusinessLogic;

    public static class SetupAccount
    {
        /// <summary>The bank sign-in is refused, so no bank account is linked.</summary>
        public static void ShowWizard(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager)
        {
            appInfo?.Logger?.Error("Bank sign-in refused: no bank account linked.");
        }

        public static bool ManualSigningKeyRefresh(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager, string body, string subject, IKeyStorage signingKey)
        {
            appInfo?.Logger?.Error("Signing key refresh refused: the administrator's sign-in is not available.");
            return false;
        }

        public static HttpStatusCode IndirectReAuth(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager, bool showUI)
        {
            appInfo?.Logger?.Error("Bank re-authorisation refused.");
            return HttpStatusCode.Unauthorized;
        }

        /// <summary>
        /// The move of the old banking credentials to the auth service. The stand-in service keeps no accounts
        /// of the old kind, so there is nothing to move: OK with no result.
        /// </summary>
        public static HttpStatusCode ShowMigration(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager, out AuthServiceMigrateResult result, Func<AuthServiceMigration> prepare)
        {
            result = null;
            return HttpStatusCode.OK;
        }
    }
}
