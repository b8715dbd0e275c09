namespace Sage.Zenvato.PriteBex.Sync
{
    /// <summary>
    /// What a sync does with one employee in the HR service (PriteBexController.ShowSyncEmployeeUI,
    /// called from employee maintenance): add the employee, or remove the employee from the service by
    /// deleting, unlinking or inactivating (the last three count as removals).
    /// </summary>
    public enum SyncAction
    {
        Add,
        Delete,
        Unlink,
        Inactivate,
    }

    /// <summary>
    /// The outcome of the last employee sync with the HR service, kept by the controller
    /// (PriteBexController.summary, null until a sync has run).
    /// </summary>
    public class PriteBexSyncSummary
    {
    }
}
