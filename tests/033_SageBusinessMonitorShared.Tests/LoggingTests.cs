using System;
using System.IO;
using Sage.BusinessMonitor.Shared.Logging;
using Xunit;

namespace Sage.BusinessMonitor.Shared.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void MessagesAtTheConfiguredLevelReachTheUsersLogFile()
        {
            string marker = Guid.NewGuid().ToString("N");
            BusinessMonitorTraceSource.Instance.TraceError("error " + marker);
            BusinessMonitorTraceSource.Instance.TraceDebug("debug " + marker);

            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage", "BusinessMonitor", "BusinessMonitorLog.txt");
            string text;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                text = reader.ReadToEnd();
            Assert.Matches(@"\[[^\]]+\] Error:        error " + marker, text);
            // The default level (Information) leaves debug messages out.
            Assert.DoesNotContain("debug " + marker, text);
        }
    }
}
