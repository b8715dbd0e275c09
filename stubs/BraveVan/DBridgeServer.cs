// Stand-in for the marketing service's contact-upload handler (CytarixDBridge.ashx), which can't be had.
// It serves the three commands BraveVan.Client sends (CREATEFILE, ADD2FILE, ISACCOUNT) on 127.0.0.1, in the
// client's "key=value," wire format, and keeps the uploaded rows per server file.
// Start: mono bin/BraveVan.DBridgeStandIn.exe <port>; point the client at it with the appSetting
// BraveVan.DatabridgeURL = http://127.0.0.1:<port>/CytarixDBridge.ashx
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace BraveVan.StandIn
{
    public class DBridgeServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private int nextFile;

        /// <summary>Server file name -> uploaded data rows (each row the CSV fields, header dropped).</summary>
        public readonly Dictionary<string, List<string[]>> Files = new Dictionary<string, List<string[]>>();
        /// <summary>Server file name -> account that created it.</summary>
        public readonly Dictionary<string, string> Owners = new Dictionary<string, string>();

        public string Url { get; }

        public DBridgeServer(int port)
        {
            Url = "http://127.0.0.1:" + port + "/CytarixDBridge.ashx";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public static void Main(string[] args)
        {
            using (var server = new DBridgeServer(args.Length > 0 ? int.Parse(args[0]) : 8085))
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
                try { ctx = listener.GetContext(); } catch { return; }
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                string reply;
                try { lock (Files) reply = Answer(Decode(body)); }
                catch (Exception e) { reply = Reply("ERROR, " + e.Message, "", null); }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private string Answer(Dictionary<string, object> p)
        {
            string account = Get(p, "S2");
            switch (Get(p, "S1"))
            {
                case "CREATEFILE":
                    string name = "upload" + (++nextFile) + ".csv";
                    Files[name] = new List<string[]>();
                    Owners[name] = account;
                    return Reply("OK", name, null);
                case "ADD2FILE":
                    string file = Get(p, "S12");
                    if (!Files.ContainsKey(file) || Owners[file] != account)
                        return Reply("ERROR, unknown file " + file, "", null);
                    var rows = p.ContainsKey("S14_CSV") ? (List<string[]>)p["S14_CSV"] : new List<string[]>();
                    Files[file].AddRange(rows);
                    return Reply("OK, " + Files[file].Count + " of " + Get(p, "S13") + " contacts", file, null);
                case "ISACCOUNT":
                    foreach (var kv in Owners)
                        if (kv.Value == account)
                            return Reply("OK", "", "ACC-" + account);
                    return Reply("ERROR, no such account", "", "");
                default:
                    return Reply("ERROR, unknown command", "", null);
            }
        }

        private static string Get(Dictionary<string, object> p, string key) =>
            p.TryGetValue(key, out object v) ? v as string ?? "" : "";

        private static string Reply(string r1, string r2, string r5)
        {
            var s = new StringBuilder();
            s.Append("R1=").Append(r1.Replace(",", ",,")).Append(',');
            s.Append("R2=").Append(r2.Replace(",", ",,")).Append(',');
            if (r5 != null) s.Append("R5=").Append(r5.Replace(",", ",,")).Append(',');
            return s.ToString();
        }

        /// <summary>Reads "key=value," pairs (",," is a comma in a value); a key ending in _CSV holds a row
        /// count, CRLF, then header and rows of quoted CSV each ending in CRLF, then a comma.</summary>
        public static Dictionary<string, object> Decode(string s)
        {
            var result = new Dictionary<string, object>();
            int i = 0;
            while (i < s.Length)
            {
                int eq = s.IndexOf('=', i);
                if (eq < 0) break;
                string key = s.Substring(i, eq - i);
                i = eq + 1;
                if (key.EndsWith("_CSV"))
                {
                    int cr = s.IndexOf("\r\n", i);
                    int count = int.Parse(s.Substring(i, cr - i));
                    i = cr + 2;
                    var rows = new List<string[]>();
                    for (int r = 0; r <= count; r++)
                    {
                        var fields = new List<string>();
                        var field = new StringBuilder();
                        bool quoted = false;
                        while (true)
                        {
                            char c = s[i];
                            if (quoted)
                            {
                                if (c == '"' && i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
                                else if (c == '"') quoted = false;
                                else field.Append(c);
                            }
                            else if (c == '"') quoted = true;
                            else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
                            else if (c == '\r' && s[i + 1] == '\n') { fields.Add(field.ToString()); i += 2; break; }
                            else field.Append(c);
                            i++;
                        }
                        if (r > 0) rows.Add(fields.ToArray());
                    }
                    result[key] = rows;
                    i++; // the comma closing the block
                }
                else
                {
                    var value = new StringBuilder();
                    while (i < s.Length)
                    {
                        if (s[i] == ',' && i + 1 < s.Length && s[i + 1] == ',') { value.Append(','); i += 2; }
                        else if (s[i] == ',') { i++; break; }
                        else value.Append(s[i++]);
                    }
                    result[key] = value.ToString();
                }
            }
            return result;
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
