namespace Sage.Zenvato.BusinessLogic.Reports
{
    /// <summary>
    /// The financial statements' ids. 018's FinancialReportData holds one; the statements themselves
    /// (their ids, names and availability) are nowhere in the repo, so no member is known.
    /// </summary>
    public enum FinancialID
    {
    }
}
