// Stands in for the card vault SOAP web service (wsVault.asmx) that 068's wsVault client calls:
// a small HTTP server on this machine (the address the EFT configuration's wsVault.Url names)
// answering the operations the client uses: VERIFY_SERVICE, INSERT_CREDIT_CARD_DATA,
// UPDATE_CREDIT_CARD_DATA and DELETE_DATA. It keeps the stored cards in memory, keyed by the GUID
// it hands out per merchant.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace VaultService
{
    public class VaultServer : IDisposable
    {
        private const string ServiceNamespace = "https://www.sagepayments.net/web_services/wsVault/wsVault";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        /// <summary>Stored cards by GUID: merchant id, card number, expiration (MMyy).</summary>
        public readonly Dictionary<string, string[]> Records = new Dictionary<string, string[]>();

        /// <summary>Starts serving at the service address, e.g. http://127.0.0.1:8731/wsvault/wsvault.asmx.</summary>
        public VaultServer(string serviceUrl)
        {
            Uri uri = new Uri(serviceUrl);
            listener.Prefixes.Add(uri.GetLeftPart(UriPartial.Authority) + uri.AbsolutePath.Substring(0, uri.AbsolutePath.LastIndexOf('/') + 1));
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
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
                XmlDocument request = new XmlDocument();
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    request.LoadXml(reader.ReadToEnd());
                }
                XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
                ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                ns.AddNamespace("v", ServiceNamespace);
                XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
                Func<string, string> arg = name =>
                {
                    XmlNode node = call.SelectSingleNode("v:" + name, ns);
                    return node == null ? string.Empty : node.InnerText;
                };

                string result;
                lock (Records)
                {
                    result = Answer(call.LocalName, arg);
                }
                string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                    "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
                    "<" + call.LocalName + "Response xmlns=\"" + ServiceNamespace + "\"><" + call.LocalName + "Result>" + result +
                    "</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Answer(string operation, Func<string, string> arg)
        {
            bool merchant = arg("M_ID").Length > 0 && arg("M_KEY").Length > 0;
            switch (operation)
            {
                case "VERIFY_SERVICE":
                    return merchant ? "true" : "false";
                case "DELETE_DATA":
                    string[] record;
                    bool deleted = merchant && Records.TryGetValue(arg("GUID"), out record) && record[0] == arg("M_ID") && Records.Remove(arg("GUID"));
                    return deleted ? "true" : "false";
                case "INSERT_CREDIT_CARD_DATA":
                    return Store(merchant, Guid.NewGuid().ToString("N"), arg("M_ID"), arg("CARDNUMBER"), arg("EXPIRATION_DATE"), false);
                case "UPDATE_CREDIT_CARD_DATA":
                    return Store(merchant, arg("GUID"), arg("M_ID"), arg("CARDNUMBER"), arg("EXPIRATION_DATE"), true);
                default:
                    throw new NotSupportedException(operation);
            }
        }

        private string Store(bool merchant, string guid, string merchantId, string cardNumber, string expiration, bool update)
        {
            string message = "SUCCESS";
            if (!merchant)
                message = "INVALID MERCHANT";
            else if (cardNumber.Length == 0 || !IsDigits(cardNumber) || expiration.Length != 4 || !IsDigits(expiration))
                message = "INVALID CARD DATA";
            else if (update && (!Records.ContainsKey(guid) || Records[guid][0] != merchantId))
                message = "RECORD NOT FOUND";
            bool success = message == "SUCCESS";
            if (success)
                Records[guid] = new[] { merchantId, cardNumber, expiration };

            DataSet set = new DataSet("NewDataSet") { Namespace = ServiceNamespace };
            DataTable table = set.Tables.Add("Table1");
            table.Columns.Add("GUID", typeof(string));
            table.Columns.Add("SUCCESS", typeof(bool));
            table.Columns.Add("MESSAGE", typeof(string));
            table.Rows.Add(success ? guid : string.Empty, success, message);
            table.AcceptChanges();
            StringWriter schema = new StringWriter(), diffgram = new StringWriter();
            set.WriteXmlSchema(schema);
            set.WriteXml(diffgram, XmlWriteMode.DiffGram);
            return WithoutDeclaration(schema.ToString()) + WithoutDeclaration(diffgram.ToString());
        }

        private static string WithoutDeclaration(string xml)
        {
            return xml.StartsWith("<?xml") ? xml.Substring(xml.IndexOf("?>") + 2) : xml;
        }

        private static bool IsDigits(string text)
        {
            foreach (char c in text)
                if (!char.IsDigit(c))
                    return false;
            return true;
        }
    }
}
