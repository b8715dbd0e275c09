/*
 * Represents a purchase-order journal entry as an order subclass that adds a good-through date,
 * two comments, an amount paid and a lazily created list of detail lines. The constructor tags the
 * journal as a purchase order. Its own five properties share load group 0, so loaded-state checks
 * for them go through the group and all other names fall back to the base class. Cloning copies
 * the detail list only if it has already been created.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  [Serializable()]
  public class PurchaseOrderDHO : OrderDHO
  {
    #region Global data

    #region Private

    private Nullable<DateTime> m_goodThruDate;
    private EntityDHOList m_purchaseOrderDetails;
    private decimal m_amountPaid = 0;

    #endregion

    #region Public

    /// <summary>
    /// A new key object is built from JournalGUID on every read.
    /// </summary>
    public override KeyInfoBase Key
    {
      get { return new KeyInfo<System.Guid>(JournalGUID); }
    }

    public Nullable<DateTime> GoodThruDate
    {
      get { return m_goodThruDate; }
      set { m_goodThruDate = value; }
    }

    public string Comment { get; set; } = string.Empty;

    public string Comment2 { get; set; } = string.Empty;

    public decimal AmountPaid
    {
      get { return m_amountPaid; }
      set { m_amountPaid = value; }
    }

    /// <summary>
    /// Only the PurchaseOrderDetails getter and Clone assign the field, so this becomes true after
    /// either has run.
    /// </summary>
    public bool HasPurchaseOrderDetailsBeenLoaded
    {
      get { return m_purchaseOrderDetails != null; }
    }

    public EntityDHOList PurchaseOrderDetails
    {
      get
      {
        // The detail list and its data source are created on first access, tied to this order.
        if (m_purchaseOrderDetails == null)
            m_purchaseOrderDetails = new EntityDHOList(new Collections.PurchaseOrderDetailDHODataSource(this));

        return m_purchaseOrderDetails;
      }
    }

    #endregion

    #endregion

    #region Construction

    public PurchaseOrderDHO()
      : base()
    {
      JournalKey.Journal = JournalType.PurchaseOrders;
      JournalEx = JournalExType.PurchaseOrderEx;
    }

    #endregion

    #region Methods

    #region Base Class Overrides

    /// <summary>
    /// For example, "AmountPaid" gives 0, while "Key" gives -1, which makes IsPropertyLoaded defer
    /// to the base class.
    /// </summary>
    public override int GetGroupNumber(string propertyName)
    {
      if (
        (propertyName == "GoodThruDate") ||
        (propertyName == "PurchaseOrderDetails") ||
        (propertyName == "Comment") ||
        (propertyName == "Comment2") ||
        (propertyName == "AmountPaid")
        )
      {
        return 0;
      }

      return -1;
    }

    public override bool IsPropertyLoaded(string propertyName)
    {
      int groupNumber = GetGroupNumber(propertyName);

      return (groupNumber >= 0)
             ? HasGroupBeenLoaded(groupNumber)
             : base.IsPropertyLoaded(propertyName);
    }

    public override object Clone()
    {
      PurchaseOrderDHO purchaseOrderDHO = (PurchaseOrderDHO) base.Clone();

      // Details that were never created are not copied. Otherwise a fresh list is filled by
      // CopyFrom.
      if (m_purchaseOrderDetails != null)
      {
          Collections.PurchaseOrderDetailDHODataSource purchaseOrderDetailsDHODataSource = new Collections.PurchaseOrderDetailDHODataSource(this, false);
        purchaseOrderDHO.m_purchaseOrderDetails = new EntityDHOList(purchaseOrderDetailsDHODataSource);
        purchaseOrderDHO.m_purchaseOrderDetails.CopyFrom(m_purchaseOrderDetails);
      }

      return purchaseOrderDHO;
    }

    #endregion

    #endregion
  }
}
