using System;
using System.Data;
using System.IO;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.Import.QuickBooks.BusinessLogic;
using Xunit;

namespace ImportQuickBooks
{
    [Collection("ConversionCompany")]
    public class ConversionTests
    {
        // A source company as the user picks it: the company file and, beside it, one file of
        // records per entity.
        private static string SourceCompany(params (string entity, string records)[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "zv078-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Sage.Zenvato.Import.QuickBooksConversionLogFile.LogFilePath = dir;
            string company = Path.Combine(dir, "Acme.qbw");
            File.WriteAllText(company, "<QuickBooksCompany Version=\"2012\" />");
            foreach (var (entity, records) in files)
                File.WriteAllText(Path.Combine(dir, "Acme." + entity + ".xml"), "<Data>" + records + "</Data>");
            return company;
        }

        private static void Convert(ZenvatoEntityAdapter adapter, QuickBooksAdapter source)
        {
            DataSet main = null;
            var extra = new System.Collections.Generic.List<DataTable>();
            foreach (QuickBooksEntities entity in adapter.Dependencies)
            {
                DataSet data = source.GetEntityAdapter(entity).RetrieveRecords(true);
                if (main == null) main = data; else extra.Add(data.Tables[0]);
            }
            adapter.ImportRecords(main, extra.ToArray());
        }

        // The vendors of the source company are read and end up in the company's database.
        [Fact]
        public void VendorsOfTheSourceEndUpInTheCompany()
        {
            string company = SourceCompany(("Vendor",
                "<Vendor><Key>1</Key><Name>Greenleaf</Name><CompanyName>Greenleaf Nursery</CompanyName><Address1>12 Elm St</Address1>" +
                "<City>Norcross</City><State>GA</State><PostalCode>30092</PostalCode><CreditLimit>0</CreditLimit><Inactive>F</Inactive><Terms>0</Terms><VendorType>0</VendorType></Vendor>"));
            var source = new QuickBooksAdapter(company);

            Convert(new VendorAdapter(), source);
            foreach (var f in Directory.GetFiles(Path.GetDirectoryName(company), "*.log", SearchOption.AllDirectories)) Console.WriteLine(File.ReadAllText(f));

            Assert.Equal("Greenleaf Nursery", ConversionCompany.Scalar("SELECT name FROM vendors WHERE vendorid = 'Greenleaf'"));
        }
    }
}
