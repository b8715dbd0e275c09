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
  public partial class InvDefaults : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
  {

    #region Constructors
    public InvDefaults()
    {
    }

    public InvDefaults(KeyInfoBase key)
      : base(key)
    {
    }

    public InvDefaults(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public InvDefaults(InvDefaultsDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public InvDefaults(ITracksChanges parent, string parentPropertyName, InvDefaultsDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected InvDefaultsDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as InvDefaultsDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return InvDefaultsDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new InvDefaultsDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new InvDefaults(DHO.Key);
    }

    #region Properties

    public bool AllowDuplicatePartNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.AllowDuplicatePartNumber; }
      set
      {
        if (AllowDuplicatePartNumber != value)
        {
          PrePropertySet("AllowDuplicatePartNumber", AllowDuplicatePartNumber, value);
          try
          {
            MyDHO.AllowDuplicatePartNumber = value;
          }
          finally
          {
            PostPropertySet("AllowDuplicatePartNumber", value);
          }
        }
      }
    }

    public bool AllowDuplicateUpcSku
    {
      [DebuggerStepThrough]
      get { return MyDHO.AllowDuplicateUpcSku; }
      set
      {
        if (AllowDuplicateUpcSku != value)
        {
          PrePropertySet("AllowDuplicateUpcSku", AllowDuplicateUpcSku, value);
          try
          {
            MyDHO.AllowDuplicateUpcSku = value;
          }
          finally
          {
            PostPropertySet("AllowDuplicateUpcSku", value);
          }
        }
      }
    }

    public int DefaultFreightAcctRecNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.DefaultFreightAcctRecNumber; }
      set
      {
        if (DefaultFreightAcctRecNumber != value)
        {
          PrePropertySet("DefaultFreightAcctRecNumber", DefaultFreightAcctRecNumber, value);
          try
          {
            MyDHO.DefaultFreightAcctRecNumber = value;
          }
          finally
          {
            PostPropertySet("DefaultFreightAcctRecNumber", value);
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
        if (Guid != value)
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

    public ushort IncludePOWhenCalcQuantityAvail
    {
      [DebuggerStepThrough]
      get { return MyDHO.IncludePOWhenCalcQuantityAvail; }
      set
      {
        if (IncludePOWhenCalcQuantityAvail != value)
        {
          PrePropertySet("IncludePOWhenCalcQuantityAvail", IncludePOWhenCalcQuantityAvail, value);
          try
          {
            MyDHO.IncludePOWhenCalcQuantityAvail = value;
          }
          finally
          {
            PostPropertySet("IncludePOWhenCalcQuantityAvail", value);
          }
        }
      }
    }

    public string[] ShipViaDescription
    {
      [DebuggerStepThrough]
      get { return MyDHO.ShipViaDescription; }
      set
      {
        if (!Equals(ShipViaDescription, value))
        {
          PrePropertySet("ShipViaDescription", ShipViaDescription, value);
          try
          {
            MyDHO.ShipViaDescription = value;
          }
          finally
          {
            PostPropertySet("ShipViaDescription", value);
          }
        }
      }
    }

    public CustomFieldData[] CustomFields
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomFields; }
      set
      {
        if (!Equals(CustomFields, value))
        {
          PrePropertySet("CustomFields", CustomFields, value);
          try
          {
            MyDHO.CustomFields = value;
          }
          finally
          {
            PostPropertySet("CustomFields", value);
          }
        }
      }
    }

    public ItemClassDefaultData[] DefaultItem
    {
      [DebuggerStepThrough]
      get { return MyDHO.DefaultItem; }
      set
      {
        if (!Equals(DefaultItem, value))
        {
          PrePropertySet("DefaultItem", DefaultItem, value);
          try
          {
            MyDHO.DefaultItem = value;
          }
          finally
          {
            PostPropertySet("DefaultItem", value);
          }
        }
      }
    }

    public PriceLevelData[] PriceLevel
    {
      [DebuggerStepThrough]
      get { return MyDHO.PriceLevel; }
      set
      {
        if (!Equals(PriceLevel, value))
        {
          PrePropertySet("PriceLevel", PriceLevel, value);
          try
          {
            MyDHO.PriceLevel = value;
          }
          finally
          {
            PostPropertySet("PriceLevel", value);
          }
        }
      }
    }
    #endregion

    private static InvDefaults s_instance;

    static InvDefaults()
    {
      CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(OnCompanyClosed);
    }

    /// <summary>
    /// The settings of the open company (its one row), loaded on first use and dropped when the
    /// company closes.
    /// </summary>
    public static InvDefaults Instance
    {
      get
      {
        if (s_instance == null)
        {
          s_instance = new InvDefaults(new KeyInfo<UInt16>(7));
        }
        return s_instance;
      }
    }

    private static void OnCompanyClosed(object sender, EventArgs e)
    {
      s_instance = null;
    }
  }
}
