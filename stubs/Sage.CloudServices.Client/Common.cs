// Stands in for the common part of the cloud services client library (Sage.CloudServices.Client.Common,
// .Common.Models, .Common.Utils, .Common.UI, .Common.Defaults, .UI): service details, company and
// application information, the result collection, the web-exception helpers and the JSON-over-HTTP call
// that every client call makes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using IKeyStorage = Sage.BankingCloud.Client.Interfaces.IKeyStorage;
using Sage.CloudServices.Common;

namespace Sage.CloudServices.Client.Common
{
    public interface ICloudServiceDetails
    {
        string ProductID { get; set; }

        string ProviderHeader { get; set; }

        string OrgID { get; set; }

        string CompanyID { get; set; }

        string AdminUserID { get; set; }

        string APIAuthEndpoint { get; set; }

        string APIPaymentsInEndpoint { get; set; }

        string APITokenServiceEndpoint { get; set; }

        IKeyStorage SigningKey { get; set; }

        Dictionary<string, string> ClientData { get; set; }

        Dictionary<string, string> LicenseData { get; set; }
    }

    public interface ICompanyInfo
    {
        string CompanyName { get; }

        string CrmID { get; }

        string ZipCode { get; }

        string UserID { get; }

        string CompanyID { get; }
    }

    /// <summary>
    /// The JSON-over-HTTP call of the client. The appSetting CloudServices.ServerOverride (scheme://host:port)
    /// replaces the scheme, host and port of every service address, so that a local service answers.
    /// </summary>
    public static class ServiceCall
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

        public static T Send<T>(string method, string address, object body, IDictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(Resolve(address));
            request.Method = method;
            request.Accept = "application/json";
            if (headers != null)
            {
                foreach (var h in headers)
                {
                    if (!string.IsNullOrEmpty(h.Value))
                    {
                        request.Headers[h.Key] = h.Value;
                    }
                }
            }

            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                request.ContentType = "application/json";
                request.ContentLength = data.Length;
                using (var s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
            }
        }
    }
}

namespace Sage.CloudServices.Client.Common.Models
{
    public class CloudServicesCollection<T> : List<T>
    {
    }
}

namespace Sage.CloudServices.Client.Common.Utils
{
    public static class Helpers
    {
        /// <summary>True when the exception (or one it wraps) is a web error with the given HTTP status.</summary>
        public static bool CheckWebException(this Exception exc, HttpStatusCode status)
        {
            for (var e = exc; e != null; e = e.InnerException)
            {
                if (e is WebException we && we.Response is HttpWebResponse r && r.StatusCode == status)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>The exception text, followed by the body of the web response where there is one.</summary>
        public static string ExceptionInfoWithWebResponse(this Exception exc)
        {
            var text = new StringBuilder(exc.ToString());
            for (var e = exc; e != null; e = e.InnerException)
            {
                if (e is WebException we && we.Response != null)
                {
                    try
                    {
                        using (var reader = new StreamReader(we.Response.GetResponseStream()))
                        {
                            text.AppendLine().Append("Response: ").Append(reader.ReadToEnd());
                        }
                    }
                    catch (Exception)
                    {
                        // the response was read already
                    }
                }
            }

            return text.ToString();
        }
    }
}

namespace Sage.CloudServices.Client.Common.UI
{
    public interface IAppInfo
    {
        IntPtr AppWindow { get; }

        string ProductName { get; }

        ILogger Logger { get; }

        Action DoManualKeyRefresh { get; }
    }
}

namespace Sage.CloudServices.Client.UI
{
    using System.Windows.Forms;
    using Sage.Common.Browser.Interface;
    using Sage.CloudServices.Client.UI.PaymentCloud.UI.Controls;

    public class ViewSettings
    {
        public string BaseUrl { get; set; }

        public bool OpenInExternalBrowser { get; set; }

        public bool ShowDebugger { get; set; }

        public bool ShowErrorMessage { get; set; }

