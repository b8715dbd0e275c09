using System;
using System.IO;
using MelmeNex.Old.Interfaces;
using Microsoft.Win32;
using Xunit;

namespace Sage.InProductGuide.Utilities.Tests
{
    public class InProductGuideUtilitiesTests
    {
        [Fact]
        public void AnObjectIsSavedToAFileAndLoadedBack()
        {
            var path = Path.GetTempFileName();
            var serializer = new ObjectXMLSerializer<SerializableDictionary<string, string>>(path, null);
            var options = new SerializableDictionary<string, string> { { "Panel_Invoices", "ShowAsWindow" } };
            Assert.True(serializer.Save(options));
            Assert.Equal("ShowAsWindow", serializer.Load()["Panel_Invoices"]);

            File.WriteAllText(path, "<not xml");
            Assert.Null(serializer.Load());
            serializer.Path = path + ".missing";
            Assert.Throws<FileNotFoundException>(() => serializer.Load());
        }

        [Fact]
        public void ThePanelStateOfAWindowIsKeptInIsolatedStorage()
        {
            LearningSystemIsoStorage.InitLsIsoStore();
            LearningSystemIsoStorage.SetWindowPanelStatus("Invoices", LearningSystemIsoStorage.WindowPanelStatus.Button);
            LearningSystemIsoStorage.SetWindowPanelStatus("Payments", LearningSystemIsoStorage.WindowPanelStatus.Window);

            // A new start reads the file again.
            LearningSystemIsoStorage.InitLsIsoStore();
            Assert.Equal(LearningSystemIsoStorage.WindowPanelStatus.Button, LearningSystemIsoStorage.GetWindowPanelStatus("Invoices"));
            Assert.Equal(LearningSystemIsoStorage.WindowPanelStatus.Window, LearningSystemIsoStorage.GetWindowPanelStatus("Payments"));
            Assert.Equal(LearningSystemIsoStorage.WindowPanelStatus.None, LearningSystemIsoStorage.GetWindowPanelStatus("Never" + Guid.NewGuid()));
        }

        [Fact]
        public void AStringIsReadFromTheMachineRegistry()
        {
            // A 64-bit process reads a 32-bit product's keys under the WOW6432Node branch.
            var software = IntPtr.Size == 8 ? @"SOFTWARE\WOW6432Node\" : @"SOFTWARE\";
            var name = "ZenvatoTest" + Guid.NewGuid().ToString("N");
            using (var key = Registry.LocalMachine.CreateSubKey(software + name + @"\Advisor"))
                key.SetValue("ContentPath", "/opt/advisor/content");
            try
            {
                Assert.Equal("/opt/advisor/content", RegistryInformation.GetRegistryInfoFromHKLM(name + @"\Advisor", "ContentPath"));
                Assert.Null(RegistryInformation.GetRegistryInfoFromHKLM(name + @"\Advisor", "Other"));
                Assert.Equal(string.Empty, RegistryInformation.GetRegistryInfoFromHKLM(name + @"\Missing", "ContentPath"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(software + name);
            }
        }
    }
}
