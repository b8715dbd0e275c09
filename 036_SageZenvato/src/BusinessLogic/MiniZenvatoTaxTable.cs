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
  public partial class MiniZenvatoTaxTable : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniZenvatoTaxTable()
    {
    }

    public MiniZenvatoTaxTable(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniZenvatoTaxTable(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniZenvatoTaxTable(MiniZenvatoTaxTableDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniZenvatoTaxTable(ITracksChanges parent, string parentPropertyName, MiniZenvatoTaxTableDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniZenvatoTaxTableDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniZenvatoTaxTableDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniZenvatoTaxTableDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniZenvatoTaxTableDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniZenvatoTaxTable(DHO.Key);
    }

    #region Properties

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
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Classification":
          return PropertyEnums.MiniZenvatoTaxTableProperty.Classification;
        case "FilingStatus":
          return PropertyEnums.MiniZenvatoTaxTableProperty.FilingStatus;
        case "ID":
          return PropertyEnums.MiniZenvatoTaxTableProperty.ID;
        case "Name":
          return PropertyEnums.MiniZenvatoTaxTableProperty.Name;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniZenvatoTaxTableExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniZenvatoTaxTableDLO.Instance);
    }
    #endregion
}
}
