using System;
using System.ComponentModel.Composition;
using System.IO;
using MelmeNex.Core;
using MelmeNex.Services;

namespace MelmeNex.MessageProviders
{
    /// <summary>
    /// Finds message content on disk: a relative message path is taken from the MessagesLocation
    /// setting's folder (default %ProgramData%\&lt;ProductIdentification&gt;\Advisor\Content\Messages),
    /// an absolute one as it is. Answers "FileSystem" requests for a "String" (the absolute path),
    /// or null when the file is not there.
    /// </summary>
    [Export(typeof(IMessageProvider))]
    public class FileSystemMessageProvider : IMessageProvider
    {
        public object GetResource(string path, string source, string resultType)
        {
            if (string.IsNullOrEmpty(path) || !string.Equals(source, "FileSystem", StringComparison.OrdinalIgnoreCase)
                || !string.Equals(resultType, "String", StringComparison.OrdinalIgnoreCase))
                return null;

            var config = AdvisorSystem.Instance.Configuration;
            string content = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                config.GetValue("System", "ProductIdentification") ?? string.Empty, "Advisor", "Content");
            string messages = config.GetValue("System", "MessagesLocation", Path.Combine(content, "Messages"));
            string full = Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(messages, path));
            return File.Exists(full) ? full : null;
        }
    }
}
