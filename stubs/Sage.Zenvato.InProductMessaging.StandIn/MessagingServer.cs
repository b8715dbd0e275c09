// Stand-in for the in-product messaging web API, which can't be had. It serves the two GET routes that 052's
// InProductMessagingServiceAPI calls under its base address (setting InProductMessageServerUrl, e.g.
// http://127.0.0.1:<port>/api/): CurrentDatabaseVersion answers the version of the message list it was
// given, GetMessages?uniqueId=..&product=..&version=..&cloudEntitled=.. answers that list as given (JSON
// {"Messages":[...],"Signature":"..."}: the publisher signs it, the stand-in only passes it on). Every request
// is kept (Requests); any other path gets 404.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace Sage.Zenvato.InProductMessaging.StandIn
{
    public class MessagingServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly int databaseVersion;
        private readonly string signedMessages;

        /// <summary>Every request served: its path and query.</summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>The base address to give the client.</summary>
        public string BaseUrl { get; }

        public MessagingServer(int port, int databaseVersion, string signedMessages)
        {
            this.databaseVersion = databaseVersion;
            this.signedMessages = signedMessages;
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
                    body = signedMessages;
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
