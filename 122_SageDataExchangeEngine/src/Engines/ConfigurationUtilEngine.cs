using System.IO;

namespace Sage.Data.Exchange.Engine.Engines
{
    /// <summary>
    /// Reads and writes the engine's settings for a dataset (JSON, kept as given): ReadSettings
    /// writes them to standard output ("null" when there are none), UpdateSettings takes them
    /// from standard input.
    /// </summary>
    public class ConfigurationUtilEngine
    {
        private readonly SQLiteStorage _storage;

        public ConfigurationUtilEngine(SQLiteStorage storage)
        {
            _storage = storage;
        }

        [EngineJob(JobType.Configuration, NoLogSuccess = true, WriteResultToStandardOutput = true)]
        public string ReadSettings(string appAdapter = null)
        {
            return _storage.GetValue(Key(appAdapter)) ?? "null";
        }

        [EngineJob(JobType.Configuration)]
        public void UpdateSettings(TextReader input, string appAdapter = null)
        {
            _storage.SetValue(Key(appAdapter), input.ReadToEnd());
        }

        private static string Key(string appAdapter)
        {
            return "Settings:" + (appAdapter ?? string.Empty);
        }
    }
}
