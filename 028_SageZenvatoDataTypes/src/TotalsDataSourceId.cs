/*
 * Total sources: Unknown (0), Customer, Inventory or Vendor.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum TotalsDataSourceID
    {
        Unknown,
        Customer,
        Inventory,
        Vendor
    };
}
