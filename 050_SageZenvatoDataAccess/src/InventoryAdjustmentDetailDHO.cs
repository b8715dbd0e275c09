using System;
using System.Diagnostics;
namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Holds one line of an inventory adjustment. The journal type is set when the object is
    /// created, and the line is identified by its GUID.
    /// </summary>
    [Serializable]
    public class InventoryAdjustmentDetailDHO : TransactionDetailDHO
    {
        #region Private Fields
        private bool m_includeininvLedger;
        private uint m_itemRecordNumber;
        private decimal m_quantity;
        private decimal m_unitPrice;
        private decimal m_stockingQuantity;
        private decimal m_stockingUnitPrice;
        private Guid m_unitMeasureGuid;
        #endregion Private Fields
       
        #region Constructor
        public InventoryAdjustmentDetailDHO() : base()
        {
            // Sets the journal type when the object is created, so every instance is tagged as an
            // inventory adjustment before any data is loaded.
            this.Journal = Sage.Zenvato.DataTypes.JournalType.InventoryAdjust;
        }
        #endregion //Constructor

        #region Properties
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            // A new key is built on every read from the current GUID, so it follows any change to
            // GUID.
            get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(this.GUID); }
        }

        /// <summary>
        /// Include In Inventory Ledger: 
        /// (Storage: 1 byte,    field_number:  68)
        /// </summary>
        public bool IncludeInInvLedger
        {
            [DebuggerStepThrough]
            get { return m_includeininvLedger; }
            [DebuggerStepThrough]
            set { m_includeininvLedger = value; }
        }
        /// <summary>
        /// Item Record Number: 
        /// (Storage: 4 bytes,    field_number:  62)
        /// </summary>
        public uint ItemRecordNumber
        {
            [DebuggerStepThrough]
            get { return m_itemRecordNumber; }
            [DebuggerStepThrough]
            set { m_itemRecordNumber = value; }
        }
        /// <summary>
        /// Quantity: 
        /// (Storage: 8 bytes,    field_number:  69)
        /// </summary>
        public decimal Quantity
        {
            [DebuggerStepThrough]
            get { return m_quantity; }
            [DebuggerStepThrough]
            set { m_quantity = value; }
        }
        /// <summary>
        /// Unit Price: 
        /// (Storage: 8 bytes,    field_number:  66)
        /// </summary>
        public decimal UnitPrice
        {
            [DebuggerStepThrough]
            get { return m_unitPrice; }
            [DebuggerStepThrough]
            set { m_unitPrice = value; }
        }
        /// <summary>
        /// Item Quantity (Stocking Unit Measure):
        /// (Storage: 8 bytes,    field_number:  96)
        /// </summary>
        public decimal StockingQuantity
        {
            [DebuggerStepThrough]
            get { return m_stockingQuantity; }
            [DebuggerStepThrough]
            set { m_stockingQuantity = value; }
        }
        /// <summary>
        /// Unit Price: 
        /// (Storage: 8 bytes,    field_number:  112)
        /// </summary>
        public decimal StockingUnitPrice
        {
            [DebuggerStepThrough]
            get { return m_stockingUnitPrice; }
            [DebuggerStepThrough]
            set { m_stockingUnitPrice = value; }
        }
        /// <summary>
        /// Unit Measure Guid:
        /// (Storage: 16 bytes,    field_number:  -1)
        /// </summary>
        public Guid UnitMeasureGuid
        {
            [DebuggerStepThrough]
            get { return m_unitMeasureGuid; }
            [DebuggerStepThrough]
            set { m_unitMeasureGuid = value; }
        }
        #endregion //Properties
        
        /// <summary>
        /// Allows the caller to determine the Property Group of a specific property
        /// </summary>
        /// <param name="propertyName">The property to look up</param>
        /// <returns>The PropertyGroup enumeration value for the group that this property belongs to</returns>
        public override int GetGroupNumber(string propertyName)
        {
            int groupNumber;
            switch (propertyName)
            {
                case "IncludeInInvLedger":
                case "ItemRecordNumber":
                case "Quantity":
                case "UnitPrice":
                case "StockingQuantity":
                case "StockingUnitPrice":
                case "UnitMeasureGuid":
                    // All of this class's own properties belong to group 0; any other name returns
                    // -1, and IsPropertyLoaded then passes it to the base class.
                    groupNumber = 0; // detail group
                    break;
                default:
                    groupNumber = -1;
                    break;
            }
            return groupNumber;
        }

        /// <summary>
        /// Allows the caller to determine whether a specific property has been loaded
        /// </summary>
        /// <param name="propertyName">The property to look up</param>
        /// <returns>True if the group that this property belongs to has been loaded</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);

            // A negative group means the property is not declared here, so the base class decides
            // whether it is loaded.
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// Copies this DHO
        /// </summary>
        public override object Clone()
        {
            // Relies on the base Clone to copy the fields; this override only casts the result to
            // this type.
            InventoryAdjustmentDetailDHO idho = (InventoryAdjustmentDetailDHO)base.Clone();
            return idho;
        }
    }
}
