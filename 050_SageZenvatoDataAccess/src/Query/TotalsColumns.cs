namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Holds the column names for totals queries.
    /// </summary>
    public static class TotalsColumns
    {
        /// <summary>
        /// The duration column.
        /// </summary>
        public static readonly string Duration = "Duration";
        /// <summary>
        /// The transaction type column.
        /// </summary>
        public static readonly string TransType = "TransactionType";
        /// <summary>
        /// The date column.
        /// </summary>
        public static readonly string Date = "DateString";
        /// <summary>
        /// The number of transactions column.
        /// </summary>
        public static readonly string NumOfTrans = "NumberOfTransactions";
        /// <summary>
        /// The amount column.
        /// </summary>
        public static readonly string Amount = "Amount";
    }
}
