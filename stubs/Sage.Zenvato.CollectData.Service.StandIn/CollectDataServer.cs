// Stand-in for the collect-data web services (usage, error, payroll and transaction-summary upload, the
// collection feature switch, the public key and server time) that 008 (Sage.Zenvato.CollectData) calls over
// SOAP 1.1 (WCF BasicHttpBinding); the real services can't be had. On 127.0.0.1 it answers the operations by
// their SOAPAction: it hands out the public half of an RSA key of its own, and an upload is unwrapped as the
// real service does it (AES key and IV with the private key, the data with them), deserialized into 053's
// data lists and kept; the answer is 1, or -1 when the data can't be read.
// Start: mono bin/Sage.Zenvato.CollectData.Service.StandIn.exe <port> [status=<0|1>]; point the client at
// http://127.0.0.1:<port>/CollectData.svc with the client endpoints in the program's configuration (contracts
// Sage.Zenvato.CollectData.Common.ICollectDataService and IS50SICollectDataService), or with the machine setting
// CollectDataURL (HKLM, the product key's Flags group).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Sage.Zenvato.CollectData.Service.StandIn
{
    public class CollectDataServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048);

        /// <summary>What each upload operation received: the data lists, as deserialized.</summary>
        public readonly Dictionary<string, List<object>> Received = new Dictionary<string, List<object>>();

        /// <summary>What S50GetCollectDataStatus answers: 1 collection on, 0 off.</summary>
        public int CollectDataStatus { get; set; } = 1;

        public string Url { get; }

        public CollectDataServer(int port)
        {
            Url = "http://127.0.0.1:" + port + "/CollectData.svc";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static void Main(string[] args)
        {
            using (var server = new CollectDataServer(args.Length > 0 ? int.Parse(args[0]) : 8094))
            {
                foreach (string arg in args.Skip(1).Where(a => a.StartsWith("status=")))
                    server.CollectDataStatus = int.Parse(arg.Substring(7));
                Console.WriteLine("Listening on " + server.Url + "; Enter stops.");
                Console.ReadLine();
                lock (server.Received)
                    foreach (var pair in server.Received)
                        Console.WriteLine(pair.Key + ": " + pair.Value.Count + " upload(s)");
            }
        }

        /// <summary>The records received by an upload operation, in order.</summary>
        public List<object> Records(string operation)
        {
            lock (Received)
            {
                List<object> lists;
                if (!Received.TryGetValue(operation, out lists))
                    return new List<object>();
                return lists.SelectMany(l => ((System.Collections.IEnumerable)l.GetType().GetProperty("DataList").GetValue(l)).Cast<object>()).ToList();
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
                catch (Exception)
                {
                    try { Reply(ctx, 500, null); }
                    catch (Exception) { }
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            XDocument request;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                request = XDocument.Parse(reader.ReadToEnd());
            XElement call = request.Root.Element(Soap + "Body").Elements().First();
            string op = call.Name.LocalName;
            Func<string, string> arg = name => (string)call.Elements().FirstOrDefault(e => e.Name.LocalName == name) ?? string.Empty;

            string result;
            switch (op)
            {
                case "S50GetPublicKey":
                    result = rsa.ToXmlString(false);
                    break;
                case "GetServerTime":
                    result = DateTime.UtcNow.ToString("o");
                    break;
                case "S50GetCollectDataStatus":
                    result = CollectDataStatus.ToString();
                    break;
                case "GetCollectPayrollDataKey":
                    result = arg("data").Length > 0 ? "1" : "0";
                    break;
                case "S50UploadPayrollTransacData":
                    result = Keep(op, arg("data"), arg("key"), arg("iv"));
                    break;
                case "S50UploadUserErrorData":
                case "S50UploadSanMeterData":
                case "S50UploadTransactionSummaryData":
                    result = Keep(op, arg("data"), arg("sender"), arg("passphrase"));
                    break;
                default:
                    Reply(ctx, 404, null);
                    return;
            }

            var response = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                new XElement(Soap + "Body", new XElement(Tempuri + (op + "Response"), new XElement(Tempuri + (op + "Result"), result)))));
            Reply(ctx, 200, response.ToString(SaveOptions.DisableFormatting));
        }

        private string Keep(string op, string data, string wrappedKey, string wrappedIV)
        {
            try
            {
                byte[] key = rsa.Decrypt(Convert.FromBase64String(wrappedKey), true);
                byte[] iv = rsa.Decrypt(Convert.FromBase64String(wrappedIV), true);
                byte[] plain;
                using (var aes = Rijndael.Create())
                using (var decryptor = aes.CreateDecryptor(key, iv))
                {
                    byte[] cipher = Convert.FromBase64String(data);
                    plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                }
                object list = new BinaryFormatter().Deserialize(new MemoryStream(plain));
                lock (Received)
                {
                    if (!Received.ContainsKey(op))
                        Received[op] = new List<object>();
                    Received[op].Add(list);
                }
                return "1";
            }
            catch (Exception)
            {
                return "-1";
            }
        }

        private static void Reply(HttpListenerContext ctx, int status, string xml)
        {
            ctx.Response.StatusCode = status;
            if (xml != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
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
