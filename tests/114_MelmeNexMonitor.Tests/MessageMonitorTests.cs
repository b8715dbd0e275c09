using System;
using System.IO;
using MelmeNex.ClientWindowProvider;
using MelmeNex.Core;
using MelmeNex.Monitor.Public;
using MelmeNex.ResourceIdentityProvider;
using Xunit;

namespace MelmeNex.Monitor.Tests
{
    public class MessageMonitorTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "advisor-monitor-" + Guid.NewGuid().ToString("N"));

        public MessageMonitorTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvisorSettings.xml"),
                "<AdvisorSettings><Category Name=\"System\">" +
                "<Setting Name=\"ProductIdentification\" Value=\"ZenvatoTest\" />" +
                $"<Setting Name=\"DefaultLogPath\" Value=\"{m_dir}\" />" +
                "<Setting Name=\"PulseRate\" Value=\"3600000\" />" +
                "<AssemblyList Name=\"ResourceProviderFilePathList\"><Assembly AssemblyName=\"MelmeNex.ResourceIdentityProvider.dll\" /></AssemblyList>" +
                "<AssemblyList Name=\"WindowMonitorFilePathList\"><Assembly AssemblyName=\"MelmeNex.ClientWindowProvider.dll\" /></AssemblyList>" +
                "</Category></AdvisorSettings>");
            AdvisorSystem.ResetAdvisorInstance();
        }

        public void Dispose()
        {
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
        }

        [Fact]
        public void MonitorStartedOnTheUiThreadComposesItsSignedProviders()
        {
            AdvisorSystem.Instance.SetPublicKeyToken(typeof(MonitorProvider).Assembly.GetName().GetPublicKeyToken());
            AdvisorSystem.Instance.Initialize();

            var monitor = AdvisorSystem.Instance.ApplicationMonitor as MsgMonitor;
            Assert.NotNull(monitor);
            ((IWinMsgReturnMonitor)monitor).SetMonitoringOnCurrentUiThread();
            ((IWinMsgReturnMonitor)monitor).StartMonitoring();

            Assert.IsType<MonitorProvider>(monitor.GetMonitorProvider());
            Assert.IsType<WinIdentificationGenerator>(monitor.GetIdentificationGeneratorFromIdProvider());
        }

        [Fact]
        public void ProvidersNotSignedWithTheHostsKeyAreNotLoaded()
        {
            AdvisorSystem.Instance.SetPublicKeyToken(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            AdvisorSystem.Instance.Initialize();

            var monitor = (IWinMsgReturnMonitor)AdvisorSystem.Instance.ApplicationMonitor;
            Assert.Throws<ArgumentNullException>(() => monitor.SetMonitoringOnCurrentUiThread());
        }
    }
}
