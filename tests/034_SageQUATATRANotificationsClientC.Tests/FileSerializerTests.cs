using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Sage.QUATATRA.Notifications.Client.Common.Tests
{
    public class FileSerializerTests
    {
        [Fact]
        public void SavedPreferencesLoadBackAndBadFilesGiveDefault()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string file = Path.Combine(dir, "sub", "prefs.json");
            FileSerializer.Serialize(file, new Dictionary<string, int> { { "shown", 2 } });
            Assert.Equal(2, FileSerializer.Deserialize<Dictionary<string, int>>(file)["shown"]);

            File.WriteAllText(file, "{ not json");
            Assert.Null(FileSerializer.Deserialize<Dictionary<string, int>>(file));
            Assert.Null(FileSerializer.Deserialize<Dictionary<string, int>>(Path.Combine(dir, "missing.json")));
            Directory.Delete(dir, true);
        }
    }
}
