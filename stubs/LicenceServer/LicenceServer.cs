// Stands in for the licensing web service (SOAP 1.1, types namespace
// http://licence.lic.ssdp.sage.com/types) that 080's LicenceServiceSoap calls. A licence server
// stand-in always refuses: every call is answered with a SOAP fault whose detail is the service's
// GeneralFault. It keeps each request it received (SOAP action and body) for whoever started it.
//   mono bin/LicenceServer.StandIn.exe 18712   -> http://127.0.0.1:18712/lic/services/LicenceService
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenceServer.StandIn
{
    public sealed class LicenceServer : IDisposable
    {
        public const string TypesNamespace = "http://licence.lic.ssdp.sage.com/types";
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<KeyValuePair<string, string>> _requests = new List<KeyValuePair<string, string>>();

        public LicenceServer(int port)
        {
            Url = string.Format("http://127.0.0.1:{0}/lic/services/LicenceService", port);
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/lic/services/", port));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        /// <summary>SOAP action and body of each request received, oldest first.</summary>
        public IList<KeyValuePair<string, string>> Requests
        {
            get { lock (_requests) return _requests.ToArray(); }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                lock (_requests)
                    _requests.Add(new KeyValuePair<string, string>((context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"'), body));

                byte[] fault = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Client</faultcode><faultstring>Licence refused</faultstring>" +
                    "<detail><lic:GeneralFault xmlns:lic=\"" + TypesNamespace + "\">Licence refused</lic:GeneralFault></detail>" +
                    "</soap:Fault></soap:Body></soap:Envelope>");
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = fault.Length;
                context.Response.OutputStream.Write(fault, 0, fault.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18712;
            using (var server = new LicenceServer(port))
            {
                Console.WriteLine("Licence server stand-in (refuses every call) at " + server.Url + "; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
