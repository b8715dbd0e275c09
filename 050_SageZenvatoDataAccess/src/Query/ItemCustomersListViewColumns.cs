using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Contains column names for a subset of columns in the default Customer List View.  These columns are referenced in the UI.
    /// </summary>
    public static class ItemCustomersListViewColumns
    {
        //Public Members
        public static readonly string ItemID = "ItemID";
        //Not used on selection screen, but needed for flyout filtering
        public static readonly string ItemDescription = "ItemDescription";
        /// <summary>
        /// Unlike the other names here, this value carries the ROWF table alias, so it must be used
        /// where a qualified SQL column is expected.
        /// </summary>
        public static readonly string ItemRecordNumber = "ROWF.ItemRecordNumber";
        public static readonly string CustomerID = "CustomerID";
        public static readonly string CustomerName = "CustomerName";
        public static readonly string TransactionType = "Journal";
        public static readonly string TransactionDate = "TransactionDate";
        public const string SalesDesc = "SalesDescription";
        /// <summary>
        /// Each name ending in "H" is a second column name paired with the name just above it.
        /// </summary>
        public const string HiddenSalesDesc = "SalesDescriptionH";
        public const string PurchaseDesc = "PurchaseDescription";
        public const string HiddenPurchaseDesc = "PurchaseDescriptionH";
        public const string ItemNote = "ItemNote";
        public const string HiddenItemNote = "ItemNoteH";
    } //End of class ItemCustomersListViewColumns

} //End of namespace Sage.Zenvato.DataAccess.Query
