// Stand-in for the in-product notification server, on 127.0.0.1: a web-socket endpoint
// (ws://127.0.0.1:<port>/notifications?crmId=<customer>) that keeps messages and preferences per
// customer. On connect it sends the customer's {"type":"preferences","preferences":{...}} and
// {"type":"messages","messages":[...]}; Publish sends the messages again to the customer's
// connections. Frames from the client ({"type":"message","message":{...}} with the message's
// flags, {"type":"preferences",...}) replace what is kept.
//   mono bin/NotificationServer.exe 18740 messages.json   (messages.json: {"<crmId>":[message...]}; Enter stops it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NotificationServer
{
    public class Server : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly List<Tuple<string, Stream>> _connections = new List<Tuple<string, Stream>>();

        public Server(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Messages per customer (JSON objects with MessageId, Category, Subject, Text, ...).</summary>
        public Dictionary<string, List<JObject>> Messages { get; } = new Dictionary<string, List<JObject>>();
        public Dictionary<string, JObject> Preferences { get; } = new Dictionary<string, JObject>();

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = _listener.AcceptTcpClient(); }
                    catch { return; }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Publish(string crmId)
        {
            List<Tuple<string, Stream>> targets;
            lock (_connections) targets = _connections.Where(c => c.Item1 == crmId).ToList();
            foreach (var target in targets)
                SendMessages(target.Item2, crmId);
        }

        private void Serve(TcpClient client)
        {
            string crmId = null;
            Stream stream = client.GetStream();
            try
            {
                string requestLine = ReadLine(stream);
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string line;
                while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                var target = new Uri("ws://127.0.0.1" + requestLine.Split(' ')[1]);
                crmId = System.Web.HttpUtility.ParseQueryString(target.Query)["crmId"] ?? string.Empty;
                string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(headers["Sec-WebSocket-Key"] + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));

                lock (_connections) _connections.Add(Tuple.Create(crmId, stream));
                JObject preferences;
                lock (this) Preferences.TryGetValue(crmId, out preferences);
                if (preferences != null)
                    SendFrame(stream, new JObject { ["type"] = "preferences", ["preferences"] = preferences });
                SendMessages(stream, crmId);

                string text;
                while ((text = ReadFrame(stream)) != null)
                {
                    var frame = JObject.Parse(text);
                    lock (this)
                    {
                        if ((string)frame["type"] == "preferences")
                            Preferences[crmId] = (JObject)frame["preferences"];
                        else if ((string)frame["type"] == "message")
                        {
                            var list = Messages[crmId];
                            var message = (JObject)frame["message"];
                            int index = list.FindIndex(m => (string)m["MessageId"] == (string)message["MessageId"]);
                            if (index >= 0) list[index] = message;
                        }
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (_connections) _connections.RemoveAll(c => c.Item2 == stream);
                client.Close();
            }
        }

        private void SendMessages(Stream stream, string crmId)
        {
            List<JObject> messages;
            lock (this)
            {
                Messages.TryGetValue(crmId, out messages);
                messages = (messages ?? new List<JObject>()).ToList();
            }
            SendFrame(stream, new JObject { ["type"] = "messages", ["messages"] = new JArray(messages) });
        }

        private static void SendFrame(Stream stream, JObject frame)
        {
            byte[] payload = Encoding.UTF8.GetBytes(frame.ToString(Formatting.None));
            var header = new List<byte> { 0x81 };
            if (payload.Length < 126)
                header.Add((byte)payload.Length);
            else if (payload.Length < 65536)
                header.AddRange(new byte[] { 126, (byte)(payload.Length >> 8), (byte)payload.Length });
            else
            {
                header.Add(127);
                for (int i = 7; i >= 0; i--) header.Add((byte)((long)payload.Length >> (8 * i)));
            }
            lock (stream)
            {
                Write(stream, header.ToArray());
                Write(stream, payload);
            }
        }

        /// <summary>The text of the next message from the client (masked frames); null when it closes.</summary>
        private static string ReadFrame(Stream stream)
        {
            var message = new MemoryStream();
            while (true)
            {
                int b0 = stream.ReadByte(), b1 = stream.ReadByte();
                if (b0 < 0 || b1 < 0) return null;
                int opcode = b0 & 0x0F;
                long length = b1 & 0x7F;
                if (length == 126) { byte[] l = ReadExactly(stream, 2); length = (l[0] << 8) | l[1]; }
                else if (length == 127) { byte[] l = ReadExactly(stream, 8); length = 0; foreach (byte x in l) length = (length << 8) | x; }
                byte[] mask = (b1 & 0x80) != 0 ? ReadExactly(stream, 4) : null;
                byte[] data = ReadExactly(stream, (int)length);
                if (mask != null) for (int i = 0; i < data.Length; i++) data[i] ^= mask[i % 4];
                if (opcode == 8) return null;
                if (opcode == 9 || opcode == 10) continue;
                message.Write(data, 0, data.Length);
                if ((b0 & 0x80) != 0) return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var data = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0) throw new IOException("Connection closed.");
                read += n;
            }
            return data;
        }

        private static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
                sb.Append((char)b);
            return sb.ToString().TrimEnd('\r');
        }

        private static void Write(Stream s, byte[] bytes)
        {
            s.Write(bytes, 0, bytes.Length);
            s.Flush();
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_connections)
                foreach (var c in _connections) c.Item2.Dispose();
        }

        public static void Main(string[] args)
        {
            using (var server = new Server(int.Parse(args[0])))
            {
                foreach (var customer in JObject.Parse(File.ReadAllText(args[1])).Properties())
                    server.Messages[customer.Name] = customer.Value.Cast<JObject>().ToList();
                server.Start();
                Console.WriteLine("Notification server stand-in on ws://127.0.0.1:" + args[0] + "/notifications; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
