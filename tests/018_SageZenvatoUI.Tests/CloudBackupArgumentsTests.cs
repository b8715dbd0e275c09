using System.Diagnostics;
using Sage.Zenvato.UI.SageOverDrive;
using Xunit;

public class CloudBackupArgumentsTests
{
    // The cloud backup program takes exactly 14 "Name:value" arguments; the values keep quotes and
    // backslashes through the command line.
    [Fact]
    public void ArgumentsReachTheProgramAsFourteenNamedValues()
    {
        string arguments = CloudBackupArguments.GetArguments(OverDriveInterface.ProcessOperation.RUN_BACKUP_SCHEDULED_TASK,
            "{0A}", "Bell \"Garden\" Supply", "", @"srv\one", "bell", "mmf1", "admin", "PRO", "C1", "Accounting",
            true, "dash", 42);
        var start = new ProcessStartInfo("/usr/bin/printf", "\"%s\\n\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        string[] received;
        using (var process = Process.Start(start))
        {
            received = process.StandardOutput.ReadToEnd().TrimEnd('\n').Split('\n');
            process.WaitForExit();
        }
        Assert.Equal(14, received.Length);
        Assert.Equal("Operation:RUN_BACKUP_SCHEDULED_TASK", received[0]);
        Assert.Equal("CompanyName:Bell \"Garden\" Supply", received[2]);
        Assert.Equal(@"ServerName:srv\one", received[4]);
        Assert.Equal("IsSageDriveInUse:True", received[8]);
        Assert.Equal("DashboardSize:42", received[13]);
    }
}
