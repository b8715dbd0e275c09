// Stand-in for the online accounting service that 012 (Sage.Zenvato.BelviVan) links a company to, which
// can't be had: its REST API (the accounts API and the core API's "business") and its sign-in.
// It keeps what is posted, per resource, and answers from it:
//   GET  <base>/<resource>[?attributes=..&nested_attributes=..&items_per_page=..&page=..&updated_or_created_since=..&contact_type_id=..]
//        a page of {"$items": [...], "$next": ..}; without attributes=all only id, displayed_as and the named attributes;
//   GET  <base>/<resource>/<id>      one record (404 when unknown);  GET <base>/business  the business;
//   POST <base>/<resource>           {"<entity>": {..}} creates a record (new id, created_at/updated_at, displayed_as;
//        each "<name>_id" field, also in nested objects, is given as the link {"<name>": {"id", "$path"}}), answers 201;
//   PUT  <base>/<resource>/<id>      {"<entity>": {..}} changes the record's fields, answers 200 with it;
//   POST <base>/oauth2/token         the sign-in: always refused (400 invalid_grant); this host has no identity service.
// Every API call needs an "Authorization: Bearer <token>" header (401 without). With a rate limit
// (requests per minute) a call past it answers 429.
// Start: mono bin/BelviVanServer.exe <port> [<requests per minute>]; 012 reads the addresses from the
// appSettings BelviVanAPIBaseURL (http://127.0.0.1:<port>/accounts/), BelviVanCoreAPIBaseURL
// (http://127.0.0.1:<port>/core/) and BelviVanOAuthBaseURL (http://127.0.0.1:<port>/oauth2/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BelviVan.StandIn
{
    public class BelviVanServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly object sync = new object();
        private readonly Queue<DateTime> recentCalls = new Queue<DateTime>();

        /// <summary>Resource name -> records (id without dashes -> record).</summary>
        public readonly Dictionary<string, Dictionary<string, JObject>> Resources = new Dictionary<string, Dictionary<string, JObject>>();

        /// <summary>Every call, as "METHOD path?query".</summary>
        public readonly List<string> Calls = new List<string>();

        /// <summary>Calls allowed per minute; 0 for no limit.</summary>
        public int RequestsPerMinute { get; set; }

        public BelviVanServer(int port, string businessName = "Bellwether Garden Supply", int requestsPerMinute = 0)
        {
            RequestsPerMinute = requestsPerMinute;
            Add("business", new JObject { ["name"] = businessName });
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18612;
            using (var server = new BelviVanServer(port, requestsPerMinute: args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine("Online accounting stand-in on http://127.0.0.1:{0}/ (Enter stops it)", port);
                Console.ReadLine();
            }
        }

        /// <summary>Creates a record as a POST does; gives it back with its id.</summary>
        public JObject Add(string resource, JObject fields)
        {
            lock (sync)
            {
                var record = new JObject { ["id"] = Guid.NewGuid().ToString("N") };
                string now = DateTime.UtcNow.ToString("o");
                record["created_at"] = now;
                Merge(record, fields);
                record["updated_at"] = now;
                record["displayed_as"] = DisplayedAs(resource, record);
                Store(resource)[(string)record["id"]] = record;
                return (JObject)record.DeepClone();
            }
        }

        /// <summary>The records of a resource.</summary>
        public List<JObject> All(string resource)
        {
            lock (sync)
            {
                return Store(resource).Values.Select(r => (JObject)r.DeepClone()).ToList();
            }
        }

        private Dictionary<string, JObject> Store(string resource)
        {
            Dictionary<string, JObject> records;
            if (!Resources.TryGetValue(resource, out records))
            {
                records = new Dictionary<string, JObject>();
                Resources[resource] = records;
            }
            return records;
        }

        private static void Merge(JObject record, JObject fields)
        {
            foreach (var field in fields.Properties())
            {
                record[field.Name] = field.Value.DeepClone();
            }
            AddLinks(record);
        }

        /// <summary>
        /// Gives each "<name>_id" field (in the record and the objects it holds) its link
        /// {"id", "$path": "/<name>s/<id>"}, as the service answers with links.
        /// </summary>
        private static void AddLinks(JToken token)
        {
            if (token is JArray array)
            {
                foreach (JToken item in array)
                {
                    AddLinks(item);
                }
            }
            else if (token is JObject obj)
            {
                foreach (var field in obj.Properties().ToList())
                {
                    if (field.Name.EndsWith("_id") && field.Value.Type == JTokenType.String)
                    {
                        string name = field.Name.Substring(0, field.Name.Length - 3);
                        obj[name] = new JObject { ["id"] = field.Value.DeepClone(), ["$path"] = "/" + name + "s/" + (string)field.Value };
                    }
                    else
                    {
                        AddLinks(field.Value);
                    }
                }
            }
        }

        private static string DisplayedAs(string resource, JObject record)
        {
            if (resource == "ledger_accounts")
            {
                return string.Format("{0} ({1})", (string)record["name"], (string)record["nominal_code"]);
            }
            foreach (string name in new[] { "name", "reference", "contact_name", "description", "displayed_as" })
            {
                if (record[name] != null && record[name].Type == JTokenType.String)
                {
                    return (string)record[name];
                }
            }
            return (string)record["id"];
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status;
            JToken answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (sync)
                {
                    Calls.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                    answer = Answer(context.Request, body, out status);
                }
            }
            catch (Exception ex)
            {
                status = 400;
                answer = Error("bad_request", ex.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JArray Error(string code, string message)
        {
            return new JArray(new JObject { ["$severity"] = "error", ["$dataCode"] = code, ["$message"] = message });
        }

        private JToken Answer(HttpListenerRequest request, string body, out int status)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            if (path.Length == 2 && path[0] == "oauth2" && path[1] == "token")
            {
                status = 400;
                return new JObject { ["error"] = "invalid_grant", ["error_description"] = "sign-in is not available here" };
            }

            string authorization = request.Headers["Authorization"] ?? string.Empty;
            if (!authorization.StartsWith("Bearer ") || authorization.Length <= "Bearer ".Length)
            {
                status = 401;
                return Error("unauthorized", "An access token is required.");
            }
            if (RequestsPerMinute > 0)
            {
                DateTime now = DateTime.UtcNow;
                while (recentCalls.Count > 0 && now - recentCalls.Peek() > TimeSpan.FromMinutes(1))
                {
                    recentCalls.Dequeue();
                }
                if (recentCalls.Count >= RequestsPerMinute)
                {
                    status = 429;
                    return Error("too_many_requests", "Rate limit exceeded.");
                }
                recentCalls.Enqueue(now);
            }

            if (path.Length < 2 || path.Length > 3 || (path[0] != "accounts" && path[0] != "core"))
            {
                status = 404;
                return Error("not_found", "Unknown address.");
            }
            string resource = path[1];
            string id = path.Length == 3 ? path[2] : null;

            if (resource == "business" && request.HttpMethod == "GET")
            {
                status = 200;
                return Store("business").Values.First().DeepClone();
            }

            switch (request.HttpMethod)
            {
                case "GET":
                    if (id != null)
                    {
                        JObject record;
                        if (!Store(resource).TryGetValue(id, out record))
                        {
                            status = 404;
                            return Error("not_found", "No such record.");
                        }
                        status = 200;
                        return record.DeepClone();
                    }
                    status = 200;
                    return ListPage(resource, request.QueryString);

                case "POST":
                    if (id == null)
                    {
                        JObject fields = EntityOf(body);
                        status = 201;
                        return Add(resource, fields);
                    }
                    break;

                case "PUT":
                    if (id != null)
                    {
                        JObject record;
                        if (!Store(resource).TryGetValue(id, out record))
                        {
                            status = 404;
                            return Error("not_found", "No such record.");
                        }
                        Merge(record, EntityOf(body));
                        record["updated_at"] = DateTime.UtcNow.ToString("o");
                        record["displayed_as"] = DisplayedAs(resource, record);
                        status = 200;
                        return record.DeepClone();
                    }
                    break;
            }
            status = 405;
            return Error("method_not_allowed", "Not served.");
        }

        private static JObject EntityOf(string body)
        {
            JObject wrapper = JObject.Parse(body);
            JProperty entity = wrapper.Properties().FirstOrDefault();
            if (entity == null || !(entity.Value is JObject))
            {
                throw new InvalidDataException("The body names no entity.");
            }
            return (JObject)entity.Value;
        }

        private JObject ListPage(string resource, System.Collections.Specialized.NameValueCollection query)
        {
            IEnumerable<JObject> records = Store(resource).Values;
            string since = query["updated_or_created_since"];
            if (!string.IsNullOrEmpty(since))
            {
                DateTime sinceTime = DateTime.Parse(since, null, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
                records = records.Where(r => DateTime.Parse((string)r["updated_at"], null, System.Globalization.DateTimeStyles.AdjustToUniversal) >= sinceTime);
            }
            string contactType = query["contact_type_id"];
            if (!string.IsNullOrEmpty(contactType))
            {
                records = records.Where(r => r["contact_type_ids"] is JArray types && types.Any(t => (string)t == contactType));
            }

            int perPage = int.TryParse(query["items_per_page"], out int n) && n > 0 ? n : 20;
            int page = int.TryParse(query["page"], out int p) && p > 0 ? p : 1;
            List<JObject> all = records.ToList();
            string attributes = query["attributes"];
            var items = new JArray();
            foreach (JObject record in all.Skip((page - 1) * perPage).Take(perPage))
            {
                if (attributes == "all")
                {
                    items.Add(record.DeepClone());
                    continue;
                }
                var item = new JObject { ["id"] = record["id"], ["displayed_as"] = record["displayed_as"] };
                if (!string.IsNullOrEmpty(attributes))
                {
                    foreach (string name in attributes.Split(','))
                    {
                        if (record[name] != null)
                        {
                            item[name] = record[name].DeepClone();
                        }
                    }
                }
                items.Add(item);
            }
            var answer = new JObject { ["$total"] = all.Count, ["$page"] = page, ["$items"] = items };
            answer["$next"] = page * perPage < all.Count ? (JToken)string.Format("/{0}?page={1}", resource, page + 1) : JValue.CreateNull();
            return answer;
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
