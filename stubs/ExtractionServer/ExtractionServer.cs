// Stand-in for the document extraction REST service that 089's client (Sage.Extraction) calls for
// 026's capture window, on 127.0.0.1. It keeps what is posted (companies, documents, vendors,
// feedback, email-in settings) and answers from it. An uploaded document is read as a plain-text
// invoice: "Key: value" lines (invoice number, date, due date, PO, vendor, bill to, subtotal, tax,
// total, currency, terms) and item lines "description  qty  unit-price  amount"; the vendor is the
// "Vendor:" line or else the first plain line. A text with neither an invoice number nor a total
// is a "non accounting document"; a binary document (not plain text) ends in status "error".
// Every route but the file download needs a bearer
// token (401 without). Routes, under the base path:
//   POST  v2/company/create, PATCH v2/company/update, POST v2/data-sync/{customer}/business/upsert
//   POST  v2/workflow/accounts-payable/{run|feed|status|results|download|delete|feedback|
//         consumption-metrics|fetch-email-address|email-settings|fetch-email-settings}
//   GET   files/{orchestration id}   (the download URL: the original document)
//   mono bin/ExtractionServer.exe http://127.0.0.1:18089/external/
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ExtractionServer
{
    public class Company
    {
        public string CustomerUniqueId;
        public JObject Event;
        public string ParentId;
        public string EmailAddress;
        public bool EmailEnabled;
        public Dictionary<string, JObject> Businesses = new Dictionary<string, JObject>();
    }

    public class Document
    {
        public string OrchestrationId;
        public string CustomerUniqueId;
        public DateTime UploadTime;
        public byte[] Content;
        public JObject Metadata;
        public JObject Extraction;
        public string Status;
        public JToken Feedback;
    }

    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _prefix;
        private readonly object _lock = new object();

        public Server(string prefix)
        {
            _prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            _listener.Prefixes.Add(_prefix);
        }

        public Dictionary<string, Company> Companies { get; } = new Dictionary<string, Company>();
        public Dictionary<string, Document> Documents { get; } = new Dictionary<string, Document>();

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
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

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            string route = request.Url.AbsolutePath.Substring(new Uri(_prefix).AbsolutePath.Length).Trim('/');
            var file = Regex.Match(route, "^files/([^/]+)$");
            if (request.HttpMethod == "GET" && file.Success)
            {
                Document doc;
                if (!Documents.TryGetValue(file.Groups[1].Value, out doc)) { Answer(context, 404, Detail("no such document")); return; }
                context.Response.ContentType = "application/octet-stream";
                context.Response.OutputStream.Write(doc.Content, 0, doc.Content.Length);
                return;
            }
            string auth = request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || auth.Length <= 7) { Answer(context, 401, Detail("not authenticated")); return; }

            JObject body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
            var upsert = Regex.Match(route, "^v[12]/data-sync/([^/]+)/business/upsert$");
            string method = request.HttpMethod;
            if (method == "POST" && route == "v2/company/create") CreateCompany(context, body);
            else if (method == "PATCH" && route == "v2/company/update") UpdateParent(context, body);
            else if (method == "POST" && upsert.Success) UpsertBusinesses(context, Uri.UnescapeDataString(upsert.Groups[1].Value), body);
            else if (method == "POST" && route.StartsWith("v2/workflow/accounts-payable/")) AccountsPayable(context, route.Substring(29), body);
            else Answer(context, 404, Detail("no route " + method + " " + route));
        }

        private void CreateCompany(HttpListenerContext context, JObject body)
        {
            var company = body["company"] as JObject;
            if (company == null || string.IsNullOrEmpty((string)company["unique_id"])) { Answer(context, 422, Detail("company.unique_id is required")); return; }
            string id = Guid.NewGuid().ToString();
            Companies[id] = new Company
            {
                CustomerUniqueId = id,
                Event = company,
                ParentId = (string)company["parent_id"],
                EmailAddress = "ap-" + id.Substring(0, 8) + "@inbox.localhost",
            };
            Answer(context, 200, new JObject { ["customer_unique_id"] = id });
        }

        private void UpdateParent(HttpListenerContext context, JObject body)
        {
            Company company;
            if (!FindCompany(context, (string)body["customer_unique_id"], out company)) return;
            company.ParentId = (string)body["parent_id"];
            Answer(context, 200, null);
        }

        private void UpsertBusinesses(HttpListenerContext context, string customer, JObject body)
        {
            Company company;
            if (!FindCompany(context, customer, out company)) return;
            var results = new JArray();
            foreach (JObject business in (body["businesses"] as JArray ?? new JArray()).OfType<JObject>())
            {
                string uniqueId = (string)business["unique_id"];
                if (string.IsNullOrEmpty(uniqueId) || string.IsNullOrEmpty((string)business["name"]))
                {
                    results.Add(new JObject { ["unique_id"] = uniqueId, ["status"] = "failed" });
                    continue;
                }
                results.Add(new JObject { ["unique_id"] = uniqueId, ["status"] = company.Businesses.ContainsKey(uniqueId) ? "updated" : "created" });
                company.Businesses[uniqueId] = business;
            }
            Answer(context, 200, new JObject { ["results"] = results });
        }

        private void AccountsPayable(HttpListenerContext context, string operation, JObject body)
        {
            Company company;
            if (!FindCompany(context, (string)body["customer_unique_id"], out company)) return;
            string customer = company.CustomerUniqueId;
            switch (operation)
            {
                case "run":
                    Run(context, company, body);
                    return;
                case "feed":
                {
                    DateTime start = (DateTime)body["start_date"], end = (DateTime)body["end_date"];
                    var ids = Documents.Values.Where(d => d.CustomerUniqueId == customer && d.UploadTime >= start.ToUniversalTime() && d.UploadTime <= end.ToUniversalTime())
                        .OrderBy(d => d.UploadTime).Select(d => d.OrchestrationId)
                        .Skip((int?)body["skip"] ?? 0).Take((int?)body["size"] ?? int.MaxValue);
                    Answer(context, 200, new JArray(ids));
                    return;
                }
                case "status":
                    Answer(context, 200, new JArray(Asked(customer, body).Select(d => new JObject
                    {
                        ["orchestration_id"] = d.OrchestrationId,
                        ["has_feedback"] = d.Feedback != null,
                        ["status"] = d.Status,
                    })));
                    return;
                case "results":
                    Answer(context, 200, new JObject
                    {
                        ["results"] = new JArray(Asked(customer, body).Where(d => d.Status == "completed")
                            .Select(d => new JObject { ["metadata"] = d.Metadata, ["extraction"] = d.Extraction })),
                    });
                    return;
                case "download":
                case "delete":
                {
                    Document doc;
                    if (!Documents.TryGetValue((string)body["orchestration_id"] ?? "", out doc) || doc.CustomerUniqueId != customer)
                    {
                        Answer(context, 404, Detail("no such extraction"));
                        return;
                    }
                    if (operation == "delete")
                    {
                        Documents.Remove(doc.OrchestrationId);
                        Answer(context, 200, null);
                    }
                    else Answer(context, 200, new JObject { ["download_url"] = _prefix + "files/" + doc.OrchestrationId });
                    return;
                }
                case "feedback":
                    foreach (JObject feedback in (body["feedback"] as JArray ?? new JArray()).OfType<JObject>())
                    {
                        Document doc;
                        if (!Documents.TryGetValue((string)feedback["orchestration_id"] ?? "", out doc) || doc.CustomerUniqueId != customer)
                        {
                            Answer(context, 404, Detail("no such extraction: " + feedback["orchestration_id"]));
                            return;
                        }
                        doc.Feedback = feedback;
                    }
                    Answer(context, 200, null);
                    return;
                case "consumption-metrics":
                {
                    DateTime start = (DateTime)body["start_date"], end = (DateTime)body["end_date"];
                    var customers = new HashSet<string> { customer };
                    if ((bool?)body["include_related_companies"] == true && !string.IsNullOrEmpty(company.ParentId))
                        customers.UnionWith(Companies.Values.Where(c => c.ParentId == company.ParentId).Select(c => c.CustomerUniqueId));
                    var used = Documents.Values.Where(d => customers.Contains(d.CustomerUniqueId)
                        && d.UploadTime >= start.ToUniversalTime() && d.UploadTime <= end.ToUniversalTime()).ToList();
                    Answer(context, 200, new JObject { ["run_count"] = used.Count, ["feedback_count"] = used.Count(d => d.Feedback != null) });
                    return;
                }
                case "fetch-email-address":
                    Answer(context, 200, new JObject { ["email_address"] = company.EmailAddress });
                    return;
                case "email-settings":
                    company.EmailEnabled = (bool?)body["enabled"] ?? false;
                    Answer(context, 200, new JObject { ["enabled"] = company.EmailEnabled });
                    return;
                case "fetch-email-settings":
                    Answer(context, 200, new JObject { ["enabled"] = company.EmailEnabled });
                    return;
            }
            Answer(context, 404, Detail("no route " + operation));
        }

        private void Run(HttpListenerContext context, Company company, JObject body)
        {
            byte[] content;
            try { content = Convert.FromBase64String((string)body["input_data"] ?? ""); }
            catch (FormatException) { content = null; }
            if (content == null || content.Length == 0) { Answer(context, 422, Detail("input_data must be a base64 document")); return; }

            var doc = new Document
            {
                OrchestrationId = Guid.NewGuid().ToString(),
                CustomerUniqueId = company.CustomerUniqueId,
                UploadTime = DateTime.UtcNow,
                Content = content,
                Metadata = (body["metadata"] as JObject ?? new JObject()),
            };
            doc.Metadata["orchestration_id"] = doc.OrchestrationId;
            doc.Metadata["file_upload_time"] = doc.UploadTime;
            doc.Metadata["request_origin"] = "API";
            doc.Extraction = InvoiceReader.Read(content);
            doc.Status = doc.Extraction == null ? "error" : "completed";
            Documents[doc.OrchestrationId] = doc;
            Answer(context, 200, new JObject { ["orchestration_id"] = doc.OrchestrationId });
        }

        private IEnumerable<Document> Asked(string customer, JObject body)
        {
            foreach (var id in (body["orchestration_ids"] as JArray ?? new JArray()).Select(t => (string)t))
            {
                Document doc;
                if (id != null && Documents.TryGetValue(id, out doc) && doc.CustomerUniqueId == customer)
                    yield return doc;
            }
        }

        private bool FindCompany(HttpListenerContext context, string id, out Company company)
        {
            if (id != null && Companies.TryGetValue(id, out company)) return true;
            company = null;
            Answer(context, 404, Detail("unknown customer " + id));
            return false;
        }

        private static JObject Detail(string message) => new JObject { ["detail"] = message };

        private static void Answer(HttpListenerContext context, int status, JToken json)
        {
            var bytes = Encoding.UTF8.GetBytes(json == null ? "" : json.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var server = new Server(args.Length > 0 ? args[0] : "http://127.0.0.1:18089/external/"))
            {
                server.Start();
                Console.WriteLine("Extraction stand-in on " + (args.Length > 0 ? args[0] : "http://127.0.0.1:18089/external/") + "; Enter stops it.");
                Console.ReadLine();
            }
        }
    }

    /// <summary>Reads the fields of a plain-text invoice into the extraction layout (header, payment, recipient, vendor, line items).</summary>
    public static class InvoiceReader
    {
        private static readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>
        {
            { "header.document_id", new[] { "invoice number", "invoice no", "invoice #", "invoice", "bill number", "credit note number", "credit memo number" } },
            { "header.issue_date", new[] { "invoice date", "date", "issue date", "issued" } },
            { "header.due_date", new[] { "due date", "due", "payment due" } },
            { "header.po_number", new[] { "po number", "po", "po #", "purchase order" } },
            { "header.reference_number", new[] { "reference", "ref" } },
            { "header.currency", new[] { "currency" } },
            { "header.total_without_tax", new[] { "subtotal", "sub total", "total without tax", "net" } },
            { "header.tax_amount", new[] { "tax", "sales tax", "gst", "hst", "vat", "gst/hst" } },
            { "header.shipping_amount", new[] { "shipping", "freight" } },
            { "header.total_amount", new[] { "total", "total due", "amount due", "balance due", "invoice total" } },
            { "payment.payment_term_string", new[] { "terms", "payment terms" } },
            { "vendor.name", new[] { "vendor", "supplier", "from" } },
            { "vendor.address", new[] { "vendor address", "address" } },
            { "vendor.email", new[] { "email", "vendor email" } },
            { "vendor.tax_id", new[] { "tax id", "gst number", "hst number", "vat number", "business number" } },
            { "recipient.name", new[] { "bill to", "to", "customer", "sold to" } },
        };

        private static readonly Regex KeyValue = new Regex(@"^\s*([A-Za-z][A-Za-z0-9 #/.()%]*?)\s*:\s*(.+?)\s*$");
        private static readonly Regex Item = new Regex(@"^\s*(.+?)\s{2,}(\d+(?:\.\d+)?)\s+\$?(-?[\d,]*\.\d{2})\s+\$?(-?[\d,]*\.\d{2})\s*$");

        /// <summary>The extraction; a text without invoice fields is a "non accounting document"; null for a binary document (not plain text).</summary>
        public static JObject Read(byte[] content)
        {
            if (content.Any(b => b == 0)) return null;
            string[] lines = Encoding.UTF8.GetString(content).Replace("\r", "").Split('\n');
            int width = Math.Max(1, lines.Max(l => l.Length));
            var extraction = new JObject
            {
                ["header"] = new JObject(), ["payment"] = new JObject(), ["recipient"] = new JObject(),
                ["vendor"] = new JObject(), ["line_items"] = new JArray(),
            };
            string firstPlainLine = null;
            int firstPlainIndex = -1;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                var item = Item.Match(line);
                if (item.Success)
                {
                    var lineItem = new JObject { ["line_id"] = Field((((JArray)extraction["line_items"]).Count + 1).ToString(), line, i, lines.Length, width) };
                    lineItem["description"] = Field(item.Groups[1].Value.Trim(), line, i, lines.Length, width);
                    lineItem["quantity"] = Field(item.Groups[2].Value, line, i, lines.Length, width);
                    lineItem["unit_price"] = Field(Amount(item.Groups[3].Value), line, i, lines.Length, width);
                    lineItem["total_without_tax"] = Field(Amount(item.Groups[4].Value), line, i, lines.Length, width);
                    ((JArray)extraction["line_items"]).Add(lineItem);
                    continue;
                }
                var kv = KeyValue.Match(line);
                string key = kv.Success ? Regex.Replace(kv.Groups[1].Value, @"\s*\(.*\)", "").Trim().ToLowerInvariant() : null;
                string target = key == null ? null : Keys.Where(k => k.Value.Contains(key)).Select(k => k.Key).FirstOrDefault();
                if (target == null)
                {
                    if (firstPlainLine == null && line.Trim().Length > 0 && !kv.Success
                        && !Regex.IsMatch(line, @"^\s*(invoice|credit (note|memo)|receipt|bill)\s*$", RegexOptions.IgnoreCase))
                    {
                        firstPlainLine = line.Trim();
                        firstPlainIndex = i;
                    }
                    continue;
                }
                string value = kv.Groups[2].Value;
                if (target.EndsWith("_date")) value = Date(value);
                else if (target.EndsWith("_amount") || target.EndsWith("without_tax")) value = Amount(value);
                string[] parts = target.Split('.');
                if (extraction[parts[0]][parts[1]] == null)
                    extraction[parts[0]][parts[1]] = Field(value, line, i, lines.Length, width);
            }
            var header = (JObject)extraction["header"];
            if (header["document_id"] == null && header["total_amount"] == null)
                return new JObject { ["header"] = new JObject { ["document_type"] = Field("non accounting document", "", 0, 1, 1) } };
            if (extraction["vendor"]["name"] == null && firstPlainLine != null)
                extraction["vendor"]["name"] = Field(firstPlainLine, lines[firstPlainIndex], firstPlainIndex, lines.Length, width);
            string all = string.Join("\n", lines);
            bool credit = Regex.IsMatch(all, @"credit (note|memo)", RegexOptions.IgnoreCase);
            header["document_type"] = Field(credit || Regex.IsMatch(all, @"\binvoice\b", RegexOptions.IgnoreCase) ? "invoice" : "receipt", "", 0, 1, 1);
            header["invoice_type"] = Field(credit ? "credit" : "debit", "", 0, 1, 1);
            return extraction;
        }

        /// <summary>A value with where it stands on the page: the box of its line, as fractions of the page.</summary>
        private static JObject Field(string value, string line, int index, int lineCount, int width)
        {
            double x0 = (double)(line.Length - line.TrimStart().Length) / width, x1 = (double)line.TrimEnd().Length / width;
            double y0 = (double)index / lineCount, y1 = (double)(index + 1) / lineCount;
            return new JObject
            {
                ["value"] = value,
                ["confidence"] = 1.0,
                ["tagged"] = false,
                ["coordinates"] = new JObject
                {
                    ["page"] = 1,
                    ["polygon"] = new JArray(new JArray(x0, y0), new JArray(x1, y0), new JArray(x1, y1), new JArray(x0, y1)),
                },
            };
        }

        private static string Amount(string text)
        {
            decimal amount;
            string cleaned = Regex.Replace(text, @"[^\d.\-]", "");
            return decimal.TryParse(cleaned, NumberStyles.Number, CultureInfo.InvariantCulture, out amount)
                ? amount.ToString("0.00", CultureInfo.InvariantCulture) : text.Trim();
        }

        private static string Date(string text)
        {
            DateTime date;
            string[] formats = { "yyyy-MM-dd", "MM/dd/yyyy", "M/d/yyyy", "dd.MM.yyyy", "MMMM d, yyyy", "MMM d, yyyy", "d MMMM yyyy", "d MMM yyyy" };
            return DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : text.Trim();
        }
    }
}
