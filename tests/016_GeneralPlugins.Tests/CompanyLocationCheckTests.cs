using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BradaNix;
using DiagnosticTest;
using Microsoft.Win32;
using Xunit;

namespace GeneralPlugins.Tests
{
    public class CompanyLocationCheckTests
    {
        // Where the checks look for product INI files: the common program files folder's "peach"
        // (under Mono that folder is empty, so "peach" beside the current folder), and the user's
        // history of opened companies.
        const string IniFolder = "peach";
        const string History = @"SOFTWARE\Zenvato\Version\20\Open History";

        static IDiagnosticTest Check(string name)
        {
            var repositoryType = typeof(MainWindow).Assembly.GetType("BradaNix.TestRepository");
            var tests = (IEnumerable<IDiagnosticTest>)repositoryType.GetProperty("DiagnosticTests").GetValue(Activator.CreateInstance(repositoryType, true));
            return tests.Single(t => t.Name == name);
        }

        static bool Run(IDiagnosticTest check, List<string> log)
        {
            log.Clear();
            check.Logger = log.Add;
            Assert.True(check.PrepareToExecute());
            return check.Execute();
        }

        [Fact]
        public void CompanyInTheIniDataPathPassesAndOneElsewhereIsReported()
        {
            string dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zenvato-data-" + Guid.NewGuid().ToString("N"))).FullName;
            string company = Directory.CreateDirectory(Path.Combine(dataPath, "ACME")).FullName;
            string moved = Path.Combine(Path.GetTempPath(), "elsewhere-" + Guid.NewGuid().ToString("N"), "BETA");
            Directory.CreateDirectory(IniFolder);
            File.WriteAllText(Path.Combine(IniFolder, "Zenvato2020.ini"), "[LIB]\r\nDATAPATH=" + dataPath + "\r\n");
            using (RegistryKey companies = Registry.CurrentUser.CreateSubKey(History + @"\PRO"))
            {
                companies.SetValue("1", company);
                companies.SetValue("2", moved);
            }
            try
            {
                var log = new List<string>();
                IDiagnosticTest check = Check("Company Location Check");
                Assert.True(Run(check, log));
                Assert.Contains(log, line => line.Contains(company + " --> OK"));
                Assert.Contains(log, line => line.Contains(moved + " --> Data path differs from Zenvato2020.ini"));

                // No product installed (no INI file): the check fails.
                Directory.Delete(IniFolder, true);
                Assert.False(Run(check, log));
                Assert.Contains("No installation of Zenvato or Ledgerly 50 could be found.", log);
            }
            finally
            {
                if (Directory.Exists(IniFolder)) Directory.Delete(IniFolder, true);
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Zenvato", false);
                Directory.Delete(dataPath, true);
            }
        }

        // A product INI whose data path is gone is reported by the data path checks, and the other
        // installation's data path is still checked.
        [Fact]
        public void DataPathChecksReportAMissingDataPathAndCheckTheOtherInstallation()
        {
            string dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zenvato-data-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(dataPath, "WBT1.txt"), "");
            string gone = Path.Combine(Path.GetTempPath(), "zenvato-gone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(IniFolder);
            File.WriteAllText(Path.Combine(IniFolder, "Zenvato2020.ini"), "[INSTALL]\r\nRELEASEYEAR=2026\r\n[LIB]\r\nDATAPATH=" + gone + "\r\n");
            File.WriteAllText(Path.Combine(IniFolder, "Zenvato2030.ini"), "[INSTALL]\r\nRELEASEYEAR=2026\r\n[LIB]\r\nDATAPATH=" + dataPath + "\r\n");
            try
            {
                var log = new List<string>();
                Assert.True(Run(Check("Needed Files Check"), log));
                Assert.Contains(log, line => line.StartsWith("Error: Data Path " + gone + " could not be read"));
                Assert.Contains(log, line => line.Contains("ATTRIB.DDF: MISSING"));

                Assert.True(Run(Check("Company Folders Check"), log));
                Assert.Contains(log, line => line.StartsWith("Error: Data Path " + gone + " could not be read"));
                Assert.Contains(log, line => line.Contains("WBT1.txt inside a company folder"));
            }
            finally
            {
                Directory.Delete(IniFolder, true);
                Directory.Delete(dataPath, true);
            }
        }
    }
}
