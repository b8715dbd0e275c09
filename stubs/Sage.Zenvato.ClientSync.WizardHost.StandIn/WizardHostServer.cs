// Stand-in for the sync wizard's web host (default https://wizard-host.example/Wizard/), which can't be had. It
// serves the wizard's value methods that 103 (SyncClientEnablement) reads with GET <base><methodName>, such as
// ClientSyncMode, on 127.0.0.1: a value PUT or POSTed to <base><methodName> is kept and answered (200, the value
// as text); a method with no value answers 204 No Content, as the host does for an unset value.
// Start: mono bin/Sage.Zenvato.ClientSync.WizardHost.StandIn.exe <port> [ClientSyncMode=<0|1|2>]...; point the
// client at it with the appSetting URL_BASE_WIZARD = http://127.0.0.1:<port>/Wizard/
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Sage.Zenvato.ClientSync.WizardHost.StandIn
{
    public class WizardHostServer : IDisposable
    {
        private const string BasePath = "/Wizard/";
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Number of GET requests served, per method name.</summary>
        public readonly Dictionary<string, int> Reads = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public string BaseUrl { get; }

        public WizardHostServer(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + BasePath;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static void Main(string[] args)
        {
            using (var server = new WizardHostServer(args.Length > 0 ? int.Parse(args[0]) : 8093))
            {
                for (int i = 1; i < args.Length; i++)
                {
                    string[] pair = args[i].Split(new[] { '=' }, 2);
                    server.Set(pair[0], pair.Length > 1 ? pair[1] : string.Empty);
                }
                Console.WriteLine("Listening on " + server.BaseUrl + "; Enter stops.");
                Console.ReadLine();
            }
        }

        /// <summary>Keeps a value for a method, as a PUT to it does.</summary>
        public void Set(string methodName, string value)
        {
            lock (values) values[methodName] = value;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception) { Reply(ctx, 500, null); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (!path.StartsWith(BasePath, StringComparison.OrdinalIgnoreCase) || path.Length == BasePath.Length)
            {
                Reply(ctx, 404, null);
                return;
            }
            string method = path.Substring(BasePath.Length);
            switch (ctx.Request.HttpMethod)
            {
                case "GET":
                    string value;
                    lock (values)
                    {
                        Reads[method] = (Reads.TryGetValue(method, out int n) ? n : 0) + 1;
                        values.TryGetValue(method, out value);
                    }
                    if (value == null)
                        Reply(ctx, 204, null);
                    else
                        Reply(ctx, 200, value);
                    break;
                case "PUT":
                case "POST":
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        Set(method, reader.ReadToEnd().Trim());
                    Reply(ctx, 204, null);
                    break;
                default:
                    Reply(ctx, 405, null);
                    break;
            }
        }

        private static void Reply(HttpListenerContext ctx, int status, string text)
        {
            ctx.Response.StatusCode = status;
            if (text != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                ctx.Response.ContentType = "text/plain; charset=utf-8";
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
