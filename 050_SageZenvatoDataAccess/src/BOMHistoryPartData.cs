using System;
namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// represents a history part that belongs to the BOM
    /// </summary>
    public class BOMHistoryPartData : ICloneable
    {
        #region member attributes
        /// <summary>
        /// record number of the part
        /// </summary>
        private uint m_recordNumber;
        /// <summary>
        /// required amount of the part
        /// </summary>
        private decimal m_qtyNeeded;
        #endregion
        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public BOMHistoryPartData()
        {
        }
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <param name="qtyNeeded"></param>
        public BOMHistoryPartData(uint recordNumber, decimal qtyNeeded)
        {
            m_recordNumber = recordNumber;
            m_qtyNeeded = qtyNeeded;
        }
        #endregion
        #region properties
        /// <summary>
        /// Holds the record number from the BOM header that must be updated
        /// </summary>
        public uint RecordNumber
        {
            get { return m_recordNumber; }
            set { m_recordNumber = value; }
        }
        /// <summary>
        /// Holds the quantity being sold
        /// </summary>
        public decimal QtyNeeded
        {
            get { return m_qtyNeeded; }
            set { m_qtyNeeded = value; }

        }
        #endregion

        #region Override methods
        /// <summary>
        /// Method to compare if two objects are the same.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>If the two objects passed are the same, method return 
        /// true; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Reference check, so an object always equals itself without reading its fields.
            if (this == obj)
            {
                return true;
            }
            BOMHistoryPartData transaction = obj as BOMHistoryPartData;
            if (transaction == null)
            {
                return false;
            }

            // Both fields must match. Decimal equality is by value, so quantities 1.0 and 1.00
            // compare equal.
            return this.m_recordNumber == transaction.m_recordNumber &&
                this.m_qtyNeeded == transaction.m_qtyNeeded;
        }

        /// <summary>
        /// Returns a hash code based on the record number and quantity.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Combines RecordNumber and QtyNeeded, consistent with Equals.
            return m_recordNumber.GetHashCode() ^ m_qtyNeeded.GetHashCode();
        }

        /// <summary>
        /// For deep cloning support.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Both fields are value types, so the copy shares no state with this instance. Later
            // changes to either object do not affect the other.
            BOMHistoryPartData part = new BOMHistoryPartData(m_recordNumber, m_qtyNeeded);
            return part;
        }
        #endregion
    }
}
