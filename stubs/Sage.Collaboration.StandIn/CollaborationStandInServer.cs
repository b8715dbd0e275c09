// Stands in for the collaboration (dataset sharing) web service that 022's CollaborationServiceAPI
// talks to. Only the routes the client calls are served (clients, datasets, lock create/refresh/
// release, payload upload/status/pull/download, rebase status); it keeps what is posted (clients,
// datasets, locks, uploaded payloads as sent with the x-amz-meta-* properties of their upload, sync
// states) and answers from it. A push rebase is asked for
// once a dataset holds RebaseAfterPayloads payloads.
// It listens on 127.0.0.1 only; the client's ServiceRootURL setting points at Url.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Sage.Collaboration.Common;
using Sage.Collaboration.Common.WebContracts;

namespace Sage.Collaboration.StandIn
{
    public sealed class CollaborationStandInServer : IDisposable
    {
        public sealed class StoredPayload
        {
            public string UUID;
            public string Scope;
            public string SyncState;
            public byte[] Content;
            public Dictionary<string, string> Properties;
        }

        sealed class DatasetState
        {
            public Dataset Dataset;
            public int SyncCounter;
            public readonly Dictionary<string, string> LockByScope = new Dictionary<string, string>();
            public readonly List<StoredPayload> Payloads = new List<StoredPayload>();
        }

        sealed class PendingUpload
        {
            public DatasetState Owner;
            public string Scope;
            public string LockId;
            public byte[] Content;
            public Dictionary<string, string> Properties;
        }

        readonly HttpListener m_listener = new HttpListener();
        readonly JsonDotNetSerializer m_json = new JsonDotNetSerializer();
        readonly Dictionary<string, DatasetState> m_datasets = new Dictionary<string, DatasetState>();
        readonly Dictionary<string, PendingUpload> m_uploads = new Dictionary<string, PendingUpload>();
        readonly Dictionary<string, Client> m_clients = new Dictionary<string, Client>();
        readonly Dictionary<string, int> m_refreshes = new Dictionary<string, int>();

        /// <summary>The lock refresh interval the service gives its clients, in milliseconds.</summary>
        public int HeartBeatInterval { get; set; } = 30000;

        /// <summary>The payload count at which the service asks for a push rebase.</summary>
        public const int RebaseAfterPayloads = 100;
        readonly object m_sync = new object();
        Thread m_thread;

        /// <summary>The service root, e.g. http://127.0.0.1:port/api</summary>
        public string Url { get; private set; }

        public CollaborationStandInServer(int port)
        {
            Url = string.Format("http://127.0.0.1:{0}/api", port);
            m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        public void Dispose()
        {
            try { m_listener.Stop(); m_listener.Close(); } catch (ObjectDisposedException) { }
        }

        /// <summary>Payloads uploaded and completed for a dataset, oldest first.</summary>
        public List<StoredPayload> PayloadsOf(string datasetId)
        {
            lock (m_sync)
            {
                DatasetState ds;
                return m_datasets.TryGetValue(datasetId, out ds) ? ds.Payloads.ToList() : new List<StoredPayload>();
            }
        }

        /// <summary>How many times the lock was refreshed.</summary>
        public int RefreshesOf(string lockId)
        {
            lock (m_sync)
            {
                int count;
                return m_refreshes.TryGetValue(lockId, out count) ? count : 0;
            }
        }

        void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    byte[] raw;
                    using (var buffer = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(buffer);
                        raw = buffer.ToArray();
                    }
                    int status;
                    object answer;
                    lock (m_sync)
                        answer = Route(ctx.Request, raw, out status);
                    ctx.Response.StatusCode = status;
                    if (answer != null)
                    {
                        // A payload's content goes back as it was uploaded; every other answer is JSON.
                        byte[] bytes = answer as byte[] ?? Encoding.UTF8.GetBytes((string)answer);
                        ctx.Response.ContentType = answer is byte[] ? "application/octet-stream" : "application/json";
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
                }
            }
        }

