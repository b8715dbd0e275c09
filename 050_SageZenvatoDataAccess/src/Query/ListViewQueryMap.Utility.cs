/*
 * Holds string constants naming the column aliases and qualified columns for an
 * item-purchases-by-vendor list view, grouped by the role each plays in a query. The class has no
 * state and no methods, so nothing depends on call order. Several aliases appear twice under
 * different names with the same value, such as AssignedToAlias and AssignedTo, so either constant
 * can be used where that alias is expected.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public static class ItemPurchasesByVendorListViewColumns
    {
        #region ListView COLUMNS for Columns definition (hidden or not) and Select
        /// <summary>
        /// These two are static readonly rather than const, so callers read the value at run time;
        /// the const members below are copied into each caller when it is compiled.
        /// </summary>
        public static readonly string JournalTypeAlias = "JrnlKey_Journal";
        public static readonly string JournalTypeExAlias = "JrnlTypeEx";
        public const string SalesDescAlias = "SalesDescription";
        /// <summary>
        /// Each alias ending in H pairs with the same alias without the suffix, giving a second
        /// column of the same kind; SalesDescription and SalesDescriptionH are one such pair.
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
        /// <summary>
        /// Unlike the aliases above, this value carries the JROW table prefix, so it is a column
        /// reference to place directly in SQL rather than a result alias.
        /// </summary>
        public static readonly string ItemRecordNumber = "JROW.ItemRecordNumber";
        #endregion ListView COLUMNS for Details (Distinct)

        #region ListView COLUMNS for query conditions with flat tables (no joins)
        /// <summary>
        /// VendorIdField is the bare alias, while VendorIdFilter is the same column qualified with
        /// the VEND table alias, so a condition written with the filter form needs VEND to be
        /// present in the FROM clause.
        /// </summary>
        public const string VendorIdField = "VendorID";
        public static readonly string VendorIdFilter = "VEND.VendorId";
        public const string VendorName = "VendorName";
        #endregion /ListView COLUMNS for query conditions with flat tables (no joins)

        #region ListView COLUMNS the map selects (each alias is its own name)
        /// <summary>
        /// In this region every constant's value is exactly its own identifier, for example Weight
        /// holds "Weight", so renaming an identifier without its value, or the reverse, breaks that
        /// match.
        /// </summary>
        public const string AssignedTo = "AssignedTo";
        public const string Assignee = "Assignee";
        public const string AssigneeType = "AssigneeType";
        public const string CostMethod = "CostMethod";
        public const string CustomField1 = "CustomField1";
        public const string CustomField2 = "CustomField2";
        public const string CustomField3 = "CustomField3";
        public const string CustomField4 = "CustomField4";
        public const string CustomField5 = "CustomField5";
        public const string CustomerInvoiceNo = "CustomerInvoiceNo";
        public const string CustomerSONo = "CustomerSONo";
        public const string IsDropShip = "IsDropShip";
        public const string ItemClass = "ItemClass";
        public const string ItemDescription = "ItemDescription";
        public const string ItemID = "ItemID";
        public const string ItemIsInactive = "ItemIsInactive";
        public const string ItemNote = "ItemNote";
        public const string ItemNoteH = "ItemNoteH";
        public const string ItemType = "ItemType";
        public const string JrnlKey_Partner = "JrnlKey_Partner";
        public const string JrnlKey_Per = "JrnlKey_Per";
        public const string JrnlKey_Shadow = "JrnlKey_Shadow";
        public const string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";
        public const string LastUnitCost = "LastUnitCost";
        public const string Location = "Location";
        public const string PartNumber = "PartNumber";
        public const string PurchaseDescription = "PurchaseDescription";
        public const string PurchaseDescriptionH = "PurchaseDescriptionH";
        public const string Quantity = "Quantity";
        public const string Reference = "Reference";
        public const string RemitToAddr1 = "RemitToAddr1";
        public const string RemitToAddr2 = "RemitToAddr2";
        public const string RemitToCity = "RemitToCity";
        public const string RemitToCountry = "RemitToCountry";
        public const string RemitToState = "RemitToState";
        public const string RemitToZip = "RemitToZip";
        public const string SalesDescription = "SalesDescription";
        public const string SalesDescriptionH = "SalesDescriptionH";
        public const string ShipToAddr1 = "ShipToAddr1";
        public const string ShipToAddr2 = "ShipToAddr2";
        public const string ShipToCity = "ShipToCity";
        public const string ShipToCountry = "ShipToCountry";
        public const string ShipToState = "ShipToState";
        public const string ShipToZip = "ShipToZip";
        public const string ShipVia = "ShipVia";
        public const string Status = "Status";
        public const string StockingUM = "StockingUM";
        public const string TrackingNote = "TrackingNote";
        public const string TrackingStatus = "TrackingStatus";
        public const string TransactionDate = "TransactionDate";
        public const string TransactionType = "TransactionType";
        public const string UnitPrice = "UnitPrice";
        public const string UpcSku = "UpcSku";
        public const string VendorID = "VendorID";
        public const string Weight = "Weight";
        #endregion
    }
}
