/*
 * Holds one file path together with the flags and result from processing it. The constructor and
 * ResetProcessResult both set every flag to false and the result to null, so a task can be run
 * again from a clean state.
 */
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Net.Http.Headers;
using Privolia.UI.Controls;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// The placeholder to provide extensibility for other task objects
    /// </summary>
    public class FileProcessTask : IProcessTask
    {
        public string FilePath { get; }
        /// <summary>
        /// Abort and Retry have private setters, so in this code only the constructor and
        /// ResetProcessResult change them, and only to false.
        /// </summary>
        public bool Abort { get; private set; }
        public bool ProcessSuccess { get; set; }
        public bool Retry { get; private set; }
        public object ProcessResult { get; set; }
        public FileProcessTask(string filePath)
        {
            this.FilePath = filePath;
            this.Abort = false;
            this.Retry = false;
            this.ProcessSuccess = false;
            this.ProcessResult = null;
        }
        public void ResetProcessResult()
        {
            this.ProcessSuccess = false;
            this.ProcessResult = null;
            this.Abort = false;
            this.Retry = false;
        }
    }
}
