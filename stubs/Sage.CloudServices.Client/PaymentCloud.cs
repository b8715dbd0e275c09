// Stands in for the payments cloud part of the cloud services client library
// (Sage.CloudServices.Client.PaymentCloud.Models, .BusinessLogic, .UI.SetupAccount): the payment models, the
// API wrapper over the payments service, the account model the program extends and the set-up screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using IKeyStorage = Sage.BankingCloud.Client.Interfaces.IKeyStorage;
using Sage.CloudServices.Client.Common;
using Sage.CloudServices.Client.Common.Models;
using Sage.CloudServices.Client.Common.Utils;
using Sage.CloudServices.Client.PaymentCloud.Models;
using Sage.CloudServices.Common;

namespace Sage.CloudServices.Client.PaymentCloud.Models
{
    public enum OfflinePaymentMethod
    {
        unknown,
        creditCard,
        check,
        other
    }

    public class Amount
    {
        public int amount { get; set; }

        public string currency { get; set; }
    }

    public class RemitInfo
    {
        public string reference { get; set; }

        public string description { get; set; }
    }

    public class AccountContact
    {
        public string accountId { get; set; }

        public string name { get; set; }

        public string emailAddress { get; set; }
    }

    public class PaymentMetadata
    {
        public string outlook { get; set; }
    }

    /// <summary>Gross amount split into the processing fee and the net amount, in cents.</summary>
    public class ReportingAmountSplit
    {
        public long fee { get; set; }

        public long netAmount { get; set; }
    }

    public class ReportingAmount
    {
        public string dateTime { get; set; }

        public ReportingAmountSplit amount { get; set; }

