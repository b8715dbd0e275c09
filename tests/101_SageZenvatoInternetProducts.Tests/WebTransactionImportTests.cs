using System;
using System.IO;
using System.Linq;
using System.Xml;
using Interop.PTWeb;
using Sage.Zenvato.InternetProducts.SyncUtils;
using Xunit;

public class WebTransactionImportTests
{
    [Fact]
    public void AWebInvoiceIsKeptInTheCompanysInboxAndMovedToPendingWhenItCannotBeImported()
    {
        string company = Path.Combine(Path.GetTempPath(), "z101_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(company);
        // A company is open in the running program (its automation object, here the stand-in).
        new Interop.WelvivioServer.ApplicationClass().OpenCompany(company);

        txStoreAdapter store = new ptTxStoreProxy().getAdapter();
        Assert.NotNull(store);
        TxSourceElement invoice = new TxSourceApplicationClass().CreateTxSourceElement();
        invoice.data = "<PAW_Invoice><Customer_ID>ALDRED</Customer_ID><Invoice_Number>WEB-101</Invoice_Number><Amount>250.00</Amount></PAW_Invoice>";
        invoice.Annotations.Add("ElementType", "Invoices");
        invoice.Annotations.Add("primarykey", "WEBSALES|Invoices|WEB-101");
        store.AddElementToStream(StreamID.eInbox, "WEBSALES", invoice, "");
        Assert.Equal(1, store.CountLeaves(store.GetRootElement(StreamID.eInbox)));

        // The transaction-centre transforms (the product's seed file, not in the repository) are
        // missing, so the collision check fails and the program is never asked: the invoice goes to
        // the pending list with the reason, in the company's services file, and gets no program key.
        Assert.False(store.ImportElementByKey(StreamID.eInbox, "WEBSALES|Invoices|WEB-101"));
        Assert.Equal(0, store.CountLeaves(store.GetRootElement(StreamID.eInbox)));
        TxSourceElement pending;
        Assert.True(store.FindElementByKey("WEBSALES|Invoices|WEB-101", store.GetRootElement(StreamID.ePending), out pending));
        Assert.NotEmpty(pending.Annotations.Item("StatusDetail").Value);
        Assert.Throws<System.Runtime.InteropServices.COMException>(() => pending.Annotations.Item("PAWKey"));
        Assert.Equal("PAW_Invoice", pending.Annotations.Item("DocumentType").Value);

        var file = new XmlDocument();
        file.Load(company + "services.pwp");
        var ns = new XmlNamespaceManager(file.NameTable);
        ns.AddNamespace("tx", "urn:ptweb-txsource");
        Assert.Contains("WEB-101", file.SelectSingleNode("/storage/stream[@description='Pending']", ns).InnerText);
        Assert.DoesNotContain("WEB-101", file.SelectSingleNode("/storage/stream[@description='Inbox']", ns).InnerText);
        txStoreAdapter.ReleaseInstance();
    }
}
