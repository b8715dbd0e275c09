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
  public partial class MiniEmployee : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniEmployee()
    {
    }

    public void Load(int recordNumber)
    {
      base.Load(new KeyInfo<int>(recordNumber));
      PostPropertySet(String.Empty, null);
    }

    public MiniEmployee(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniEmployee(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniEmployee(MiniEmployeeDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniEmployee(ITracksChanges parent, string parentPropertyName, MiniEmployeeDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniEmployeeDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniEmployeeDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniEmployeeDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniEmployeeDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniEmployee(DHO.Key);
    }

    #region Properties

    public string Address1
    {
      [DebuggerStepThrough]
      get { return MyDHO.Address1; }
      set
      {
        if (!Equals(Address1, value))
        {
          PrePropertySet("Address1", Address1, value);
          try
          {
            MyDHO.Address1 = value;
          }
          finally
          {
            PostPropertySet("Address1", value);
          }
        }
      }
    }

    public decimal BillingRate
    {
      [DebuggerStepThrough]
      get { return MyDHO.BillingRate; }
      set
      {
        if (!Equals(BillingRate, value))
        {
          PrePropertySet("BillingRate", BillingRate, value);
          try
          {
            MyDHO.BillingRate = value;
          }
          finally
          {
            PostPropertySet("BillingRate", value);
          }
        }
      }
    }

    public string EmployeeName
    {
      [DebuggerStepThrough]
      get { return MyDHO.EmployeeName; }
      set
      {
        if (!Equals(EmployeeName, value))
        {
          PrePropertySet("EmployeeName", EmployeeName, value);
          try
          {
            MyDHO.EmployeeName = value;
          }
          finally
          {
            PostPropertySet("EmployeeName", value);
          }
        }
      }
    }

    public Guid Guid
    {
      [DebuggerStepThrough]
      get { return MyDHO.Guid; }
      set
      {
        if (!Equals(Guid, value))
        {
          PrePropertySet("Guid", Guid, value);
          try
          {
            MyDHO.Guid = value;
          }
          finally
          {
            PostPropertySet("Guid", value);
          }
        }
      }
    }

    public string ID
    {
      [DebuggerStepThrough]
      get { return MyDHO.ID; }
      set
      {
        if (!Equals(ID, value))
        {
          PrePropertySet("ID", ID, value);
          try
          {
            MyDHO.ID = value;
          }
          finally
          {
            PostPropertySet("ID", value);
          }
        }
      }
    }

    public bool Inactive
    {
      [DebuggerStepThrough]
      get { return MyDHO.Inactive; }
      set
      {
        if (!Equals(Inactive, value))
        {
          PrePropertySet("Inactive", Inactive, value);
          try
          {
            MyDHO.Inactive = value;
          }
          finally
          {
            PostPropertySet("Inactive", value);
          }
        }
      }
    }

    public bool IsSalesRep
    {
      [DebuggerStepThrough]
      get { return MyDHO.IsSalesRep; }
      set
      {
        if (!Equals(IsSalesRep, value))
        {
          PrePropertySet("IsSalesRep", IsSalesRep, value);
          try
          {
            MyDHO.IsSalesRep = value;
          }
          finally
          {
            PostPropertySet("IsSalesRep", value);
          }
        }
      }
    }

    public int RecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.RecordNumber; }
      set
      {
        if (!Equals(RecordNumber, value))
        {
          PrePropertySet("RecordNumber", RecordNumber, value);
          try
          {
            MyDHO.RecordNumber = value;
          }
          finally
          {
            PostPropertySet("RecordNumber", value);
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Address1":
          return PropertyEnums.MiniEmployeeProperty.Address1;
        case "BillingRate":
          return PropertyEnums.MiniEmployeeProperty.BillingRate;
        case "EmployeeName":
          return PropertyEnums.MiniEmployeeProperty.EmployeeName;
        case "Guid":
          return PropertyEnums.MiniEmployeeProperty.Guid;
        case "ID":
          return PropertyEnums.MiniEmployeeProperty.ID;
        case "Inactive":
          return PropertyEnums.MiniEmployeeProperty.Inactive;
        case "IsSalesRep":
          return PropertyEnums.MiniEmployeeProperty.IsSalesRep;
        case "RecordNumber":
          return PropertyEnums.MiniEmployeeProperty.RecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniEmployeeExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniEmployeeDLO.Instance);
    }
    #endregion
}
}
