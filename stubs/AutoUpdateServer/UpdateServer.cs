// Stands in for the vendor's update service (https://update.../au/services/UpdateService), on 127.0.0.1.
// Its catalog is a folder: updates.json lists the updates (UpdateId, ProductId, VersionId, FriendlyName,
// Description, FileName) and files/ holds their packages. A check (POST <prefix>check, the installation as
// JSON) is kept and answered with the catalog's updates for the installation's product whose version is
// higher than the installed one (parts compared as numbers), each with its package's SHA-256; a package is
// served at <prefix>files/<UpdateId>/<FileName>. GET <prefix>checks lists the checks received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Threading;
using Sage.Ssdp.Security.Client;

namespace AutoUpdateServer
{
    public class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly string prefix;
        private readonly List<AppInstall> checks = new List<AppInstall>();

        /// <param name="folder">The catalog folder (updates.json, files/).</param>
        /// <param name="prefix">e.g. http://127.0.0.1:18027/au/services/UpdateService/</param>
        public UpdateServer(string folder, string prefix)
        {
            this.folder = folder;
            this.prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(this.prefix);
        }

        /// <summary>The checks received so far.</summary>
        public AppInstall[] Checks
        {
            get { lock (checks) return checks.ToArray(); }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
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
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    Write(context.Response, e.Message);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string local = path.StartsWith(new Uri(prefix).AbsolutePath) ? path.Substring(new Uri(prefix).AbsolutePath.Length) : null;
            if (local == "check" && context.Request.HttpMethod == "POST")
            {
                var install = (AppInstall)new DataContractJsonSerializer(typeof(AppInstall)).ReadObject(context.Request.InputStream);
                lock (checks) checks.Add(install);
                SoftwareUpdate[] offered = Catalog()
                    .Where(u => string.Equals(u.ProductId, install.ProductId, StringComparison.OrdinalIgnoreCase)
                        && Compare(install.VersionId, u.VersionId) < 0)
                    .ToArray();
                foreach (SoftwareUpdate update in offered)
                    update.FileHash = Hash(Path.Combine(folder, "files", update.FileName));
                context.Response.ContentType = "application/json";
                new DataContractJsonSerializer(typeof(SoftwareUpdate[])).WriteObject(context.Response.OutputStream, offered);
            }
            else if (local == "checks" && context.Request.HttpMethod == "GET")
            {
                context.Response.ContentType = "application/json";
                new DataContractJsonSerializer(typeof(AppInstall[])).WriteObject(context.Response.OutputStream, Checks);
            }
            else if (local != null && local.StartsWith("files/") && context.Request.HttpMethod == "GET")
            {
                string[] parts = local.Split('/');
                SoftwareUpdate update = parts.Length == 3 ? Catalog().FirstOrDefault(u => u.UpdateId == Uri.UnescapeDataString(parts[1])) : null;
                if (update == null || update.FileName != Uri.UnescapeDataString(parts[2]))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                byte[] content = File.ReadAllBytes(Path.Combine(folder, "files", update.FileName));
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = content.Length;
                context.Response.OutputStream.Write(content, 0, content.Length);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        private SoftwareUpdate[] Catalog()
        {
            using (var file = File.OpenRead(Path.Combine(folder, "updates.json")))
                return (SoftwareUpdate[])new DataContractJsonSerializer(typeof(SoftwareUpdate[])).ReadObject(file);
        }

        private static string Hash(string file)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(file))
                return string.Concat(sha.ComputeHash(stream).Select(b => b.ToString("x2")));
        }

        /// <summary>Dotted versions part by part as numbers; an empty version is lowest.</summary>
        public static int Compare(string a, string b)
        {
            string[] x = (a ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string[] y = (b ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                long p = i < x.Length && long.TryParse(x[i], out long px) ? px : -1;
                long q = i < y.Length && long.TryParse(y[i], out long qy) ? qy : -1;
                if (p != q) return p.CompareTo(q);
            }
            return 0;
        }

        private static void Write(HttpListenerResponse response, string text)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    public static class Program
    {
        /// <summary>AutoUpdateServer.exe &lt;catalog folder&gt; &lt;port&gt;: serves until Enter.</summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: AutoUpdateServer.exe <catalog folder> <port>");
                return 1;
            }
            using (var server = new UpdateServer(args[0], "http://127.0.0.1:" + args[1] + "/au/services/UpdateService/"))
            {
                server.Start();
                Console.WriteLine("Update service on http://127.0.0.1:" + args[1] + "/au/services/UpdateService/ (Enter stops it)");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
