using System;
using System.IO;
using System.Linq;
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Xunit;

public class DataCollectorTests
{
    // A task name 058's ProcessingTaskType does not hold is refused before any company is touched.
    [Fact]
    public void WrongTaskNameIsRefused()
    {
        string task = "NoSuchTask" + Guid.NewGuid().ToString("N");
        typeof(CompanyProcessor).Assembly.EntryPoint.Invoke(null, new object[] { new[] { task } });

        string logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage\\Zenvato\\Sage Network\\Logs");
        string text = string.Concat(Directory.GetFiles(logs).Select(File.ReadAllText));
        int call = text.IndexOf("Called with Args:" + task);
        Assert.True(call >= 0);
        Assert.Contains("missing required parameters", text.Substring(call));
    }
}
