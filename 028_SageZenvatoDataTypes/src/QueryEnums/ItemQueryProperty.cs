namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Values are implicit from position, except ItemRecordNumber, so adding, removing or
    /// reordering a member above PartNumber shifts every value after it.
    /// </summary>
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
        /// Pinned to 22, one past PartNumber (21). A member inserted anywhere above would move
        /// PartNumber to 22 and give two names the same value.
        /// </summary>
        ItemRecordNumber = 22,
    }
}
