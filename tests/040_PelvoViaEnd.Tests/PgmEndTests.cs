using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelvoVia.End.Tests
{
    public class PgmEndTests
    {
        // A product folder with its Version.ini and both closing pages; returns the ini path.
        static string Product(string version)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pgmend-" + Guid.NewGuid().ToString("N"));
            string pages = Path.Combine(dir, "PTToday", "Start");
            Directory.CreateDirectory(pages);
            File.WriteAllText(Path.Combine(pages, "CoreTrial_ProductEnd.html"), "<html><body>Core trial ended</body></html>");
            File.WriteAllText(Path.Combine(pages, "QuantumTrial_ProductEnd.html"), "<html><body>Quantum trial ended</body></html>");
            string ini = Path.Combine(dir, "Version.ini");
            File.WriteAllText(ini, "[Install]\nVERSION=" + version + "\nInstallGuid={6F9619FF-8B86-D011-B42D-00C04FC964FF}\nPROGRAMPATH=" + dir + "\n");
            return ini;
        }

        [Theory]
        [InlineData("PPAAT", "PTCoreThankYou")]
        [InlineData("ptxt", "QuantumThankYou")]
        public void EachTrialFlavourShowsItsClosingScreen(string version, string form)
        {
            ApplicationContext context = PgmEnd.GetPgmEnd(new[] { "/INI=" + Product(version) });
            Form shown = Application.OpenForms.Cast<Form>().Single();
            Assert.Equal(form, shown.GetType().Name);
            Assert.True(shown.Visible);
            Assert.Equal("$(String.AppTrialExeFilename) - Thank You", shown.Text);
            shown.Close();
            Assert.Empty(Application.OpenForms);
            context.Dispose();
        }

        [Fact]
        public void AnIniWithoutAKnownFlavourOrPageIsRefused()
        {
            var psi = new ProcessStartInfo("mono", "PelvoVia.End.exe /ini=" + Product("PTX"))
                { UseShellExecute = false, WorkingDirectory = AppContext.BaseDirectory, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.NotEqual(0, p.ExitCode);
                Assert.Contains("ArgumentException: Unknown Flavor of Ledger Application found in: ", err);
            }
            Assert.Throws<ArgumentException>(() => PgmEnd.GetPgmEnd(new[] { "/ini" }));

            string ini = Product("PPAAT");
            File.Delete(Path.Combine(Path.GetDirectoryName(ini), "PTToday", "Start", "CoreTrial_ProductEnd.html"));
            Assert.Throws<FileNotFoundException>(() => PgmEnd.GetPgmEnd(new[] { "/ini=" + ini }));
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        }
    }
}
