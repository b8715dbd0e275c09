// Stand-in for the RalteVex REST API (reference data for payroll legislations) that 020's
// RalteVex.Api client calls, on 127.0.0.1. Only the legislation routes:
//   GET <base>v1/legislations                           the legislations
//   GET <base>v1/legislations/{legislationId}/subTypes  the sub types of one legislation (404 if unknown)
// Both need the "tenantId" header (400 without it), take filter ("name eq 'X'" or a plain text that the
// name contains), orderby (id|name), page (from 1) and pageItems. The lists come from a JSON file
// {"legislations":[{"id":..,"name":..}], "subTypes":{"<legislationId>":[{"id":..,"name":..}]}}:
//   mono bin/RalteVexServer.exe http://127.0.0.1:18720/ data.json
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace RalteVexServer
{
    public class Item
    {
        public string id;
        public string name;
    }

    public class Data
    {
        public List<Item> legislations = new List<Item>();
        public Dictionary<string, List<Item>> subTypes = new Dictionary<string, List<Item>>();
    }

    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public Server(string prefix, Data data)
        {
            Data = data;
            _listener.Prefixes.Add(prefix);
        }

        public Data Data { get; private set; }

        /// <summary>The tenant header of each request served, in order.</summary>
        public List<string> Tenants { get; } = new List<string>();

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
            try { Serve(context); }
            finally { context.Response.Close(); }
        }

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            string tenant = request.Headers["tenantId"];
            if (string.IsNullOrEmpty(tenant)) { Answer(context, 400, "{\"message\":\"tenantId header missing\"}"); return; }
            lock (Tenants) Tenants.Add(tenant);

            string path = request.Url.AbsolutePath.TrimEnd('/');
            List<Item> list = null;
            var sub = Regex.Match(path, "/v1/legislations/([^/]+)/subTypes$");
            if (request.HttpMethod == "GET" && path.EndsWith("/v1/legislations"))
                list = Data.legislations;
            else if (request.HttpMethod == "GET" && sub.Success)
                Data.subTypes.TryGetValue(Uri.UnescapeDataString(sub.Groups[1].Value), out list);
            if (list == null) { Answer(context, 404, "{\"message\":\"not found\"}"); return; }

            IEnumerable<Item> result = list;
            string filter = request.QueryString["filter"];
            if (!string.IsNullOrEmpty(filter))
            {
                var eq = Regex.Match(filter, @"^\s*name\s+eq\s+'(.*)'\s*$");
                result = eq.Success ? result.Where(i => i.name == eq.Groups[1].Value)
                                    : result.Where(i => (i.name ?? "").IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            string orderby = request.QueryString["orderby"];
            if (orderby == "name") result = result.OrderBy(i => i.name);
            else if (orderby == "id") result = result.OrderBy(i => i.id);
            int pageItems;
            if (int.TryParse(request.QueryString["pageItems"], out pageItems) && pageItems > 0)
            {
                int page;
                if (!int.TryParse(request.QueryString["page"], out page) || page < 1) page = 1;
                result = result.Skip((page - 1) * pageItems).Take(pageItems);
            }
            Answer(context, 200, JsonConvert.SerializeObject(result.ToList()));
        }

        private static void Answer(HttpListenerContext context, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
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
            var data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(args[1]));
            using (var server = new Server(args[0], data))
            {
                server.Start();
                Console.WriteLine("RalteVex stand-in on " + args[0] + "; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
