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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(InventoryItemDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(InventoryItemFactory))]
  public partial class InventoryItem : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>>
  {
    private static bool s_registeredForLegacyEvents = false;

    #region Constructors
    public InventoryItem()
    {
    }

    public InventoryItem(KeyInfoBase key)
      : base(key)
    {
    }

    public InventoryItem(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public InventoryItem(InventoryItemDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public InventoryItem(ITracksChanges parent, string parentPropertyName, InventoryItemDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected InventoryItemDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as InventoryItemDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return InventoryItemDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new InventoryItemDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new InventoryItem(DHO.Key);
    }

    #region Properties

    public string Category
    {
      [DebuggerStepThrough]
      get { return MyDHO.Category; }
      set
      {
        if (Category != value)
        {
          PrePropertySet("Category", Category, value);
          try
          {
            MyDHO.Category = value;
          }
          finally
          {
            PostPropertySet("Category", value);
          }
        }
      }
    }

    public int COGSAcctRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.COGSAcctRecordNumber; }
      set
      {
        if (COGSAcctRecordNumber != value)
        {
          PrePropertySet("COGSAcctRecordNumber", COGSAcctRecordNumber, value);
          try
          {
            MyDHO.COGSAcctRecordNumber = value;
          }
          finally
          {
            PostPropertySet("COGSAcctRecordNumber", value);
          }
        }
      }
    }

    public int CostMethod
    {
      [DebuggerStepThrough]
      get { return MyDHO.CostMethod; }
      set
      {
        if (CostMethod != value)
        {
          PrePropertySet("CostMethod", CostMethod, value);
          try
          {
            MyDHO.CostMethod = value;
          }
          finally
          {
            PostPropertySet("CostMethod", value);
          }
        }
      }
    }

    public string[] CustomField
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomField; }
      set
      {
        if (!Equals(CustomField, value))
        {
          PrePropertySet("CustomField", CustomField, value);
          try
          {
            MyDHO.CustomField = value;
          }
          finally
          {
            PostPropertySet("CustomField", value);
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

    public bool HasCommission
    {
      [DebuggerStepThrough]
      get { return MyDHO.HasCommission; }
      set
      {
        if (HasCommission != value)
        {
          PrePropertySet("HasCommission", HasCommission, value);
          try
          {
            MyDHO.HasCommission = value;
          }
          finally
          {
            PostPropertySet("HasCommission", value);
          }
        }
      }
    }

    public int InvAcctRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.InvAcctRecordNumber; }
      set
      {
        if (InvAcctRecordNumber != value)
        {
          PrePropertySet("InvAcctRecordNumber", InvAcctRecordNumber, value);
          try
          {
            MyDHO.InvAcctRecordNumber = value;
          }
          finally
          {
            PostPropertySet("InvAcctRecordNumber", value);
          }
        }
      }
    }

    public InventoryItemType Class
    {
      [DebuggerStepThrough]
      get { return MyDHO.Class; }
      set
      {
        if (!Equals(Class, value))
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

    public decimal LaborCost
    {
      [DebuggerStepThrough]
      get { return MyDHO.LaborCost; }
      set
      {
        if (LaborCost != value)
        {
          PrePropertySet("LaborCost", LaborCost, value);
          try
          {
            MyDHO.LaborCost = value;
          }
          finally
          {
            PostPropertySet("LaborCost", value);
          }
        }
      }
    }

    public string Location
    {
      [DebuggerStepThrough]
      get { return MyDHO.Location; }
      set
      {
        if (Location != value)
        {
          PrePropertySet("Location", Location, value);
          try
          {
            MyDHO.Location = value;
          }
          finally
          {
            PostPropertySet("Location", value);
          }
        }
      }
    }

    public string MasterItemID
    {
      [DebuggerStepThrough]
      get { return MyDHO.MasterItemID; }
      set
      {
        if (MasterItemID != value)
        {
          PrePropertySet("MasterItemID", MasterItemID, value);
          try
          {
            MyDHO.MasterItemID = value;
          }
          finally
          {
            PostPropertySet("MasterItemID", value);
          }
        }
      }
    }

    public string Note
    {
      [DebuggerStepThrough]
      get { return MyDHO.Note; }
      set
      {
        if (Note != value)
        {
          PrePropertySet("Note", Note, value);
          try
          {
            MyDHO.Note = value;
          }
          finally
          {
            PostPropertySet("Note", value);
          }
        }
      }
    }

    public decimal OrderQuantity
    {
      [DebuggerStepThrough]
      get { return MyDHO.OrderQuantity; }
      set
      {
        if (OrderQuantity != value)
        {
          PrePropertySet("OrderQuantity", OrderQuantity, value);
          try
          {
            MyDHO.OrderQuantity = value;
          }
          finally
          {
            PostPropertySet("OrderQuantity", value);
          }
        }
      }
    }

    public string PartNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.PartNumber; }
      set
      {
        if (PartNumber != value)
        {
          PrePropertySet("PartNumber", PartNumber, value);
          try
          {
            MyDHO.PartNumber = value;
          }
          finally
          {
            PostPropertySet("PartNumber", value);
          }
        }
      }
    }

    public bool PrintComponents
    {
      [DebuggerStepThrough]
      get { return MyDHO.PrintComponents; }
      set
      {
        if (PrintComponents != value)
        {
          PrePropertySet("PrintComponents", PrintComponents, value);
          try
          {
            MyDHO.PrintComponents = value;
          }
          finally
          {
            PostPropertySet("PrintComponents", value);
          }
        }
      }
    }

    public string PurchaseDescription
    {
      [DebuggerStepThrough]
      get { return MyDHO.PurchaseDescription; }
      set
      {
        if (PurchaseDescription != value)
        {
          PrePropertySet("PurchaseDescription", PurchaseDescription, value);
          try
          {
            MyDHO.PurchaseDescription = value;
          }
          finally
          {
            PostPropertySet("PurchaseDescription", value);
          }
        }
      }
    }

    public decimal ReorderPoint
    {
      [DebuggerStepThrough]
      get { return MyDHO.ReorderPoint; }
      set
      {
        if (ReorderPoint != value)
        {
          PrePropertySet("ReorderPoint", ReorderPoint, value);
          try
          {
            MyDHO.ReorderPoint = value;
          }
          finally
          {
            PostPropertySet("ReorderPoint", value);
          }
        }
      }
    }

    public int SaleAcctRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.SaleAcctRecordNumber; }
      set
      {
        if (SaleAcctRecordNumber != value)
        {
          PrePropertySet("SaleAcctRecordNumber", SaleAcctRecordNumber, value);
          try
          {
            MyDHO.SaleAcctRecordNumber = value;
          }
          finally
          {
            PostPropertySet("SaleAcctRecordNumber", value);
          }
        }
      }
    }

    public string SalesDescription
    {
      [DebuggerStepThrough]
      get { return MyDHO.SalesDescription; }
      set
      {
        if (SalesDescription != value)
        {
          PrePropertySet("SalesDescription", SalesDescription, value);
          try
          {
            MyDHO.SalesDescription = value;
          }
          finally
          {
            PostPropertySet("SalesDescription", value);
          }
        }
      }
    }

    public string StockingUM
    {
      [DebuggerStepThrough]
      get { return MyDHO.StockingUM; }
      set
      {
        if (StockingUM != value)
        {
          PrePropertySet("StockingUM", StockingUM, value);
          try
          {
            MyDHO.StockingUM = value;
          }
          finally
          {
            PostPropertySet("StockingUM", value);
          }
        }
      }
    }

    public uint TaxFlag
    {
      [DebuggerStepThrough]
      get { return MyDHO.TaxFlag; }
      set
      {
        if (TaxFlag != value)
        {
          PrePropertySet("TaxFlag", TaxFlag, value);
          try
          {
            MyDHO.TaxFlag = value;
          }
          finally
          {
            PostPropertySet("TaxFlag", value);
          }
        }
      }
    }

    public string UPC_SKU
    {
      [DebuggerStepThrough]
      get { return MyDHO.UPC_SKU; }
      set
      {
        if (UPC_SKU != value)
        {
          PrePropertySet("UPC_SKU", UPC_SKU, value);
          try
          {
            MyDHO.UPC_SKU = value;
          }
          finally
          {
            PostPropertySet("UPC_SKU", value);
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

    public decimal Weight
    {
      [DebuggerStepThrough]
      get { return MyDHO.Weight; }
      set
      {
        if (Weight != value)
        {
          PrePropertySet("Weight", Weight, value);
          try
          {
            MyDHO.Weight = value;
          }
          finally
          {
            PostPropertySet("Weight", value);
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

    public AttributeFieldData PrimaryFields
    {
      [DebuggerStepThrough]
      get { return MyDHO.PrimaryFields; }
      set
      {
        if (!Equals(PrimaryFields, value))
        {
          PrePropertySet("PrimaryFields", PrimaryFields, value);
          try
          {
            MyDHO.PrimaryFields = value;
          }
          finally
          {
            PostPropertySet("PrimaryFields", value);
          }
        }
      }
    }

    public AttributeFieldData SecondaryFields
    {
      [DebuggerStepThrough]
      get { return MyDHO.SecondaryFields; }
      set
      {
        if (!Equals(SecondaryFields, value))
        {
          PrePropertySet("SecondaryFields", SecondaryFields, value);
          try
          {
            MyDHO.SecondaryFields = value;
          }
          finally
          {
            PostPropertySet("SecondaryFields", value);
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
        case "COGSAcctRecordNumber":
          return PropertyEnums.InventoryItemProperty.COGSAcctRecordNumber;
        case "Category":
          return PropertyEnums.InventoryItemProperty.Category;
        case "Class":
          return PropertyEnums.InventoryItemProperty.Class;
        case "CostMethod":
          return PropertyEnums.InventoryItemProperty.CostMethod;
        case "DefaultForPurchasing":
          return PropertyEnums.InventoryItemProperty.DefaultForPurchasing;
        case "DefaultForSales":
          return PropertyEnums.InventoryItemProperty.DefaultForSales;
        case "Description":
          return PropertyEnums.InventoryItemProperty.Description;
        case "EmpRecordNumber":
          return PropertyEnums.InventoryItemProperty.EmpRecordNumber;
        case "Guid":
          return PropertyEnums.InventoryItemProperty.Guid;
        case "HasCommission":
          return PropertyEnums.InventoryItemProperty.HasCommission;
        case "ID":
          return PropertyEnums.InventoryItemProperty.ID;
        case "InvAcctRecordNumber":
          return PropertyEnums.InventoryItemProperty.InvAcctRecordNumber;
        case "IsInactive":
          return PropertyEnums.InventoryItemProperty.IsInactive;
        case "ItemUnused7":
          return PropertyEnums.InventoryItemProperty.ItemUnused7;
        case "ItemUnused8":
          return PropertyEnums.InventoryItemProperty.ItemUnused8;
        case "ItemsMaster":
          return PropertyEnums.InventoryItemProperty.ItemsMaster;
        case "LaborCost":
          return PropertyEnums.InventoryItemProperty.LaborCost;
        case "LastSavedAt":
          return PropertyEnums.InventoryItemProperty.LastSavedAt;
        case "Location":
          return PropertyEnums.InventoryItemProperty.Location;
        case "MasterItemID":
          return PropertyEnums.InventoryItemProperty.MasterItemID;
        case "Note":
          return PropertyEnums.InventoryItemProperty.Note;
        case "OrderQuantity":
          return PropertyEnums.InventoryItemProperty.OrderQuantity;
        case "PartNumber":
          return PropertyEnums.InventoryItemProperty.PartNumber;
        case "PrimaryAttribDescription":
          return PropertyEnums.InventoryItemProperty.PrimaryAttribDescription;
        case "PrimaryAttribID":
          return PropertyEnums.InventoryItemProperty.PrimaryAttribID;
        case "PrintComponents":
          return PropertyEnums.InventoryItemProperty.PrintComponents;
        case "PurchaseDescription":
          return PropertyEnums.InventoryItemProperty.PurchaseDescription;
        case "PurchasingUMGUID":
          return PropertyEnums.InventoryItemProperty.PurchasingUMGUID;
        case "PurchasingUpC_SCC":
          return PropertyEnums.InventoryItemProperty.PurchasingUpC_SCC;
        case "PurchasingWeight":
          return PropertyEnums.InventoryItemProperty.PurchasingWeight;
        case "QtyDiscGUID":
          return PropertyEnums.InventoryItemProperty.QtyDiscGUID;
        case "RecordNumber":
          return PropertyEnums.InventoryItemProperty.RecordNumber;
        case "ReorderPoint":
          return PropertyEnums.InventoryItemProperty.ReorderPoint;
        case "SaleAcctRecordNumber":
          return PropertyEnums.InventoryItemProperty.SaleAcctRecordNumber;
        case "SalesDescription":
          return PropertyEnums.InventoryItemProperty.SalesDescription;
        case "SalesUMGuid":
          return PropertyEnums.InventoryItemProperty.SalesUMGuid;
        case "SalesUPC_SCC":
          return PropertyEnums.InventoryItemProperty.SalesUPC_SCC;
        case "SalesWeight":
          return PropertyEnums.InventoryItemProperty.SalesWeight;
        case "SecondAttribDescription":
          return PropertyEnums.InventoryItemProperty.SecondAttribDescription;
        case "SecondAttribID":
          return PropertyEnums.InventoryItemProperty.SecondAttribID;
        case "StockingUM":
          return PropertyEnums.InventoryItemProperty.StockingUM;
        case "TaxFlag":
          return PropertyEnums.InventoryItemProperty.TaxFlag;
        case "UPC_SKU":
          return PropertyEnums.InventoryItemProperty.UPC_SKU;
        case "UseMultiPacks":
          return PropertyEnums.InventoryItemProperty.UseMultiPacks;
        case "VendorRecordNumber":
          return PropertyEnums.InventoryItemProperty.VendorRecordNumber;
        case "WarrantyPeriod":
          return PropertyEnums.InventoryItemProperty.WarrantyPeriod;
        case "WarrantySpan":
          return PropertyEnums.InventoryItemProperty.WarrantySpan;
        case "Weight":
          return PropertyEnums.InventoryItemProperty.Weight;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    /// <summary>
    /// Gets the full list of keys for this business object.
    /// </summary>
    /// <summary>The quantity on hand as of the day (the item's inventory ledger up to then).</summary>
    public decimal LookupQuantityOnHand(DateTime asOf)
    {
      return LedgerBalances.ItemQuantity(RecordNumber, asOf);
    }

    /// <summary>The value on hand as of the day (the item's inventory ledger up to then).</summary>
    /// <summary>
    /// The quantity that can be sold as of the day: on hand less what open sales orders hold,
    /// plus what open purchase orders bring when those are counted.
    /// </summary>
    public decimal CalculateQuantityAvailable(DateTime asOf, bool includePurchaseOrders)
    {
      decimal available = LookupQuantityOnHand(asOf) - LedgerBalances.ItemOnOpenOrders(RecordNumber, (int)JournalType.SalesOrders, asOf);
      if (includePurchaseOrders)
      {
        available += LedgerBalances.ItemOnOpenOrders(RecordNumber, (int)JournalType.PurchaseOrders, asOf);
      }
      return available;
    }

    /// <summary>True for an item tracked by serial number.</summary>
    public bool IsSerializedType
    {
      get { return Class == InventoryItemType.SerializedStockItem || Class == InventoryItemType.SerializedAssembly; }
    }

    public decimal LookupBalanceAsOfDate(DateTime asOf)
    {
      return LedgerBalances.ItemValue(RecordNumber, asOf);
    }

    public override List<KeyInfoBase> GetKeys()
    {
      List<KeyInfoBase> retVal = new List<KeyInfoBase>();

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

    public static void DeleteInventoryItem(String id)
    {
      InventoryItemDLO.Instance.Delete(new KeyInfo<String>(id));
    }

    public override void Load(String id)
    {
      base.Load(new KeyInfo<String>(id));
      PostPropertySet(String.Empty, null);
    }

    public static Boolean DoesInventoryItemExist(String id)
    {
      return DoesEntityExist(new KeyInfo<String>(id), InventoryItemDLO.Instance);
    }

    public static void DeleteInventoryItem(Int32 recordNumber)
    {
      InventoryItemDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
    }

    public void Load(Int32 recordNumber)
    {
      base.Load(new KeyInfo<Int32>(recordNumber));
      PostPropertySet(String.Empty, null);
    }

    public static Boolean DoesInventoryItemExist(Int32 recordNumber)
    {
      return DoesEntityExist(new KeyInfo<Int32>(recordNumber), InventoryItemDLO.Instance);
    }

    public static void DeleteInventoryItem(Guid guid)
    {
      InventoryItemDLO.Instance.Delete(new KeyInfo<Guid>(guid));
    }

    public override void Load(Guid guid)
    {
      base.Load(new KeyInfo<Guid>(guid));
      PostPropertySet(String.Empty, null);
    }

    public static Boolean DoesInventoryItemExist(Guid guid)
    {
      return DoesEntityExist(new KeyInfo<Guid>(guid), InventoryItemDLO.Instance);
    }

    #region events for when the db is updated
    private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
    {
      KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);

      switch (e.Type)
      {
        case AMNotificationType.AMInsert:
          OnStaticSavedEvent(typeof(InventoryItem), true, key, e.Data.Status);
          break;

        case AMNotificationType.AMUpdate:
          OnStaticSavedEvent(typeof(InventoryItem), false, key, e.Data.Status);
          break;

        case AMNotificationType.AMDelete:
          OnStaticDeletedEvent(typeof(InventoryItem), key, e.Data.Status);
          break;
      }
    }

    protected override void OnSaved(BatchSequence sequence)
    {
      base.OnSaved(sequence);

      AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
      EventDispatcher.Instance.TransmitAMNotification(typeof(InventoryItem), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
    }

    protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
    {
      base.OnDeleted(key, sequence);
      EventDispatcher.Instance.TransmitAMNotification(typeof(InventoryItem), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
    }

    /// <summary>
    /// This event is fired when something creates or updates a InventoryItem.
    /// </summary>
    public static event SavedEventHandler InventoryItemSaved
    {
      add
      {
        AddStaticSavedEventHandler(value, typeof(InventoryItem));
        RegisterForLegacyEvents();
      }
      remove
      {
        RemoveStaticSavedEventHandler(value, typeof(InventoryItem));
        UnregisterFromLegacyEvents();
      }
    }

    /// <summary>
    /// This event is fired when something deletes a InventoryItem.
    /// </summary>
    public static event DeletedEventHandler InventoryItemDeleted
    {
      add
      {
        AddStaticDeletedEventHandler(value, typeof(InventoryItem));
        RegisterForLegacyEvents();
      }
      remove
      {
        RemoveStaticDeletedEventHandler(value, typeof(InventoryItem));
        UnregisterFromLegacyEvents();
      }
    }

    private static void RegisterForLegacyEvents()
    {
      if (s_registeredForLegacyEvents == false)
      {
        EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(InventoryItem));
        s_registeredForLegacyEvents = true;
      }
    }

    private static void UnregisterFromLegacyEvents()
    {
      // The dispatcher registration is dropped only once both event lists are empty.
      if (HasStaticSavedEventHandler(typeof(InventoryItem)) == false && HasStaticDeletedEventHandler(typeof(InventoryItem)) == false)
      {
        EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(InventoryItem));
        s_registeredForLegacyEvents = false;
      }
    }
    #endregion
  
    #region Hand logic
    /// <summary>
    /// The item's ten sales price levels.
    /// </summary>
    public InventoryPriceLevelData[] PriceLevels
    {
      [DebuggerStepThrough]
      get { return MyDHO.PriceLevels; }
      set
      {
        if (!Equals(PriceLevels, value))
        {
          PrePropertySet("PriceLevels", PriceLevels, value);
          try
          {
            MyDHO.PriceLevels = value;
          }
          finally
          {
            PostPropertySet("PriceLevels", value);
          }
        }
      }
    }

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
    /// Item classes that hold stock: they carry an inventory account and a cost of goods sold
    /// account besides the sales account.
    /// </summary>
    private bool IsStockClass
    {
      get
      {
        switch (Class)
        {
          case InventoryItemType.StockItem:
          case InventoryItemType.Assembly:
          case InventoryItemType.MasterStockItem:
          case InventoryItemType.SubStockItem:
          case InventoryItemType.SerializedStockItem:
          case InventoryItemType.SerializedAssembly:
            return true;
          default:
            return false;
        }
      }
    }

    /// <summary>
    /// Checks the accounts the item class needs (each must exist and be active) and the sales tax
    /// type (an index into the receivables defaults' sales types).
    /// </summary>
    protected override bool ValidateBusinessRules(ValidationProblemList problemList)
    {
      bool valid = base.ValidateBusinessRules(problemList) && ValidateID(problemList);
      if (!valid)
      {
        return false;
      }

      // A description-only item posts nothing, so it needs no account and no tax type.
      if (Class == InventoryItemType.DescOnly)
      {
        return problemList.HadNoErrors;
      }

      string itemClass = Class.ToString();

      if (!IsActiveAccount(SaleAcctRecordNumber))
      {
        problemList.Add(new ValidationProblemInventoryItem(this, itemClass, ValidationProblemInventoryItem.InventoryItemValidationType.SalesAcct_InvalidAccount));
      }

      if (IsStockClass)
      {
        if (!IsActiveAccount(InvAcctRecordNumber))
        {
          problemList.Add(new ValidationProblemInventoryItem(this, itemClass, ValidationProblemInventoryItem.InventoryItemValidationType.InventoryAcct_InvalidAccount));
        }

        if (!IsActiveAccount(COGSAcctRecordNumber))
        {
          problemList.Add(new ValidationProblemInventoryItem(this, itemClass, ValidationProblemInventoryItem.InventoryItemValidationType.COGS_InvalidAccount));
        }
      }

      if (TaxFlag >= (uint)ARDefaults.Instance.SalesType.Length)
      {
        problemList.Add(new ValidationProblemInventoryItem(this, itemClass, ValidationProblemInventoryItem.InventoryItemValidationType.InvalidSalesTaxType));
      }

      return problemList.HadNoErrors;
    }

    /// <summary>
    /// True when a general ledger account with this record number exists and is not inactive.
    /// </summary>
    private static bool IsActiveAccount(int recordNumber)
    {
      if (recordNumber <= 0 || !Account.DoesAccountExist(recordNumber))
      {
        return false;
      }

      Account account = new Account();
      account.Load(recordNumber);
      return !account.IsInactive;
    }
    #endregion
}
}
