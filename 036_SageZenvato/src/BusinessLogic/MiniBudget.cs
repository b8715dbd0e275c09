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
  public partial class MiniBudget : ZenvatoBusinessObject
  {

    #region Constructors
    public MiniBudget()
    {
    }

    public MiniBudget(KeyInfoBase key)
      : base(key)
    {
    }

    public MiniBudget(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public MiniBudget(MiniBudgetDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public MiniBudget(ITracksChanges parent, string parentPropertyName, MiniBudgetDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected MiniBudgetDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as MiniBudgetDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return MiniBudgetDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new MiniBudgetDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new MiniBudget(DHO.Key);
    }

    #region Properties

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
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "ID":
          return PropertyEnums.MiniBudgetProperty.ID;
        case "Description":
          return PropertyEnums.MiniBudgetProperty.Description;
        case "Guid":
          return PropertyEnums.MiniBudgetProperty.Guid;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region Hand logic
    /// <summary>
    /// Whether a record with this ID is stored.
    /// </summary>
    public static Boolean DoesMiniBudgetExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), MiniBudgetDLO.Instance);
    }
    #endregion
}
}
