// Stand-in for the PEP usage-data upload web service (the ASMX SOAP service "PEPWebServiceSoap", namespace
// http://upload.example/), which can't be had. It serves the two operations Sage.PEP.Client's proxy calls,
// TestConnection and UploadData, as SOAP 1.1 document/literal on 127.0.0.1. UploadData reads the posted PEP
// data: text that is not PEP data XML gets UPLOAD_INVALID_FORMAT, an application id it was not started with
// gets UPLOAD_INVALID_APP, else the upload is kept (Uploads) and answered UPLOAD_OK.
// Start: mono bin/Sage.PEP.UploadService.StandIn.exe <port> <applicationId>...; the client takes the URL
// http://127.0.0.1:<port>/PEPWebService.asmx through PEPClient.SetURL (047: the PEP_URL argument).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Sage.PEP.UploadService.StandIn
{
    public class PEPUploadServer : IDisposable
    {
        private const string Ns = "http://upload.example/";
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly HashSet<string> applications;

        /// <summary>Every accepted upload: the PEP data document as posted.</summary>
        public readonly List<XDocument> Uploads = new List<XDocument>();

        public string Url { get; }

        public PEPUploadServer(int port, params string[] applicationIds)
        {
            applications = new HashSet<string>(applicationIds);
            Url = "http://127.0.0.1:" + port + "/PEPWebService.asmx";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static void Main(string[] args)
        {
            using (var server = new PEPUploadServer(args.Length > 0 ? int.Parse(args[0]) : 8086, args.Skip(1).ToArray()))
            {
                Console.WriteLine("Listening on " + server.Url + "; Enter stops.");
                Console.ReadLine();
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
                catch (Exception ex) { Reply(ctx, 500, Fault(ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            XElement call = XDocument.Parse(body).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            switch (call.Name.LocalName)
            {
                case "TestConnection":
                    Reply(ctx, 200, Result("TestConnection", "true"));
                    break;
                case "UploadData":
                    string data = (string)call.Elements().FirstOrDefault(e => e.Name.LocalName == "dataString") ?? "";
                    Reply(ctx, 200, Result("UploadData", Accept(data)));
                    break;
                default:
                    Reply(ctx, 500, Fault("Unknown operation " + call.Name.LocalName));
                    break;
            }
        }

        private string Accept(string data)
        {
            XDocument doc;
            try { doc = XDocument.Parse(data); }
            catch (Exception) { return "UPLOAD_INVALID_FORMAT"; }
            if (doc.Root.Name.LocalName != "PEPData")
                return "UPLOAD_INVALID_FORMAT";
            string app = (string)doc.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "ApplicationID");
            if (app == null || !applications.Contains(app))
                return "UPLOAD_INVALID_APP";
            lock (Uploads) Uploads.Add(doc);
            return "UPLOAD_OK";
        }

        private static string Result(string op, string value)
        {
            return Envelope("<" + op + "Response xmlns=\"" + Ns + "\"><" + op + "Result>" + value + "</" + op + "Result></" + op + "Response>");
        }

        private static string Fault(string message)
        {
            return Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) + "</faultstring></soap:Fault>");
        }

        private static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
        }

        private static void Reply(HttpListenerContext ctx, int status, string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
