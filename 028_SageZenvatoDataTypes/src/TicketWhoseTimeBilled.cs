namespace Sage.Zenvato.DataTypes
{
    public enum TicketWhoseTimeBilled
    {
        /// <summary>
        /// Employee is 0 and Vendor is 1.
        /// </summary>
        Employee = 0, // this is a time ticket (had to split out time and exp tickets to use normal enums in UDT)
        Vendor = 1 // this is a expense ticket
    }
}
