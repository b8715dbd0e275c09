using DiagnosticTest;
using Xunit;

namespace GeneralPlugins.Tests
{
    public class ServerAccessOptionsTests
    {
        static ServerAccessOptions.CheckOn Classify(string value)
        {
            var options = new ServerAccessOptions();
            typeof(ServerAccessOptions).GetProperty("ServerNameOrIPAddress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(options, value);
            return options.CheckType;
        }

        [Fact]
        public void TypedServerIsTakenAsAddressNameOrUncPathAndAnythingElseMeansTheIniDataPath()
        {
            Assert.Equal(ServerAccessOptions.CheckOn.ServerIP, Classify("192.168.1.20"));
            Assert.Equal(ServerAccessOptions.CheckOn.ServerName, Classify("ACCT-SERVER"));
            Assert.Equal(ServerAccessOptions.CheckOn.ServerName, Classify(@"\\ACCT-SERVER\Data"));
            Assert.Equal(ServerAccessOptions.CheckOn.IniFileSpecifiedServer, Classify("bad name!"));
            Assert.Equal(ServerAccessOptions.CheckOn.IniFileSpecifiedServer, Classify(""));
        }
    }
}
