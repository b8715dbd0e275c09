using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees.W2US;
using Xunit;

namespace Bratalin.NuForms.Payees.Tests
{
    public class PayeeToFormTests
    {
        const string Nuf =
            "NUFORM DEFINITION\nFORMNAME=W2\nFIELDS\n" +
            "c\tString\nb\tString\ne\tString\nf_1\tDecimal\nstate_1\tString\nstate_2\tString\nwages_1\tDecimal\nwages_2\tDecimal\nstat\tBoolean\n";

        const string Nub =
            "// W-2 history export bindings\n" +
            "NUFORM PAYEE EXPORT BINDINGS\n" +
            "BINDINGS\n" +
            "c\tPayer\tCOMPANYCITYSTATEZIP\tCalculation\n" +
            "b\tPayer\tCompanyEin\tField\n" +
            "e\tEntity\tLastName\tField\n" +
            "f_1\tEntity\tFederalWages\tField\n" +
            "stat\tEntity\tIsStatutoryEmployee\tField\n" +
            "state_1\tEntity\tStateItems/0/StateCode\tRepeater\t1\n" +
            "wages_1\tEntity\tStateItems/0/Wages\tRepeater\t1\n" +
            "state_2\tEntity\tStateItems/0/StateCode\tRepeater\t2\n" +
            "wages_2\tEntity\tStateItems/0/Wages\tRepeater\t2\n";

        [Fact]
        public void ReadsAFormBindingFile()
        {
            PayeeToFormExportBindings bindings = new PayeeToFormExportBindingsFileReader().Parse(Nub);

            Assert.Equal(9, bindings.Count);
            Assert.Equal("Payer", bindings[0].ClassName);
            Assert.Equal(PayeeToFormBindingType.Calculation, bindings[0].BindingType);
            Assert.Null(bindings[1].ItemNumber);
            Assert.Equal(2, bindings[8].ItemNumber);
            Assert.Throws<System.ArgumentException>(() => new PayeeToFormExportBindingsFileReader().Parse("NUFORM PAYEE EXPORT BINDINGS\nBINDINGS\nx\tEntity\tTin\tBasic\n"));
        }

        [Fact]
        public void LaysPayeesOutOnPagesCarryingStatesOver()
        {
            var payer = new Payer { CompanyEin = "12-3456789", CompanyCity = "Springfield", CompanyState = "IL", CompanyZip = "62704" };
            var three = new W2USEmployee { LastName = "Smith", FederalWages = 1000.5m, IsStatutoryEmployee = true };
            foreach (var s in new[] { "NY", "NJ", "CT" })
                three.StateItems.Add(new StateItem { StateCode = s, Wages = 100m });
            var none = new W2USEmployee { LastName = "Jones" };

            Form form = new W2USEmployeeToFormExporter(payer, new PayeeToFormExportBindingsFileReader().Parse(Nub),
                new FormDefinitionReader().Parse(Nuf)).ExportPayees(new List<W2USEmployee> { three, none });

            Assert.Equal(new[] { 1, 2, 3 }, form.FormPages.Select(p => p.PageNumber));
            FormFields p1 = form.FormPages[0].FormFields, p2 = form.FormPages[1].FormFields, p3 = form.FormPages[2].FormFields;
            Assert.Equal("Springfield, IL  62704", p1["c"].Value);
            Assert.Equal("1000.50", p1["f_1"].Value);
            Assert.Equal("X", p1["stat"].Value);
            Assert.Equal("NJ", p1["state_2"].Value);
            Assert.Equal("100.00", p1["wages_2"].Value);
            // The third state goes on a second page that repeats the payer and the text fields only.
            Assert.Equal("CT", p2["state_1"].Value);
            Assert.Null(p2["state_2"]);
            Assert.Null(p2["f_1"]);
            Assert.Equal("Smith", p2["e"].Value);
            Assert.Equal("12-3456789", p2["b"].Value);
            // A payee with no states still gets one page.
            Assert.Equal("Jones", p3["e"].Value);
            Assert.Equal("0.00", p3["f_1"].Value);
        }
    }
}
