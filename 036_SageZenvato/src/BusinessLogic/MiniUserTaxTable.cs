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
  public partial class MiniUserTaxTable : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniUserTaxTable()
    {
    }

    public MiniUserTaxTable(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniUserTaxTable(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniUserTaxTable(MiniUserTaxTableDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniUserTaxTable(ITracksChanges parent, string parentPropertyName, MiniUserTaxTableDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniUserTaxTableDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniUserTaxTableDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniUserTaxTableDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniUserTaxTableDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniUserTaxTable(DHO.Key);
    }

    #region Properties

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

    public string Name
    {
      [DebuggerStepThrough]
      get { return MyDHO.Name; }
      set
      {
        if (!Equals(Name, value))
        {
          PrePropertySet("Name", Name, value);
          try
          {
            MyDHO.Name = value;
          }
          finally
          {
            PostPropertySet("Name", value);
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

    public FilingStatus FilingStatus
    {
      [DebuggerStepThrough]
      get { return MyDHO.FilingStatus; }
      set
      {
        if (!Equals(FilingStatus, value))
        {
          PrePropertySet("FilingStatus", FilingStatus, value);
          try
          {
            MyDHO.FilingStatus = value;
          }
          finally
          {
            PostPropertySet("FilingStatus", value);
          }
        }
      }
    }

    public FormulaClassification Classification
    {
      [DebuggerStepThrough]
      get { return MyDHO.Classification; }
      set
      {
        if (!Equals(Classification, value))
        {
          PrePropertySet("Classification", Classification, value);
          try
          {
            MyDHO.Classification = value;
          }
          finally
          {
            PostPropertySet("Classification", value);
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
        case "Guid":
          return PropertyEnums.MiniUserTaxTableProperty.Guid;
        case "Name":
          return PropertyEnums.MiniUserTaxTableProperty.Name;
        case "ID":
          return PropertyEnums.MiniUserTaxTableProperty.ID;
        case "FilingStatus":
          return PropertyEnums.MiniUserTaxTableProperty.FilingStatus;
        case "Classification":
          return PropertyEnums.MiniUserTaxTableProperty.Classification;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniUserTaxTableExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniUserTaxTableDLO.Instance);
    }
    #endregion
}
}
