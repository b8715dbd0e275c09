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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(PurchaseOrderDetailDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseOrderDetailFactory))]
  public partial class PurchaseOrderDetail : OrderDetail
  {

    #region Constructors
    public PurchaseOrderDetail()
    {
    }

    public PurchaseOrderDetail(KeyInfoBase key)
      : base(key)
    {
    }

    public PurchaseOrderDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public PurchaseOrderDetail(PurchaseOrderDetailDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public PurchaseOrderDetail(ITracksChanges parent, string parentPropertyName, PurchaseOrderDetailDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new PurchaseOrderDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as PurchaseOrderDetailDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return PurchaseOrderDetailDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new PurchaseOrderDetailDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new PurchaseOrderDetail(DHO.Key);
    }

    #region Properties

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

    public int LinkToAnotherTrx
    {
      [DebuggerStepThrough]
      get { return MyDHO.LinkToAnotherTrx; }
      set
      {
        if (LinkToAnotherTrx != value)
        {
          PrePropertySet("LinkToAnotherTrx", LinkToAnotherTrx, value);
          try
          {
            MyDHO.LinkToAnotherTrx = value;
          }
          finally
          {
            PostPropertySet("LinkToAnotherTrx", value);
          }
        }
      }
    }

    public uint LinkToAnotherTrxIndex
    {
      [DebuggerStepThrough]
      get { return MyDHO.LinkToAnotherTrxIndex; }
      set
      {
        if (LinkToAnotherTrxIndex != value)
        {
          PrePropertySet("LinkToAnotherTrxIndex", LinkToAnotherTrxIndex, value);
          try
          {
            MyDHO.LinkToAnotherTrxIndex = value;
          }
          finally
          {
            PostPropertySet("LinkToAnotherTrxIndex", value);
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
        case "CustomerRecordNumber":
          return PropertyEnums.PurchaseOrderDetailProperty.CustomerRecordNumber;
        case "LinkToAnotherTrx":
          return PropertyEnums.PurchaseOrderDetailProperty.LinkToAnotherTrx;
        case "LinkToAnotherTrxIndex":
          return PropertyEnums.PurchaseOrderDetailProperty.LinkToAnotherTrxIndex;
        case "VendorRecordNumber":
          return PropertyEnums.PurchaseOrderDetailProperty.VendorRecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
