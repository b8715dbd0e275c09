using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bratalin.NuForms.Payees.T99Misc;
using Bratalin.NuForms.Payees.W2US;
using Xunit;

namespace Bratalin.NuForms.DelimitedImporter.Tests
{
    public class DelimitedImportTests
    {
        const string Tdx =
            "<tdx formname=\"W2\"><headers>" +
            "<header index=\"1\" name=\"Name\" /><header index=\"0\" name=\"SSN\" /><header index=\"2\" name=\"Wages\" />" +
            "<header index=\"3\" name=\"Bonus\" /><header index=\"4\" name=\"NY Wages\" /></headers><payee>" +
            "<property name=\"Tin\"><column name=\"SSN\" /></property>" +
            "<property name=\"LastName\"><column name=\"Name\" /></property>" +
            "<property name=\"FederalWages\"><addition><column name=\"Wages\" /><column name=\"Bonus\" /></addition></property>" +
            "<property name=\"StateItems[StateCode=NY]/Wages\"><column name=\"NY Wages\" /></property>" +
            "<property name=\"IsStatutoryEmployee\"><literal value=\"X\" /></property>" +
            "<property name=\"NoSuchProperty\"><literal value=\"1\" /></property>" +
            "</payee></tdx>";

        static string Temp(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        static List<T> Import<T>(TdxFile tdx, string path, char delimiter) where T : Bratalin.NuForms.Interfaces.Payees.IPayee, new()
        {
            var payees = new List<T>();
            using (var reader = new DelimitedDataReader(tdx, path, delimiter))
                while (!reader.IsAtEof)
                    payees.Add(new DelimitedPayeeImportConverter<T>().Convert(reader.GetNextItem(), tdx.Bindings));
            return payees;
        }

        [Fact]
        public void ConvertsEachLineIntoAW2Payee()
        {
            string data = Temp("SSN,Name,Wages,Bonus,NY Wages\n" +
                               "123-45-6789,\"Smith, Ann\",\"$1,000.00\",(50.00),900\n" +
                               "987-65-4321,Jones,200\n");
            List<W2USEmployee> payees = Import<W2USEmployee>(new TdxReader().Parse(Tdx), data, ',');

            Assert.Equal(2, payees.Count);
            Assert.Equal("Smith, Ann", payees[0].LastName);
            Assert.Equal(950m, payees[0].FederalWages);
            Assert.True(payees[0].IsStatutoryEmployee);
            Assert.Equal("NY", payees[0].StateItems.Single().StateCode);
            Assert.Equal(900m, payees[0].StateItems.Single().Wages);
            // Fields missing at the end of a line read as empty.
            Assert.Equal(200m, payees[1].FederalWages);
            Assert.Equal(0m, payees[1].StateItems.Single().Wages);
        }

        [Fact]
        public void SumsANegativeAmountAndSkipsAnOperandWithoutDigits()
        {
            string data = Temp("SSN,Name,Wages,Bonus,NY Wages\n" +
                               "123-45-6789,Smith,1000.00,-50.00,900\n" +
                               "987-65-4321,Jones,none,75.00,100\n");
            List<W2USEmployee> payees = Import<W2USEmployee>(new TdxReader().Parse(Tdx), data, ',');

            // A leading minus sign keeps the amount negative.
            Assert.Equal(950m, payees[0].FederalWages);
            // An operand with no digits adds nothing, and the operands after it are still added.
            Assert.Equal(75m, payees[1].FederalWages);
        }

        [Fact]
        public void ConvertsTabbedLinesIntoA1099MiscPayee()
        {
            var tdx = new TdxReader().Parse(
                "<tdx formname=\"1099MISC\"><headers><header index=\"0\" name=\"Id\" /><header index=\"1\" name=\"Rents\" /><header index=\"2\" name=\"State\" /></headers>" +
                "<payee><property name=\"Rin\"><column name=\"Id\" /></property><property name=\"MiscRents\"><column name=\"Rents\" /></property>" +
                "<property name=\"StateItems[StateCode=CA]/StateId\"><column name=\"State\" /></property></payee></tdx>");
            List<T99MiscEmployee> payees = Import<T99MiscEmployee>(tdx, Temp("Id\tRents\tState\nR1\t1200.5\t99-1\n"), '\t');

            Assert.Equal("R1", Assert.Single(payees).Rin);
            Assert.Equal(1200.5m, payees[0].MiscRents);
            Assert.Equal("99-1", payees[0].StateItems.Single(s => s.StateCode == "CA").StateId);
        }

        [Fact]
        public void ListsHeaderNamesMadeUnique()
        {
            using (var reader = new DelimitedDataReader(new TdxFile(), Temp("Name,Amount,Name,Name\n1,2,3,4\n"), ',', true))
                Assert.Equal(new[] { "Name", "Amount", "Name (2)", "Name (3)" }, reader.GetNextItem().Keys);
            using (var reader = new DelimitedDataReader(new TdxFile(), Temp("Id,CITY ST ZIP\n"), ',', true, "PTW008"))
                Assert.Equal(new[] { "Id", "City_", "ST_", "ZIP_" }, reader.GetNextItem().Keys);
        }

        [Fact]
        public void SavesAndReloadsAMapping()
        {
            TdxFile tdx = new TdxReader().Parse(Tdx);
            string path = Path.GetTempFileName();
            new TdxWriter().Save(tdx, "W2", path);
            TdxFile back = new TdxReader().Load(path);

            Assert.Equal(new[] { "SSN", "Name", "Wages", "Bonus", "NY Wages" }, back.Columns.Select(c => c.ColumnName));
            Assert.Equal(tdx.Bindings.Select(b => b.PropertyExpr), back.Bindings.Select(b => b.PropertyExpr));
            var sum = (DelimAdditionDataSource)back.Bindings[2].BindTo;
            Assert.Equal(new[] { "Wages", "Bonus" }, sum.Operands.Cast<DelimColumnDataSource>().Select(c => c.ColumnName));
            Assert.Equal("X", ((DelimLiteralDataSource)back.Bindings[4].BindTo).Value);
            Assert.Contains("formname=\"W2\"", File.ReadAllText(path));
        }

        [Fact]
        public void SavesAndReloadsASumWithALiteralAndANestedSum()
        {
            TdxFile tdx = new TdxReader().Parse(
                "<tdx formname=\"W2\"><headers><header index=\"0\" name=\"Wages\" /><header index=\"1\" name=\"Bonus\" /><header index=\"2\" name=\"Tips\" /></headers><payee>" +
                "<property name=\"FederalWages\"><addition><column name=\"Wages\" /><literal value=\"100\" /><addition><column name=\"Bonus\" /><column name=\"Tips\" /></addition></addition></property>" +
                "</payee></tdx>");
            string path = Path.GetTempFileName();
            new TdxWriter().Save(tdx, "W2", path);
            TdxFile back = new TdxReader().Load(path);

            List<W2USEmployee> payees = Import<W2USEmployee>(back, Temp("Wages,Bonus,Tips\n1000,50,25\n"), ',');
            Assert.Equal(1175m, Assert.Single(payees).FederalWages);
        }

        [Fact]
        public void ReportsABadLineAndAMissingColumn()
        {
            TdxFile tdx = new TdxReader().Parse(Tdx);
            // A line with more fields than the header is malformed.
            using (var reader = new DelimitedDataReader(tdx, Temp("SSN,Name\n1,\"A\",extra\n"), ','))
                Assert.ThrowsAny<Exception>(() => reader.GetNextItem());
            // An unclosed quote is malformed too.
            using (var reader = new DelimitedDataReader(tdx, Temp("SSN,Name\n1,\"Smith\n"), ','))
                Assert.ThrowsAny<Exception>(() => reader.GetNextItem());
            // A column that the mapping names but the line lacks is reported by the line and resolves empty.
            using (var reader = new DelimitedDataReader(new TdxFile(), Temp("SSN\n1\n"), ','))
            {
                DelimitedLine line = reader.GetNextItem();
                Assert.Throws<KeyNotFoundException>(() => line["Name"]);
                Assert.Equal("", new DelimitedValueResolver().GetValue(line, new DelimColumnDataSource { ColumnName = "Name" }));
            }
        }
    }
}
