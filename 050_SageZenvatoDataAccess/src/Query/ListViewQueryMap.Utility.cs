namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// These names are column aliases shared between the list-view definition and query building,
    /// so they must match the SELECT aliases exactly.
    /// </summary>
    public static class ItemPurchasesByVendorListViewColumns
    {
        #region ListView COLUMNS for Columns definition (hidden or not) and Select
        public static readonly string JournalTypeAlias = "JrnlKey_Journal";
        public static readonly string JournalTypeExAlias = "JrnlTypeEx";
        public const string SalesDescAlias = "SalesDescription";
        /// <summary>
        /// Each hidden alias is its visible name with an H suffix.
        /// </summary>
        public const string HiddenSalesDescAlias = "SalesDescriptionH";
        public const string PurchaseDescAlias = "PurchaseDescription";
        public const string HiddenPurchaseDescAlias = "PurchaseDescriptionH";
        public const string ItemNoteAlias = "ItemNote";
        public const string HiddenItemNoteAlias = "ItemNoteH";
        public const string AssignedToAlias = "AssignedTo";
        public const string AssigneeAlias = "Assignee";
        public const string AssigneeTypeAlias = "AssigneeType";
        #endregion ListView COLUMNS for Columns definition (hidden or not)

        #region ListView COLUMNS for Details (Distinct)
        public static readonly string ItemRecordNumber = "JROW.ItemRecordNumber";
        #endregion ListView COLUMNS for Details (Distinct)

        #region ListView COLUMNS for query conditions with flat tables (no joins)
        public const string VendorIdField = "VendorID";
        /// <summary>
        /// The filter uses the joined VEND alias, while VendorIdField names the plain column for
        /// flat-table queries.
        /// </summary>
        public static readonly string VendorIdFilter = "VEND.VendorId";
        public const string VendorName = "VendorName";
        #endregion /ListView COLUMNS for query conditions with flat tables (no joins)
    }
}
