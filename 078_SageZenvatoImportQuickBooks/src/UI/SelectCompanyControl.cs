namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Defines the delegate for company selection.  This is raised when the user actually selects a
    /// company.  In some cases, no company is selected, and therefore the event will not be raised.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The <see cref="CompanySelectedEventArgs" /> that defines the event.</param>
    public delegate void CompanySelectedHandler(object sender, CompanySelectedEventArgs e);

    /// <summary>
    /// Defines the possible statuses for the Search File for QBW thread.
    /// </summary>
    public enum FileFoundStatus
    {
        Complete,
        InProgress,
        Started,
        Cancelled,
        Aborted,
        Error
    }
}
