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
  public partial class BOMItems : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
  {

    #region Constructors
    public BOMItems()
    {
    }

    public BOMItems(KeyInfoBase key)
      : base(key)
    {
    }

    public BOMItems(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public BOMItems(BOMItemsDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public BOMItems(ITracksChanges parent, string parentPropertyName, BOMItemsDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected BOMItemsDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as BOMItemsDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return BOMItemsDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new BOMItemsDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new BOMItems(DHO.Key);
    }

    #region Properties

    public uint AssemblyRecordNo
    {
      [DebuggerStepThrough]
      get { return MyDHO.AssemblyRecordNo; }
      set
      {
        if (AssemblyRecordNo != value)
        {
          PrePropertySet("AssemblyRecordNo", AssemblyRecordNo, value);
          try
          {
            MyDHO.AssemblyRecordNo = value;
          }
          finally
          {
            PostPropertySet("AssemblyRecordNo", value);
          }
        }
      }
    }

    public uint ComponentNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.ComponentNumber; }
      set
      {
        if (ComponentNumber != value)
        {
          PrePropertySet("ComponentNumber", ComponentNumber, value);
          try
          {
            MyDHO.ComponentNumber = value;
          }
          finally
          {
            PostPropertySet("ComponentNumber", value);
          }
        }
      }
    }

    public uint ComponentRecordNo
    {
      [DebuggerStepThrough]
      get { return MyDHO.ComponentRecordNo; }
      set
      {
        if (ComponentRecordNo != value)
        {
          PrePropertySet("ComponentRecordNo", ComponentRecordNo, value);
          try
          {
            MyDHO.ComponentRecordNo = value;
          }
          finally
          {
            PostPropertySet("ComponentRecordNo", value);
          }
        }
      }
    }

    public decimal QtyRequired
    {
      [DebuggerStepThrough]
      get { return MyDHO.QtyRequired; }
      set
      {
        if (QtyRequired != value)
        {
          PrePropertySet("QtyRequired", QtyRequired, value);
          try
          {
            MyDHO.QtyRequired = value;
          }
          finally
          {
            PostPropertySet("QtyRequired", value);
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

    public uint RevisionNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.RevisionNumber; }
      set
      {
        if (RevisionNumber != value)
        {
          PrePropertySet("RevisionNumber", RevisionNumber, value);
          try
          {
            MyDHO.RevisionNumber = value;
          }
          finally
          {
            PostPropertySet("RevisionNumber", value);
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
        case "AssemblyRecordNo":
          return PropertyEnums.BOMItemsProperty.AssemblyRecordNo;
        case "ComponentNumber":
          return PropertyEnums.BOMItemsProperty.ComponentNumber;
        case "ComponentRecordNo":
          return PropertyEnums.BOMItemsProperty.ComponentRecordNo;
        case "EffectiveDate":
          return PropertyEnums.BOMItemsProperty.EffectiveDate;
        case "Guid":
          return PropertyEnums.BOMItemsProperty.Guid;
        case "QtyRequired":
          return PropertyEnums.BOMItemsProperty.QtyRequired;
        case "RecordNumber":
          return PropertyEnums.BOMItemsProperty.RecordNumber;
        case "RevisionNumber":
          return PropertyEnums.BOMItemsProperty.RevisionNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
