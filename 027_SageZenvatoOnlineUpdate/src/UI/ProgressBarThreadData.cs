namespace Sage.Zenvato.OnlineUpdate.UI
{
    /// <summary>
    /// The start data of the download thread (SelectUpdates hands it to ProgressDownload, which passes it
    /// to AdapterDownload.ThreadRun): whether the download was started by the user.
    /// </summary>
    public class ProgressBarThreadData : Sage.Zenvato.UI.IProgressBarThreadData
    {
        public ProgressBarThreadData(bool userInitiated)
        {
            UserInitiated = userInitiated;
        }

        public bool UserInitiated { get; private set; }
    }
}
