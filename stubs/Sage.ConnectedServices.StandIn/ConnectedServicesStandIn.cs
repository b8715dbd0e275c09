// Stands in for two cloud services that 037/038 (organisation service) and 075 (connected bridge) call:
// the organisation-service REST API under <Url>/organisation/ and the connected-bridge REST API under
// <Url>/bridge/. Only the routes those clients call are served. It keeps one store of users, accounts,
// businesses, product instances and invitations: the bridge's provisioning calls create them, the
// organisation-service calls read, change and unlink them. Product-instance and subscription licences are
// refused (403), as a licence service stand-in must. It listens on 127.0.0.1 only; the clients' base path
// settings point at OrganisationUrl / BridgeUrl. Calls without a bearer token get 401.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.ConnectedServices.StandIn
{
    public sealed class ConnectedServicesStandIn : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        readonly object m_sync = new object();
        readonly Dictionary<string, JObject> m_users = new Dictionary<string, JObject>();
        readonly Dictionary<string, JObject> m_accounts = new Dictionary<string, JObject>();
        readonly Dictionary<string, JObject> m_businesses = new Dictionary<string, JObject>();
        readonly Dictionary<string, JObject> m_instances = new Dictionary<string, JObject>();
        readonly List<JObject> m_invitations = new List<JObject>();
        Thread m_thread;

        public string Url { get; private set; }
        public string OrganisationUrl { get { return Url + "organisation/"; } }
        public string BridgeUrl { get { return Url + "bridge/"; } }

        /// <summary>Every request as "METHOD path", in order.</summary>
        public readonly List<string> Requests = new List<string>();

        public ConnectedServicesStandIn(int port)
        {
            Url = string.Format("http://127.0.0.1:{0}/", port);
            m_listener.Prefixes.Add(Url);
        }

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(() =>
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = m_listener.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true };
            m_thread.Start();
        }

        public void Dispose()
        {
            try { m_listener.Stop(); m_listener.Close(); } catch (Exception) { }
        }

        sealed class Answer
        {
            public int Status;
            public JToken Body;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
            public Answer(int status, JToken body = null) { Status = status; Body = body; }
        }

        void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            string method = request.HttpMethod;
            string text;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) { text = reader.ReadToEnd(); }
            JToken body = string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
            bool organisation = path.StartsWith("organisation/");
            Answer answer;
            lock (m_sync)
            {
                Requests.Add(method + " " + path);
                string auth = request.Headers["Authorization"];
                if (string.IsNullOrEmpty(auth) || !auth.StartsWith("Bearer ") || auth.Length <= 7)
                {
                    answer = Error(401, "Unauthorized", "Authorization");
                }
                else if (organisation)
                {
                    answer = Organisation(method, path.Substring("organisation/".Length), request.QueryString, body);
                }
                else if (path.StartsWith("bridge/"))
                {
                    answer = Bridge(method, path.Substring("bridge/".Length), request.QueryString, body);
                }
                else
                {
                    answer = Error(404, "NotFound", path);
                }
            }
            HttpListenerResponse response = context.Response;
            response.StatusCode = answer.Status;
            // Each client reads the correlation header in the case its own service sends it.
            response.AddHeader(organisation ? "x-correlation-id" : "X-Correlation-Id", Guid.NewGuid().ToString());
            foreach (KeyValuePair<string, string> header in answer.Headers)
            {
                response.AddHeader(header.Key, header.Value);
            }
            byte[] bytes = answer.Body == null ? new byte[0] : Encoding.UTF8.GetBytes(answer.Body.ToString(Formatting.None));
            if (answer.Body != null)
            {
                response.ContentType = "application/json";
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        static Answer Error(int status, string code, string field)
        {
            return new Answer(status, new JObject { ["code"] = code, ["details"] = new JArray(new JObject { ["code"] = code, ["field"] = field }) });
        }

        static string Now() { return DateTime.UtcNow.ToString("o"); }

        static string NewId() { return Guid.NewGuid().ToString(); }

        static bool Match(string path, string pattern, out string[] values)
        {
            Match m = Regex.Match(path, "^" + Regex.Replace(pattern, "\\{[^}]+\\}", "([^/]+)") + "$");
            values = m.Success ? m.Groups.Cast<Group>().Skip(1).Select(g => Uri.UnescapeDataString(g.Value)).ToArray() : null;
            return m.Success;
        }

        static Answer Page(IEnumerable<JObject> items, System.Collections.Specialized.NameValueCollection query)
        {
            List<JObject> all = items.ToList();
            int page = int.TryParse(query["page"], out int p) ? p : 1;
            int size = int.TryParse(query["pageItems"], out int s) ? s : all.Count;
            Answer answer = new Answer(200, new JArray(all.Skip((page - 1) * size).Take(size)));
            answer.Headers["X-Pagination-TotalItems"] = all.Count.ToString();
            answer.Headers["X-Pagination-TotalItems-LimitExceeded"] = "false";
            return answer;
        }

        static void Merge(JObject target, JToken changes)
        {
            if (changes is JObject o)
            {
                foreach (JProperty property in o.Properties())
                {
                    target[property.Name] = property.Value.DeepClone();
                }
            }
        }

        JObject NewUser(JToken source)
        {
            JObject user = new JObject { ["id"] = NewId(), ["createdAt"] = Now() };
            foreach (string field in new[] { "email", "firstName", "lastName", "initials", "locale", "externalId", "externalSource" })
            {
                user[field] = source?[field];
            }
            m_users[(string)user["id"]] = user;
            return user;
        }

        JObject BusinessUser(string userId, string businessId)
        {
            JObject user = (JObject)m_users[userId].DeepClone();
            user["userId"] = userId;
            user["businessId"] = businessId;
            return user;
        }

        // ---------------- connected bridge ----------------

        Answer Bridge(string method, string path, System.Collections.Specialized.NameValueCollection query, JToken body)
        {
            string[] v;
            if (method == "POST" && (path == "v4/accounts/provision" || path == "v3/accounts/provision"))
            {
                return Provision(path.StartsWith("v4"), body);
            }
            if (method == "POST" && path == "v1/users/provision")
            {
                string businessId = (string)body?["businessId"];
                if (businessId == null || !m_businesses.ContainsKey(businessId)) return Error(404, "BusinessNotFound", "businessId");
                JObject user = NewUser(body);
                user["roles"] = body["roles"]?.DeepClone();
                ((JArray)m_businesses[businessId]["users"]).Add((string)user["id"]);
                return new Answer(201, new JObject { ["userId"] = user["id"], ["driveUserId"] = NewId() });
            }
            if (method == "GET" && path == "v1/users")
            {
                string email = query["email"];
                return new Answer(200, new JArray(m_users.Values.Where(u => email == null || string.Equals((string)u["email"], email, StringComparison.OrdinalIgnoreCase))));
            }
            if (method == "GET" && Match(path, "v1/accounts/owner/{source}/{id}", out v))
            {
                JObject account = m_accounts.Values.FirstOrDefault(a => (string)a["backOfficeSource"] == v[0] && (string)a["backOfficeId"] == v[1]);
                return account == null ? Error(404, "AccountNotFound", "backOfficeId") : new Answer(200, m_users[(string)account["ownerUserId"]]);
            }
            if (method == "PATCH" && Match(path, "v1/businesses/{b}", out v))
            {
                if (!m_businesses.TryGetValue(v[0], out JObject business)) return Error(404, "BusinessNotFound", "businessId");
                JObject changes = (JObject)body.DeepClone();
                JToken address = changes["businessAddress"];
                changes.Remove("businessAddress");
                Merge(business, changes);
                if (address != null && address.Type == JTokenType.Object) business["addresses"] = new JArray(address.DeepClone());
                return new Answer(204);
            }
            if (method == "PATCH" && Match(path, "v1/businesses/{b}/users/{u}", out v))
            {
                if (!m_businesses.TryGetValue(v[0], out JObject business) || !business["users"].Any(t => (string)t == v[1])) return Error(404, "UserNotFound", "userId");
                m_users[v[1]]["roles"] = body?["roles"]?.DeepClone();
                return new Answer(204);
            }
            if (method == "DELETE" && Match(path, "v1/businesses/{b}/users/{u}", out v))
            {
                return UnlinkBusinessUser(v[0], v[1]);
            }
            if (method == "DELETE" && Match(path, "v1/accounts/{a}/product-instances/{p}/users/{u}", out v))
            {
                return UnlinkInstanceUser(v[1], v[2]);
            }
            if (method == "DELETE" && Match(path, "v1/product-instances/{p}/businesses/{b}", out v))
            {
                if (!m_instances.TryGetValue(v[0], out JObject instance) || (string)instance["businessId"] != v[1]) return Error(404, "ProductInstanceNotFound", "productInstanceId");
                instance["businessId"] = null;
                return new Answer(204);
            }
            if (method == "PUT" && Match(path, "v1/accounts/{a}/product-subscriptions/{s}/licences", out v))
            {
                return Error(403, "LicenceRefused", "productSubscriptionId");
            }
            return Error(404, "NotFound", path);
        }

        Answer Provision(bool v4, JToken body)
        {
            JObject user = NewUser(body["user"]);
            string userId = (string)user["id"];
            JObject account = new JObject
            {
                ["id"] = NewId(), ["ownerUserId"] = userId, ["externalId"] = body["account"]?["externalId"], ["externalSource"] = body["account"]?["externalSource"],
                ["backOfficeSource"] = body["productSubscription"]?["backOfficeSource"], ["backOfficeId"] = body["productSubscription"]?["backOfficeId"],
                ["productSubscriptionId"] = NewId(), ["createdAt"] = Now()
            };
            string accountId = (string)account["id"];
            m_accounts[accountId] = account;
            JToken b = body["business"];
            JObject business = new JObject { ["id"] = (string)b?["id"] ?? NewId(), ["accountId"] = accountId, ["createdAt"] = Now(), ["users"] = new JArray(userId) };
            foreach (string field in new[] { "name", "externalId", "externalSource", "telephone", "mobile", "website", "registeredLocation", "registrationNumber", "taxNumber", "registeredCountry" })
            {
                business[field] = b?[field];
            }
            business["displayName"] = b?["name"];
            business["addresses"] = b?["businessAddress"] == null ? new JArray() : new JArray(new JObject
            {
                ["id"] = NewId(), ["type"] = b["businessAddress"]["type"], ["line1"] = b["businessAddress"]["line1"], ["line2"] = b["businessAddress"]["line2"],
                ["city"] = b["businessAddress"]["city"], ["county"] = b["businessAddress"]["countyStateProvince"], ["postcode"] = b["businessAddress"]["postalCode"],
                ["country"] = b["businessAddress"]["country"], ["createdAt"] = Now()
            });
            string businessId = (string)business["id"];
            m_businesses[businessId] = business;
            // One product instance for the business; licences asked for in the request are not granted.
            JToken productInstance = b?["productInstance"];
            JObject instance = new JObject
            {
                ["id"] = NewId(), ["accountId"] = accountId, ["businessId"] = businessId, ["tenantId"] = NewId(), ["name"] = productInstance?["name"] ?? b?["name"],
                ["productCode"] = productInstance?["productCode"] ?? body["productLicences"]?.FirstOrDefault()?["product"], ["status"] = "Active",
                ["createdAt"] = Now(), ["users"] = new JArray(userId)
            };
            m_instances[(string)instance["id"]] = instance;
            JObject answer = new JObject
            {
                ["userId"] = userId, ["accountId"] = accountId, ["businessId"] = businessId, ["productSubscriptionId"] = account["productSubscriptionId"],
                ["serviceFabric"] = new JObject { ["auth"] = new JObject { ["companyId"] = body["serviceFabric"]?["auth"]?["companyId"] ?? NewId(), ["organisationId"] = body["serviceFabric"]?["auth"]?["organisationId"] ?? NewId(), ["signingKey"] = null } },
                ["drive"] = new JObject { ["datasetIdentifier"] = body["drive"]?["datasetIdentifier"] ?? NewId() }
            };
            if (v4)
            {
                answer["productInstances"] = new JArray(new JObject { ["id"] = instance["id"], ["tenantId"] = instance["tenantId"], ["productCode"] = instance["productCode"], ["productLicences"] = new JArray() });
            }
            else
            {
                answer["tenantId"] = instance["tenantId"];
                answer["productInstanceId"] = instance["id"];
            }
            return new Answer(201, answer);
        }

        Answer UnlinkBusinessUser(string businessId, string userId)
        {
            if (!m_businesses.TryGetValue(businessId, out JObject business)) return Error(404, "BusinessNotFound", "businessId");
            JToken link = business["users"].FirstOrDefault(t => (string)t == userId);
            if (link == null) return Error(404, "UserNotFound", "userId");
            link.Remove();
            return new Answer(204);
        }

        Answer UnlinkInstanceUser(string instanceId, string userId)
        {
            if (!m_instances.TryGetValue(instanceId, out JObject instance)) return Error(404, "ProductInstanceNotFound", "productInstanceId");
            JToken link = instance["users"].FirstOrDefault(t => (string)t == userId);
            if (link == null) return Error(404, "UserNotFound", "userId");
            link.Remove();
            return new Answer(204);
        }

        // ---------------- organisation service ----------------

        Answer Organisation(string method, string path, System.Collections.Specialized.NameValueCollection query, JToken body)
        {
            string[] v;
            JObject business, user, invitation;
            if (method == "GET" && Match(path, "v1/businesses/{b}", out v))
            {
                if (!m_businesses.TryGetValue(v[0], out business)) return Error(404, "BusinessNotFound", "businessId");
                JObject answer = (JObject)business.DeepClone();
                answer.Remove("users");
                answer.Remove("addresses");
                return new Answer(200, answer);
            }
            if (method == "GET" && Match(path, "v1/businesses/{b}/information", out v))
            {
                if (!m_businesses.TryGetValue(v[0], out business)) return Error(404, "BusinessNotFound", "businessId");
                JObject account = m_accounts[(string)business["accountId"]];
                JObject details = (JObject)business.DeepClone();
                details.Remove("users");
                return new Answer(200, new JObject
                {
                    ["accountId"] = account["id"], ["business"] = details, ["owner"] = m_users[(string)account["ownerUserId"]].DeepClone(),
                    ["productInstances"] = new JArray(m_instances.Values.Where(i => (string)i["businessId"] == v[0]).Select(Instance))
                });
            }
            if (method == "PATCH" && Match(path, "v1/businesses/{b}", out v))
            {
                if (!m_businesses.TryGetValue(v[0], out business)) return Error(404, "BusinessNotFound", "businessId");
                Merge(business, body);
                return new Answer(204);
            }
            if (method == "GET" && Match(path, "v1/businesses/{b}/users", out v))
            {
                if (!m_businesses.TryGetValue(v[0], out business)) return Error(404, "BusinessNotFound", "businessId");
                return Page(business["users"].Select(t => BusinessUser((string)t, v[0])), query);
            }
            if (method == "DELETE" && Match(path, "v1/businesses/{b}/users/{u}", out v))
            {
                return UnlinkBusinessUser(v[0], v[1]);
            }
            if (method == "POST" && Match(path, "v1/businesses/{b}/invitations/{type}", out v))
            {
                if (!m_businesses.ContainsKey(v[0])) return Error(404, "BusinessNotFound", "businessId");
                if (string.IsNullOrEmpty((string)body?["email"])) return Error(422, "Required", "email");
                invitation = new JObject
                {
                    ["id"] = NewId(), ["token"] = NewId(), ["sourceBusinessId"] = v[0], ["inviteType"] = v[1], ["email"] = body["email"],
                    ["issuedBy"] = body["issuedBy"], ["locale"] = body["locale"], ["roles"] = body["roles"]?.DeepClone(),
                    ["expiresAt"] = DateTime.UtcNow.AddDays(7).ToString("o"), ["createdAt"] = Now()
                };
                m_invitations.Add(invitation);
                return new Answer(201, new JObject { ["token"] = invitation["token"] });
            }
            if (method == "GET" && Match(path, "v1/businesses/{b}/invitations/sent", out v))
            {
                Match filter = Regex.Match(query["filter"] ?? "", "^InviteType eq '(.*)'$");
                string type = filter.Success ? filter.Groups[1].Value.Replace("''", "'") : null;
                return Page(m_invitations.Where(i => (string)i["sourceBusinessId"] == v[0] && i["cancelledAt"] == null && (type == null || (string)i["inviteType"] == type)), query);
            }
            if (Match(path, "v1/invitations/{token}", out v))
            {
                invitation = m_invitations.FirstOrDefault(i => (string)i["token"] == v[0]);
                if (invitation == null) return Error(404, "InvitationNotFound", "token");
                if (method == "GET") return new Answer(200, invitation);
                if (method == "DELETE")
                {
                    invitation["cancelledAt"] = Now();
                    return new Answer(204);
                }
            }
            if (method == "GET" && Match(path, "v2/users/{u}", out v))
            {
                return m_users.TryGetValue(v[0], out user) ? new Answer(200, user) : Error(404, "UserNotFound", "userId");
            }
            if (method == "GET" && Match(path, "v1/users/{u}/product-instances", out v))
            {
                return Page(m_instances.Values.Where(i => i["users"].Any(t => (string)t == v[0])).Select(Instance), query);
            }
            if (method == "DELETE" && Match(path, "v1/accounts/{a}/product-instances/{p}/users/{u}", out v))
            {
                return UnlinkInstanceUser(v[1], v[2]);
            }
            if (Match(path, "v1/accounts/{a}/product-instances/{p}/licenses", out v) || Match(path, "v1/accounts/{a}/product-subscriptions", out v)
                || Match(path, "v1/accounts/{a}/product-subscriptions/{s}", out v))
            {
                return Error(403, "LicenceRefused", "accountId");
            }
            return Error(404, "NotFound", path);
        }

        static JObject Instance(JObject stored)
        {
            JObject instance = (JObject)stored.DeepClone();
            instance.Remove("users");
            return instance;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8790;
            using (ConnectedServicesStandIn server = new ConnectedServicesStandIn(port))
            {
                server.Start();
                Console.WriteLine("Organisation service: " + server.OrganisationUrl);
                Console.WriteLine("Connected bridge: " + server.BridgeUrl);
                Console.WriteLine("Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
