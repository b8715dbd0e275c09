// Stand-in for the cloud data-sync SOAP service ("DataSyncSoap", namespace http://tempuri.org/,
// <SPSSYNC URL>SNC/datasync.asmx) that 003's Sage.Sync.Meldevik client calls over HTTPS. It listens
// on 127.0.0.1 with the self-signed certificate DataSyncServer.pfx (CN=127.0.0.1; clients must be
// told to accept it) and answers the six operations the client calls, each with ReturnValues
// {ResultInfo (the XML of the client's ResultInfo), Data}:
//   AuthenticatePassport  success for a known e-mail and password, else Fail with an error
//   GetCompanyInfo        the company's info text kept for its external company id
//   InitializeSync        opens a sync session; Data = DriverInfo XML (SyncGuid + the drivers set up)
//   ProvideData           the data kept for the driver type (zlib, "length:" prefix, base64, iso-8859-1)
//   ReceiveData           keeps what the client sends per type (strIsConfirmation "1" = confirmation)
//   UpdateStatus          keeps the status the client reports for the session
//   mono bin/DataSyncServer.exe 18730 user@example.com secret    (Enter stops it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DataSyncServer
{
    public class DriverStep
    {
        public string Type, ProgId, Action, Version, Description;
    }

    public class Session
    {
        public string SyncGuid, Email, CoId, DesktopProductId, ExternalCoId;
        public List<string> Statuses = new List<string>();
        public Dictionary<string, string> Received = new Dictionary<string, string>();
        public Dictionary<string, string> Confirmations = new Dictionary<string, string>();
    }

    public class Server : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tns = "http://tempuri.org/";
        private static readonly Encoding Payload = Encoding.GetEncoding("iso-8859-1");
        private readonly TcpListener _listener;
        private readonly X509Certificate2 _certificate;
        private Thread _thread;

        public Server(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _certificate = new X509Certificate2(Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "DataSyncServer.pfx"), "");
        }

        public Dictionary<string, string> Accounts { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> CompanyInfo { get; } = new Dictionary<string, string>();
        public List<DriverStep> Drivers { get; } = new List<DriverStep>();
        /// <summary>Data waiting in the cloud for each driver type.</summary>
        public Dictionary<string, string> Outgoing { get; } = new Dictionary<string, string>();
        public List<Session> Sessions { get; } = new List<Session>();
        public X509Certificate2 Certificate { get { return _certificate; } }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = _listener.AcceptTcpClient(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => { try { Serve(client); } catch { } finally { client.Close(); } });
                }
            }) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (var ssl = new SslStream(client.GetStream()))
            {
                ssl.AuthenticateAsServer(_certificate);
                while (true)
                {
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string requestLine = ReadLine(ssl);
                    if (string.IsNullOrEmpty(requestLine)) return;
                    string line;
                    while (!string.IsNullOrEmpty(line = ReadLine(ssl)))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string value;
                    if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        Write(ssl, "HTTP/1.1 100 Continue\r\n\r\n");
                    byte[] body = ReadBody(ssl, headers);
                    string answer;
                    int status = 200;
                    try { answer = Dispatch(XDocument.Load(new MemoryStream(body))); }
                    catch (Exception ex) { status = 500; answer = Fault(ex.Message); }
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    Write(ssl, string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {2}\r\n\r\n",
                        status, status == 200 ? "OK" : "Internal Server Error", bytes.Length));
                    ssl.Write(bytes, 0, bytes.Length);
                    ssl.Flush();
                    if (headers.TryGetValue("Connection", out value) && value.Equals("close", StringComparison.OrdinalIgnoreCase)) return;
                }
            }
        }

        private string Dispatch(XDocument request)
        {
            XElement call = request.Root.Element(Soap + "Body").Elements().First();
            Func<string, string> arg = name => (string)call.Element(Tns + name);
            string op = call.Name.LocalName;
            lock (this)
            {
                string password;
                bool known = Accounts.TryGetValue(arg("strEmail") ?? "", out password) && password == arg("strPassword");
                if (!known)
                    return Answer(op, Result(1, 2, "-1", "Invalid account or password."), null);

                Session session = Sessions.FirstOrDefault(s => s.SyncGuid == arg("strSyncGuid"));
                switch (op)
                {
                    case "AuthenticatePassport":
                        return Answer(op, Result(0, 0), null);
                    case "GetCompanyInfo":
                        string info;
                        if (!CompanyInfo.TryGetValue(arg("strExternalCoId") ?? "", out info))
                            return Answer(op, Result(1, 2, "-2", "Unknown company."), null);
                        return Answer(op, Result(0, 0), info);
                    case "InitializeSync":
                        session = new Session
                        {
                            SyncGuid = Guid.NewGuid().ToString(), Email = arg("strEmail"), CoId = arg("strCoId"),
                            DesktopProductId = arg("strDesktopProductId"), ExternalCoId = arg("strExternalCoId"),
                        };
                        Sessions.Add(session);
                        var drivers = new XElement("DriverInfo", new XElement("SyncGuid", session.SyncGuid),
                            new XElement("Drivers", Drivers.Select(d => new XElement("Driver",
                                new XElement("Type", d.Type), new XElement("ProgId", d.ProgId), new XElement("Action", d.Action),
                                new XElement("Version", d.Version), new XElement("Description", d.Description)))));
                        return Answer(op, Result(0, 0), drivers.ToString(SaveOptions.DisableFormatting));
                }
                if (session == null)
                    return Answer(op, Result(1, 2, "-3", "Unknown sync session."), null);
                switch (op)
                {
                    case "ProvideData":
                        string data;
                        Outgoing.TryGetValue(arg("strType"), out data);
                        return Answer(op, Result(0, 0), Compress(data ?? string.Empty));
                    case "ReceiveData":
                        (arg("strIsConfirmation") == "1" ? session.Confirmations : session.Received)[arg("strType")] = Decompress(arg("strIn"));
                        return Answer(op, Result(0, 0), null);
                    case "UpdateStatus":
                        session.Statuses.Add(arg("strStatus"));
                        return Answer(op, Result(0, 0), null);
                }
            }
            throw new InvalidOperationException("Unknown operation " + op);
        }

        private static string Result(int status, int severity, string errorId = null, string description = null)
        {
            var errors = new XElement("Errors");
            if (errorId != null)
                errors.Add(new XElement("Error", new XElement("ErrorId", errorId), new XElement("ErrorDescription", description)));
            return new XElement("ResultInfo", new XElement("Status", status), new XElement("Severity", severity), errors)
                .ToString(SaveOptions.DisableFormatting);
        }

        private static string Answer(string op, string resultInfo, string data)
        {
            var result = new XElement(Tns + (op + "Result"), new XElement(Tns + "ResultInfo", resultInfo));
            if (data != null) result.Add(new XElement(Tns + "Data", data));
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                new XElement(Soap + "Body", new XElement(Tns + (op + "Response"), result)))).ToString(SaveOptions.DisableFormatting);
        }

        private static string Fault(string message)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", "s:Server"),
                    new XElement("faultstring", message))))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The client's payload form: "length:" + zlib bytes as iso-8859-1 text, then base64.</summary>
        public static string Compress(string text)
        {
            if (text.Length == 0) return string.Empty;
            byte[] zipped = Ionic.Zlib.ZlibStream.CompressBuffer(Payload.GetBytes(text));
            return Convert.ToBase64String(Payload.GetBytes(text.Length + ":" + Payload.GetString(zipped)));
        }

        public static string Decompress(string base64)
        {
            if (string.IsNullOrEmpty(base64)) return string.Empty;
            string decoded = Payload.GetString(Convert.FromBase64String(base64));
            int colon = decoded.IndexOf(':');
            int length = int.Parse(decoded.Substring(0, colon));
            string text = Payload.GetString(Ionic.Zlib.ZlibStream.UncompressBuffer(Payload.GetBytes(decoded.Substring(colon + 1))));
            return text.Substring(0, length);
        }

        private static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                if (b == '\n') return sb.ToString().TrimEnd('\r');
                sb.Append((char)b);
            }
            return sb.Length == 0 ? null : sb.ToString();
        }

        private static byte[] ReadBody(Stream s, Dictionary<string, string> headers)
        {
            var body = new MemoryStream();
            string value;
            if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                int size;
                while ((size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0)
                {
                    Copy(s, body, size);
                    ReadLine(s);
                }
                while (!string.IsNullOrEmpty(ReadLine(s))) { }
            }
            else if (headers.TryGetValue("Content-Length", out value))
                Copy(s, body, int.Parse(value));
            return body.ToArray();
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[8192];
            while (count > 0)
            {
                int n = from.Read(buffer, 0, Math.Min(buffer.Length, count));
                if (n <= 0) throw new EndOfStreamException();
                to.Write(buffer, 0, n);
                count -= n;
            }
        }

        private static void Write(Stream s, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            s.Write(bytes, 0, bytes.Length);
        }

        public static void Main(string[] args)
        {
            using (var server = new Server(int.Parse(args[0])))
            {
                server.Accounts[args[1]] = args[2];
                server.Start();
                Console.WriteLine("Data sync stand-in on https://127.0.0.1:" + args[0] + "/SNC/datasync.asmx; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