        public bool ShowHomePage { get; set; }

        public bool SuppressCookiePersistence { get; set; }

        public BrowserType BrowserType { get; set; }

        public Func<IBrowserControl<Control>> BrowserControlFactory { get; set; }
    }
}

namespace Sage.CloudServices.Client.UI.PaymentCloud.UI.Controls
{
    public enum BrowserType
    {
        Default,
        WebView2
    }
}

namespace Sage.CloudServices.Client.Common.Defaults
{
    using System.Drawing;
    using Sage.CloudServices.Client.Common.UI;
    using Sage.CloudServices.Client.PaymentCloud.BusinessLogic;

    public class DefaultAppInfo : IAppInfo
    {
        public IntPtr AppWindow { get; set; }

        public string ProductName { get; set; }

        public string DefaultPrimaryCountry { get; set; }

        public string EmbeddedResource { get; set; }

        public ILogger Logger { get; set; }

        public string SupportNumber { get; set; }

        public Action DoManualKeyRefresh { get; set; }

        public Icon AppIcon { get; set; }

        public string DefaultLanguageTag { get; set; }

        public string SageProductId { get; set; }

        public string UserExperienceJsonString { get; set; }

        public string ProviderEndpoint { get; set; }
    }

    public class DefaultCloudServiceDetails : ICloudServiceDetails
    {
        public string ProductID { get; set; }

        public string ProviderHeader { get; set; }

        public virtual string OrgID { get; set; }

        public string CompanyID { get; set; }

        public string AdminUserID { get; set; }

        public string APIAuthEndpoint { get; set; }

        public string APIPaymentsInEndpoint { get; set; }

        public string APITokenServiceEndpoint { get; set; }

        public IKeyStorage SigningKey { get; set; }

        public Dictionary<string, string> ClientData { get; set; }

        public Dictionary<string, string> LicenseData { get; set; }
    }

    public class DefaultCompanyInfo : ICompanyInfo
    {
        public string CompanyName { get; set; }

        public string CrmID { get; set; }

        public string ZipCode { get; set; }

        public string UserID { get; set; }

        public string CompanyID { get; set; }
    }

    /// <summary>
    /// Creates and reads the organisation and company of a product company on the service (what the set-up
    /// screens work through).
    /// </summary>
    public class DefaultCloudServiceCrudManager
    {
        public DefaultCloudServiceCrudManager(DefaultCloudServiceDetails productCloudServiceDetails, ICompanyInfo productCompanyInfo)
        {
            ProductCloudServiceDetails = productCloudServiceDetails;
            ProductCompanyInfo = productCompanyInfo;
        }

        public DefaultCloudServiceDetails ProductCloudServiceDetails { get; }

        public ICompanyInfo ProductCompanyInfo { get; }

        public ApiWrapper CloudServiceAPI { get; set; }

        /// <summary>True once this manager created the company on the service.</summary>
        public bool CompanyCreated { get; protected set; }

        /// <summary>Creates the organisation and company on the service and keeps the ids and signing key.</summary>
        public void CreateCompany()
        {
            var d = ProductCloudServiceDetails;
            var created = ServiceCall.Send<Dictionary<string, string>>("POST", d.APIAuthEndpoint + "/organisations",
                new Dictionary<string, object>
                {
                    ["organisationId"] = d.OrgID,
                    ["adminEmail"] = d.AdminUserID,
                    ["companyName"] = ProductCompanyInfo?.CompanyName,
                    ["productCompanyId"] = ProductCompanyInfo?.CompanyID,
                    ["licenseData"] = d.LicenseData,
                },
                new Dictionary<string, string> { ["X-Product"] = d.ProductID, ["X-Provider"] = d.ProviderHeader });
            d.OrgID = created["organisationId"];
            d.CompanyID = created["companyId"];
            d.SigningKey?.WriteKey(created["signingKey"]);
            CompanyCreated = true;
        }
    }
}
