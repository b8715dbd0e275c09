namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The state of a transaction, as the collected payroll data reports a paycheck's.
    /// </summary>
    public enum TxnStatus
    {
        New = -1,
        Open = 0,
        Committed = 1,
        Voided = 2,
        Modified = 3
    }
}
