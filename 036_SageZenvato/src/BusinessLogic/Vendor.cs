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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(VendorDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorFactory))]
  public partial class Vendor : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>>
  {
    private static bool s_registeredForLegacyEvents = false;
    private AddressList m_addresses;

    #region Constructors
    public Vendor()
    {
    }

    public Vendor(KeyInfoBase key)
      : base(key)
    {
    }

    public Vendor(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public Vendor(VendorDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public Vendor(ITracksChanges parent, string parentPropertyName, VendorDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected VendorDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as VendorDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return VendorDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new VendorDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new Vendor(DHO.Key);
    }

    #region Properties

    public decimal Balance
    {
      [DebuggerStepThrough]
      get { return MyDHO.Balance; }
      set
      {
        if (Balance != value)
        {
          PrePropertySet("Balance", Balance, value);
          try
          {
            MyDHO.Balance = value;
          }
          finally
          {
            PostPropertySet("Balance", value);
          }
        }
      }
    }

    public string Contact
    {
      [DebuggerStepThrough]
      get { return MyDHO.Contact; }
      set
      {
        if (Contact != value)
        {
          PrePropertySet("Contact", Contact, value);
          try
          {
            MyDHO.Contact = value;
          }
          finally
          {
            PostPropertySet("Contact", value);
          }
        }
      }
    }

    public string[] CustomFields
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

    public int DefaultCashAccount
    {
      [DebuggerStepThrough]
      get { return MyDHO.DefaultCashAccount; }
      set
      {
        if (DefaultCashAccount != value)
        {
          PrePropertySet("DefaultCashAccount", DefaultCashAccount, value);
          try
          {
            MyDHO.DefaultCashAccount = value;
          }
          finally
          {
            PostPropertySet("DefaultCashAccount", value);
          }
        }
      }
    }

    /// <summary>
    /// The name of the vendor's default payment method (from the payables payment methods); a name
    /// that is not one of them leaves the default as it is.
    /// </summary>
    public string PaymentMethodDescription
    {
      get
      {
        List<string> names = APDefaults.Instance.PaymentMethods;
        return DefaultPaymentMethod < names.Count ? names[(int)DefaultPaymentMethod] : string.Empty;
      }
      set
      {
        int index = APDefaults.Instance.PaymentMethods.IndexOf(value);
        if (index >= 0)
        {
          DefaultPaymentMethod = (uint)index;
        }
      }
    }

    public uint DefaultPaymentMethod
    {
      [DebuggerStepThrough]
      get { return MyDHO.DefaultPaymentMethod; }
      set
      {
        if (DefaultPaymentMethod != value)
        {
          PrePropertySet("DefaultPaymentMethod", DefaultPaymentMethod, value);
          try
          {
            MyDHO.DefaultPaymentMethod = value;
          }
          finally
          {
            PostPropertySet("DefaultPaymentMethod", value);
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

    public string Email
    {
      [DebuggerStepThrough]
      get { return MyDHO.Email; }
      set
      {
        if (Email != value)
        {
          PrePropertySet("Email", Email, value);
          try
          {
            MyDHO.Email = value;
          }
          finally
          {
            PostPropertySet("Email", value);
          }
        }
      }
    }

    public int EmpRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.EmpRecordNumber; }
      set
      {
        if (EmpRecordNumber != value)
        {
          PrePropertySet("EmpRecordNumber", EmpRecordNumber, value);
          try
          {
            MyDHO.EmpRecordNumber = value;
          }
          finally
          {
            PostPropertySet("EmpRecordNumber", value);
          }
        }
      }
    }

    public string FAXNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.FAXNumber; }
      set
      {
        if (FAXNumber != value)
        {
          PrePropertySet("FAXNumber", FAXNumber, value);
          try
          {
            MyDHO.FAXNumber = value;
          }
          finally
          {
            PostPropertySet("FAXNumber", value);
          }
        }
      }
    }

    public string FederalEIN
    {
      [DebuggerStepThrough]
      get { return MyDHO.FederalEIN; }
      set
      {
        if (FederalEIN != value)
        {
          PrePropertySet("FederalEIN", FederalEIN, value);
          try
          {
            MyDHO.FederalEIN = value;
          }
          finally
          {
            PostPropertySet("FederalEIN", value);
          }
        }
      }
    }

    public uint FlagsformDelivery
    {
      [DebuggerStepThrough]
      get { return MyDHO.FlagsformDelivery; }
      set
      {
        if (FlagsformDelivery != value)
        {
          PrePropertySet("FlagsformDelivery", FlagsformDelivery, value);
          try
          {
            MyDHO.FlagsformDelivery = value;
          }
          finally
          {
            PostPropertySet("FlagsformDelivery", value);
          }
        }
      }
    }

    public int GLAccountNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.GLAccountNumber; }
      set
      {
        if (GLAccountNumber != value)
        {
          PrePropertySet("GLAccountNumber", GLAccountNumber, value);
          try
          {
            MyDHO.GLAccountNumber = value;
          }
          finally
          {
            PostPropertySet("GLAccountNumber", value);
          }
        }
      }
    }

    public bool IsInactive
    {
      [DebuggerStepThrough]
      get { return MyDHO.IsInactive; }
      set
      {
        if (IsInactive != value)
        {
          PrePropertySet("IsInactive", IsInactive, value);
          try
          {
            MyDHO.IsInactive = value;
          }
          finally
          {
            PostPropertySet("IsInactive", value);
          }
        }
      }
    }

    public decimal LastInvoiceAmount
    {
      [DebuggerStepThrough]
      get { return MyDHO.LastInvoiceAmount; }
      set
      {
        if (LastInvoiceAmount != value)
        {
          PrePropertySet("LastInvoiceAmount", LastInvoiceAmount, value);
          try
          {
            MyDHO.LastInvoiceAmount = value;
          }
          finally
          {
            PostPropertySet("LastInvoiceAmount", value);
          }
        }
      }
    }

    public DateTime? LastInvoiceDate
    {
      [DebuggerStepThrough]
      get { return MyDHO.LastInvoiceDate; }
      set
      {
        if (LastInvoiceDate != value)
        {
          PrePropertySet("LastInvoiceDate", LastInvoiceDate, value);
          try
          {
            MyDHO.LastInvoiceDate = value;
          }
          finally
          {
            PostPropertySet("LastInvoiceDate", value);
          }
        }
      }
    }

    public decimal LastPaymentAmount
    {
      [DebuggerStepThrough]
      get { return MyDHO.LastPaymentAmount; }
      set
      {
        if (LastPaymentAmount != value)
        {
          PrePropertySet("LastPaymentAmount", LastPaymentAmount, value);
          try
          {
            MyDHO.LastPaymentAmount = value;
          }
          finally
          {
            PostPropertySet("LastPaymentAmount", value);
          }
        }
      }
    }

    public DateTime? LastPaymentDate
    {
      [DebuggerStepThrough]
      get { return MyDHO.LastPaymentDate; }
      set
      {
        if (LastPaymentDate != value)
        {
          PrePropertySet("LastPaymentDate", LastPaymentDate, value);
          try
          {
            MyDHO.LastPaymentDate = value;
          }
          finally
          {
            PostPropertySet("LastPaymentDate", value);
          }
        }
      }
    }

    public string OurAccountWithThem
    {
      [DebuggerStepThrough]
      get { return MyDHO.OurAccountWithThem; }
      set
      {
        if (OurAccountWithThem != value)
        {
          PrePropertySet("OurAccountWithThem", OurAccountWithThem, value);
          try
          {
            MyDHO.OurAccountWithThem = value;
          }
          finally
          {
            PostPropertySet("OurAccountWithThem", value);
          }
        }
      }
    }

    public decimal[] Payments
    {
      [DebuggerStepThrough]
      get { return MyDHO.Payments; }
      set
      {
        if (!Equals(Payments, value))
        {
          PrePropertySet("Payments", Payments, value);
          try
          {
            MyDHO.Payments = value;
          }
          finally
          {
            PostPropertySet("Payments", value);
          }
        }
      }
    }

    public int PaymentsAddressType
    {
      [DebuggerStepThrough]
      get { return MyDHO.PaymentsAddressType; }
      set
      {
        if (PaymentsAddressType != value)
        {
          PrePropertySet("PaymentsAddressType", PaymentsAddressType, value);
          try
          {
            MyDHO.PaymentsAddressType = value;
          }
          finally
          {
            PostPropertySet("PaymentsAddressType", value);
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

    public string PhoneNumber2
    {
      [DebuggerStepThrough]
      get { return MyDHO.PhoneNumber2; }
      set
      {
        if (PhoneNumber2 != value)
        {
          PrePropertySet("PhoneNumber2", PhoneNumber2, value);
          try
          {
            MyDHO.PhoneNumber2 = value;
          }
          finally
          {
            PostPropertySet("PhoneNumber2", value);
          }
        }
      }
    }

    public int POAddressType
    {
      [DebuggerStepThrough]
      get { return MyDHO.POAddressType; }
      set
      {
        if (POAddressType != value)
        {
          PrePropertySet("POAddressType", POAddressType, value);
          try
          {
            MyDHO.POAddressType = value;
          }
          finally
          {
            PostPropertySet("POAddressType", value);
          }
        }
      }
    }

    public decimal[] Purchases
    {
      [DebuggerStepThrough]
      get { return MyDHO.Purchases; }
      set
      {
        if (!Equals(Purchases, value))
        {
          PrePropertySet("Purchases", Purchases, value);
          try
          {
            MyDHO.Purchases = value;
          }
          finally
          {
            PostPropertySet("Purchases", value);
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

    public ItemIDReplacement ReplaceItemIDFormOpt
    {
      [DebuggerStepThrough]
      get { return MyDHO.ReplaceItemIDFormOpt; }
      set
      {
        if (!Equals(ReplaceItemIDFormOpt, value))
        {
          PrePropertySet("ReplaceItemIDFormOpt", ReplaceItemIDFormOpt, value);
          try
          {
            MyDHO.ReplaceItemIDFormOpt = value;
          }
          finally
          {
            PostPropertySet("ReplaceItemIDFormOpt", value);
          }
        }
      }
    }

    public int ShipmentsAddressType
    {
      [DebuggerStepThrough]
      get { return MyDHO.ShipmentsAddressType; }
      set
      {
        if (ShipmentsAddressType != value)
        {
          PrePropertySet("ShipmentsAddressType", ShipmentsAddressType, value);
          try
          {
            MyDHO.ShipmentsAddressType = value;
          }
          finally
          {
            PostPropertySet("ShipmentsAddressType", value);
          }
        }
      }
    }

    public string ShipVia
    {
      [DebuggerStepThrough]
      get { return MyDHO.ShipVia; }
      set
      {
        if (ShipVia != value)
        {
          PrePropertySet("ShipVia", ShipVia, value);
          try
          {
            MyDHO.ShipVia = value;
          }
          finally
          {
            PostPropertySet("ShipVia", value);
          }
        }
      }
    }

    public PaymentTermsData Terms
    {
      [DebuggerStepThrough]
      get { return MyDHO.Terms; }
      set
      {
        if (!Equals(Terms, value))
        {
          PrePropertySet("Terms", Terms, value);
          try
          {
            MyDHO.Terms = value;
          }
          finally
          {
            PostPropertySet("Terms", value);
          }
        }
      }
    }

    public TypeOf1099 Typeof1099
    {
      [DebuggerStepThrough]
      get { return MyDHO.Typeof1099; }
      set
      {
        if (!Equals(Typeof1099, value))
        {
          PrePropertySet("Typeof1099", Typeof1099, value);
          try
          {
            MyDHO.Typeof1099 = value;
          }
          finally
          {
            PostPropertySet("Typeof1099", value);
          }
        }
      }
    }

    public bool UsePaymentDefaults
    {
      [DebuggerStepThrough]
      get { return MyDHO.UsePaymentDefaults; }
      set
      {
        if (UsePaymentDefaults != value)
        {
          PrePropertySet("UsePaymentDefaults", UsePaymentDefaults, value);
          try
          {
            MyDHO.UsePaymentDefaults = value;
          }
          finally
          {
            PostPropertySet("UsePaymentDefaults", value);
          }
        }
      }
    }

    public bool UseStandardTerms
    {
      [DebuggerStepThrough]
      get { return MyDHO.UseStandardTerms; }
      set
      {
        if (UseStandardTerms != value)
        {
          PrePropertySet("UseStandardTerms", UseStandardTerms, value);
          try
          {
            MyDHO.UseStandardTerms = value;
          }
          finally
          {
            PostPropertySet("UseStandardTerms", value);
          }
        }
      }
    }

    public DateTime? VendorSince
    {
      [DebuggerStepThrough]
      get { return MyDHO.VendorSince; }
      set
      {
        if (VendorSince != value)
        {
          PrePropertySet("VendorSince", VendorSince, value);
          try
          {
            MyDHO.VendorSince = value;
          }
          finally
          {
            PostPropertySet("VendorSince", value);
          }
        }
      }
    }

    public string VendorType
    {
      [DebuggerStepThrough]
      get { return MyDHO.VendorType; }
      set
      {
        if (VendorType != value)
        {
          PrePropertySet("VendorType", VendorType, value);
          try
          {
            MyDHO.VendorType = value;
          }
          finally
          {
            PostPropertySet("VendorType", value);
          }
        }
      }
    }

    public string WebAddress
    {
      [DebuggerStepThrough]
      get { return MyDHO.WebAddress; }
      set
      {
        if (WebAddress != value)
        {
          PrePropertySet("WebAddress", WebAddress, value);
          try
          {
            MyDHO.WebAddress = value;
          }
          finally
          {
            PostPropertySet("WebAddress", value);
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

    public DateTime LastSavedAt
    {
      [DebuggerStepThrough]
      get { return MyDHO.LastSavedAt; }
      set
      {
        if (LastSavedAt != value)
        {
          PrePropertySet("LastSavedAt", LastSavedAt, value);
          try
          {
            MyDHO.LastSavedAt = value;
          }
          finally
          {
            PostPropertySet("LastSavedAt", value);
          }
        }
      }
    }
    #endregion

    #region Composite objects

    public AddressList Addresses
    {
      get
      {
        if (m_addresses == null)
        {
          m_addresses = new AddressList(MyDHO.Addresses);
          m_addresses.SetParentInfo(this, "Addresses");
          if (!IsAdded && !MyDHO.Addresses.HasAnyDataBeenLoaded)
          {
            m_addresses.LoadAll();
          }
          PropertyInitialized("Addresses");
        }
        return m_addresses;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasAddressesBeenLoaded)
      {
        Addresses.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasAddressesBeenLoaded)
      {
        Addresses.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasAddressesBeenLoaded)
      {
        Addresses.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasAddressesBeenLoaded)
      {
        Addresses.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasAddressesBeenLoaded)
      {
        retVal = Addresses.Validate(problemList);
      }

      return retVal;
    }

    private void DetachFromWrappers()
    {
      m_addresses = null;
    }

    protected override void AttachToDataSource(EntityDHO dho)
    {
      DetachFromWrappers();
      base.AttachToDataSource(dho);
    }

    protected override void DetachFromDataSource()
    {
      DetachFromWrappers();
      base.DetachFromDataSource();
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Balance":
          return PropertyEnums.VendorProperty.Balance;
        case "Contact":
          return PropertyEnums.VendorProperty.Contact;
        case "DefaultCashAccount":
          return PropertyEnums.VendorProperty.DefaultCashAccount;
        case "DefaultPaymentMethod":
          return PropertyEnums.VendorProperty.DefaultPaymentMethod;
        case "Description":
          return PropertyEnums.VendorProperty.Description;
        case "Email":
          return PropertyEnums.VendorProperty.Email;
        case "EmpRecordNumber":
          return PropertyEnums.VendorProperty.EmpRecordNumber;
        case "FAXNumber":
          return PropertyEnums.VendorProperty.FAXNumber;
        case "FederalEIN":
          return PropertyEnums.VendorProperty.FederalEIN;
        case "FlagsformDelivery":
          return PropertyEnums.VendorProperty.FlagsformDelivery;
        case "GLAccountNumber":
          return PropertyEnums.VendorProperty.GLAccountNumber;
        case "Guid":
          return PropertyEnums.VendorProperty.Guid;
        case "ID":
          return PropertyEnums.VendorProperty.ID;
        case "IsInactive":
          return PropertyEnums.VendorProperty.IsInactive;
        case "LastInvoiceAmount":
          return PropertyEnums.VendorProperty.LastInvoiceAmount;
        case "LastInvoiceDate":
          return PropertyEnums.VendorProperty.LastInvoiceDate;
        case "LastPaymentAmount":
          return PropertyEnums.VendorProperty.LastPaymentAmount;
        case "LastPaymentDate":
          return PropertyEnums.VendorProperty.LastPaymentDate;
        case "LastSavedAt":
          return PropertyEnums.VendorProperty.LastSavedAt;
        case "Notes":
          return PropertyEnums.VendorProperty.Notes;
        case "OurAccountWithThem":
          return PropertyEnums.VendorProperty.OurAccountWithThem;
        case "POAddressType":
          return PropertyEnums.VendorProperty.POAddressType;
        case "PaymentsAddressType":
          return PropertyEnums.VendorProperty.PaymentsAddressType;
        case "PhoneNumber":
          return PropertyEnums.VendorProperty.PhoneNumber;
        case "PhoneNumber2":
          return PropertyEnums.VendorProperty.PhoneNumber2;
        case "RecordNumber":
          return PropertyEnums.VendorProperty.RecordNumber;
        case "ReplaceItemIDFormOpt":
          return PropertyEnums.VendorProperty.ReplaceItemIDFormOpt;
        case "ShipVia":
          return PropertyEnums.VendorProperty.ShipVia;
        case "ShipmentsAddressType":
          return PropertyEnums.VendorProperty.ShipmentsAddressType;
        case "Typeof1099":
          return PropertyEnums.VendorProperty.Typeof1099;
        case "UseBillPay":
          return PropertyEnums.VendorProperty.UseBillPay;
        case "UsePaymentDefaults":
          return PropertyEnums.VendorProperty.UsePaymentDefaults;
        case "UseStandardTerms":
          return PropertyEnums.VendorProperty.UseStandardTerms;
        case "VendorSince":
          return PropertyEnums.VendorProperty.VendorSince;
        case "VendorType":
          return PropertyEnums.VendorProperty.VendorType;
        case "WebAddress":
          return PropertyEnums.VendorProperty.WebAddress;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    /// <summary>
    /// Gets the full list of keys for this business object.
    /// </summary>
    /// <summary>
    /// True when the due day of the terms is a day of the next month rather than a number of
    /// days after the transaction (the terms' "day is actual").
    /// </summary>
    public bool IsDueOnDayOfNextMonth
    {
        get { return Terms != null && Terms.DayIsActual; }
        set
        {
        PaymentTermsData terms = Terms == null ? new PaymentTermsData() : (PaymentTermsData)Terms.Clone();
        terms.DayIsActual = value;
        Terms = terms;
        }
    }

    /// <summary>The vendor's balance as of the day: the net of its transactions dated up to then.</summary>
    public decimal CalculateForwardBalanceAsOf(DateTime asOf)
    {
      return LedgerBalances.CustomerVendor('P', RecordNumber, asOf);
    }

    // The five custom fields, one slot each of CustomFields.
    public string CustomField1 { get { return GetCustomField(0); } set { SetCustomField(0, value); } }
    public string CustomField2 { get { return GetCustomField(1); } set { SetCustomField(1, value); } }
    public string CustomField3 { get { return GetCustomField(2); } set { SetCustomField(2, value); } }
    public string CustomField4 { get { return GetCustomField(3); } set { SetCustomField(3, value); } }
    public string CustomField5 { get { return GetCustomField(4); } set { SetCustomField(4, value); } }

    private string GetCustomField(int slot)
    {
      string[] fields = CustomFields;
      return fields == null || slot >= fields.Length ? String.Empty : fields[slot];
    }

    private void SetCustomField(int slot, string value)
    {
      string[] fields = (string[])CustomFields.Clone();
      fields[slot] = value;
      CustomFields = fields;
    }

    public override List<KeyInfoBase> GetKeys()
    {
      List<KeyInfoBase> retVal = new List<KeyInfoBase>();

      retVal.Add(new KeyInfo<bool, String>(IsInactive, ID));
      retVal.Add(new KeyInfo<Int32>(RecordNumber));
      retVal.Add(new KeyInfo<String>(ID));
      retVal.Add(new KeyInfo<Guid>(Guid));

      List<KeyInfoBase> keys = base.GetKeys();
      if (keys != null)
      {
        retVal.AddRange(keys);
      }
      return retVal;
    }

    public static void DeleteVendor(String id)
    {
      VendorDLO.Instance.Delete(new KeyInfo<String>(id));
    }

    public override void Load(String id)
    {
      base.Load(new KeyInfo<String>(id));
      PostPropertySet(String.Empty, null);
    }

    public static Boolean DoesVendorExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), VendorDLO.Instance);
    }

    public static void DeleteVendor(Int32 recordNumber)
    {
      VendorDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
    }

    public void Load(Int32 recordNumber)
    {
      base.Load(new KeyInfo<Int32>(recordNumber));
      PostPropertySet(String.Empty, null);
    }

    public static Boolean DoesVendorExist(Int32 recordNumber)
    {
      return DoesEntityExist(new KeyInfo<Int32>(recordNumber), VendorDLO.Instance);
    }

    public static void DeleteVendor(Guid guid)
    {
      VendorDLO.Instance.Delete(new KeyInfo<Guid>(guid));
    }

    public override void Load(Guid guid)
    {
      base.Load(new KeyInfo<Guid>(guid));
      PostPropertySet(String.Empty, null);
    }

    public static Boolean DoesVendorExist(Guid guid)
    {
      return DoesEntityExist(new KeyInfo<Guid>(guid), VendorDLO.Instance);
    }

    #region events for when the db is updated
    private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
    {
      KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);

      switch (e.Type)
      {
        case AMNotificationType.AMInsert:
          OnStaticSavedEvent(typeof(Vendor), true, key, e.Data.Status);
          break;

        case AMNotificationType.AMUpdate:
          OnStaticSavedEvent(typeof(Vendor), false, key, e.Data.Status);
          break;

        case AMNotificationType.AMDelete:
          OnStaticDeletedEvent(typeof(Vendor), key, e.Data.Status);
          break;
      }
    }

    protected override void OnSaved(BatchSequence sequence)
    {
      base.OnSaved(sequence);

      AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
      EventDispatcher.Instance.TransmitAMNotification(typeof(Vendor), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
    }

    protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
    {
      base.OnDeleted(key, sequence);
      EventDispatcher.Instance.TransmitAMNotification(typeof(Vendor), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
    }

    /// <summary>
    /// This event is fired when something creates or updates a Vendor.
    /// </summary>
    public static event SavedEventHandler VendorSaved
    {
      add
      {
        AddStaticSavedEventHandler(value, typeof(Vendor));
        RegisterForLegacyEvents();
      }
      remove
      {
        RemoveStaticSavedEventHandler(value, typeof(Vendor));
        UnregisterFromLegacyEvents();
      }
    }

    /// <summary>
    /// This event is fired when something deletes a Vendor.
    /// </summary>
    public static event DeletedEventHandler VendorDeleted
    {
      add
      {
        AddStaticDeletedEventHandler(value, typeof(Vendor));
        RegisterForLegacyEvents();
      }
      remove
      {
        RemoveStaticDeletedEventHandler(value, typeof(Vendor));
        UnregisterFromLegacyEvents();
      }
    }

    private static void RegisterForLegacyEvents()
    {
      if (s_registeredForLegacyEvents == false)
      {
        EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Vendor));
        s_registeredForLegacyEvents = true;
      }
    }

    private static void UnregisterFromLegacyEvents()
    {
      // The dispatcher registration is dropped only once both event lists are empty.
      if (HasStaticSavedEventHandler(typeof(Vendor)) == false && HasStaticDeletedEventHandler(typeof(Vendor)) == false)
      {
        EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Vendor));
        s_registeredForLegacyEvents = false;
      }
    }
    #endregion
  
    #region Hand logic

    #region IIDCreatable

    public int MaxIDLength
    {
      get
      {
        // IDs for this record type are limited to 20 characters.
        return 20;
      }
    }

    /// <summary>
    /// Check for a valid ID field.
    /// </summary>
    /// <param name="problemList">The validation problem list.</param>
    /// <returns>True if there were NO errors; False if there were errors.</returns>
    public virtual bool ValidateID(ValidationProblemList problemList)
    {
      Helpers.CheckForNullReference(problemList, "problemList");

      if (ID == null || ID.Length == 0)
      {
        var problem = new ValidationProblemInvalidID(this);
        problem.Priority = 0;
        problemList.Add(problem);
      }
      else
      {
        System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(ID, ID_VALIDATE_PATTERN);
        // Any hit of the pattern is an invalid character in the ID.
        if (match != System.Text.RegularExpressions.Match.Empty)
        {
          ValidationProblemInvalidID problem = new ValidationProblemInvalidID(match.Value[0], this);
          problem.Priority = 0;
          problemList.Add(problem);
        }
      }

      return problemList.HadNoErrors;
    }
    #endregion

    /// <summary>
    /// A vendor needs a valid ID.
    /// </summary>
    protected override bool ValidateBusinessRules(ValidationProblemList problemList)
    {
      bool valid = base.ValidateBusinessRules(problemList);
      if (valid)
      {
        valid = ValidateID(problemList);
      }
      return valid;
    }

    /// <summary>
    /// The default cash account (record number) from which this vendor is paid.
    /// </summary>
    public int CashAccountNumber
    {
      get { return DefaultCashAccount; }
      set { DefaultCashAccount = value; }
    }

    /// <summary>
    /// Whether payments to this vendor use the payment defaults of the payables settings.
    /// </summary>
    public bool UsingPaymentDefaults
    {
      get { return UsePaymentDefaults; }
      set { UsePaymentDefaults = value; }
    }

    /// <summary>
    /// Whether forms go to this vendor by e-mail (a bit of FlagsformDelivery).
    /// </summary>
    public bool FormDeliveryEmail
    {
      get { return (MyDHO.FlagsformDelivery & (uint)FormDelivery.enFormDeliveryEmail) != 0; }
      set
      {
        if (FormDeliveryEmail != value)
        {
          PrePropertySet("FormDeliveryEmail", FormDeliveryEmail, value);
          try
          {
            FlagsformDelivery = value ? (FlagsformDelivery | (uint)FormDelivery.enFormDeliveryEmail) : (FlagsformDelivery & ~(uint)FormDelivery.enFormDeliveryEmail);
          }
          finally
          {
            PostPropertySet("FormDeliveryEmail", value);
          }
        }
      }
    }

    /// <summary>
    /// Whether the purchase rep is copied on e-mailed forms (a bit of FlagsformDelivery).
    /// </summary>
    public bool CCPurchaseRep
    {
      get { return (MyDHO.FlagsformDelivery & (uint)FormDelivery.enFormDeliveryCCPurchRep) != 0; }
      set
      {
        if (CCPurchaseRep != value)
        {
          PrePropertySet("CCPurchaseRep", CCPurchaseRep, value);
          try
          {
            FlagsformDelivery = value ? (FlagsformDelivery | (uint)FormDelivery.enFormDeliveryCCPurchRep) : (FlagsformDelivery & ~(uint)FormDelivery.enFormDeliveryCCPurchRep);
          }
          finally
          {
            PostPropertySet("CCPurchaseRep", value);
          }
        }
      }
    }

    /// <summary>
    /// Whether forms to this vendor print the part number in place of the item ID.
    /// </summary>
    public bool ReplaceItemIDWithPartNumber
    {
      get { return MyDHO.ReplaceItemIDFormOpt == ItemIDReplacement.PartNumber; }
      set
      {
        if (ReplaceItemIDWithPartNumber != value)
        {
          PrePropertySet("ReplaceItemIDWithPartNumber", ReplaceItemIDWithPartNumber, value);
          try
          {
            ReplaceItemIDFormOpt = value ? ItemIDReplacement.PartNumber : ItemIDReplacement.ItemID;
          }
          finally
          {
            PostPropertySet("ReplaceItemIDWithPartNumber", value);
          }
        }
      }
    }

    /// <summary>
    /// Whether forms to this vendor print the UPC/SKU in place of the item ID.
    /// </summary>
    public bool ReplaceItemIDWithUpcSku
    {
      get { return MyDHO.ReplaceItemIDFormOpt == ItemIDReplacement.UpcSku; }
      set
      {
        if (ReplaceItemIDWithUpcSku != value)
        {
          PrePropertySet("ReplaceItemIDWithUpcSku", ReplaceItemIDWithUpcSku, value);
          try
          {
            ReplaceItemIDFormOpt = value ? ItemIDReplacement.UpcSku : ItemIDReplacement.ItemID;
          }
          finally
          {
            PostPropertySet("ReplaceItemIDWithUpcSku", value);
          }
        }
      }
    }

    #endregion
}
}
