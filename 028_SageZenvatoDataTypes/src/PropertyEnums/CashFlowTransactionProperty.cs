namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    public enum CashFlowTransactionProperty
    {
        /// <summary>
        /// Original amount and date sit beside TransactionAmount and TransactionDate as separate
        /// members; values run from 0 in order.
        /// </summary>
        CashFlowTransGuid,
        CashflowGuid,
        PostOrder,
        RowNumber,
        TransactionType,
        TransactionTypeEx,
        TransactionID,
        TransactionNumber,
        TransactionDescription,
        TransactionAmount,
        TransactionDate,
        OriginalAmount,
        OriginalDate,
        Include,
        // Members the callers in 050 use; their values follow the highest above.
        CashFlowGuid = CashflowGuid,
        TransactionDescr = 14,
    }
}
