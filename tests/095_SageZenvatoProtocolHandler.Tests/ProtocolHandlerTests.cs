using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Sage.Zenvato.ProtocolHandler.Tests
{
    public class ProtocolHandlerTests
    {
        static string Exe => Path.Combine(AppContext.BaseDirectory, "Sage.Zenvato.ProtocolHandler.exe");

        static int Run(string arg) => Run(arg, out _);

        static int Run(string arg, out string error)
        {
            var psi = new ProcessStartInfo("mono", $"\"{Exe}\" \"{arg}\"") { UseShellExecute = false, RedirectStandardError = true };
            using (var p = Process.Start(psi)) { error = p.StandardError.ReadToEnd(); p.WaitForExit(); return p.ExitCode; }
        }

        [Fact]
        public void RegisterThenUnregisterWritesAndRemovesTheScheme()
        {
            Assert.Equal(0, Run("/register"));
            using (var key = Registry.ClassesRoot.OpenSubKey(@"privolia\shell\open\command"))
                Assert.Contains("Sage.Zenvato.ProtocolHandler.exe\" \"%1\"", (string)key.GetValue(""));

            Assert.Equal(0, Run("/UNREGISTER"));
            Assert.Null(Registry.ClassesRoot.OpenSubKey("privolia"));
        }

        [Fact]
        public void AnOpenCompanyLinkLaunchesTheProgramFromTheHandlersFolder()
        {
            // welvivio.exe (111) is not in the build yet: the link gets as far as starting it.
            int rc = Run("privolia://v1/OpenCompany/6f9619ff-8b86-d011-b42d-00c04fc964ff?from=test", out string error);
            if (File.Exists(Path.Combine(AppContext.BaseDirectory, "welvivio.exe")))
                Assert.Equal(0, rc);
            else
                Assert.Contains("OpenCompanyHelper.StartProcess", error);
        }

        [Fact]
        public void BadLinksEndTheProcessWithAnError()
        {
            Assert.NotEqual(0, Run("privolia://v2/OpenCompany/" + Guid.NewGuid()));
            Assert.NotEqual(0, Run("privolia://v1/OpenCompany/not-a-guid"));
        }
    }
}
