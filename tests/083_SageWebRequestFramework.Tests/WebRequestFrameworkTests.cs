using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Sage.WebRequest.Framework;
using Xunit;

namespace Sage.WebRequest.Framework.Tests
{
    /// <summary>A local HTTP server on 127.0.0.1 that answers each request through a handler.</summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        public readonly string Url;
        public int Requests;

        public LocalServer(Action<HttpListenerContext, string, int> handler)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = m_listener.GetContext(); } catch (Exception) { return; }
                    Stream input = ctx.Request.InputStream;
                    if (ctx.Request.Headers["Content-Encoding"] == "gzip")
                        input = new GZipStream(input, CompressionMode.Decompress);
                    string body = new StreamReader(input).ReadToEnd();
                    int n = Interlocked.Increment(ref Requests);
                    try { handler(ctx, body, n); } catch (Exception) { }
                    try { ctx.Response.Close(); } catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public static void Reply(HttpListenerContext ctx, int status, string text)
        {
            ctx.Response.StatusCode = status;
            byte[] b = Encoding.UTF8.GetBytes(text);
            ctx.Response.OutputStream.Write(b, 0, b.Length);
        }

        public void Dispose() { m_listener.Stop(); m_listener.Close(); }
    }

    public class WebRequestFrameworkTests
    {
        [Fact]
        public void GetAndPostReturnTheServersAnswer()
        {
            using (var server = new LocalServer((ctx, body, n) =>
                LocalServer.Reply(ctx, ctx.Request.HttpMethod == "POST" ? 201 : 200,
                    ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + ctx.Request.Headers["X-Key"] + " " + body)))
            {
                var header = new Dictionary<string, string> { { "X-Key", "k1" }, { "Content-Type", "application/json" } };
                WebResult get = new WebRequestFramework(server.Url + "items?id=4", header).Get();
                Assert.Equal(HttpStatusCode.OK, get.HttpStatusCode);
                Assert.Equal("GET /items?id=4 k1 ", get.Data);

                WebResult post = new WebRequestFramework(server.Url + "items", header, "{\"a\":1}").Post();
                Assert.Equal(HttpStatusCode.Created, post.HttpStatusCode);
                Assert.Equal("POST /items k1 {\"a\":1}", post.Data);
            }
        }

        [Fact]
        public void GzipHeaderCompressesTheBodyAndGzipAnswersAreUnpacked()
        {
            using (var server = new LocalServer((ctx, body, n) =>
            {
                ctx.Response.AddHeader("Content-Encoding", "gzip");
                using (var gz = new GZipStream(ctx.Response.OutputStream, CompressionMode.Compress, true))
                {
                    byte[] b = Encoding.UTF8.GetBytes(ctx.Request.Headers["Content-Encoding"] + ":" + body);
                    gz.Write(b, 0, b.Length);
                }
            }))
            {
                var header = new Dictionary<string, string> { { "Accept-Encoding", "gzip" }, { "Content-Encoding", "gzip" } };
                WebResult put = new WebRequestFramework(server.Url, header, "packed body").Put();
                Assert.Equal(HttpStatusCode.OK, put.HttpStatusCode);
                Assert.Equal("gzip:packed body", put.Data);
            }
        }

        [Fact]
        public void ErrorStatusKeepsTheServersCodeAndBodyWithoutRetry()
        {
            using (var server = new LocalServer((ctx, body, n) => LocalServer.Reply(ctx, 409, "{\"error\":\"conflict\"}")))
            {
                WebResult result = new WebRequestFramework(server.Url, new Dictionary<string, string>(), "x").Post();
                Assert.Equal(HttpStatusCode.Conflict, result.HttpStatusCode);
                Assert.Equal("{\"error\":\"conflict\"}", result.Data);
                Assert.Equal(1, server.Requests);
            }
        }

        [Fact]
        public void TimeoutIsRetriedAndNoServerGivesUnused()
        {
            using (var server = new LocalServer((ctx, body, n) =>
            {
                if (n == 1) Thread.Sleep(1500);
                LocalServer.Reply(ctx, 200, "attempt " + n);
            }))
            {
                var request = new WebRequestFramework(server.Url, new Dictionary<string, string>()) { Timeout = 500, Retry = 1 };
                WebResult result = request.Get();
                Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
                Assert.Equal("attempt 2", result.Data);
            }

            string closedUrl;
            using (var gone = new LocalServer((ctx, body, n) => { })) closedUrl = gone.Url;
            WebResult refused = new WebRequestFramework(closedUrl, new Dictionary<string, string>()) { Retry = 0 }.Get();
            Assert.Equal(HttpStatusCode.Unused, refused.HttpStatusCode);
            Assert.Null(refused.Data);
        }

        [Fact]
        public void UploadFileAndDownloadMoveTheFileContents()
        {
            string stored = null;
            using (var server = new LocalServer((ctx, body, n) =>
            {
                if (ctx.Request.HttpMethod == "PUT") { stored = body; LocalServer.Reply(ctx, 200, ""); }
                else LocalServer.Reply(ctx, 200, stored);
            }))
            {
                string src = Path.GetTempFileName(), dst = Path.GetTempFileName();
                File.WriteAllText(src, "payload line\n");
                WebResult up = new WebRequestFramework().UploadFile(src, server.Url + "blob");
                Assert.Equal(HttpStatusCode.OK, up.HttpStatusCode);
                Assert.Equal("payload line\n", stored);

                WebResult down = new WebRequestFramework().Download(server.Url + "blob", dst);
                Assert.Equal(HttpStatusCode.OK, down.HttpStatusCode);
                Assert.Equal("payload line\n", File.ReadAllText(dst));
            }
        }

        [Fact]
        public void RepeatedUploadsToOneHostAllFinish()
        {
            using (var server = new LocalServer((ctx, body, n) => LocalServer.Reply(ctx, 200, "stored " + n)))
            {
                string src = Path.GetTempFileName();
                File.WriteAllText(src, "payload line\n");
                // Each upload must give its connection back; five in a row exceed the per-host limit.
                var uploads = System.Threading.Tasks.Task.Run(() =>
                {
                    for (int i = 0; i < 5; i++)
                        Assert.Equal(HttpStatusCode.OK, new WebRequestFramework().UploadFile(src, server.Url + "blob" + i).HttpStatusCode);
                });
                Assert.True(uploads.Wait(30000), "uploads hang");
                Assert.Equal(5, server.Requests);
            }
        }
    }
}
