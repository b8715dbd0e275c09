using System;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Text;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.CloudServices.PaymentCloud;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sage.Zenvato.Banking.Tests
{
    // Payment download: an invoice sent out with a pay-now link, paid by the customer at the payments service
    // (stubs/PaymentCloudServer, on the port of the test config), is downloaded and recorded as a cash receipt.
    [Collection("BankingCompany")]
    public class PaymentDownloadTests
    {
        private const int Port = 18177;

        private static JObject Post(string path, JObject body)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JObject.Parse(Encoding.UTF8.GetString(web.UploadData("http://127.0.0.1:" + Port + path, Encoding.UTF8.GetBytes(body.ToString()))));
            }
        }

        private static int s_feesAccount;

        private static int NewAccount(string id, AccountType type)
        {
            var account = new Account { ID = id, Description = "Account " + id, Type = type };
            account.Save();
            return RecordNumberIDConverter.IDToRecordNumber<MiniAccount>(id);
        }

        // The company's receivables and discount accounts, and the organisation and fees account that the set-up
        // screens store in the company's payments preferences.
        private static void Onboard()
        {
            if (s_feesAccount == 0)
            {
                BankingCompany.Execute("UPDATE general_ar SET aracctrecordnumber = @p0, discacntrecordnumber = @p1, cashacntrecordnumber = @p2",
                    NewAccount("11000", AccountType.Receivable), NewAccount("49000", AccountType.Income), NewAccount("10200", AccountType.Cash));
                ARDefaults.Instance.Load(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<ushort>(1));
                s_feesAccount = NewAccount("60500", AccountType.Expense);
            }

            JObject org = Post("/auth-v1/organisations", new JObject { ["adminEmail"] = "owner@bellwether.example", ["companyName"] = "Bellwether Garden Supply" });
            var prefs = new PaymentSystemPreferences();
            prefs.OrganizationId = (string)org["organisationId"];
            prefs.CompanyId = (string)org["companyId"];
            prefs.WriteKey((string)org["signingKey"]);
            prefs.FeesAccountRecordNumber = s_feesAccount;
            prefs.Save();
        }

        private static Guid InvoiceSentWithPayNowLink(string customerId)
        {
            SalesInvoice invoice = PayNowRequestTests.NewInvoice(customerId, 250m);
            BankingCompany.Execute("INSERT INTO contacts (guid, firstname, lastname, email, customerrecord, isprimarycontact) VALUES (@p0, 'Bo', 'Reed', 'bo@reed.example', @p1, 1)",
                Guid.NewGuid().ToByteArray(), invoice.LedgerKey.RecordNumber);
            Assert.Contains("/pay/", PaymentCloudManager.GeneratePayNowUrl(invoice.JournalGUID.ToString()));
            return invoice.JournalGUID;
        }

        private static int Download()
        {
            bool refresh;
            string error;
            DateTime last;
            return PaymentCloudManager.SyncReceiptTransactionsSince(DateTime.UtcNow.AddHours(-1), null, out refresh, out error, out last);
        }

        [Fact]
        public void APaidInvoiceIsRecordedAsACashReceipt()
        {
            using (var server = new PaymentCloudServer.Server(Port, true))
            {
                server.Start();
                Onboard();
                Guid invoice = InvoiceSentWithPayNowLink("PAYER");
                // The invoice is posted to receivables (as real-time posting leaves it); its customer pays into the cash account.
                BankingCompany.Execute("UPDATE jrnlhdr SET trxisposted = 1, glacntnumber = (SELECT aracctrecordnumber FROM general_ar) WHERE journalguid = @p0;"
                    + "UPDATE customers SET defcashacct_recnum = (SELECT cashacntrecordnumber FROM general_ar) WHERE customerid = 'PAYER'", invoice.ToByteArray());
                Post("/pay/" + TrackPaymentSystemPreference.LoadPaymentId(invoice), new JObject());

                Assert.Equal(1, Download());
                // 250.00 paid, less the 7.55 fee (2.9 % + 0.30): a posted receipt of 242.45 into the cash account (its main row, 0),
                // the invoice paid in full out of receivables, the fee to the fees account.
                Assert.Equal("242.45 0:10200:242.45 1:11000:-250.00 2:60500:7.55", BankingCompany.Text(
                    "SELECT h.mainamount || ' ' || string_agg(r.rownumber || ':' || c.accountid || ':' || r.amount, ' ' ORDER BY r.rownumber) FROM jrnlhdr h "
                    + "JOIN jrnlrow r USING (postorder) JOIN chart c ON c.glacntnumber = r.glacntnumber WHERE h.journalex = 3 AND h.trxisposted = 1 GROUP BY h.postorder, h.mainamount"));
            }
        }

        [Fact]
        public void ADeclinedPaymentRecordsNothing()
        {
            using (var server = new PaymentCloudServer.Server(Port, false))
            {
                server.Start();
                Onboard();
                Guid invoice = InvoiceSentWithPayNowLink("DECLINED");
                var e = Assert.Throws<WebException>(() => Post("/pay/" + TrackPaymentSystemPreference.LoadPaymentId(invoice), new JObject()));
                Assert.Equal(HttpStatusCode.PaymentRequired, ((HttpWebResponse)e.Response).StatusCode);

                Assert.Equal(0, Download());
            }
        }

        // Exclusive access starts while a download runs: the pause stops the timer and waits for the download, which
        // ends without starting the timer again; the end of exclusive access starts it again.
        [Fact]
        public void ADownloadEndingDuringExclusiveAccessLeavesTheTimerStopped()
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;
            Type manager = typeof(PaymentDownloadManager);
            var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            var timer = new System.Timers.Timer(3600000);
            // The download is still running when the pause comes.
            worker.DoWork += (s, e) => { while (!worker.CancellationPending) Thread.Sleep(10); };
            worker.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), manager.GetMethod("DoPaymentDownload", Private));
            manager.GetProperty("WorkerThread", Private).SetValue(null, worker);
            manager.GetProperty("ThreadTimer", Private).SetValue(null, timer);
            try
            {
                timer.Start();
                worker.RunWorkerAsync();
                PaymentDownloadManager.PausePaymentsDownload(null, EventArgs.Empty);
                Assert.False(timer.Enabled);
                PaymentDownloadManager.ResumePaymentsDownload(null, EventArgs.Empty);
                Assert.True(timer.Enabled);
            }
            finally
            {
                manager.GetProperty("WorkerThread", Private).SetValue(null, null);
                manager.GetProperty("ThreadTimer", Private).SetValue(null, null);
                timer.Dispose();
            }
        }
    }
}
