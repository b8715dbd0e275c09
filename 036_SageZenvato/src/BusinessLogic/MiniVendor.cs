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
  public partial class MiniVendor : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniVendor()
    {
    }

    public MiniVendor(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniVendor(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniVendor(MiniVendorDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniVendor(ITracksChanges parent, string parentPropertyName, MiniVendorDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniVendorDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniVendorDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniVendorDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniVendorDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniVendor(DHO.Key);
    }

    #region Properties

    public string Description
    {
      [DebuggerStepThrough]
      get { return MyDHO.Description; }
      set
      {
        if (Description != value)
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

    public string ID
    {
      [DebuggerStepThrough]
      get { return MyDHO.ID; }
      set
      {
        if (ID != value)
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
        if (Inactive != value)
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

    public string PhoneNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.PhoneNumber; }
      set
      {
        if (PhoneNumber != value)
        {
          PrePropertySet("PhoneNumber", PhoneNumber, value);
          try
          {
            MyDHO.PhoneNumber = value;
          }
          finally
          {
            PostPropertySet("PhoneNumber", value);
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
        if (RecordNumber != value)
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
        case "Description":
          return PropertyEnums.MiniVendorProperty.Description;
        case "Guid":
          return PropertyEnums.MiniVendorProperty.Guid;
        case "ID":
          return PropertyEnums.MiniVendorProperty.ID;
        case "Inactive":
          return PropertyEnums.MiniVendorProperty.Inactive;
        case "PhoneNumber":
          return PropertyEnums.MiniVendorProperty.PhoneNumber;
        case "RecordNumber":
          return PropertyEnums.MiniVendorProperty.RecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  
    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniVendorExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniVendorDLO.Instance);
    }

    public void Load(String id)
    {
      base.Load(new KeyInfo<String>(id));
      PostPropertySet(String.Empty, null);
    }
    #endregion
}
}
