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
  public partial class SerialNumbers : ZenvatoBusinessObject
  {

    #region Constructors
    public SerialNumbers()
    {
    }

    public SerialNumbers(KeyInfoBase key)
      : base(key)
    {
    }

    public SerialNumbers(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public SerialNumbers(SerialNumbersDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public SerialNumbers(ITracksChanges parent, string parentPropertyName, SerialNumbersDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected SerialNumbersDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as SerialNumbersDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return SerialNumbersDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new SerialNumbersDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new SerialNumbers(DHO.Key);
    }

    #region Properties

    public string CustomerID
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomerID; }
      set
      {
        if (CustomerID != value)
        {
          PrePropertySet("CustomerID", CustomerID, value);
          try
          {
            MyDHO.CustomerID = value;
          }
          finally
          {
            PostPropertySet("CustomerID", value);
          }
        }
      }
    }

    public string RecommenderID
    {
      [DebuggerStepThrough]
      get { return MyDHO.RecommenderID; }
      set
      {
        if (RecommenderID != value)
        {
          PrePropertySet("RecommenderID", RecommenderID, value);
          try
          {
            MyDHO.RecommenderID = value;
          }
          finally
          {
            PostPropertySet("RecommenderID", value);
          }
        }
      }
    }

    public string SerialNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.SerialNumber; }
      set
      {
        if (SerialNumber != value)
        {
          PrePropertySet("SerialNumber", SerialNumber, value);
          try
          {
            MyDHO.SerialNumber = value;
          }
          finally
          {
            PostPropertySet("SerialNumber", value);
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
        case "CustomerID":
          return PropertyEnums.SerialNumbersProperty.CustomerID;
        case "RecommenderID":
          return PropertyEnums.SerialNumbersProperty.RecommenderID;
        case "RegistrationNumber":
          return PropertyEnums.SerialNumbersProperty.RegistrationNumber;
        case "RegistrationTime":
          return PropertyEnums.SerialNumbersProperty.RegistrationTime;
        case "SerialNumber":
          return PropertyEnums.SerialNumbersProperty.SerialNumber;
        case "UseCount":
          return PropertyEnums.SerialNumbersProperty.UseCount;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  
    #region Hand logic
    /// <summary>
    /// Whether the product is activated: asked of the serial number manager, which asks the
    /// native program (and so refuses where it is absent).
    /// </summary>
    public static bool IsProductActivated
    {
      get { return Sage.Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager.Instance.IsProductActivated; }
    }
    #endregion
}
}
