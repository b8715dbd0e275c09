namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Ticket types TimeTicketDLO leaves out of its queries. After time (0), expense (1) and
    /// reimbursable expense (2) tickets (TicketType, UnbilledTicketType), COGSOnly marks the
    /// cost-only tickets that are not time tickets.
    /// </summary>
    public enum TimeTicketType : ushort
    {
        COGSOnly = 3,
    }
}
