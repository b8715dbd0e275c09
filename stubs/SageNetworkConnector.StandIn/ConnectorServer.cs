// Stand-in for the cloud connector service ("Sage Network") that 069 (Sage.Zenvato.Network.DataCollector) sends a
// company's records to through the connector SDK; the real service can't be had. On 127.0.0.1 it serves the SDK's
// JSON:API routes (see stubs/SageConnectorSDK.NetStandard20/SageConnectorApi.cs): a created sync gets an attachment
// whose upload URL points back here; the zip PUT there is kept; finishing the sync with its attachment marks it
// Completed (or Failed when nothing was uploaded); syncs are retrieved and queried by id; events are kept.
// Start: mono bin/SageNetworkConnector.StandIn.exe <port>; point the collector at it with the appSetting
// EnvironmentURL.Production = http://127.0.0.1:<port>/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace SageNetworkConnector.StandIn
{
    public class ConnectorServer : IDisposable
    {
        public class SyncTask
        {
            public string Id, DataSetId, SyncType, Status = "Pending", AttachmentId;
            public byte[] Zip;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        public readonly Dictionary<string, SyncTask> Syncs = new Dictionary<string, SyncTask>();
        public readonly List<JObject> Events = new List<JObject>();
        public readonly List<string> BearerTokens = new List<string>();

        public string BaseUrl { get; }

        public ConnectorServer(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static void Main(string[] args)
        {
            using (var server = new ConnectorServer(args.Length > 0 ? int.Parse(args[0]) : 8095))
            {
                Console.WriteLine("Listening on " + server.BaseUrl + "; Enter stops.");
                Console.ReadLine();
                lock (server.Syncs)
                    foreach (SyncTask s in server.Syncs.Values)
                        Console.WriteLine(s.Id + " " + s.SyncType + " " + s.Status + " " + (s.Zip == null ? 0 : s.Zip.Length) + " bytes");
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception ex)
                {
                    try { Reply(ctx, 500, new JObject(new JProperty("errors", new JArray(new JObject(new JProperty("title", ex.Message)))))); }
                    catch (Exception) { }
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string method = ctx.Request.HttpMethod;
            string[] path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            string auth = ctx.Request.Headers["Authorization"];
            if (auth != null)
                lock (BearerTokens) BearerTokens.Add(auth);

            if (method == "PUT" && path.Length == 2 && path[0] == "attachments")
            {
                var bytes = new MemoryStream();
                ctx.Request.InputStream.CopyTo(bytes);
                lock (Syncs)
                {
                    SyncTask s = Syncs.Values.FirstOrDefault(t => t.AttachmentId == path[1]);
                    if (s == null) { Reply(ctx, 404, null); return; }
                    s.Zip = bytes.ToArray();
                }
                Reply(ctx, 200, null);
                return;
            }
            if (path.Length < 3 || path[0] != "datasets")
            {
                Reply(ctx, 404, null);
                return;
            }
            string dataSetId = path[1];
            JObject body = null;
            if (ctx.Request.HasEntityBody)
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = JObject.Parse(reader.ReadToEnd());

            lock (Syncs)
            {
                if (path[2] == "events" && method == "POST")
                {
                    lock (Events) Events.Add(body);
                    Reply(ctx, 201, body);
                }
                else if (path[2] == "syncs" && path.Length == 3 && method == "POST")
                {
                    var s = new SyncTask
                    {
                        Id = Guid.NewGuid().ToString(),
                        DataSetId = dataSetId,
                        SyncType = (string)body.SelectToken("data.attributes.syncType"),
                        AttachmentId = Guid.NewGuid().ToString()
                    };
                    Syncs[s.Id] = s;
                    Reply(ctx, 201, SyncDocument(s, true));
                }
                else if (path[2] == "syncs" && path.Length == 3 && method == "GET")
                {
                    var ids = Regex.Matches(ctx.Request.QueryString["filter"] ?? string.Empty, "Id eq '([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value);
                    var found = ids.Where(Syncs.ContainsKey).Select(id => Syncs[id]).Where(t => t.DataSetId == dataSetId);
                    Reply(ctx, 200, new JObject(new JProperty("data", new JArray(found.Select(SyncResource)))));
                }
                else if (path[2] == "syncs" && path.Length == 4 && Syncs.TryGetValue(path[3], out SyncTask task) && task.DataSetId == dataSetId)
                {
                    if (method == "PATCH")
                    {
                        string attachment = (string)body.SelectToken("data.relationships.attachment.data.id");
                        task.Status = attachment == task.AttachmentId && task.Zip != null ? "Completed" : "Failed";
                    }
                    Reply(ctx, 200, SyncDocument(task, false));
                }
                else
                {
                    Reply(ctx, 404, null);
                }
            }
        }

        private JObject SyncResource(SyncTask s)
        {
            return JObject.FromObject(new
            {
                id = s.Id,
                type = "SyncTask",
                attributes = new { status = s.Status, syncType = s.SyncType },
                relationships = new { attachment = new { data = new { id = s.AttachmentId, type = "Attachment" } } }
            });
        }

        private JObject SyncDocument(SyncTask s, bool withAttachment)
        {
            var doc = new JObject(new JProperty("data", SyncResource(s)));
            var included = new JArray();
            if (withAttachment)
                included.Add(JObject.FromObject(new { id = s.AttachmentId, type = "Attachment", attributes = new { uploadUrl = BaseUrl + "attachments/" + s.AttachmentId } }));
            doc["included"] = included;
            return doc;
        }

        private static void Reply(HttpListenerContext ctx, int status, JObject json)
        {
            ctx.Response.StatusCode = status;
            if (json != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(json.ToString(Newtonsoft.Json.Formatting.None));
                ctx.Response.ContentType = "application/vnd.api+json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
