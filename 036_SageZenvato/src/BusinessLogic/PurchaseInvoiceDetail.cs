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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(PurchaseInvoiceDetailDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseInvoiceDetailFactory))]
  public partial class PurchaseInvoiceDetail : AccountingInvoiceDetail
  {

    #region Constructors
    public PurchaseInvoiceDetail()
    {
    }

    public PurchaseInvoiceDetail(KeyInfoBase key)
      : base(key)
    {
    }

    public PurchaseInvoiceDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public PurchaseInvoiceDetail(PurchaseInvoiceDetailDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public PurchaseInvoiceDetail(ITracksChanges parent, string parentPropertyName, PurchaseInvoiceDetailDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new PurchaseInvoiceDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as PurchaseInvoiceDetailDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return PurchaseInvoiceDetailDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new PurchaseInvoiceDetailDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new PurchaseInvoiceDetail(DHO.Key);
    }

    #region Properties

    public decimal RetainagePercent
    {
      [DebuggerStepThrough]
      get { return MyDHO.RetainagePercent; }
      set
      {
        if (RetainagePercent != value)
        {
          PrePropertySet("RetainagePercent", RetainagePercent, value);
          try
          {
            MyDHO.RetainagePercent = value;
          }
          finally
          {
            PostPropertySet("RetainagePercent", value);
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
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "RetainagePercent":
          return PropertyEnums.PurchaseInvoiceDetailProperty.RetainagePercent;
        case "VendorRecordNumber":
          return PropertyEnums.PurchaseInvoiceDetailProperty.VendorRecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
