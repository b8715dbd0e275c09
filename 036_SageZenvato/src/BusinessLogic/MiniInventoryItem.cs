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
  public partial class MiniInventoryItem : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniInventoryItem()
    {
    }

    public void Load(int recordNumber)
    {
      base.Load(new KeyInfo<int>(recordNumber));
      PostPropertySet(String.Empty, null);
    }

    public MiniInventoryItem(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniInventoryItem(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniInventoryItem(MiniInventoryItemDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniInventoryItem(ITracksChanges parent, string parentPropertyName, MiniInventoryItemDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniInventoryItemDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniInventoryItemDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniInventoryItemDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniInventoryItemDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniInventoryItem(DHO.Key);
    }

    #region Properties

    public uint Class
    {
      [DebuggerStepThrough]
      get { return MyDHO.Class; }
      set
      {
        if (Class != value)
        {
          PrePropertySet("Class", Class, value);
          try
          {
            MyDHO.Class = value;
          }
          finally
          {
            PostPropertySet("Class", value);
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
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Class":
          return PropertyEnums.MiniInventoryItemProperty.Class;
        case "Description":
          return PropertyEnums.MiniInventoryItemProperty.Description;
        case "Guid":
          return PropertyEnums.MiniInventoryItemProperty.Guid;
        case "ID":
          return PropertyEnums.MiniInventoryItemProperty.ID;
        case "Inactive":
          return PropertyEnums.MiniInventoryItemProperty.Inactive;
        case "RecordNumber":
          return PropertyEnums.MiniInventoryItemProperty.RecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  
    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniInventoryItemExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniInventoryItemDLO.Instance);
    }

    public void Load(String id)
    {
      base.Load(new KeyInfo<String>(id));
      PostPropertySet(String.Empty, null);
    }

    /// <summary>
    /// The caption of the quantity-on-hand column of item look-up lists.
    /// </summary>
    public static string QuantityLabel
    {
      get { return "Qty on Hand"; }
    }
    #endregion
}
}
