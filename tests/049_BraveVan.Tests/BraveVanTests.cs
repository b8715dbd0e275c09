using System;
using System.Linq;
using System.Text;
using BraveVan.StandIn;
using Xunit;

namespace BraveVan.Tests
{
    public class BraveVanTests : IDisposable
    {
        readonly DBridgeServer server = new DBridgeServer(18049);
        public void Dispose() => server.Dispose();

        static string Contacts(params string[] emails)
        {
            string[] fields = { "FirstName", "LastName", "Title", "CompanyName", "Address1", "Address2", "Address3", "City",
                "State", "Country", "Zip", "Phone", "Fax", "Website", "Category", "Salutation" };
            var xml = new StringBuilder("<Results>");
            foreach (string e in emails)
                xml.Append("<Contact><EmailAddress>" + e + "</EmailAddress>")
                   .Append(string.Concat(fields.Select(f => "<" + f + ">" + (f == "CompanyName" ? "Acme \"Ltd\"" : f) + "</" + f + ">")))
                   .Append("</Contact>");
            return xml.Append("</Results>").ToString();
        }

        [Fact]
        public void UploadsTwoBatchesIntoOneServerFile()
        {
            var client = new Client();
            string r1 = client.UploadContacts(true, "acct", "user1", "me@x.example", "Customers", "", 3, 2, 0, Contacts("a@x.example", "b@x.example"));
            Assert.StartsWith("OK", r1);
            string file = client.DatabridgeFileName;
            Assert.Equal("upload1.csv", file);

            r1 = client.UploadContacts(true, "acct", "user1", "me@x.example", "Customers", "Shop", file, 3, 1, 2, Contacts("c@x.example"));
            Assert.Equal("OK, 3 of 3 contacts", r1);
            var rows = server.Files[file];
            Assert.Equal(new[] { "a@x.example", "b@x.example", "c@x.example" }, rows.Select(r => r[0]));
            Assert.Equal(31, rows[2].Length);
            Assert.Equal("Acme \"Ltd\"", rows[2][4]);
            Assert.True(client.IsAccount(true, "acct", "user1", "me@x.example"));
            Assert.Equal("ACC-acct", client.R5Result);
        }

        [Fact]
        public void BadBatchesAreRefusedAsErrorText()
        {
            var client = new Client();
            Assert.Equal("ERROR, Invalid Contact Count", client.UploadContacts(false, "acct", "u", "me@x.example", "G", "", 2, 1, 3, Contacts("a@x.example")));
            // A count that does not match the XML: the server file is made, the batch is not sent.
            Assert.Equal("ERROR, Contact record count does not match batch count.",
                client.UploadContacts(false, "acct", "u", "me@x.example", "G", "", 5, 2, 0, Contacts("a@x.example")));
            Assert.Empty(server.Files[client.DatabridgeFileName]);
            // The server's own refusal comes back as the R1 text.
            Assert.Equal("ERROR, unknown file nofile", client.UploadContacts(false, "other", "u", "me@x.example", "G", "nofile", 5, 1, 0, Contacts("a@x.example")));
            Assert.False(client.IsAccount(false, "nobody", "u", "me@x.example"));
        }

        [Fact]
        public void ACommaInAContactFieldArrivesOnce()
        {
            var client = new Client();
            client.UploadContacts(true, "acct", "user1", "me@x.example", "G", "", 1, 1, 0, Contacts("a@x.example").Replace("Acme \"Ltd\"", "Acme, Ltd"));
            Assert.Equal("Acme, Ltd", server.Files[client.DatabridgeFileName][0][4]);
        }

        // A character outside the allowed set fails the check wherever it stands, not only at the end.
        [Fact]
        public void LogonLinkLeavesOutAnAccountNameWithABadCharacterInside()
        {
            string url = new Client().GetLogonURL(true, "A&B Co", "user1", "");
            Assert.DoesNotContain("acc=", url);
            Assert.Contains("&uid=user1", url);
        }
    }
}
