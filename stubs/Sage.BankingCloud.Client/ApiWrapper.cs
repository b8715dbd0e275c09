// Stands in for the banking cloud client library's API wrapper (Sage.BankingCloud.Client.ApiWrapper,
// .Authenticators, .Models): bank accounts and their transactions on the banking service, with the
// product, provider and authorisation headers. JSON over HTTP; the appSetting CloudServices.ServerOverride
// (scheme://host:port) replaces the scheme, host and port of the service addresses.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using Sage.BankingCloud.Client.Interfaces;
using Sage.BankingCloud.Client.Models;

namespace Sage.BankingCloud.Client.Models
{
    public class BankTransaction
    {
        public string transactionId { get; set; }

        public string transactionType { get; set; }

        public string datePosted { get; set; }

        public double amount { get; set; }

        public string name { get; set; }

        public string memo { get; set; }
    }

    public class BankTransactionList
    {
        public double startIndex { get; set; }

        public double endIndex { get; set; }

        public double total { get; set; }

        public string next { get; set; }

        public BankTransaction[] transactions { get; set; } = new BankTransaction[0];
    }

    public class BankTransactions
    {
        public BankTransactionList bankTransactionList { get; set; } = new BankTransactionList();
    }

    public class BankAccount
    {
        public string bankAccountId { get; set; }

        public string status { get; set; }

        public bool authAlwaysRequired { get; set; }

        public string dataProvider { get; set; }
    }

    public class AuthServiceCompanyMapping
    {
        public string authServiceCompanyId { get; set; }

        public string bankingServiceCompanyId { get; set; }
    }

    public class AuthServiceMigration
    {
        public string authServiceOrganisationId { get; set; }

        public string authServiceToken { get; set; }

        public AuthServiceCompanyMapping[] companyMappings { get; set; }
    }

    public class AuthServiceMigrateResult
    {
        public string status { get; set; }

        public AuthServiceCompanyMapping[] companyMappings { get; set; }
    }
}

namespace Sage.BankingCloud.Client
{
    /// <summary>What a call is about to send, for a preview before it goes out.</summary>
    public class ApiPreviewData
    {
        public string Method { get; set; }

        public string Url { get; set; }

        public string Body { get; set; }
    }

    public delegate void PreviewAction(ref ApiPreviewData data);

    /// <summary>Adds the authorisation of a request.</summary>
    public interface IAuthenticationHandler
    {
        void Authenticate(HttpWebRequest request, IKeyStorage keyStorage);
    }

    internal static class Json
    {
        public static Uri Resolve(string address)
        {
            var uri = new Uri(address);
            string over = ConfigurationManager.AppSettings["CloudServices.ServerOverride"];
            if (string.IsNullOrEmpty(over))
            {
                return uri;
            }

            var o = new Uri(over);
            return new UriBuilder(uri) { Scheme = o.Scheme, Host = o.Host, Port = o.Port }.Uri;
        }

        public static string Write<T>(T value)
        {
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(ms, value);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T Read<T>(Stream s)
        {
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(s);
        }
    }

    /// <summary>The banking service's calls.</summary>
    public class ApiWrapper
    {
        private readonly ILogger m_logger;
        private readonly IKeyStorage m_keyStorage;
        private IAuthenticationHandler m_auth;
        private string m_baseAddress;
        private string m_product;
        private string m_provider;
        private string m_tokenService;
        private PreviewAction m_preview;

        public ApiWrapper(ILogger logger, object proxy, IAuthenticationHandler auth, IKeyStorage keyStorage)
        {
            m_logger = logger;
            m_auth = auth;
            m_keyStorage = keyStorage;
        }

        public void SetBankingCloudAPIBaseAddress(string address) => m_baseAddress = address;

        public void SetProductHeader(string product) => m_product = product;

        public void SetProviderHeader(string provider) => m_provider = provider;

        public void SetTokenServiceAPIBaseAddress(string address) => m_tokenService = address;

        public void SetPreviewAction(PreviewAction preview) => m_preview = preview;

        public void SetAuthenticationHandler(IAuthenticationHandler auth) => m_auth = auth;

        private string AccountUrl(string orgId, string companyId, string bankAccountId)
        {
            return string.Format("{0}/organisations/{1}/companies/{2}/bankAccounts/{3}", m_baseAddress,
                Uri.EscapeDataString(orgId ?? string.Empty), Uri.EscapeDataString(companyId ?? string.Empty), Uri.EscapeDataString(bankAccountId ?? string.Empty));
        }

