namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>Property groups of 050's report-filter and sales-invoice-detail DHOs: one group, 0.</summary>
    public enum PropertyGroupEnum
    {
        Group_0 = 0,
    }

    /// <summary>Property groups of 050's InventoryAdjustmentDetailDHO: all its columns are group 0.</summary>
    public enum InventoryAdjustmentDetailGroup
    {
        Miscellaneous = 0,
    }

    /// <summary>Property groups of 050's InventoryAdjustmentDHO: its detail lines, after the header's group 0.</summary>
    public enum InventoryAdjustmentGroup
    {
        InventoryAdjustmentDetails = 1,
    }
}
