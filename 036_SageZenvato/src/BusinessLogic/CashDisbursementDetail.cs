using System;
using System.Collections.Generic;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CashDisbursementDetailDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CashDisbursementDetailFactory))]
  public partial class CashDisbursementDetail : CheckDetail
  {

    #region Constructors
    public CashDisbursementDetail()
    {
    }

    public CashDisbursementDetail(KeyInfoBase key)
      : base(key)
    {
    }

    public CashDisbursementDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public CashDisbursementDetail(CashDisbursementDetailDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public CashDisbursementDetail(ITracksChanges parent, string parentPropertyName, CashDisbursementDetailDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new CashDisbursementDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as CashDisbursementDetailDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return CashDisbursementDetailDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new CashDisbursementDetailDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new CashDisbursementDetail(DHO.Key);
    }

    #region Properties

    public uint CustomerRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomerRecordNumber; }
      set
      {
        if (CustomerRecordNumber != value)
        {
          PrePropertySet("CustomerRecordNumber", CustomerRecordNumber, value);
          try
          {
            MyDHO.CustomerRecordNumber = value;
          }
          finally
          {
            PostPropertySet("CustomerRecordNumber", value);
          }
        }
      }
    }

    public uint VendorRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.VendorRecordNumber; }
      set
      {
        if (VendorRecordNumber != value)
        {
          PrePropertySet("VendorRecordNumber", VendorRecordNumber, value);
          try
          {
            MyDHO.VendorRecordNumber = value;
          }
          finally
          {
            PostPropertySet("VendorRecordNumber", value);
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    /// <summary>The payment's discount row for the invoice this row pays, found or made.</summary>
    public CashDisbursementDetail FindOrCreateDiscountDetail()
    {
      return (CashDisbursementDetail)FindOrCreateDiscountRow(delegate { return new CashDisbursementDetail(); });
    }

    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "CustomerRecordNumber":
          return PropertyEnums.CashDisbursementDetailProperty.CustomerRecordNumber;
        case "VendorRecordNumber":
          return PropertyEnums.CashDisbursementDetailProperty.VendorRecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  
    #region Hand logic
    private PurchaseInvoice m_purchaseInvoice;

    /// <summary>
    /// The purchase invoice this payment line pays (the transaction its link names); while the
    /// line links to no stored invoice, the invoice its record holds.
    /// </summary>
    public PurchaseInvoice PurchaseInvoice
    {
      get
      {
        if (m_purchaseInvoice == null || m_purchaseInvoice.PostOrder != LinkToAnotherTrx)
        {
          if (LinkToAnotherTrx != 0 && PurchaseInvoice.DoesPurchaseInvoiceExist(LinkToAnotherTrx))
          {
            m_purchaseInvoice = new PurchaseInvoice(new KeyInfo<int>(LinkToAnotherTrx));
          }
          else
          {
            m_purchaseInvoice = new PurchaseInvoice(this, "PurchaseInvoice", MyDHO.PurchaseInvoice);
          }
          PropertyInitialized("PurchaseInvoice");
        }
        return m_purchaseInvoice;
      }
    }
    #endregion
}
}
