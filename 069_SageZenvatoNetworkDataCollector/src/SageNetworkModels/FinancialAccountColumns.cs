/*
 * Column names for financial account rows, plus the allowed string values for the classification
 * and status columns.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class FinancialAccountColumns
    {
        public const string Code = "code";

        public const string ErpKey = "erpKey";

        public const string Name = "name";

        public const string Status = "status";

        public const string CashflowType = "cashflowType";

        public const string Description = "description";

        /// <summary>
        /// Takes one of the FinancialAccountClassification values defined below.
        /// </summary>
        public const string Classification = "classification";

        public const string Category = "category";

        public const string Subcategory = "subcategory";

        public const string SystemAccountType = "systemAccountType";

        public const string Liability = "liability";

        public const string OnMatchAction = "onMatchAction";
    }

    /// <summary>
    /// Values for the classification column; "None" is an explicit value rather than an empty
    /// string.
    /// </summary>
    internal static class FinancialAccountClassification
    {
        public const string None = "None";
        public const string Asset = "Asset";
        public const string Equity = "Equity";
        public const string Expense = "Expense";
        public const string Liability = "Liability";
        public const string Income = "Income";
    }

    /// <summary>
    /// Values for the status column, with four states listed.
    /// </summary>
    internal static class FinancialAccountStatus
    {
        public const string Active = "Active";
        public const string Inactive = "Inactive";
        public const string Deleted = "Deleted";
        public const string Archived = "Archived";
    }
}
