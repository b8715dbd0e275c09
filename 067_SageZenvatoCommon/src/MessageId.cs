namespace Sage.Zenvato.Common
{
    /// <summary>
    /// The messages the task windows show by name (018's ticket window); each is the message of
    /// MessageHelp.HelpID with that text and help.
    /// </summary>
    public enum MessageId
    {
        TimeTicketRunning = MessageHelp.HelpID.Ticket_Timer,
        TicketAlreadyExistsInPayrollOrSales = MessageHelp.HelpID.Warn_Ticket_Used_OnSalesOrPayroll,
    }
}
