using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.W2US;
using Xunit;

namespace Bratalin.NuForms.AufInterop.Tests
{
    public class AufExportTests
    {
        // Columns: AUF field, class, property expression, binding type, PIM code.
        const string Bindings =
            "NUFORM PAYEE EXPORT BINDINGS\n" +
            "BINDINGS\n" +
            "CMP-1\tPayer\tCompanyName\tProperty\n" +
            "EMP-1\tEntity\tTin\tProperty\n" +
            "EMP-2\tEntity\tLastName\tProperty\n" +
            "EMP-5\tEntity\tFederalWages\tProperty\n" +
            "EMP-6\tEntity\tFILINGYEAR\tCalculation\n" +
            "EMP-7\tEntity\tNONQUALIFIEDPLANS\tCalculation\n" +
            "ESI-7\tEntity\tDependentCareBenefits\tProperty\tDC\n";

        [Fact]
        public void ExportsPayeesToAufRecords()
        {
            List<PayeeToAufExportBinding> bindings = new PayeeToAufExportBindingsFileReader().Parse(Bindings);
            var payer = new Payer { CompanyName = "Acme" };
            var payees = new List<W2USEmployee>
            {
                new W2USEmployee { Tin = "123-45-6789", LastName = "Smith", FederalWages = 1000m, NonqualifiedPlanG = 5m, DependentCareBenefits = 250m },
                new W2USEmployee { Tin = "987-65-4321", LastName = "Jones", DependentCareBenefits = 40m },
            };

            AufFile auf = new W2USEmployeeToAufExporter(payer, bindings, 2024).ExportPayees(payees);

            // The payer's CMP record first, one PIM record shared by both payees, then the payee records.
            Assert.Equal(new[] { "CMP", "PIM", "EMP", "ESI", "EMP", "ESI" }, auf.Records.Select(r => r.RecordType));
            Assert.Equal("Acme", auf.Records[0].GetValue("1"));
            Assert.Equal("DC", auf.Records[1]["4"]);
            AufRecord smith = auf.Records[2];
            Assert.Equal("Smith", smith["2"]);
            Assert.Equal("1000.00", smith["5"]);
            Assert.Equal("01/01/2024", smith["6"]);
            Assert.Equal("5.00", smith["7"]);
            Assert.Equal(auf.Records[1]["2"], auf.Records[5]["3"]);
            Assert.Equal("40.00", auf.Records[5]["7"]);
            Assert.Equal("", smith.GetValue("99"));
        }

        [Fact]
        public void WithholdingOfAThousandOrMoreHasNoGroupSeparator()
        {
            List<PayeeToAufExportBinding> bindings = new PayeeToAufExportBindingsFileReader().Parse(Bindings);
            var payee = new W2USEmployee { Tin = "123-45-6789", LastName = "Smith" };
            payee.Box12Items.Add(new Box12Item { Code = "D", Value = 1234.5m });
            var box12D = new TaxTypeItem { TaxTypeCode = 1012, Category = "W2", SubCategory = "Box12", W2Name = "D" };
            TaxTypes.Instance.Add(box12D);
            try
            {
                AufFile auf = new W2USEmployeeToAufExporter(new Payer(), bindings, 2024).ExportPayees(new List<W2USEmployee> { payee });

                AufRecord box12 = auf.Records.Single(r => r.RecordType == "ESI" && r["1"] == "FE");
                Assert.Equal("0.00", box12["5"]);
                Assert.Equal("1234.50", box12["7"]);
            }
            finally
            {
                TaxTypes.Instance.Remove(box12D);
            }
        }

        [Fact]
        public void UnknownBindingTypeStopsTheLoad()
        {
            Assert.Throws<ArgumentException>(() => new PayeeToAufExportBindingsFileReader().Parse("NUFORM PAYEE EXPORT BINDINGS\nBINDINGS\nEMP-1\tEntity\tTin\tImplicit\n"));
        }

        [Fact]
        public void TaxTableNeedsTheEncryptedDatabase()
        {
            // The table is read from BratalinData.asd beside the program, opened with a password and
            // cipher licence that the code holds only as placeholders; setting the password needs the
            // SQLite encryption extension, so the load goes no further.
            var ex = Assert.ThrowsAny<Exception>(() => TaxTypes.InitLoadSqlItems("2024"));
            Assert.Contains("SetPassword", ex.ToString());
            Assert.Empty(TaxTypes.Instance);
        }
    }
}