        private T Send<T>(string method, string url, string adminUser)
        {
            var preview = new ApiPreviewData { Method = method, Url = url };
            m_preview?.Invoke(ref preview);

            var request = (HttpWebRequest)WebRequest.Create(Json.Resolve(url));
            request.Method = method;
            request.Accept = "application/json";
            request.Headers["X-Product"] = m_product ?? string.Empty;
            request.Headers["X-Provider"] = m_provider ?? string.Empty;
            request.Headers["X-Admin-User"] = adminUser ?? string.Empty;
            m_auth?.Authenticate(request, m_keyStorage);
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return response.ContentLength == 0 ? default(T) : Json.Read<T>(response.GetResponseStream());
                }
            }
            catch (WebException exc)
            {
                m_logger?.Error(string.Format("{0} {1} failed: {2}", method, url, exc.Message));
                throw new InvalidOperationException("The banking service call failed.", exc);
            }
        }

        public BankTransactions GetTransactions(string adminUser, string orgId, string companyId, string bankAccountId, string query)
        {
            return Send<BankTransactions>("GET", AccountUrl(orgId, companyId, bankAccountId) + "/transactions" + query, adminUser);
        }

        public BankAccount GetBankAccount(string adminUser, string orgId, string companyId, string bankAccountId, string query)
        {
            return Send<BankAccount>("GET", AccountUrl(orgId, companyId, bankAccountId) + query, adminUser);
        }

        public void DeleteBankAccount(string adminUser, string orgId, string companyId, string bankAccountId)
        {
            Send<BankAccount>("DELETE", AccountUrl(orgId, companyId, bankAccountId), adminUser);
        }
    }
}

namespace Sage.BankingCloud.Client.Authenticators
{
    /// <summary>Signs each request: HMAC-SHA256 of the method and address with the company's signing key.</summary>
    public class RequestSigningAuth : IAuthenticationHandler
    {
        private readonly ILogger m_logger;

        public RequestSigningAuth(ILogger logger)
        {
            m_logger = logger;
        }

        public void Authenticate(HttpWebRequest request, IKeyStorage keyStorage)
        {
            string key = keyStorage?.ReadKey();
            if (string.IsNullOrEmpty(key))
            {
                m_logger?.Warning("No signing key: the request goes unsigned.");
                return;
            }

            string nonce = Guid.NewGuid().ToString("N");
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                byte[] sig = hmac.ComputeHash(Encoding.UTF8.GetBytes(request.Method + "&" + request.RequestUri.AbsoluteUri + "&" + nonce));
                request.Headers["X-Signature"] = Convert.ToBase64String(sig);
                request.Headers["X-Nonce"] = nonce;
            }
        }
    }

    /// <summary>The auth service's token endpoint.</summary>
    public class AuthServiceApi
    {
        private readonly string m_tokenService;
        private IKeyStorage m_keyStorage;

        public AuthServiceApi(string tokenService)
        {
            m_tokenService = tokenService;
        }

        public void SetKeyStorage(IKeyStorage keyStorage) => m_keyStorage = keyStorage;

        public string GetToken(string orgId, string companyId)
        {
            var request = (HttpWebRequest)WebRequest.Create(Json.Resolve(m_tokenService + "/token"));
            request.Method = "POST";
            request.ContentType = "application/json";
            byte[] body = Encoding.UTF8.GetBytes(Json.Write(new Dictionary<string, string>
            {
                ["organisationId"] = orgId,
                ["companyId"] = companyId,
                ["signingKey"] = m_keyStorage?.ReadKey(),
            }));
            using (var s = request.GetRequestStream())
            {
                s.Write(body, 0, body.Length);
            }

            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                string text = reader.ReadToEnd();
                int at = text.IndexOf("\"token\"", StringComparison.Ordinal);
                int start = text.IndexOf('"', text.IndexOf(':', at) + 1) + 1;
                return text.Substring(start, text.IndexOf('"', start) - start);
            }
        }
    }

    /// <summary>Authorises each request with the auth service's bearer token (after the move to it).</summary>
    public class AuthServiceJwtAuth : IAuthenticationHandler
    {
        private readonly AuthServiceApi m_api;
        private readonly string m_orgId;
        private readonly string m_companyId;
        private readonly ILogger m_logger;

        public AuthServiceJwtAuth(AuthServiceApi api, string orgId, string companyId, ILogger logger)
        {
            m_api = api;
            m_orgId = orgId;
            m_companyId = companyId;
            m_logger = logger;
        }

        public void Authenticate(HttpWebRequest request, IKeyStorage keyStorage)
        {
            request.Headers["Authorization"] = "Bearer " + m_api.GetToken(m_orgId, m_companyId);
        }
    }
}
