// Stand-in for the payments cloud services that 077's payments client calls (the token service, the organisation
// set-up, the payments API and the pay-now page), on 127.0.0.1. It keeps organisations, companies and the payments
// posted for invoices, and answers from them. Paying on the pay-now page is a billing step: every payment is
// declined (HTTP 402) unless the server was started with "approve"; an approved payment becomes paid with the
// processing fee (2.9 % + 30 cents) taken from it. The client reaches it through the appSetting
// CloudServices.ServerOverride (http://127.0.0.1:<port>), which keeps the paths of the product's addresses:
//   POST /auth-v1/organisations                       create the organisation and company, answer the signing key
//   POST /api/v1/token                                {organisationId, signingKey} -> {token}; 401 for a wrong key
//   POST /paymentsin-v1/organisations/{org}/companies/{co}/payments            a payment request -> pay-now link
//   GET  /paymentsin-v1/organisations/{org}/companies/{co}/payments/{id}       the payment
//   POST /paymentsin-v1/organisations/{org}/companies/{co}/payments/{id}/offline   paid outside (by hand)
//   GET  /paymentsin-v1/organisations/{org}/companies/{co}/payments?status=paid&since=<ISO time>
//   GET  /paymentsin-v1/organisations/{org}/companies/{co}/accounts            the processing accounts (none)
//   POST /pay/{paymentId}                             the customer pays on the pay-now page
// Every /paymentsin-v1 route needs the bearer token of that organisation (401 without).
//   mono bin/PaymentCloudServer.exe 18077 [approve]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace PaymentCloudServer
{
    public class Organisation
    {
        public string Id;
        public string SigningKey;
        public string AdminEmail;
        public Dictionary<string, JObject> Companies = new Dictionary<string, JObject>();
    }

    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _prefix;
        private readonly bool _approve;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Organisation> _orgs = new Dictionary<string, Organisation>();
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>(); // token -> organisation
        private readonly Dictionary<string, JObject> _payments = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> _paymentCompany = new Dictionary<string, string>(); // payment -> org/company

        public Server(int port, bool approve)
        {
            _prefix = "http://127.0.0.1:" + port + "/";
            _approve = approve;
            _listener.Prefixes.Add(_prefix);
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try { context = _listener.EndGetContext(ar); }
            catch { return; }
            _listener.BeginGetContext(OnContext, null);
            try
            {
                lock (_lock) Serve(context);
            }
            catch (Exception e) { Answer(context, 400, new JObject { ["detail"] = e.Message }); }
            finally { context.Response.Close(); }
        }

        private static JObject Body(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
        }

        private static void Answer(HttpListenerContext context, int status, JToken body)
        {
            context.Response.StatusCode = status;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(data, 0, data.Length);
            }
        }

        private static string Now() => DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string method = request.HttpMethod;

            if (method == "POST" && path.EndsWith("/auth-v1/organisations"))
            {
                var body = Body(request);
                var org = new Organisation { Id = Guid.NewGuid().ToString(), SigningKey = Convert.ToBase64String(Guid.NewGuid().ToByteArray()), AdminEmail = (string)body["adminEmail"] };
                string companyId = Guid.NewGuid().ToString();
                org.Companies[companyId] = new JObject { ["companyId"] = companyId, ["name"] = body["companyName"], ["productCompanyId"] = body["productCompanyId"] };
                _orgs[org.Id] = org;
                Answer(context, 201, new JObject { ["organisationId"] = org.Id, ["companyId"] = companyId, ["signingKey"] = org.SigningKey });
                return;
            }

            if (method == "POST" && path.EndsWith("/api/v1/token"))
            {
                var body = Body(request);
                if (!_orgs.TryGetValue((string)body["organisationId"] ?? "", out var org) || org.SigningKey != (string)body["signingKey"])
                {
                    Answer(context, 401, new JObject { ["detail"] = "invalid signing key" });
                    return;
                }

                string token = Guid.NewGuid().ToString("N");
                _tokens[token] = org.Id;
                Answer(context, 200, new JObject { ["token"] = token });
                return;
            }

            var pay = Regex.Match(path, "^/pay/([^/]+)$");
            if (method == "POST" && pay.Success)
            {
                PayNow(context, pay.Groups[1].Value);
                return;
            }

            var api = Regex.Match(path, "^/paymentsin-v1/organisations/([^/]+)/companies/([^/]+)/(payments|accounts)(?:/([^/]+))?(?:/(offline))?$");
            if (!api.Success)
            {
                Answer(context, 404, new JObject { ["detail"] = "no such route" });
                return;
            }

            string orgId = api.Groups[1].Value, companyKey = orgId + "/" + api.Groups[2].Value;
            string auth = request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !_tokens.TryGetValue(auth.Substring(7), out var tokenOrg) || tokenOrg != orgId)
            {
                Answer(context, 401, new JObject { ["detail"] = "not authenticated" });
                return;
            }

            if (!_orgs[orgId].Companies.ContainsKey(api.Groups[2].Value))
            {
                Answer(context, 404, new JObject { ["detail"] = "no such company" });
                return;
            }

            if (api.Groups[3].Value == "accounts")
            {
                Answer(context, 200, new JArray()); // processing accounts are opened at the provider, which is not here
                return;
            }

            string paymentId = api.Groups[4].Value;
            if (method == "POST" && paymentId.Length == 0)
            {
                var payment = Body(request);
                paymentId = Guid.NewGuid().ToString();
                string url = _prefix + "pay/" + paymentId;
                payment["paymentId"] = paymentId;
                payment["status"] = "unpaid";
                payment["paymentType"] = payment["paymentType"] ?? "INVOICE";
                payment["payNowUrl"] = url;
                payment["metadata"] = new JObject { ["outlook"] = Convert.ToBase64String(Encoding.UTF8.GetBytes("<a href=\"" + url + "\">Pay now</a>")) };
                payment["updateDateTime"] = Now();
                _payments[paymentId] = payment;
                _paymentCompany[paymentId] = companyKey;
                Answer(context, 201, payment);
                return;
            }

            if (method == "GET" && paymentId.Length == 0)
            {
                string status = request.QueryString["status"];
                DateTime since = DateTime.Parse(request.QueryString["since"] ?? DateTime.MinValue.ToString("o"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime();
                var list = new JArray(_payments.Values.Where(p => _paymentCompany[(string)p["paymentId"]] == companyKey
                        && (status == null || (string)p["status"] == status)
                        && DateTime.Parse((string)p["updateDateTime"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime() > since)
                    .OrderBy(p => (string)p["updateDateTime"]));
                Answer(context, 200, list);
                return;
            }

            if (!_payments.TryGetValue(paymentId, out var found) || _paymentCompany[paymentId] != companyKey)
            {
                Answer(context, 404, new JObject { ["detail"] = "no such payment" });
                return;
            }

            if (method == "POST" && api.Groups[5].Value == "offline")
            {
                var offline = Body(request);
                found["status"] = "paidOffline";
                found["offlineMethod"] = offline["offlineMethod"];
                found["otherOfflineMethod"] = offline["otherOfflineMethod"];
                found["updateDateTime"] = Now();
            }

            Answer(context, 200, found);
        }

        /// <summary>The customer pays: declined unless approving; an approved payment is paid less the processing fee.</summary>
        private void PayNow(HttpListenerContext context, string paymentId)
        {
            if (!_payments.TryGetValue(paymentId, out var payment) || (string)payment["status"] != "unpaid")
            {
                Answer(context, 404, new JObject { ["detail"] = "no payment open for " + paymentId });
                return;
            }

            if (!_approve)
            {
                Answer(context, 402, new JObject { ["paymentId"] = paymentId, ["status"] = "declined" });
                return;
            }

            long gross = (long)(payment["instructedAmount"]?["amount"] ?? 0);
            long fee = (long)Math.Round(gross * 0.029m + 30m, MidpointRounding.AwayFromZero);
            string now = Now();
            payment["status"] = "paid";
            payment["updateDateTime"] = now;
            payment["reportingAmount"] = new JObject { ["dateTime"] = now, ["amount"] = new JObject { ["fee"] = fee, ["netAmount"] = gross - fee } };
            Answer(context, 200, new JObject { ["paymentId"] = paymentId, ["status"] = "paid" });
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18077;
            using (var server = new Server(port, args.Skip(1).Contains("approve")))
            {
                server.Start();
                Console.WriteLine("Payments cloud stand-in on http://127.0.0.1:{0}/ (Enter stops it)", port);
                Console.ReadLine();
            }
        }
    }
}
