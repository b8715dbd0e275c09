using System;
using System.IO;
using MelmeNex.Core;
using Xunit;

namespace MelmeNex.Core.Tests
{
    public class AdvisorSystemTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "advisor-core-" + Guid.NewGuid().ToString("N"));

        public AdvisorSystemTests()
        {
            Directory.CreateDirectory(m_dir);
            AdvisorSystem.ResetAdvisorInstance();
        }

        public void Dispose()
        {
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
        }

        void WriteSettings(string settings)
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvisorSettings.xml"),
                "<AdvisorSettings><Category Name=\"System\">" + settings +
                $"<Setting Name=\"CommonFilesPath\" Value=\"{m_dir}\" />" +
                $"<Setting Name=\"DefaultLogPath\" Value=\"{m_dir}\" />" +
                "<Setting Name=\"DefaultLogName\" Value=\"AdvisorLog.txt\" />" +
                "<Setting Name=\"PulseRate\" Value=\"3600000\" />" +
                "<AssemblyList Name=\"ServiceFilePathList\"><Assembly AssemblyName=\"MelmeNex.Services.dll\" /><Assembly AssemblyName=\"MelmeNex.Data.dll\" /><Assembly AssemblyName=\"MelmeNex.MessageProviders.dll\" /></AssemblyList>" +
                "</Category></AdvisorSettings>");
        }

        [Fact]
        public void InitializeNeedsAProductIdentification()
        {
            WriteSettings("");
            Assert.Throws<InvalidOperationException>(() => AdvisorSystem.Instance.Initialize());
        }

        [Fact]
        public void InitializeLoadsTheMonitorAndTheServicesSignedWithTheHostsKey()
        {
            WriteSettings("<Setting Name=\"ProductIdentification\" Value=\"ZenvatoTest\" />");
            byte[] token = typeof(MelmeNex.Services.OnDemandService).Assembly.GetName().GetPublicKeyToken();
            AdvisorSystem.Instance.SetPublicKeyToken(token);
            AdvisorSystem.Instance.Initialize();

            Assert.Equal("MelmeNex.Monitor.MsgMonitor", AdvisorSystem.Instance.ApplicationMonitor.GetType().FullName);
            foreach (string classification in new[] { "BubbleAction", "PEPAction", "OnDemand" })
                Assert.IsAssignableFrom<IActionService>(AdvisorSystem.Instance.RequestService(classification));
            Assert.Contains("Found 5 service(s)", File.ReadAllText(Path.Combine(m_dir, "AdvisorLog.txt")));

            // Another host (another key) does not get this build's services.
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
            AdvisorSystem.Instance.SetPublicKeyToken(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            AdvisorSystem.Instance.Initialize();
            Assert.Null(AdvisorSystem.Instance.RequestService("PEPAction"));
        }
    }
}
