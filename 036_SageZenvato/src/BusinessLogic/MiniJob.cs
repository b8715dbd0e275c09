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
  public partial class MiniJob : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniJob()
    {
    }

    public MiniJob(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniJob(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniJob(MiniJobDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniJob(ITracksChanges parent, string parentPropertyName, MiniJobDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniJobDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniJobDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniJobDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniJobDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniJob(DHO.Key);
    }

    #region Properties

    public string CustomerId
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomerId; }
      set
      {
        if (!Equals(CustomerId, value))
        {
          PrePropertySet("CustomerId", CustomerId, value);
          try
          {
            MyDHO.CustomerId = value;
          }
          finally
          {
            PostPropertySet("CustomerId", value);
          }
        }
      }
    }

    public int CustomerRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomerRecordNumber; }
      set
      {
        if (!Equals(CustomerRecordNumber, value))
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

    public string Description
    {
      [DebuggerStepThrough]
      get { return MyDHO.Description; }
      set
      {
        if (!Equals(Description, value))
        {
          PrePropertySet("Description", Description, value);
          try
          {
            MyDHO.Description = value;
          }
          finally
          {
            PostPropertySet("Description", value);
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

    public int BillingMethod
    {
      [DebuggerStepThrough]
      get { return MyDHO.BillingMethod; }
      set
      {
        if (!Equals(BillingMethod, value))
        {
          PrePropertySet("BillingMethod", BillingMethod, value);
          try
          {
            MyDHO.BillingMethod = value;
          }
          finally
          {
            PostPropertySet("BillingMethod", value);
          }
        }
      }
    }

    public bool HasPhases
    {
      [DebuggerStepThrough]
      get { return MyDHO.HasPhases; }
      set
      {
        if (!Equals(HasPhases, value))
        {
          PrePropertySet("HasPhases", HasPhases, value);
          try
          {
            MyDHO.HasPhases = value;
          }
          finally
          {
            PostPropertySet("HasPhases", value);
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

    public NullableFromToDateData ActiveDates
    {
      [DebuggerStepThrough]
      get { return MyDHO.ActiveDates; }
      set
      {
        if (!Equals(ActiveDates, value))
        {
          PrePropertySet("ActiveDates", ActiveDates, value);
          try
          {
            MyDHO.ActiveDates = value;
          }
          finally
          {
            PostPropertySet("ActiveDates", value);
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
        case "CustomerId":
          return PropertyEnums.MiniJobProperty.CustomerId;
        case "CustomerRecordNumber":
          return PropertyEnums.MiniJobProperty.CustomerRecordNumber;
        case "Description":
          return PropertyEnums.MiniJobProperty.Description;
        case "Guid":
          return PropertyEnums.MiniJobProperty.Guid;
        case "BillingMethod":
          return PropertyEnums.MiniJobProperty.BillingMethod;
        case "HasPhases":
          return PropertyEnums.MiniJobProperty.HasPhases;
        case "ID":
          return PropertyEnums.MiniJobProperty.ID;
        case "Inactive":
          return PropertyEnums.MiniJobProperty.Inactive;
        case "RecordNumber":
          return PropertyEnums.MiniJobProperty.RecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniJobExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniJobDLO.Instance);
    }
    #endregion
}
}
