using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Domain.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// <para>
    /// Represents one of the price levels associated with the inventory item
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// <para>
    /// This class represents one of the price levels associated with an inventory item.   Inventory items
    /// can be sold either at one of the three standard pricing tiers or a total of up to 10 special prices
    /// negotiated with customers or special sale events/sales offers.  
    /// </para>
    /// <para>
    /// Price levels that are disabled are hidden from ACS and, therefore, are not accessible
    /// through the domain layer.  Also, the initial name and price of a disabled price level will actually
    /// be either &quot;Price Level n&quot; or the price of the base (standard) price based on how they had
    /// previously been disabled.  There is no important significance to that initial name or price and both
    /// can be set as desired once the price level becomes enabled.
    /// </para>
    /// </para>
    /// </remarks>
    public sealed class PriceLevel : IndexedItem<Sage.Zenvato.DataAccess.InventoryPriceLevelData>
    {
        /// <summary>
        /// The price level is a view of one slot in the referenced collection, and every property
        /// reads and writes that slot.
        /// </summary>
        internal PriceLevel(System.Collections.IList referencedCollection, int bindingIndex)
            : base(referencedCollection, bindingIndex)
        {
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return Value.Name; }
            set
            {
                // Equal values are skipped, so no change is posted and the entity is not marked
                // changed.
                if (value != Name)
                {
                    Value.Name = value;
                    PostPropertySet("Name", value);
                }
            }
        }

        /// <summary>
        /// The pricing tier 1, 2, or 3 or negotiated for this price level or -1 if it is negotiated.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the price level is negotiated then this value will be -1.  If the price level is either of the three standard
        /// pricing tiers the value specifies whether the tier is 1, 2, or 3 and, therefore, which of the three standard prices
        /// to use from the Levels collection.
        /// </para>
        /// </remarks>
        public short Level
        {
            [DebuggerStepThrough]
            get { return Value.Level; }
            set
            {
                // Per the remarks, -1 marks a negotiated price and 1 to 3 mark the standard tiers.
                // No range check is made here.
                if (value != Level)
                {
                    Value.Level = value;
                    PostPropertySet("Level", value);
                }
            }
        }

        /// <summary>
        /// The negotiated or event/sale price for this price level in the currency of the company.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data field is a decimal with two decimal places.
        /// </para>
        /// </remarks>
        public decimal UnitPrice
        {
            [DebuggerStepThrough]
            get { return Value.UnitPrice; }
            set
            {
                // The value is stored without rounding. The two-place limit in the remarks is not
                // enforced here.
                if (value != UnitPrice)
                {
                    Value.UnitPrice = value;
                    PostPropertySet("UnitPrice", value);
                }
            }
        }

        /// <summary>
        /// Indicates whether this price level is valid or has been disabled for use.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This flag determines whether this price level is visible or hidden to ACS.  A true value indicates
        /// that the price level is enabled and is visible to ACS.  To maintain the value stored in entity, you
        /// should be verify the value prior to setting the property.
        /// </para>
        /// </remarks>
        public bool Enabled
        {
            [DebuggerStepThrough]
            get { return Value.Enabled; }
            set
            {
                // The value is written only when it differs from the stored one, so setting the
                // same value posts nothing.
                if (value != Enabled)
                {
                    Value.Enabled = value;
                    PostPropertySet("Enabled", value);
                }
            }
        }
    }
}
