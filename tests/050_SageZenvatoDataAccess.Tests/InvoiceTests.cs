using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Xunit;

[Collection("CompanyDatabase")]
public class InvoiceTests
{
    // A sales invoice header and its lines: the header gets its PostOrder and transaction number from the
    // database, the lines are saved under that PostOrder and come back through the header's detail list.
    [Fact]
    public void SalesInvoiceWithDetailLines()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            SalesInvoiceDHO invoice = (SalesInvoiceDHO)SalesInvoiceDLO.Instance.CreateDHO();
            invoice.Reference = "10310";
            invoice.MainAmount = 150m;
            EntityDHO header = invoice;
            SalesInvoiceDLO.Instance.Save(ref header, db);
            Assert.NotEqual(0, invoice.PostOrder);
            Assert.Equal(1u, invoice.JournalKey.TrxNumber);

            for (uint row = 1; row <= 2; row++)
            {
                SalesInvoiceDetailDHO line = (SalesInvoiceDetailDHO)SalesInvoiceDetailDLO.Instance.CreateDHO();
                line.PostOrder = invoice.PostOrder;
                line.RowNumber = row;
                line.Amount = -75m;
                line.RowDescription = "Framing, day " + row;
                EntityDHO l = line;
                SalesInvoiceDetailDLO.Instance.Save(ref l, db);
            }

            SalesInvoiceDHO loaded = (SalesInvoiceDHO)SalesInvoiceDLO.Instance.Load(invoice.Key, db);
            Assert.Equal("10310", loaded.Reference);
            var lines = loaded.SalesInvoiceDetails.Cast<SalesInvoiceDetailDHO>().OrderBy(x => x.RowNumber).ToList();
            Assert.Equal(new[] { "Framing, day 1", "Framing, day 2" }, lines.Select(x => x.RowDescription));
            Assert.Equal(-150m, lines.Sum(x => x.Amount));
        }
    }
}