        string Diagnosis(string appCode, string message, out int status, int code)
        {
            status = code;
            return m_json.Serialize(new DiagnosisCollection
            {
                Diagnoses = new List<Diagnosis> { new Diagnosis { Severity = "error", ApplicationCode = appCode, Message = message } }
            });
        }

        object Route(HttpListenerRequest http, byte[] raw, out int status)
        {
            string method = http.HttpMethod, path = http.Url.AbsolutePath, body = Encoding.UTF8.GetString(raw);
            System.Collections.Specialized.NameValueCollection query = http.QueryString;
            string[] p = path.Trim('/').Split('/');
            if (p.Length < 2 || p[0] != "api")
                return Diagnosis("Invalid Request", "unknown route", out status, 404);

            // /api/clients and /api/clients/{id}
            if (p[1] == "clients")
            {
                if (p.Length == 2 && method == "GET")
                {
                    status = 200;
                    return m_json.Serialize(new ClientCollection { Clients = m_clients.Values.ToList() });
                }
                if (p.Length == 2 && method == "POST")
                {
                    var request = (ClientRequest)m_json.Deserialize(body, typeof(ClientRequest));
                    if (request == null || string.IsNullOrEmpty(request.Title))
                        return Diagnosis("Invalid Request", "no client title", out status, 400);
                    var client = new Client { UUID = Guid.NewGuid().ToString(), Title = request.Title, PriorityLevel = request.PriorityLevel, Properties = request.Properties };
                    m_clients[client.UUID] = client;
                    status = 201;
                    return m_json.Serialize(client);
                }
                Client known;
                if (p.Length != 3 || !m_clients.TryGetValue(p[2], out known))
                    return Diagnosis("ClientNotFound", "no such client", out status, 404);
                if (method == "GET")
                {
                    status = 200;
                    return m_json.Serialize(known);
                }
                if (method == "PATCH" || method == "PUT")
                {
                    var request = (ClientRequest)m_json.Deserialize(body, typeof(ClientRequest));
                    if (request == null)
                        return Diagnosis("Invalid Request", "no client", out status, 400);
                    if (request.Title != null) known.Title = request.Title;
                    known.PriorityLevel = request.PriorityLevel;
                    if (request.Properties != null) known.Properties = request.Properties;
                    status = 200;
                    return m_json.Serialize(known);
                }
                if (method == "DELETE")
                {
                    m_clients.Remove(p[2]);
                    status = 204;
                    return null;
                }
                return Diagnosis("Invalid Request", "unknown route", out status, 404);
            }

            // /api/downloads/{payload id}: the content of a stored payload.
            if (p[1] == "downloads" && p.Length == 3 && method == "GET")
            {
                StoredPayload stored = m_datasets.Values.SelectMany(d => d.Payloads).FirstOrDefault(x => x.UUID == p[2]);
                if (stored == null)
                    return Diagnosis("Invalid Request", "no such payload", out status, 404);
                status = 200;
                return stored.Content;
            }

            // /api/datasets and /api/datasets/{id}
            if (p[1] == "datasets")
            {
                if (p.Length == 2 && method == "POST")
                {
                    var request = (DatasetRequest)m_json.Deserialize(body, typeof(DatasetRequest));
                    if (request == null)
                        return Diagnosis("Invalid Request", "no dataset", out status, 400);
                    var state = new DatasetState();
                    state.Dataset = new Dataset
                    {
                        UUID = Guid.NewGuid().ToString(), Application = request.Application, Version = request.Version,
                        Title = request.Title, Owner = request.Owner, Scopes = request.Scopes, Properties = request.Properties,
                        Created = DateTime.UtcNow.ToString("o")
                    };
                    m_datasets[state.Dataset.UUID] = state;
                    status = 201;
                    return m_json.Serialize(state.Dataset);
                }
                DatasetState found;
                if (p.Length == 3 && method == "GET" && m_datasets.TryGetValue(p[2], out found))
                {
                    status = 200;
                    return m_json.Serialize(found.Dataset);
                }
                return Diagnosis("DatasetNotFound", "no such dataset", out status, 404);
            }

