using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
   /// <summary>
	/// <para>Represents purchase order detail information for an individual item on a purchase order.</para>
   /// </summary>
	[Serializable()]
    public class PurchaseOrderDetailDHO : OrderDetailDHO
    {
        #region Member Declarations

        /// <summary>
        /// Kept unsigned in memory but written to and read from the column as a signed 32-bit
        /// value.
        /// </summary>
        private uint m_vendorRecordNumber;
        private uint m_customerRecordNumber;
        /// <summary>
        /// Signed in memory but stored as UInt32, so negative values do not survive a round trip
        /// unchanged.
        /// </summary>
        private int m_linkToAnotherTrx;
        /// <summary>
        /// Stored in a 16-bit column, so values above Int16.MaxValue are cut down when saved.
        /// </summary>
        private uint m_linkToAnotherTrxIndex;
        #endregion Member Declarations

        #region Constructors (1)

        /// <summary>
        /// Build a new purchase order detail entity.
        /// </summary>
        public PurchaseOrderDetailDHO()
        {
            // Setup our default journal type.
            Journal = JournalType.PurchaseOrders;
        }

        #endregion Constructors

        #region Methods (4)

        // Public Methods (4) 

        public override KeyInfoBase Key
        {
            // The key is the row GUID, unlike the parent delete path, which takes integer
            // PostOrder keys.
            get { return new KeyInfo<Guid>(GUID); }
        }

        /// <summary>
        /// <para>Get or set the VendorRecordNumber of a purchase order detail.</para>
        /// </summary>
        public uint VendorRecordNumber
        {
            [DebuggerStepThrough()]
            get { return m_vendorRecordNumber; }
            [DebuggerStepThrough()]
            set { m_vendorRecordNumber = value; }
        }

        /// <summary>
		/// <para>Get or set the CustomerRecordNumber of a purchase order detail.</para>
        /// </summary>
        public uint CustomerRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_customerRecordNumber; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_customerRecordNumber = value; }
        }

        /// <summary>
        /// <para>Get or set the LinkToAnotherTrx of a purchase order detail.</para>
        /// </summary>
        public int LinkToAnotherTrx
        {
            [DebuggerStepThrough()]
            get { return m_linkToAnotherTrx; }
            [DebuggerStepThrough()]
            set { m_linkToAnotherTrx = value; }
        }

        /// <summary>
        /// <para>Get or set the LinkToAnotherTrxIndex of a purchase order detail.</para>
        /// </summary>
        public uint LinkToAnotherTrxIndex
        {
            [DebuggerStepThrough()]
            get { return m_linkToAnotherTrxIndex; }
            [DebuggerStepThrough()]
            set { m_linkToAnotherTrxIndex = value; }
        }

        #endregion Methods

        /// <summary>
        /// Group 0 holds the four purchase-order-only fields; they are loaded and saved together,
        /// so a property added here must also be added to the select, update and fill code for
        /// group 0 in the DLO.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "VendorRecordNumber":
                case "CustomerRecordNumber":
                case "LinkToAnotherTrx":
                case "LinkToAnotherTrxIndex":
                    return 0;
            }

            // -1 means the property is not in a group of this class, which sends IsPropertyLoaded
            // on to the base class.
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // Only a group number of zero or more is checked here; any other property is answered
            // by OrderDetailDHO.
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
                return HasGroupBeenLoaded(groupNumber);

            return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            // The base clone is enough because the four added fields are value types that a
            // memberwise copy carries over.
            PurchaseOrderDetailDHO clone = (PurchaseOrderDetailDHO)base.Clone();

            return clone;
        }
    }
}
