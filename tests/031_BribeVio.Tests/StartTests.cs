using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;

namespace BribeVio.Tests
{
    // The windows are WPF and do not run under Mono; these go through the code below them.
    public class StartTests
    {
        [Fact]
        public void ReadsTheLaunchersCommandLine()
        {
            var args = new CommandLineTokenizer().Tokenize(
                "BribeVio.exe --mode=misc --year=2024 --auf=\"C:\\Forms\\My Co.auf\" --data=C:\\in.csv --mapping='m.tdx' vendor=PTW008 ---x=1");

            Assert.Equal(new[] { "mode", "year", "auf", "data", "mapping" }, args.Select(a => a.Key));
            // Values keep the space that ends them and their quotes; the windows trim both.
            Assert.Equal("misc ", args[0].Value);
            Assert.Equal("\"C:\\Forms\\My Co.auf\" ", args[2].Value);
            Assert.Equal("'m.tdx' ", args[4].Value);

            Utility.CommandLine.Parse(new[] { "--year=2024", "--auf=\"a=b.auf\"", "junk" });
            Assert.Equal("a=b.auf", Utility.CommandLine.GetOption("auf"));
            Assert.Equal("W2", Utility.CommandLine.GetOption("mode", "W2"));
        }

        [Fact]
        public void ReadsSettingsTexts()
        {
            List<List<string>> rows = SettingsFileReader.ParseSettingsFile("// zones\r\nBoxA\t Tin \tTin\tSSN\r\n\r\nBox1\tFederalWages\n");
            Assert.Equal(new[] { "BoxA", "Tin", "Tin", "SSN" }, rows[0]);
            Assert.Equal(new[] { "Box1", "FederalWages" }, rows[1]);
            Assert.Equal(2, rows.Count);
        }

        [Fact]
        public void ShipsTheBox12CodesTheW2DialogReads()
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BratalinData.sqlite") + ";FailIfMissing=True"))
            using (var command = new SQLiteCommand("SELECT active, category, subcategory, name, w2Name FROM TaxTable2024 WHERE category = 'W2' AND subcategory = 'Box12' AND active != 0;", connection))
            {
                connection.Open();
                var codes = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        codes.Add(reader.GetValue(4).ToString());
                Assert.Contains("DD", codes);
                Assert.Equal(codes.Count, codes.Distinct().Count());
            }
        }
    }
}