            // /api/uploads/{id}[/complete|/cancel]
            if (p[1] == "uploads" && p.Length >= 3)
            {
                PendingUpload upload;
                if (!m_uploads.TryGetValue(p[2], out upload))
                    return Diagnosis("Invalid Request", "no such upload", out status, 404);
                if (p.Length == 3 && method == "PUT")
                {
                    // The payload's properties travel as x-amz-meta-* headers, as on a storage upload.
                    upload.Content = raw;
                    upload.Properties = http.Headers.AllKeys.Where(k => k.StartsWith("x-amz-meta-", StringComparison.OrdinalIgnoreCase))
                        .ToDictionary(k => k.Substring("x-amz-meta-".Length), k => http.Headers[k]);
                    status = 200;
                    return null;
                }
                if (p.Length == 4 && p[3] == "complete" && method == "POST" && upload.Content != null)
                {
                    m_uploads.Remove(p[2]);
                    DatasetState ds = upload.Owner;
                    ds.SyncCounter++;
                    string syncState = ds.SyncCounter.ToString();
                    ds.Payloads.Add(new StoredPayload { UUID = p[2], Scope = upload.Scope, SyncState = syncState, Content = upload.Content, Properties = upload.Properties });
                    status = 200;
                    return m_json.Serialize(new PayloadUploadCompletion
                    {
                        SyncState = syncState, LockId = upload.LockId, Scope = upload.Scope, UUID = p[2],
                        Size = upload.Content.Length, Created = DateTime.UtcNow.ToString("o")
                    });
                }
                if (p.Length == 4 && p[3] == "cancel" && method == "POST")
                {
                    m_uploads.Remove(p[2]);
                    status = 204;
                    return null;
                }
                return Diagnosis("Invalid Request", "upload not ready", out status, 409);
            }

            // /api/{dataset}/locks/... and /api/{dataset}/payloads/...; an empty sync state is a
            // client that holds nothing yet.
            DatasetState dataset;
            if (!m_datasets.TryGetValue(p[1], out dataset))
                return Diagnosis("DatasetNotFound", "no such dataset", out status, 404);
            string current = dataset.SyncCounter.ToString();
            string rest = string.Join("/", p.Skip(2));