        [JsonIgnore]
        public DateTime dateTimeAsDT => DateTime.Parse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public class PaymentTransaction
    {
        public string paymentId { get; set; }

        public string paymentType { get; set; }

        public string status { get; set; }

        public string payNowUrl { get; set; }

        public PaymentMetadata metadata { get; set; }

        public string endToEndIdentifier { get; set; }

        public string dueDate { get; set; }

        public string initiatedDate { get; set; }

        public string updateDateTime { get; set; }

        public string[] debtorPaymentMethods { get; set; }

        public Amount instructedAmount { get; set; }

        public RemitInfo remittanceInformation { get; set; }

        public AccountContact debtorAccount { get; set; }

        public AccountContact creditorAccount { get; set; }

        public ReportingAmount reportingAmount { get; set; }

        /// <summary>For a statement payment: the payment ids of the invoices it pays.</summary>
        public List<string> Lines { get; set; }

        [JsonIgnore]
        public DateTime dueDateAsDT
        {
            get => DateTime.Parse(dueDate, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            set => dueDate = value.ToString("o", CultureInfo.InvariantCulture);
        }

        [JsonIgnore]
        public DateTime initiatedDateAsDT
        {
            get => DateTime.Parse(initiatedDate, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            set => initiatedDate = value.ToString("o", CultureInfo.InvariantCulture);
        }
    }

    public class PaymentOfflineSubmission
    {
        public Guid PaymentId { get; set; }

        public OfflinePaymentMethod offlineMethod { get; set; }

        public string otherOfflineMethod { get; set; }
    }

    /// <summary>A payment processing account of the company at the provider.</summary>
    public class Account
    {
        public string accountId { get; set; }

        public string status { get; set; }
    }

    public class AccessToken
    {
        public string token { get; set; }
    }
}

namespace Sage.CloudServices.Client.PaymentCloud.BusinessLogic
{
    /// <summary>The payments service's calls. The bearer token comes from the token service.</summary>
    public class ApiWrapper
    {
        private readonly ICloudServiceDetails m_details;
        private string m_token;

        public ApiWrapper(ICloudServiceDetails details)
        {
            m_details = details;
        }

        private Dictionary<string, string> Headers(bool withToken)
        {
            var h = new Dictionary<string, string> { ["X-Product"] = m_details.ProductID, ["X-Provider"] = m_details.ProviderHeader };
            if (withToken)
            {
                if (m_token == null)
                {
                    GetAccessToken(m_details.OrgID, null);
                }

                h["Authorization"] = "Bearer " + m_token;
            }

            return h;
        }

        private string CompanyBase(string orgId, string companyId)
        {
            return string.Format("{0}/organisations/{1}/companies/{2}", m_details.APIPaymentsInEndpoint, Uri.EscapeDataString(orgId ?? string.Empty), Uri.EscapeDataString(companyId ?? string.Empty));
        }

        /// <summary>Asks the token service for an access token, signed in with the company's signing key.</summary>
        public AccessToken GetAccessToken(string orgId, string scope)
        {
            var token = ServiceCall.Send<AccessToken>("POST", m_details.APITokenServiceEndpoint + "/token",
                new Dictionary<string, string> { ["organisationId"] = orgId, ["signingKey"] = m_details.SigningKey?.ReadKey(), ["scope"] = scope },
                Headers(false));
            m_token = token.token;
            return token;
        }

        public PaymentTransaction PostPayment(string orgId, string companyId, PaymentTransaction payment)
        {
            return ServiceCall.Send<PaymentTransaction>("POST", CompanyBase(orgId, companyId) + "/payments", payment, Headers(true));
        }

        public PaymentTransaction GetPayment(string orgId, string companyId, string paymentId)
        {
            return ServiceCall.Send<PaymentTransaction>("GET", CompanyBase(orgId, companyId) + "/payments/" + Uri.EscapeDataString(paymentId), null, Headers(true));
        }

        public PaymentTransaction PostPaymentPaidOffline(string orgId, string companyId, PaymentOfflineSubmission offline)
        {
            return ServiceCall.Send<PaymentTransaction>("POST", CompanyBase(orgId, companyId) + "/payments/" + offline.PaymentId + "/offline", offline, Headers(true));
        }

        public CloudServicesCollection<PaymentTransaction> GetPaidPayments(string orgId, string companyId, DateTime since)
        {
            return ServiceCall.Send<CloudServicesCollection<PaymentTransaction>>("GET",
                CompanyBase(orgId, companyId) + "/payments?status=paid&since=" + Uri.EscapeDataString(since.ToString("o", CultureInfo.InvariantCulture)), null, Headers(true));
        }

        public CloudServicesCollection<Account> GetAccounts(string orgId, string companyId)
        {
            return ServiceCall.Send<CloudServicesCollection<Account>>("GET", CompanyBase(orgId, companyId) + "/accounts", null, Headers(true));
        }
    }

    /// <summary>The account model of the payments client: each call reports a refused key (HTTP 401) and
    /// the error text instead of throwing.</summary>
    public class PaymentAccountModel
    {
        public PaymentAccountModel(ICloudServiceDetails servDetails, ILogger logger)
        {
            PaymentServiceDetails = servDetails;
            Logger = logger;
            PaymentCloudAPI = new ApiWrapper(servDetails);
        }

        protected ICloudServiceDetails PaymentServiceDetails { get; }

        protected ILogger Logger { get; }

        protected ApiWrapper PaymentCloudAPI { get; }

        private T Call<T>(Func<T> call, out bool keyRefreshRequired, out string logErrorMessage) where T : class
        {
            keyRefreshRequired = false;
            logErrorMessage = string.Empty;
            try
            {
                return call();
            }
            catch (Exception exc)
            {
                keyRefreshRequired = exc.CheckWebException(System.Net.HttpStatusCode.Unauthorized);
                logErrorMessage = exc.ExceptionInfoWithWebResponse();
                Logger?.Error(logErrorMessage);
                return null;
            }
        }

        public string GetAccessToken(out bool keyRefreshRequired, out string logErrorMessage)
        {
            var token = Call(() => PaymentCloudAPI.GetAccessToken(PaymentServiceDetails.OrgID, null), out keyRefreshRequired, out logErrorMessage);
            return token?.token ?? string.Empty;
        }

        public CloudServicesCollection<Account> GetAllAccounts(out bool keyRefreshRequired, out string logErrorMessage)
        {
            return Call(() => PaymentCloudAPI.GetAccounts(PaymentServiceDetails.OrgID, PaymentServiceDetails.CompanyID), out keyRefreshRequired, out logErrorMessage);
        }

        public CloudServicesCollection<PaymentTransaction> GetPaidPaymentsSince(DateTime since, out bool keyRefreshRequired, out string logErrorMessage)
        {
            return Call(() => PaymentCloudAPI.GetPaidPayments(PaymentServiceDetails.OrgID, PaymentServiceDetails.CompanyID, since), out keyRefreshRequired, out logErrorMessage);
        }

        public Uri GetPayNowUrlWithMetadata(string paymentId, out bool keyRefreshRequired, out string logErrorMessage, out PaymentMetadata metadata)
        {
            var payment = Call(() => PaymentCloudAPI.GetPayment(PaymentServiceDetails.OrgID, PaymentServiceDetails.CompanyID, paymentId), out keyRefreshRequired, out logErrorMessage);
            metadata = payment?.metadata;
            return string.IsNullOrEmpty(payment?.payNowUrl) ? null : new Uri(payment.payNowUrl);
        }
    }
}

namespace Sage.CloudServices.Client.PaymentCloud.UI.SetupAccount
{
    using Sage.CloudServices.Client.Common.Defaults;
    using Sage.CloudServices.Client.Common.UI;
    using Sage.CloudServices.Client.UI;

    /// <summary>
    /// The set-up screens. Their web pages can't be shown here, so set-up does the service work the pages
    /// end in: it creates the organisation and company where none is stored. The signing-key refresh
    /// needs the administrator's sign-in, which this stand-in refuses; the provider marketplace is a web
    /// page only.
    /// </summary>
    public static class SetupAccount
    {
        public static void ShowSetup(IAppInfo appinfo, DefaultCloudServiceCrudManager crudManager, ViewSettings settings)
        {
            if (string.IsNullOrEmpty(crudManager.ProductCloudServiceDetails.CompanyID))
            {
                crudManager.CreateCompany();
            }
        }

        public static bool ManualSigningKeyRefresh(IAppInfo appinfo, DefaultCloudServiceCrudManager crudManager, string invalidPasswordMessage, IKeyStorage signingKey, ViewSettings settings)
        {
            appinfo?.Logger?.Error("Signing key refresh refused: the administrator's sign-in is not available.");
            return false;
        }

        public static void ShowPaymentProviderMarketplace(IAppInfo appinfo, DefaultCloudServiceCrudManager crudManager, ViewSettings settings)
        {
        }
    }
}
