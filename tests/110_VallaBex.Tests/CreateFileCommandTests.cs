using System;
using System.IO;
using VallaBex.Commands;
using Xunit;

public class CreateFileCommandTests
{
    [Fact]
    public void UndoPutsBackTheFileThatWasOverwritten()
    {
        string path = Path.Combine(Path.GetTempPath(), "vallabex-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(path, "old");
        try
        {
            var cmd = new CreateFileCommand(path, new byte[] { (byte)'n', (byte)'e', (byte)'w' });
            cmd.Execute();
            Assert.Equal("new", File.ReadAllText(path));

            cmd.Undo();
            Assert.Equal("old", File.ReadAllText(path));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
