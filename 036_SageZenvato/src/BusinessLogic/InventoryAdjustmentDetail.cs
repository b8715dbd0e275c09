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
  public partial class InventoryAdjustmentDetail : TransactionDetail
  {

    #region Constructors
    public InventoryAdjustmentDetail()
    {
    }

    public InventoryAdjustmentDetail(KeyInfoBase key)
      : base(key)
    {
    }

    public InventoryAdjustmentDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public InventoryAdjustmentDetail(InventoryAdjustmentDetailDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public InventoryAdjustmentDetail(ITracksChanges parent, string parentPropertyName, InventoryAdjustmentDetailDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new InventoryAdjustmentDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as InventoryAdjustmentDetailDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return InventoryAdjustmentDetailDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new InventoryAdjustmentDetailDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new InventoryAdjustmentDetail(DHO.Key);
    }

    #region Properties

    public uint ItemRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.ItemRecordNumber; }
      set
      {
        if (ItemRecordNumber != value)
        {
          PrePropertySet("ItemRecordNumber", ItemRecordNumber, value);
          try
          {
            MyDHO.ItemRecordNumber = value;
          }
          finally
          {
            PostPropertySet("ItemRecordNumber", value);
          }
        }
      }
    }

    public decimal Quantity
    {
      [DebuggerStepThrough]
      get { return MyDHO.Quantity; }
      set
      {
        if (Quantity != value)
        {
          PrePropertySet("Quantity", Quantity, value);
          try
          {
            MyDHO.Quantity = value;
          }
          finally
          {
            PostPropertySet("Quantity", value);
          }
        }
      }
    }

    public decimal UnitPrice
    {
      [DebuggerStepThrough]
      get { return MyDHO.UnitPrice; }
      set
      {
        if (UnitPrice != value)
        {
          PrePropertySet("UnitPrice", UnitPrice, value);
          try
          {
            MyDHO.UnitPrice = value;
          }
          finally
          {
            PostPropertySet("UnitPrice", value);
          }
        }
      }
    }

    public decimal StockingQuantity
    {
      [DebuggerStepThrough]
      get { return MyDHO.StockingQuantity; }
      set
      {
        if (StockingQuantity != value)
        {
          PrePropertySet("StockingQuantity", StockingQuantity, value);
          try
          {
            MyDHO.StockingQuantity = value;
          }
          finally
          {
            PostPropertySet("StockingQuantity", value);
          }
        }
      }
    }

    public decimal StockingUnitPrice
    {
      [DebuggerStepThrough]
      get { return MyDHO.StockingUnitPrice; }
      set
      {
        if (StockingUnitPrice != value)
        {
          PrePropertySet("StockingUnitPrice", StockingUnitPrice, value);
          try
          {
            MyDHO.StockingUnitPrice = value;
          }
          finally
          {
            PostPropertySet("StockingUnitPrice", value);
          }
        }
      }
    }

    public Guid UnitMeasureGuid
    {
      [DebuggerStepThrough]
      get { return MyDHO.UnitMeasureGuid; }
      set
      {
        if (UnitMeasureGuid != value)
        {
          PrePropertySet("UnitMeasureGuid", UnitMeasureGuid, value);
          try
          {
            MyDHO.UnitMeasureGuid = value;
          }
          finally
          {
            PostPropertySet("UnitMeasureGuid", value);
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
        case "Guid":
          return PropertyEnums.InventoryAdjustmentDetailProperty.Guid;
        case "IncludeInInvLedger":
          return PropertyEnums.InventoryAdjustmentDetailProperty.IncludeInInvLedger;
        case "ItemRecordNumber":
          return PropertyEnums.InventoryAdjustmentDetailProperty.ItemRecordNumber;
        case "Quantity":
          return PropertyEnums.InventoryAdjustmentDetailProperty.Quantity;
        case "StockingQuantity":
          return PropertyEnums.InventoryAdjustmentDetailProperty.StockingQuantity;
        case "StockingUnitPrice":
          return PropertyEnums.InventoryAdjustmentDetailProperty.StockingUnitPrice;
        case "UnitMeasureGuid":
          return PropertyEnums.InventoryAdjustmentDetailProperty.UnitMeasureGuid;
        case "UnitPrice":
          return PropertyEnums.InventoryAdjustmentDetailProperty.UnitPrice;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
