/*
 * Lists the item fields a query can name. PartNumber and the members above it take 0 to 21 from
 * their order, and the later members are numbered 22 to 42, so no two members share a value.
 */
namespace Sage.Zenvato.DataTypes.QueryEnums
{
    public enum ItemQueryProperty
    {
        Inactive,
        ItemID,
        ItemDescription,
        ItemType,
        CustomField0,
        CustomField1,
        CustomField2,
        CustomField3,
        CustomField4,
        SalesDescription,
        PurchaseDescription,
        ItemNote,
        ItemVendorRecordNumber,
        VendorRecordNumber,
        ItemBuyerRecordNumber,
        BuyerRecordNumber,
        ItemClass,
        Location,
        PreferredVendor,
        BuyerID,
        InvAcctRecordNumber,
        PartNumber,
        /// <summary>
        /// 22 is the value ItemRecordNumber would get from its position anyway. Inserting a member
        /// above it without renumbering would push PartNumber to 22 as well, and the two would then
        /// compare equal.
        /// </summary>
        ItemRecordNumber = 22,
        // Members the callers in 050, 090 use; their values follow the highest above.
        Category = 23,
        CollectorsID = 24,
        CustomCol1 = 25,
        CustomCol2 = 26,
        CustomCol3 = 27,
        CustomCol4 = 28,
        CustomCol5 = 29,
        EmployeeRecordNumber = 30,
        ItemIsInactive = 31,
        MarkupPercent = 32,
        MaximumUnitCost = 33,
        Note = 34,
        PreferredCollectorRecordNumber = 35,
        PreferredVendorRecordNumber = 36,
        PurchaseUnitCost = 37,
        SDescription = 38,
        SID = 39,
        SPurchaseDesc = 40,
        StkItemType = 41,
        VendorID = 42,
    }
}
