using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace ErrorReport.Tests
{
    // The program is WPF (no run under Mono): its window's jobs are followed here below the window, through
    // the classes MainWindow calls.
    public class GatherTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "errorreport-" + Guid.NewGuid().ToString("N"));
        public void Dispose() => Directory.Delete(dir, true);

        string Product(string company)
        {
            Directory.CreateDirectory(Path.Combine(dir, "company"));
            File.WriteAllText(Path.Combine(dir, "company", "W2.dat"), "w2 data");
            File.WriteAllText(Path.Combine(dir, "company", "941.dat"), "941 data");
            File.WriteAllText(Path.Combine(dir, "payroll.auf"), "auf");
            string cfg = Path.Combine(dir, "W2Normal.ini");
            File.WriteAllText(cfg, "[CONFIG]\nCompany=" + company + "\nCompanyDir=" + Path.Combine(dir, "company") + "\nMode=Normal\nForm=W2\nDataFile=" + Path.Combine(dir, "payroll.auf") + "\n");
            return cfg;
        }

        [Fact]
        public void GatherZipsTheFilesTheConfigurationNames()
        {
            var paths = new FilePathsFunction(new[] { "ErrorReport.exe", "/cfg", Product("12-3456789"), "/V", "ABC123" });
            Assert.True(paths.ConfigAvailable());
            Assert.Equal("ABC123", paths.VendorCode);
            string zip = Path.Combine(dir, paths.CSDataASD());
            Assert.EndsWith("CSData_123456789.zip", zip);

            var progress = new List<int>();
            using (var output = new ZipOutputStream(File.Create(zip)))
            {
                output.SetLevel(1);
                GatherFiles.Gather(zip, output, paths, progress.Add);
            }

            using (var read = new ZipFile(zip))
            {
                var names = read.Cast<ZipEntry>().Select(e => e.Name).ToList();
                Assert.Equal(new[] { "Config/W2Normal.ini", "Company/941.dat", "Company/W2.dat", "Data/payroll.auf", "SystemRequirements.txt" },
                             names.Where(n => !n.StartsWith("ProgramData/") && !n.StartsWith("LocalAppData/") && !n.StartsWith("ProgramFiles/")));
                using (var r = new StreamReader(read.GetInputStream(read.GetEntry("Company/W2.dat")))) Assert.Equal("w2 data", r.ReadToEnd());
                using (var r = new StreamReader(read.GetInputStream(read.GetEntry("SystemRequirements.txt"))))
                    Assert.Contains("Company: " + Path.Combine(dir, "company") + " - write access", r.ReadToEnd());
            }
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void WithoutACompanyThereIsNoConfigurationAndNoVendorCode()
        {
            var paths = new FilePathsFunction(new[] { "ErrorReport.exe", "/cfg", Product("") });
            Assert.False(paths.ConfigAvailable());
            Assert.Equal("VendorCodeNotFound", paths.VendorCode);
            Assert.False(new FilePathsFunction(new[] { "ErrorReport.exe", "/cfg", Path.Combine(dir, "none.ini") }).ConfigAvailable());
        }

        [Fact]
        public void RemovePrintBannersIsSetAndTakenBackInSettingsIni()
        {
            Directory.CreateDirectory(dir);
            string settings = Path.Combine(dir, "Settings.INI");
            File.WriteAllText(settings, "[DEBUG]\nTrace=1\n[OTHER]\nA=B\n");
            var ini = new IniFile(settings);
            ini.Write("DEBUG", "RemovePrintBanners", "Y");
            Assert.True(ini.KeyExists("debug", "removeprintbanners"));
            Assert.Equal("[DEBUG]\nTrace=1\nRemovePrintBanners=Y\n[OTHER]\nA=B\n", File.ReadAllText(settings).Replace("\r", ""));
            ini.DeleteKey("DEBUG", "RemovePrintBanners");
            Assert.False(ini.KeyExists("DEBUG", "RemovePrintBanners"));
            Assert.Equal("B", ini.Read("OTHER", "A"));
        }
    }
}
