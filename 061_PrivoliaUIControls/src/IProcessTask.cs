/*
 * Exposes a task's abort, success and retry flags, its result object, and a way to reset that
 * result.
 */
namespace Privolia.UI.Controls
{
    public interface IProcessTask
    {
        bool Abort { get; }
        bool ProcessSuccess { get; }
        bool Retry { get; }
        object ProcessResult { get; }
        void ResetProcessResult();
    }
}
