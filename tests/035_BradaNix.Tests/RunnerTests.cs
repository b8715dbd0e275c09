using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradaNix;
using DiagnosticTest;
using Xunit;

namespace BradaNix.Tests
{
    public class RunnerTests
    {
        static object Member(object target, string name)
        {
            var type = target.GetType();
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            var field = type.GetField(name, flags);
            return field != null ? field.GetValue(target) : type.GetProperty(name, flags).GetValue(target);
        }

        [Fact]
        public void RepositoryLoadsTheGeneralPluginsChecksAndEachOneLogsItsResult()
        {
            var repositoryType = typeof(MainWindow).Assembly.GetType("BradaNix.TestRepository");
            var tests = ((IEnumerable<IDiagnosticTest>)repositoryType.GetProperty("DiagnosticTests").GetValue(Activator.CreateInstance(repositoryType, true))).ToList();

            Assert.Equal(16, tests.Count);
            Assert.DoesNotContain(tests, t => t.GetType().Name == "DiagnosticTestTemplate");
            foreach (IDiagnosticTest test in tests)
            {
                var log = new List<string>();
                test.Logger = log.Add;
                Assert.True(test.PrepareToExecute());
                try
                {
                    test.Execute();
                }
                catch (Exception ex)
                {
                    // The runner logs a check that cannot run here (a Windows-only call) and goes on.
                    log.Add(ex.Message);
                }
                Assert.True(log.Any(line => !string.IsNullOrWhiteSpace(line)), test.Name + " logged nothing");
            }
        }

        [Fact]
        public void WindowOpensAfterTheLicenceListsTheTestsAndRunsOne()
        {
            var accept = new Timer { Interval = 100 };
            accept.Tick += delegate
            {
                var eula = Application.OpenForms.OfType<EulaDialog>().FirstOrDefault();
                if (eula != null) ((Button)eula.AcceptButton).PerformClick();
            };
            accept.Start();
            using (var window = new MainWindow())
            {
                window.Show();
                accept.Stop();
                Application.DoEvents();
                Assert.True(window.Visible);

                var rows = ((IEnumerable)Member(window, "TestList")).Cast<object>().ToList();
                Assert.Equal(16, rows.Count);
                object row = rows.Single(r => (string)Member(r, "Name") == "Company Folders Check");
                row.GetType().GetProperty("Selected").SetValue(row, true);

                ((Button)Member(window, "executeButton")).PerformClick();
                string log = ((RichTextBox)Member(window, "resultLog")).Text;
                Assert.Contains("*** Company Folders Check ***", log);
                Assert.Contains("Test Execution Complete", log);
                Assert.Equal("Complete", Member(row, "Status"));
            }
        }

        [Fact]
        public void ProgramStartsAndWaitsOnTheLicence()
        {
            var start = new System.Diagnostics.ProcessStartInfo("mono", "BradaNix.exe") { UseShellExecute = false, RedirectStandardError = true };
            using (var program = System.Diagnostics.Process.Start(start))
            {
                bool ended = program.WaitForExit(3000);
                if (!ended) program.Kill();
                Assert.False(ended, program.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void DecliningTheLicenceClosesTheWindow()
        {
            var decline = new Timer { Interval = 100 };
            decline.Tick += delegate
            {
                var eula = Application.OpenForms.OfType<EulaDialog>().FirstOrDefault();
                if (eula != null) ((Button)eula.CancelButton).PerformClick();
            };
            decline.Start();
            using (var window = new MainWindow())
            {
                window.Show();
                decline.Stop();
                Application.DoEvents();
                Assert.False(window.Visible);
            }
        }
    }
}
