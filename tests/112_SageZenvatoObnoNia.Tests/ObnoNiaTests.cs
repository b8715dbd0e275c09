using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Sage.Zenvato.ObnoNia.Tests
{
    public class ObnoNiaTests
    {
        // Runs the preloader from the test folder with its log under a fresh application-data folder;
        // returns the log.
        static string Run(string configLines, params string[] args)
        {
            return Run(true, configLines, args);
        }

        static string Run(bool makeLogFolder, string configLines, params string[] args)
        {
            string dir = AppContext.BaseDirectory;
            File.WriteAllText(Path.Combine(dir, "obnonia.cfg"), configLines);
            string appData = Path.Combine(Path.GetTempPath(), "obnonia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(makeLogFolder ? Path.Combine(appData, "Sage", "Zenvato") : appData);
            var psi = new ProcessStartInfo("mono", "Sage.Zenvato.ObnoNia.exe /configfile:obnonia.cfg " + string.Join(" ", args))
                { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = true };
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = appData;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi)) { p.StandardOutput.ReadToEnd(); Assert.True(p.WaitForExit(60000)); }
            string log = Directory.GetFiles(Path.Combine(appData, "Sage", "Zenvato"), "* ObnoNia.txt")[0];
            return File.ReadAllText(log);
        }

        [Fact]
        public void ConfigFileAtThreshold99LoadsTheAssembliesBesideItAndExits()
        {
            string log = Run("# warm start\n/log\n/threshold:99\n", "/timeout:30");
            Assert.Contains("CPU Threshold :99", log);
            Assert.Contains("Timeout :30", log);
            Assert.Contains("--Pervasive.Data.SqlClient, Version=", log);
            Assert.Contains("--FarPoint.Win.Spread, Version=", log);
            Assert.Contains("Task - NoMoreTasks", log);
            Assert.EndsWith("--Done", log.TrimEnd());
        }

        [Fact]
        public void LoggingCreatesTheMissingLogFolder()
        {
            string log = Run(false, "/log\n/threshold:99\n", "/timeout:30");
            Assert.Contains("CPU Threshold :99", log);
            Assert.EndsWith("--Done", log.TrimEnd());
        }

        [Fact]
        public void NoTaskRunsOnceTheTimeoutHasPassed()
        {
            string log = Run("/log\n/threshold:10\n", "/timeout:0");
            Assert.Contains("Running longer than 0", log);
            Assert.DoesNotContain("Task - ", log);
        }
    }
}
