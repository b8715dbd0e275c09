namespace Sage.Zenvato.DataTypes
{
    public enum TicketType
    {
        /// <summary>
        /// Time is 0 and Expense is 1; these match TicketWhoseTimeBilled Employee and Vendor.
        /// </summary>
        Time = 0,
        Expense = 1,
        // Members the callers in 036 use; their values follow the highest above.
        ReimbursableExpense = 2,
    }
}
