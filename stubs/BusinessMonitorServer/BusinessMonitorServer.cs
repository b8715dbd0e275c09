// Stand-in for the accountant's Business Monitor web API (the server behind
// Sage.BusinessMonitor.Shared.BizMonAPI), on 127.0.0.1. Only the routes the client calls:
//   GET    <base>one_time_key/<invite code>  pair: answers {"auth_data":{...}}, 403 for an unknown code
//   GET    <base>auth_data                   the pairing of X_AUTH_TOKEN (403 when unknown)
//   POST   <base>auth_data                   sets client_enabled of that pairing
//   DELETE <base>auth_data                   removes that pairing, answers its last auth data
//   GET    any other path                    date query: ranges still to upload up to UPASOF
//   POST   any other path                    upload: X_IV + AES(gzip+Base64(JSON)) body, kept decrypted
// Invite codes are those the accountant side created (AddInvite, or the command line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace BusinessMonitorServer
{
    public class Pairing
    {
        public string token;
        public string encryption_key;
        public bool client_enabled = true;
        public bool upload_ready = true;
        public DateTime? LastUploadAsOf;
        public List<Upload> Uploads = new List<Upload>();
    }

    public class Upload
    {
        public string AsOf;
        public string MachineGuid;
        public string Json;
    }

    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly HashSet<string> invites = new HashSet<string>();
        readonly Dictionary<string, Pairing> pairings = new Dictionary<string, Pairing>();
        readonly object sync = new object();

        /// <param name="prefix">e.g. "http://127.0.0.1:38030/business_monitor_api/"</param>
        public Server(string prefix)
        {
            listener.Prefixes.Add(prefix);
            Prefix = prefix;
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public string Prefix { get; private set; }

        public void AddInvite(string code)
        {
            lock (sync) invites.Add(code);
        }

        public Pairing GetPairing(string token)
        {
            lock (sync) { Pairing p; pairings.TryGetValue(token ?? "", out p); return p; }
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = listener.EndGetContext(ar); }
            catch (Exception) { return; }
            listener.BeginGetContext(OnContext, null);
            try
            {
                lock (sync) Handle(ctx);
            }
            catch (Exception ex)
            {
                Reply(ctx, 500, JsonConvert.SerializeObject(new { message = ex.Message }));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string route = req.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length).Trim('/');
            Pairing pairing;
            pairings.TryGetValue(req.Headers["X_AUTH_TOKEN"] ?? "", out pairing);

            if (route.StartsWith("one_time_key/") && req.HttpMethod == "GET")
            {
                string code = route.Substring("one_time_key/".Length);
                if (!invites.Remove(code)) { Reply(ctx, 403, "{\"message\":\"Forbidden\"}"); return; }
                pairing = new Pairing { token = Guid.NewGuid().ToString("N"), encryption_key = Guid.NewGuid().ToString("N") };
                pairings[pairing.token] = pairing;
                Reply(ctx, 200, JsonConvert.SerializeObject(new { auth_data = AuthData(pairing, "paired") }));
                return;
            }
            if (pairing == null) { Reply(ctx, 403, "{\"message\":\"Forbidden\"}"); return; }

            if (route == "auth_data")
            {
                if (req.HttpMethod == "POST")
                    pairing.client_enabled = JsonConvert.DeserializeAnonymousType(ReadBody(req), new { client_enabled = true }).client_enabled;
                else if (req.HttpMethod == "DELETE")
                    pairings.Remove(pairing.token);
                Reply(ctx, 200, JsonConvert.SerializeObject(AuthData(pairing, req.HttpMethod == "DELETE" ? "unpaired" : "ok")));
                return;
            }

            DateTime asOf = ParseAsOf(req.Headers["UPASOF"]);
            if (req.HttpMethod == "GET")
            {
                // Everything after the last uploaded as-of date, or the as-of year when nothing came yet.
                DateTime start = pairing.LastUploadAsOf.HasValue ? pairing.LastUploadAsOf.Value.AddDays(1) : new DateTime(asOf.Year, 1, 1);
                var dates = start <= asOf ? new[] { new { start, end = asOf } } : new object[0];
                Reply(ctx, 200, JsonConvert.SerializeObject(new
                {
                    last_upload = pairing.LastUploadAsOf ?? DateTime.MinValue,
                    asof = asOf.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                    upload_started_via = "client",
                    using_sched_dates = false,
                    dates
                }));
                return;
            }
            if (req.HttpMethod == "POST")
            {
                string json = Decrypt(ReadBody(req), pairing.encryption_key, req.Headers["X_IV"]);
                pairing.Uploads.Add(new Upload { AsOf = req.Headers["UPASOF"], MachineGuid = req.Headers["UPN"], Json = json });
                pairing.LastUploadAsOf = asOf;
                Reply(ctx, 200, JsonConvert.SerializeObject(AuthData(pairing, "uploaded")));
                return;
            }
            Reply(ctx, 405, "{\"message\":\"Method Not Allowed\"}");
        }

        static object AuthData(Pairing p, string message)
        {
            return new { token = p.token, encryption_key = p.encryption_key, message, error_code = 0, p.client_enabled, p.upload_ready };
        }

        static DateTime ParseAsOf(string asOf)
        {
            DateTime d;
            return DateTime.TryParseExact(asOf ?? "", "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.Today;
        }

        /// <summary>AES-CBC with the pairing key and the posted IV, then Base64 + gzip back to the JSON text.</summary>
        static string Decrypt(string payload, string key, string iv)
        {
            byte[] plain;
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(Encoding.ASCII.GetBytes(key), Convert.FromBase64String(iv)))
            {
                byte[] cipher = Convert.FromBase64String(payload);
                plain = dec.TransformFinalBlock(cipher, 0, cipher.Length);
            }
            byte[] gz = Convert.FromBase64String(Encoding.UTF8.GetString(plain));
            using (var gs = new GZipStream(new MemoryStream(gz), CompressionMode.Decompress))
            using (var reader = new StreamReader(gs, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        static string ReadBody(HttpListenerRequest req)
        {
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        static void Reply(HttpListenerContext ctx, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>BusinessMonitorServer.exe PREFIX [INVITE_CODE...]: serves until Enter.</summary>
        static void Main(string[] args)
        {
            using (var server = new Server(args.Length > 0 ? args[0] : "http://127.0.0.1:3030/business_monitor_api/"))
            {
                foreach (string code in args.Skip(1))
                    server.AddInvite(code);
                Console.WriteLine("Business Monitor stand-in on " + server.Prefix + "; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
