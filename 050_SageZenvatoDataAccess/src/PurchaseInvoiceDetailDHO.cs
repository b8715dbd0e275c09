using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Class <c>PurchaseInvoiceDetailDHO</c> is the Data Holder Object (DHO) that carries data to/from
    /// the PurchaseInvoiceDetailDLO.
    /// </summary>
    /// <seealso cref="Sage.Zenvato.DataAccess.PurchaseInvoiceDetailDLO"/>
    [Serializable]
    public class PurchaseInvoiceDetailDHO : AccountingInvoiceDetailDHO
    {
        #region Properties

        /// <summary>
        /// Returns the key for this dho.
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is built from GUID on every read, so a line item is identified by its row
            // GUID and not by its invoice or row number.
            get { return new KeyInfo<Guid>(GUID); }
        }

        /// <summary>
        /// Gets or sets the RetainagePercent.
        /// </summary>
        public decimal RetainagePercent
        {
            [DebuggerStepThrough]
            get { return m_retainagePercent; }
            [DebuggerStepThrough]
            set { m_retainagePercent = value; }
        }

        /// <summary>
        /// Gets or sets the VendorRecordNumber.
        /// </summary>
        public uint VendorRecordNumber
        {
            [DebuggerStepThrough]
            get { return m_vendorRecordNumber; }
            [DebuggerStepThrough]
            set { m_vendorRecordNumber = value; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="Sage.Zenvato.DataAccess.PurchaseInvoiceDetailDHO"/> class.
        /// </summary>
        public PurchaseInvoiceDetailDHO()
        {
            // Every purchase line carries the purchase-invoice journal value, which the DLO
            // WhereFilter also uses to pick rows from the shared table.
            Journal = JournalType.Purchase;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the zero-based group that a property of the given name was assigned to.
        /// If the property name is not found, -1 is returned.
        /// </summary>
        /// <param name="propertyName">The property name to get group information about.</param>
        /// <returns>-1 if the propertyName isn't a known group, else a zero or higher int that represents which
        /// 'group' the property was placed into.</returns>
        /// <remarks>
        /// <para>There are many sets of properties that are associated with a Type of object. In some cases
        /// these properties are completely independent of each other, in which case you really need
        /// multiple types of objects and multiple tables. In other cases, the types of information are
        /// allowed to exist without the other group/groups.</para>
        /// </remarks>
        public override int GetGroupNumber(string propertyName)
        {
            // First, get the RetainagePercent and VendorRecordNumber.
            if (propertyName == "RetainagePercent" ||
                propertyName == "VendorRecordNumber")
            {
                // Both fields are read and written together as group 0, so loading either one
                // marks both as loaded.
                return 0;
            }
            else
            {
                // A -1 result sends IsPropertyLoaded on to the base class, which tracks the
                // inherited line fields.
                return -1;
            }
        }

        /// <summary>
        /// Returns true if the property, or set of properties, that make up the given propertyName have
        /// been loaded into the dho, false otherwise.
        /// </summary>
        /// <param name="propertyName">The property name to check if it has been loaded.</param>
        /// <returns>True if the property has been loaded, false otherwise.</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);

            // Only names this class owns have a non-negative group here; every other name keeps
            // the base class's loaded state.
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public override object Clone()
        {
            // The two value-type fields need no extra work; the base clone is only cast back to
            // this type.
            PurchaseInvoiceDetailDHO newDHO = (PurchaseInvoiceDetailDHO)base.Clone();

            return newDHO;
        }
        #endregion

        #region Member Variables

        private decimal m_retainagePercent;
        private uint m_vendorRecordNumber;

        #endregion
    }
}
