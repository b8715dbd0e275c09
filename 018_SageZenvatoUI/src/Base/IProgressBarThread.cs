namespace Sage.Zenvato.UI
{
    // The work a progress window runs on its own thread (005 ReportUpdateThread, 027 AdapterDownload):
    // the window starts ThreadRun and follows the events it raises.
    public delegate void Closed();
    public delegate void ProgressBarIncrement(int increment);
    public delegate void ProgressUpdateText(string text);
    public delegate void ProgressUpdateTitle(string title);
    public delegate void ProgressMaxChange(int maximum);
    public delegate bool CanTerminate();
    public delegate void TerminateThread();

    /// <summary>The data handed to the worker thread as its start argument.</summary>
    public interface IProgressBarThreadData
    {
    }

    public interface IProgressBarThread
    {
        event Closed OnClosed;
        event ProgressBarIncrement OnProgressBarIncrement;
        event ProgressUpdateText OnUpdateText;
        event ProgressUpdateTitle OnUpdateTitle;
        event ProgressMaxChange OnMaxChange;

        void PreThreadProcessing();
        void ThreadRun(object data);
        void PostThreadProcessing();
        void ThreadAborted();
        CanTerminate GetCanTerminateEvent();
        TerminateThread GetTerminateEvent();
    }
}
