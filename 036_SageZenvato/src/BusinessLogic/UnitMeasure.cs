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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(UnitMeasureDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(UnitMeasureFactory))]
  public partial class UnitMeasure : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
  {

    #region Constructors
    public UnitMeasure()
    {
    }

    public UnitMeasure(KeyInfoBase key)
      : base(key)
    {
    }

    public UnitMeasure(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public UnitMeasure(UnitMeasureDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public UnitMeasure(ITracksChanges parent, string parentPropertyName, UnitMeasureDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected UnitMeasureDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as UnitMeasureDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return UnitMeasureDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new UnitMeasureDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new UnitMeasure(DHO.Key);
    }

    #region Properties

    public System.Boolean Inactive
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
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Inactive":
          return PropertyEnums.UnitMeasureProperty.Inactive;
        case "NoStockingUnits":
          return PropertyEnums.UnitMeasureProperty.NoStockingUnits;
        case "UMDescription":
          return PropertyEnums.UnitMeasureProperty.UMDescription;
        case "UMGuID":
          return PropertyEnums.UnitMeasureProperty.UMGuID;
        case "UMID":
          return PropertyEnums.UnitMeasureProperty.UMID;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
