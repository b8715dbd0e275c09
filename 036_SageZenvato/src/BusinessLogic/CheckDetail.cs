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
  public abstract partial class CheckDetail : TransactionDetail, ILineItemInventoryDetail
  {

    #region Constructors
    protected CheckDetail()
    {
    }

    protected CheckDetail(KeyInfoBase key)
      : base(key)
    {
    }

    protected CheckDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new CheckDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as CheckDetailDHO; }
    }

    #region Properties

    public string InvNumForThisTrx
    {
      [DebuggerStepThrough]
      get { return MyDHO.InvNumForThisTrx; }
      set
      {
        if (InvNumForThisTrx != value)
        {
          PrePropertySet("InvNumForThisTrx", InvNumForThisTrx, value);
          try
          {
            MyDHO.InvNumForThisTrx = value;
          }
          finally
          {
            PostPropertySet("InvNumForThisTrx", value);
          }
        }
      }
    }

    public int ItemRecordNumber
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

    /// <summary>
    /// The discount row of the invoice this row pays (same link, row type Discount) among the
    /// payment's rows; without one, a new discount row is made and added to them.
    /// </summary>
    protected CheckDetail FindOrCreateDiscountRow(Func<CheckDetail> create)
    {
      System.Collections.IList rows = Parent as System.Collections.IList;
      if (rows != null)
      {
        foreach (object item in rows)
        {
          CheckDetail row = item as CheckDetail;
          if (row != null && row != this && row.RowType == JrnlRowType.Discount
              && row.LinkToAnotherTrx == LinkToAnotherTrx && row.LinkToOtherTrxIndex == LinkToOtherTrxIndex)
          {
            return row;
          }
        }
      }
      CheckDetail discount = create();
      discount.RowType = JrnlRowType.Discount;
      discount.LinkToAnotherTrx = LinkToAnotherTrx;
      discount.LinkToOtherTrxIndex = LinkToOtherTrxIndex;
      if (rows != null)
      {
        rows.Add(discount);
      }
      return discount;
    }

    public uint LinkToOtherTrxIndex
    {
      [DebuggerStepThrough]
      get { return MyDHO.LinkToOtherTrxIndex; }
      set
      {
        if (LinkToOtherTrxIndex != value)
        {
          PrePropertySet("LinkToOtherTrxIndex", LinkToOtherTrxIndex, value);
          try
          {
            MyDHO.LinkToOtherTrxIndex = value;
          }
          finally
          {
            PostPropertySet("LinkToOtherTrxIndex", value);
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
  }
}
