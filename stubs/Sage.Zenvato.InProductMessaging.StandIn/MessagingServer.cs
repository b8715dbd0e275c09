// Stand-in for the in-product messaging web API, which can't be had. It serves the two GET routes that 052's
// InProductMessagingServiceAPI calls under its base address (setting InProductMessageServerUrl, e.g.
// http://127.0.0.1:<port>/api/): CurrentDatabaseVersion answers the version of the message list it was
// given, GetMessages?uniqueId=..&product=..&version=..&cloudEntitled=.. answers that list signed (JSON
// {"Messages":[...],"Signature":"..."}). The stand-in plays the publisher: it signs the list's JSON text (UTF-8,
// SHA-1, RSA PKCS#1) with the private key of its test certificate (publisher.pfx, made with openssl; 052 ships
// the certificate's public part as its resource S50IPM_US). Every request is kept (Requests); any other path
// gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Sage.Zenvato.InProductMessaging.StandIn
{
    public class MessagingServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly int databaseVersion;

        /// <summary>What GetMessages answers: the list and its signature (a test may change it after signing).</summary>
        public string SignedMessages { get; set; }

        /// <summary>Every request served: its path and query.</summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>The base address to give the client.</summary>
        public string BaseUrl { get; }

        /// <param name="messages">The message list as the publisher writes it: a compact JSON array whose
        /// messages have the client's fields in its order (Id, Subject, Text, URL, StartDate, EndDate,
        /// Severity, Category).</param>
        public MessagingServer(int port, int databaseVersion, string messages)
        {
            this.databaseVersion = databaseVersion;
            SignedMessages = "{\"Messages\":" + messages + ",\"Signature\":\"" + Sign(messages) + "\"}";
            BaseUrl = "http://127.0.0.1:" + port + "/api/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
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
                string route = context.Request.Url.AbsolutePath.Substring("/api/".Length);
                lock (Requests)
                {
                    Requests.Add(context.Request.Url.PathAndQuery);
                }
                string body = null;
                if (route.Equals("CurrentDatabaseVersion", StringComparison.OrdinalIgnoreCase))
                {
                    body = databaseVersion.ToString();
                }
                else if (route.Equals("GetMessages", StringComparison.OrdinalIgnoreCase))
                {
                    body = SignedMessages;
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Sign(string messages)
        {
            using (Stream stream = typeof(MessagingServer).Assembly.GetManifestResourceStream("publisher.pfx"))
            {
                var pfx = new byte[stream.Length];
                stream.Read(pfx, 0, pfx.Length);
                var key = (RSA)new X509Certificate2(pfx, string.Empty, X509KeyStorageFlags.Exportable).PrivateKey;
                byte[] signature = key.SignData(Encoding.UTF8.GetBytes(messages), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                return Convert.ToBase64String(signature);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
