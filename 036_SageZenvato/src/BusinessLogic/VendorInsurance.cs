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
  public partial class VendorInsurance : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
  {
    private static bool s_registeredForLegacyEvents = false;

    #region Constructors
    public VendorInsurance()
    {
    }

    public VendorInsurance(KeyInfoBase key)
      : base(key)
    {
    }

    public VendorInsurance(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public VendorInsurance(VendorInsuranceDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public VendorInsurance(ITracksChanges parent, string parentPropertyName, VendorInsuranceDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected VendorInsuranceDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as VendorInsuranceDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return VendorInsuranceDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new VendorInsuranceDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new VendorInsurance(DHO.Key);
    }

    #region Properties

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

    public string Notes
    {
      [DebuggerStepThrough]
      get { return MyDHO.Notes; }
      set
      {
        if (Notes != value)
        {
          PrePropertySet("Notes", Notes, value);
          try
          {
            MyDHO.Notes = value;
          }
          finally
          {
            PostPropertySet("Notes", value);
          }
        }
      }
    }

    public string CompanyName
    {
      [DebuggerStepThrough]
      get { return MyDHO.CompanyName; }
      set
      {
        if (CompanyName != value)
        {
          PrePropertySet("CompanyName", CompanyName, value);
          try
          {
            MyDHO.CompanyName = value;
          }
          finally
          {
            PostPropertySet("CompanyName", value);
          }
        }
      }
    }

    public int VendorRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.VendorRecordNumber; }
      set
      {
        if (VendorRecordNumber != value)
        {
          PrePropertySet("VendorRecordNumber", VendorRecordNumber, value);
          try
          {
            MyDHO.VendorRecordNumber = value;
          }
          finally
          {
            PostPropertySet("VendorRecordNumber", value);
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
        case "CompanyName":
          return PropertyEnums.VendorInsuranceProperty.CompanyName;
        case "ExpirationDate":
          return PropertyEnums.VendorInsuranceProperty.ExpirationDate;
        case "Guid":
          return PropertyEnums.VendorInsuranceProperty.Guid;
        case "InsuranceType":
          return PropertyEnums.VendorInsuranceProperty.InsuranceType;
        case "Notes":
          return PropertyEnums.VendorInsuranceProperty.Notes;
        case "PolicyNum":
          return PropertyEnums.VendorInsuranceProperty.PolicyNum;
        case "VendorRecordNumber":
          return PropertyEnums.VendorInsuranceProperty.VendorRecordNumber;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    #region events for when the db is updated
    private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
    {
      KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);

      switch (e.Type)
      {
        case AMNotificationType.AMInsert:
          OnStaticSavedEvent(typeof(VendorInsurance), true, key, e.Data.Status);
          break;

        case AMNotificationType.AMUpdate:
          OnStaticSavedEvent(typeof(VendorInsurance), false, key, e.Data.Status);
          break;

        case AMNotificationType.AMDelete:
          OnStaticDeletedEvent(typeof(VendorInsurance), key, e.Data.Status);
          break;
      }
    }

    protected override void OnSaved(BatchSequence sequence)
    {
      base.OnSaved(sequence);

      AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
      EventDispatcher.Instance.TransmitAMNotification(typeof(VendorInsurance), type, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
    }

    protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
    {
      base.OnDeleted(key, sequence);
      EventDispatcher.Instance.TransmitAMNotification(typeof(VendorInsurance), AMNotificationType.AMDelete, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
    }

    /// <summary>
    /// This event is fired when something creates or updates a VendorInsurance.
    /// </summary>
    public static event SavedEventHandler VendorInsuranceSaved
    {
      add
      {
        AddStaticSavedEventHandler(value, typeof(VendorInsurance));
        RegisterForLegacyEvents();
      }
      remove
      {
        RemoveStaticSavedEventHandler(value, typeof(VendorInsurance));
        UnregisterFromLegacyEvents();
      }
    }

    /// <summary>
    /// This event is fired when something deletes a VendorInsurance.
    /// </summary>
    public static event DeletedEventHandler VendorInsuranceDeleted
    {
      add
      {
        AddStaticDeletedEventHandler(value, typeof(VendorInsurance));
        RegisterForLegacyEvents();
      }
      remove
      {
        RemoveStaticDeletedEventHandler(value, typeof(VendorInsurance));
        UnregisterFromLegacyEvents();
      }
    }

    private static void RegisterForLegacyEvents()
    {
      if (s_registeredForLegacyEvents == false)
      {
        EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(VendorInsurance));
        s_registeredForLegacyEvents = true;
      }
    }

    private static void UnregisterFromLegacyEvents()
    {
      // The dispatcher registration is dropped only once both event lists are empty.
      if (HasStaticSavedEventHandler(typeof(VendorInsurance)) == false && HasStaticDeletedEventHandler(typeof(VendorInsurance)) == false)
      {
        EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(VendorInsurance));
        s_registeredForLegacyEvents = false;
      }
    }
    #endregion
  }
}
