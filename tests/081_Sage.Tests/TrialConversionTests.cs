using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace Sage.Zenvato.TrialConversion.Tests
{
    public class TrialConversionTests
    {
        static readonly Assembly App = typeof(Mischel.CabDotNet.FciCompression).Assembly;
        static readonly Type AppClass = App.GetType("Sage.Zenvato.TrialConversion.TrialConversionApp");

        static object Static(string property)
        {
            return AppClass.GetProperty(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void InvalidSalesKey_IsRefused_NothingConverted()
        {
            App.EntryPoint.Invoke(null, new object[] { new[] { "AAAAA-AAAAA-AAAAA-AAAAA-AAAAA-AAAAA", "PTXT" } });

            Assert.Equal("None", Static("PAWFlavor").ToString());
            Assert.Equal("None", Static("PAWSourceFlavor").ToString());
            object ini = Static("ZenvatoIniFile");
            Assert.Null(ini.GetType().GetProperty("SerialNumber").GetValue(ini));
            Assert.Null(ini.GetType().GetProperty("ProgramPath").GetValue(ini));
        }

        [Fact]
        public void BuildCab_PacksTrialSupportIntoTrialCab_AndRemovesThePackedFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "trialcab" + Guid.NewGuid().ToString("N"));
            string support = Path.Combine(dir, "Trial Support");
            Directory.CreateDirectory(Path.Combine(support, "Help"));
            File.WriteAllText(Path.Combine(support, "PPAPchUp.dll"), "library-bytes");
            File.WriteAllText(Path.Combine(support, "Help", "peachmfg.chm"), "help-bytes");
            File.SetAttributes(Path.Combine(support, "Help", "peachmfg.chm"), FileAttributes.ReadOnly);
            File.Copy(App.Location, Path.Combine(support, "Sage.Zenvato.TrialConversion.exe"));
            try
            {
                var start = new ProcessStartInfo("mono", "\"" + App.Location + "\" /BUILD_CAB")
                { WorkingDirectory = dir, UseShellExecute = false };
                using (Process p = Process.Start(start))
                    Assert.True(p.WaitForExit(60000));

                string cab = Path.Combine(support, "trial.cab");
                byte[] bytes = File.ReadAllBytes(cab);
                string text = Encoding.ASCII.GetString(bytes);
                Assert.StartsWith("MSCF", text);
                Assert.Equal(1101, BitConverter.ToUInt16(bytes, 32));            // set id
                Assert.Equal(2, BitConverter.ToUInt16(bytes, 28));               // files: the converter left out
                Assert.Contains(@"Trial Support\PPAPchUp.dll", text);
                Assert.Contains(@"Trial Support\Help\peachmfg.chm", text);
                Assert.Contains("library-bytes", text);
                Assert.Contains("help-bytes", text);

                string[] left = Directory.GetFiles(support, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "Sage.Zenvato.TrialConversion.exe", "trial.cab" }, left);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FlavorTable_PositionsMatchTheProductCodes()
        {
            // The converter reads its table by the numeric value of the product code.
            Type provider = App.GetType("Sage.Zenvato.TrialConversion.ConverterFlavorProvider");
            var table = (Array)provider.GetMethod("FlavorList").Invoke(Activator.CreateInstance(provider, true), null);
            for (int i = 0; i < 13; i++)
            {
                object entry = table.GetValue(i);
                Assert.Equal(i, (int)entry.GetType().GetProperty("ProductCode").GetValue(entry));
            }
        }
    }
}
