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
  public abstract partial class Check : Transaction
  {

    #region Constructors
    protected Check()
    {
    }

    protected Check(KeyInfoBase key)
      : base(key)
    {
    }

    protected Check(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new CheckDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as CheckDHO; }
    }

    #region Properties

    public uint CustVendRecNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustVendRecNumber; }
      set
      {
        if (CustVendRecNumber != value)
        {
          PrePropertySet("CustVendRecNumber", CustVendRecNumber, value);
          try
          {
            MyDHO.CustVendRecNumber = value;
          }
          finally
          {
            PostPropertySet("CustVendRecNumber", value);
          }
        }
      }
    }

    public string Memo
    {
      [DebuggerStepThrough]
      get { return MyDHO.Memo; }
      set
      {
        if (Memo != value)
        {
          PrePropertySet("Memo", Memo, value);
          try
          {
            MyDHO.Memo = value;
          }
          finally
          {
            PostPropertySet("Memo", value);
          }
        }
      }
    }

    public bool PayCustOrRecVend
    {
      [DebuggerStepThrough]
      get { return MyDHO.PayCustOrRecVend; }
      set
      {
        if (PayCustOrRecVend != value)
        {
          PrePropertySet("PayCustOrRecVend", PayCustOrRecVend, value);
          try
          {
            MyDHO.PayCustOrRecVend = value;
          }
          finally
          {
            PostPropertySet("PayCustOrRecVend", value);
          }
        }
      }
    }

    public bool IsPrepayment
    {
      [DebuggerStepThrough]
      get { return MyDHO.IsPrepayment; }
      set
      {
        if (IsPrepayment != value)
        {
          PrePropertySet("IsPrepayment", IsPrepayment, value);
          try
          {
            MyDHO.IsPrepayment = value;
          }
          finally
          {
            PostPropertySet("IsPrepayment", value);
          }
        }
      }
    }

    public EBPData EBP_Data
    {
      [DebuggerStepThrough]
      get { return MyDHO.EBP_Data; }
      set
      {
        if (!Equals(EBP_Data, value))
        {
          PrePropertySet("EBP_Data", EBP_Data, value);
          try
          {
            MyDHO.EBP_Data = value;
          }
          finally
          {
            PostPropertySet("EBP_Data", value);
          }
        }
      }
    }

    public NameAndAddressData MainAddress
    {
      [DebuggerStepThrough]
      get { return MyDHO.MainAddress; }
      set
      {
        if (!Equals(MainAddress, value))
        {
          PrePropertySet("MainAddress", MainAddress, value);
          try
          {
            MyDHO.MainAddress = value;
          }
          finally
          {
            PostPropertySet("MainAddress", value);
          }
        }
      }
    }
    #endregion
  }
}
