using Privolia.AIDocCapture.Interfaces;

/// <summary>
/// Class to store information about status of each of the files selected by the user
/// </summary>
namespace Privolia.AIDocCapture
{
    /// <summary>
    /// One entry per file, pairing its full path (only the file name part is shown) with the status
    /// that picks its message.
    /// </summary>
    public class FileStatusResult
    {
        public string FilePath;
        public FileStatus Status;
    }
}
