/*
 * Adds quantity, price, receipt and item fields to TransactionDetailDHO as a serializable abstract
 * base for order detail objects. Its key is a Guid key built from the inherited GUID property.
 * GetGroupNumber puts every field declared here in load group 0. IsPropertyLoaded therefore
 * answers for them by asking whether group 0 has loaded, and passes all other names, inherited
 * ones included, to the base class. Clone only casts the copy that the base class makes.
 */
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Abstract, so only derived detail types are created; they inherit the grouping, key and clone
    /// behaviour below.
    /// </summary>
    [System.Serializable()]
    public abstract class OrderDetailDHO : TransactionDetailDHO
    {
        #region Constructors and Finalizers
        public OrderDetailDHO()
        {
        }

        #endregion Constructors and Finalizers

        #region Public and Protected Properties

        /// <summary>
        /// Builds a new key object on every read from GUID, which the base class declares.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<System.Guid>(this.GUID);
            }
        }

        public decimal AmountReceived
        {
            [DebuggerStepThrough()]
            get { return m_amountReceived; }
            [DebuggerStepThrough()]
            set { m_amountReceived = value; }
        }
		
        public int ItemRecordNumber
        {
            [DebuggerStepThrough()]
            get { return m_itemRecordNumber; }
            [DebuggerStepThrough()]
            set { m_itemRecordNumber = value; }
        }
		
        public ushort POCreated
        {
            [DebuggerStepThrough()]
            get { return m_POCreated; }
            [DebuggerStepThrough()]
            set { m_POCreated = value; }
        }
		
        public decimal QtyReceived
        {
            [DebuggerStepThrough()]
            get { return m_qtyReceived; }
            [DebuggerStepThrough()]
            set { m_qtyReceived = value; }
        }
		
        public decimal Quantity
        {
            [DebuggerStepThrough()]
            get { return m_quantity; }
            [DebuggerStepThrough()]
            set { m_quantity = value; }
        }
		
        /// <summary>
        /// Stocking quantities and prices are stored separately from the ordinary ones; nothing
        /// here converts between them.
        /// </summary>
        public decimal StockingQtyReceived
        {
            [DebuggerStepThrough()]
            get { return m_stockingQtyReceived; }
            [DebuggerStepThrough()]
            set { m_stockingQtyReceived = value; }
        }
		
        public decimal StockingQuantity
        {
            [DebuggerStepThrough()]
            get { return m_stockingQuantity; }
            [DebuggerStepThrough()]
            set { m_stockingQuantity = value; }
        }
		
        public decimal StockingUnitPrice
        {
            [DebuggerStepThrough()]
            get { return m_stockingUnitPrice; }
            [DebuggerStepThrough()]
            set { m_stockingUnitPrice = value; }
        }
		
        public decimal UnitPrice
        {
            [DebuggerStepThrough()]
            get { return m_unitPrice; }
            [DebuggerStepThrough()]
            set { m_unitPrice = value; }
        }
		
        /// <summary>
        /// Defaults to Guid.Empty, and unlike MiniVendorDHO's Guid this getter never creates a
        /// value.
        /// </summary>
        public System.Guid UnitMeasureGuid
        {
            [DebuggerStepThrough()]
            get { return m_unitMeasureGuid; }
            [DebuggerStepThrough()]
            set { m_unitMeasureGuid = value; }
        }
		
       #endregion Public Properties

        #region Public and Protected Methods and Operators

        /// <summary>
        /// Only properties declared in this class are grouped; -1 marks any other name, inherited
        /// ones included.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "AmountReceived":
                    return 0;
                case "ItemRecordNumber":
                    return 0;
                case "POCreated":
                    return 0;
                case "QtyReceived":
                    return 0;
                case "Quantity":
                    return 0;
                case "StockingQtyReceived":
                    return 0;
                case "StockingQuantity":
                    return 0;
                case "StockingUnitPrice":
                    return 0;
                case "UnitPrice":
                    return 0;
                case "UnitMeasureGuid":
                    return 0;
                default:
                    return -1;
            }
        }

        #endregion Public and Protected Methods and Operators

        #region Data Members

        /// <summary>
        /// All fields start at their type defaults: zero for amounts, quantities and numbers, and
        /// an empty Guid.
        /// </summary>
        private decimal m_amountReceived;
        private int m_itemRecordNumber;
        private ushort m_POCreated;
        private decimal m_qtyReceived;
        private decimal m_quantity;
        private decimal m_stockingQtyReceived;
        private decimal m_stockingQuantity;
        private decimal m_stockingUnitPrice;
        private decimal m_unitPrice;
        private System.Guid m_unitMeasureGuid;

        #endregion Data Members

        #region ISupportRevision imported methods

        /// <summary>
        /// Indicates whether the specified property has a value.
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                // Names outside this class's list are checked by the base class.
                return base.IsPropertyLoaded(propertyName);
            }
        }

        #endregion ISupportRevision imported methods

        #region Cloneable imported methods

        /// <summary>
        /// Creates a copy of this DHO.
        /// </summary>
        public override object Clone()
        {
            OrderDetailDHO clone = null;
            // Nothing is copied here; the whole copy comes from base.Clone, and the cast assumes
            // that copy is an OrderDetailDHO.
            clone = (OrderDetailDHO)base.Clone();
            
            return clone;
        }

        #endregion Cloneable imported methods
    }
}
