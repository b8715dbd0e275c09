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
  public partial class AssemblyAdjustmentDetail : TransactionDetail
  {

    #region Constructors
    public AssemblyAdjustmentDetail()
    {
    }

    public AssemblyAdjustmentDetail(KeyInfoBase key)
      : base(key)
    {
    }

    public AssemblyAdjustmentDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public AssemblyAdjustmentDetail(AssemblyAdjustmentDetailDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public AssemblyAdjustmentDetail(ITracksChanges parent, string parentPropertyName, AssemblyAdjustmentDetailDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new AssemblyAdjustmentDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as AssemblyAdjustmentDetailDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return AssemblyAdjustmentDetailDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new AssemblyAdjustmentDetailDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new AssemblyAdjustmentDetail(DHO.Key);
    }

    #region Properties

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
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "IncludeInInvLedger":
          return PropertyEnums.AssemblyAdjustmentDetailProperty.IncludeInInvLedger;
        case "ItemRecordNumber":
          return PropertyEnums.AssemblyAdjustmentDetailProperty.ItemRecordNumber;
        case "Quantity":
          return PropertyEnums.AssemblyAdjustmentDetailProperty.Quantity;
        case "UnitMeasureGUID":
          return PropertyEnums.AssemblyAdjustmentDetailProperty.UnitMeasureGUID;
        case "UnitPrice":
          return PropertyEnums.AssemblyAdjustmentDetailProperty.UnitPrice;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
