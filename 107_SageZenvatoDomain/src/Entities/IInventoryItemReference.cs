/*
 * Contract for objects carrying a settable reference to an inventory item.
 */
namespace Sage.Zenvato.Domain.Entities
{
    public interface IInventoryItemReference
    {
        EntityReference InventoryItemReference { get; set; }
    }
}