            if (rest == "locks/$service/create" && method == "POST")
            {
                var request = (LockRequest)m_json.Deserialize(body, typeof(LockRequest));
                if (request == null || string.IsNullOrEmpty(request.Scope))
                    return Diagnosis("Invalid Request", "no scope", out status, 400);
                if (dataset.LockByScope.ContainsKey(request.Scope))
                {
                    status = 202;
                    return m_json.Serialize(new LockRetry { HasExpired = false, RetryInterval = 1000 });
                }
                if (!string.IsNullOrEmpty(request.SyncState) && request.SyncState != current)
                    return Diagnosis("NotUpToDate", "sync state is behind", out status, 409);
                string lockId = Guid.NewGuid().ToString();
                dataset.LockByScope[request.Scope] = lockId;
                status = 201;
                return m_json.Serialize(new Lock { UUID = lockId, Scope = request.Scope, HeartBeatInterval = HeartBeatInterval, SyncState = current });
            }
            if (p.Length == 6 && p[2] == "locks" && p[4] == "$service" && p[5] == "refresh" && method == "POST")
            {
                string scope = dataset.LockByScope.Where(kv => kv.Value == p[3]).Select(kv => kv.Key).FirstOrDefault();
                if (scope == null)
                    return Diagnosis("InvalidLock", "lock not held", out status, 404);
                int count;
                m_refreshes.TryGetValue(p[3], out count);
                m_refreshes[p[3]] = count + 1;
                status = 200;
                return m_json.Serialize(new Lock { UUID = p[3], Scope = scope, HeartBeatInterval = HeartBeatInterval, SyncState = current });
            }
            if (p.Length == 4 && p[2] == "locks" && method == "DELETE")
            {
                string scope = dataset.LockByScope.Where(kv => kv.Value == p[3]).Select(kv => kv.Key).FirstOrDefault();
                if (scope == null)
                    return Diagnosis("InvalidLock", "lock not held", out status, 409);
                dataset.LockByScope.Remove(scope);
                status = 204;
                return null;
            }
            if (rest == "payloads/$service/push" && method == "POST")
            {
                var request = (PayloadUploadRequest)m_json.Deserialize(body, typeof(PayloadUploadRequest));
                if (request == null || string.IsNullOrEmpty(request.Scope))
                    return Diagnosis("Invalid Request", "no scope", out status, 400);
                string held;
                if (!dataset.LockByScope.TryGetValue(request.Scope, out held) || held != request.LockId)
                    return Diagnosis("InvalidLock", "scope is not locked by this lock", out status, 409);
                if (request.SyncState != current)
                    return Diagnosis("NotUpToDate", "sync state is behind", out status, 409);
                string uploadId = Guid.NewGuid().ToString();
                m_uploads[uploadId] = new PendingUpload { Owner = dataset, Scope = request.Scope, LockId = held };
                string uploadUrl = Url + "/uploads/" + uploadId;
                status = 201;
                return m_json.Serialize(new PayloadUploadInfo
                {
                    Instructions = new List<Instruction> { new Instruction("indirect", "application/json", uploadUrl, null) },
                    SyncState = current, LockId = held, Scope = request.Scope, UUID = uploadId,
                    CompletionUrl = uploadUrl + "/complete", CancellationUrl = uploadUrl + "/cancel"
                });
            }
            if ((rest == "payloads/$service/status" || rest == "payloads/$service/pull") && method == "POST")
            {
                var request = (PayloadDownloadRequest)m_json.Deserialize(body, typeof(PayloadDownloadRequest));
                int since;
                if (request == null || string.IsNullOrEmpty(request.Scope) || !int.TryParse(string.IsNullOrEmpty(request.SyncState) ? "0" : request.SyncState, out since))
                    return Diagnosis("Invalid Request", "no scope or sync state", out status, 400);
                List<StoredPayload> newer = dataset.Payloads.Where(x => x.Scope == request.Scope && int.Parse(x.SyncState) > since).ToList();
                status = 200;
                if (rest == "payloads/$service/status")
                    return m_json.Serialize(new PayloadStatus
                    {
                        TotalPayloads = newer.Count, TotalPayloadSize = newer.Sum(x => x.Content.Length),
                        PullPayloadInterval = 1000, LatestSyncState = current
                    });
                int start = int.Parse(query["startIndex"] ?? "0"), count = int.Parse(query["count"] ?? "1");
                return m_json.Serialize(new PayloadDownloadInfoCollection
                {
                    Payloads = newer.Skip(start).Take(count).Select(x => new PayloadDownloadInfo
                    {
                        Instructions = new List<Instruction> { new Instruction("indirect", "application/json", Url + "/downloads/" + x.UUID, null) },
                        Scope = x.Scope, SyncState = x.SyncState, UUID = x.UUID, Size = x.Content.Length.ToString(), Properties = x.Properties,
                        IsUptoDate = x.SyncState == current
                    }).ToList()
                });
            }
            if (rest == "rebases/$service/status" && method == "POST")
            {
                status = 200;
                return m_json.Serialize(new RebaseStatus { RequiresPushRebase = dataset.Payloads.Count >= RebaseAfterPayloads });
            }
            return Diagnosis("Invalid Request", "unknown route", out status, 404);
        }

        /// <summary>Runs the stand-in until Enter: Sage.Collaboration.StandIn.exe [port]</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            using (var server = new CollaborationStandInServer(port))
            {
                server.Start();
                Console.WriteLine("Collaboration stand-in at " + server.Url + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
