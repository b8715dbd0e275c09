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

        static int Run(string arg)
        {
            var psi = new ProcessStartInfo("mono", $"\"{Exe}\" \"{arg}\"") { UseShellExecute = false, RedirectStandardError = true };
            using (var p = Process.Start(psi)) { p.StandardError.ReadToEnd(); p.WaitForExit(); return p.ExitCode; }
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
        public void BadLinksEndTheProcessWithAnError()
        {
            Assert.NotEqual(0, Run("privolia://v2/OpenCompany/" + Guid.NewGuid()));
            Assert.NotEqual(0, Run("privolia://v1/OpenCompany/not-a-guid"));
        }
    }
}
