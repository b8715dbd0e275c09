namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Property groups of the ticket DHOs (TicketDHO, TimeTicketDHO) as TicketDLO numbers them:
    /// Group1 is the ticket row itself, group 0; Undefined (negative) is a name outside any group.
    /// </summary>
    public enum DHOGroup
    {
        Undefined = -1,
        Group1 = 0,
    }

    /// <summary>
    /// TicketDHO's name for the same groups: every ticket property is in the Default group, 0.
    /// </summary>
    public enum TicketGroup
    {
        Default = 0,
    }
}
