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
  public partial class MiniAccount : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniAccount()
    {
    }

    public void Load(int recordNumber)
    {
      base.Load(new KeyInfo<int>(recordNumber));
      PostPropertySet(String.Empty, null);
    }

    public MiniAccount(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniAccount(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniAccount(MiniAccountDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniAccount(ITracksChanges parent, string parentPropertyName, MiniAccountDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniAccountDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniAccountDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniAccountDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniAccountDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniAccount(DHO.Key);
    }

    #region Properties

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

    public System.Guid Guid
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

    public AccountType Type
    {
      [DebuggerStepThrough]
      get { return MyDHO.Type; }
      set
      {
        if (!Equals(Type, value))
        {
          PrePropertySet("Type", Type, value);
          try
          {
            MyDHO.Type = value;
          }
          finally
          {
            PostPropertySet("Type", value);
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
        case "Description":
          return PropertyEnums.MiniAccountProperty.Description;
        case "Guid":
          return PropertyEnums.MiniAccountProperty.Guid;
        case "ID":
          return PropertyEnums.MiniAccountProperty.ID;
        case "Inactive":
          return PropertyEnums.MiniAccountProperty.Inactive;
        case "RecordNumber":
          return PropertyEnums.MiniAccountProperty.RecordNumber;
        case "Type":
          return PropertyEnums.MiniAccountProperty.Type;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniAccountExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniAccountDLO.Instance);
    }
    #endregion
}
}
