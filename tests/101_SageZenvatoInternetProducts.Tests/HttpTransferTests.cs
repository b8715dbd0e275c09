using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Sage.Zenvato.InternetProducts.PIM;
using Xunit;

public class HttpTransferTests
{
    [Fact]
    public void SendsWithAContentTypeAndUserAgentGivenBeforeAndAfterOpening()
    {
        string prefix = "http://127.0.0.1:18101/";
        using (var listener = new HttpListener())
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task<string> server = Task.Run(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                string seen = ctx.Request.ContentType + "|" + ctx.Request.UserAgent + "|" + new StreamReader(ctx.Request.InputStream).ReadToEnd();
                using (var writer = new StreamWriter(ctx.Response.OutputStream))
                    writer.Write("<ok/>");
                return seen;
            });

            var http = new CHttpTransfer();
            http.HttpMethod = "POST";
            http.HttpHeaders("Content-Type", "text/xml");
            http.HttpOpen(prefix + "ServiceDiscovery.asp");
            http.HttpHeaders("User-Agent", "ledger-sync");

            Assert.Equal("<ok/>", http.HttpSend("<logon/>"));
            Assert.Equal("text/xml|ledger-sync|<logon/>", server.Result);
        }
    }
}
