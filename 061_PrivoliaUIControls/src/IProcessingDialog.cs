using System;

namespace Privolia.UI.Controls
{
    public interface IProcessingDialog
    {
        /// <summary>
        /// Process the task in background.
        /// </summary>
        void ProcessingTask(ProcessingTask task, Func<bool> precheck);
    }
}
