using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Holds raw data and operations for a record pulled from the CreditMemoLineItem table.
    /// </summary>
    [Serializable()]
    public class CustomerCreditMemoDetailDHO : SalesInvoiceDetailDHO
    {
        /// <summary>
        /// Construct a new instance and initializes any default values.
        /// </summary>
        public CustomerCreditMemoDetailDHO()
        {
            // Every new instance is tagged as a credit memo; a constructor in the base class runs
            // before this and may set a different journal.
            this.Journal = JournalType.Sales;
        }

        /// <summary>
        /// Base key property, every derived class must have a key representation,
        /// however that representation can map to one or more columns (key parts).
        /// </summary>
        public override KeyInfoBase Key => new KeyInfo<Guid>(this.GUID);

        #region Virtual Properties and Methods

        /// <summary>
        /// Gets the group number (if it exists) that the property belongs to.  If group zero
        /// is returned for a property, this method is configured to return 0.  If group one is
        /// returned for a property, this method is configured to return 1.  If the
        /// propertyName does not exist or the definition of groups has changed, this method
        /// will return -1.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            // No property has its own group here, so every lookup returns -1 and falls through to
            // the sales invoice detail groups.
            switch (propertyName)
            {
                default:
                    {
                        return -1;
                    }

            }
        }

        /// <summary>
        /// Determines if a property has been loaded, without having to call GetGroupNumber()
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);


            // If group number isn't an error, return whether or not the group has been loaded.
            if (groupNumber >= 0)
            {
                // Never reached while GetGroupNumber only returns -1; it is kept for properties
                // added to the switch later.
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// Implements ICloneable so that the DHO can make copies of itself.
        /// </summary>
        public override object Clone()
        {
            // No reference fields of its own, so the base clone copies everything this class
            // holds.
            CustomerCreditMemoDetailDHO returnObj = (CustomerCreditMemoDetailDHO)base.Clone();

            return returnObj;
        }
        #endregion
    }
}
