/*
 * Maps inventory items between the "LineItem" table and InventoryItemDHO objects, as a singleton
 * MaintenanceDLO whose overrides supply the table, column lists, parameter lists and key handling,
 * and it supports only column group 0 for reads and updates. Reads pair SelectFieldsForGroup,
 * which lists the columns, with FillDHOFromReader, which consumes them by position. Inserts and
 * updates add parameters in the order the column text expects, and GetWhereClause with
 * AddUpdateWhereParametersForDHO ties each update to a GUID and a LastUpdateCounter value.
 * LookupKeyColumnNames fixes key column order, and both ValidateKeyLengths and GetKeyFromReader
 * depend on it. The remaining public methods run their own scalar queries for row counts,
 * quantities, balances and serial-number checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using PP = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Filter = Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Handles retrieving InventoryItemDHOs from the data store.
    /// </summary>
    public class InventoryItemDLO : MaintenanceDLO
    {
        #region Class Members
        #region Private
        /// <summary>
        /// SyncRoot used by Instance() method
        /// </summary>
        private static object s_syncRoot = new object();

        /// <summary>
        /// Instance of this DLO.
        /// </summary>
        private static volatile InventoryItemDLO s_DLO;

        /// <summary>
        /// Constant for id field length.
        /// </summary>
        private const uint LENGTH_ITEM_ID = 20;

        #endregion // Private
        
        #endregion // Class Members


        #region Constructors
        /// <summary>
        /// Protected constructor 
        /// </summary>
        protected InventoryItemDLO()
            : base()
        {
        }
        #endregion // Constructors
        

        #region Database mapping properties / methods

        /// <summary>
        /// Gets name of primary table this DLO uses.
        /// </summary>
        public override string TableName
        {
            // The table name is also appended, without quoting, to the COUNT query in RowCount, so
            // changing it changes that query as well.
            get { return "LineItem"; }
        }

        /// <summary>
        /// Gets names of revision column in this DLO.
        /// </summary>
        public override string RevisionColumnNames
        {
            // LastUpdateCounter acts as the concurrency counter: inserts write the DHO revision
            // plus one, updates send the loaded revision and let the SET text add one, and the
            // WHERE text from GetWhereClause requires the stored value to equal what was sent.
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// Gets name of column that is the inactive indicator in this DLO.
        /// </summary>
        protected override string InactiveColumnName
        {
            // The same column is read back by FillDHOFromReader through GetBooleanByte and is
            // written as a Byte parameter by both the insert and the update builders.
            get { return "ItemIsInactive"; }
        }

        /// <summary>
        /// Create an entity DHO of the appropriate type for the DLO.
        /// </summary>
        /// <returns>The newly created DHO, null if none could be created.</returns>
        public override EntityDHO CreateDHO()
        {
            // Each call returns a new, empty InventoryItemDHO. Every override in this class
            // hard-casts its DHO argument to InventoryItemDHO, so passing any other DHO type
            // raises InvalidCastException at that cast.
            return new InventoryItemDHO();
        }

        /// <summary>
        /// Returns DB column name for a PropertyEnum.
        /// </summary>
        /// <param name="value">A System.Enum.</param>
        /// <returns>A DB column name.</returns>
        public override string ColumnNameFromEnum(System.Enum value)
        {
            // Stays null when the value has no case below, so an unmapped property gives null
            // instead of an exception. AppendValueParameter behaves differently and throws for the
            // same input.
            string result = null;

            // Every case returns the enum member's name unchanged except Guid, whose column is
            // spelled "GUID". The custom-field, price-level, sales-history and numbered attribute
            // columns have no enum case here.
            switch ((PP.InventoryItemProperty)value)
            {
               case PP.InventoryItemProperty.Category:
                    result = "Category";
                    break;
               case PP.InventoryItemProperty.COGSAcctRecordNumber:
                    result = "COGSAcctRecordNumber";
                    break;
               case PP.InventoryItemProperty.CostMethod:
                    result = "CostMethod";
                    break;
               case PP.InventoryItemProperty.DefaultForPurchasing:
                    result = "DefaultForPurchasing";
                    break;
               case PP.InventoryItemProperty.DefaultForSales:
                    result = "DefaultForSales";
                    break;
               case PP.InventoryItemProperty.EmpRecordNumber:
                    result = "EmpRecordNumber";
                    break;
               case PP.InventoryItemProperty.Guid:
                    result = "GUID";
                    break;
               case PP.InventoryItemProperty.HasCommission:
                    result = "HasCommission";
                    break;
               case PP.InventoryItemProperty.InvAcctRecordNumber:
                    result = "InvAcctRecordNumber";
                    break;
               case PP.InventoryItemProperty.ItemClass:
                    result = "ItemClass";
                    break;
               case PP.InventoryItemProperty.ItemDescription:
                    result = "ItemDescription";
                    break;
               case PP.InventoryItemProperty.ItemID:
                    result = "ItemID";
                    break;
               case PP.InventoryItemProperty.ItemIsInactive:
                    result = "ItemIsInactive";
                    break;
               case PP.InventoryItemProperty.ItemRecordNumber:
                    result = "ItemRecordNumber";
                    break;
               case PP.InventoryItemProperty.ItemsMaster:
                    result = "ItemsMaster";
                    break;
               case PP.InventoryItemProperty.ItemUnused7:
                    result = "ItemUnused7";
                    break;
               case PP.InventoryItemProperty.ItemUnused8:
                    result = "ItemUnused8";
                    break;
               case PP.InventoryItemProperty.LaborCost:
                    result = "LaborCost";
                    break;
               case PP.InventoryItemProperty.Location:
                    result = "Location";
                    break;
               case PP.InventoryItemProperty.MasterItemID:
                    result = "MasterItemID";
                    break;
               case PP.InventoryItemProperty.Note:
                    result = "Note";
                    break;
               case PP.InventoryItemProperty.OrderQty:
                    result = "OrderQty";
                    break;
               case PP.InventoryItemProperty.PartNumber:
                    result = "PartNumber";
                    break;
               case PP.InventoryItemProperty.PrimaryAttribName:
                    result = "PrimaryAttribName";
                    break;
               case PP.InventoryItemProperty.PrintComponents:
                    result = "PrintComponents";
                    break;
               case PP.InventoryItemProperty.PurchaseDescription:
                    result = "PurchaseDescription";
                    break;
               case PP.InventoryItemProperty.PurchasingUMGUID:
                    result = "PurchasingUMGUID";
                    break;
               case PP.InventoryItemProperty.PurchasingUPC_SCC:
                    result = "PurchasingUPC_SCC";
                    break;
               case PP.InventoryItemProperty.PurchasingWeight:
                    result = "PurchasingWeight";
                    break;
               case PP.InventoryItemProperty.QtyDiscGUID:
                    result = "QtyDiscGUID";
                    break;
               case PP.InventoryItemProperty.ReorderPoint:
                    result = "ReorderPoint";
                    break;
               // The revision enum maps straight to the counter column. On the property side the
               // same column is reached through the name "Revision" in ColumnNameFromProperty.
               case PP.InventoryItemProperty.LastUpdateCounter:
                    result = "LastUpdateCounter";
                    break;
               case PP.InventoryItemProperty.SaleAcctRecordNumber:
                    result = "SaleAcctRecordNumber";
                    break;
               case PP.InventoryItemProperty.SalesDescription:
                    result = "SalesDescription";
                    break;
               case PP.InventoryItemProperty.SalesUMGUID:
                    result = "SalesUMGUID";
                    break;
               case PP.InventoryItemProperty.SalesUPC_SCC:
                    result = "SalesUPC_SCC";
                    break;
               case PP.InventoryItemProperty.SalesWeight:
                    result = "SalesWeight";
                    break;
               case PP.InventoryItemProperty.SecondaryAttribName:
                    result = "SecondaryAttribName";
                    break;
               case PP.InventoryItemProperty.SSPrimaryAttribDesc:
                    result = "SSPrimaryAttribDesc";
                    break;
               case PP.InventoryItemProperty.SSPrimaryAttribID:
                    result = "SSPrimaryAttribID";
                    break;
               case PP.InventoryItemProperty.SSSecondAttribDesc:
                    result = "SSSecondAttribDesc";
                    break;
               case PP.InventoryItemProperty.SSSecondAttribID:
                    result = "SSSecondAttribID";
                    break;
               case PP.InventoryItemProperty.StockingUM:
                    result = "StockingUM";
                    break;
               case PP.InventoryItemProperty.TaxFlag:
                    result = "TaxFlag";
                    break;
               case PP.InventoryItemProperty.UPC_SKU:
                    result = "UPC_SKU";
                    break;
               case PP.InventoryItemProperty.UseMultiPacks:
                    result = "UseMultiPacks";
                    break;
               case PP.InventoryItemProperty.VendorRecordNumber:
                    result = "VendorRecordNumber";
                    break;
               case PP.InventoryItemProperty.WarrantyPeriod:
                    result = "WarrantyPeriod";
                    break;
               case PP.InventoryItemProperty.WarrantySpan:
                    result = "WarrantySpan";
                    break;
               case PP.InventoryItemProperty.Weight:
                    result = "Weight";
                    break;
               case PP.InventoryItemProperty.LastSavedAt:
                    result = "LastSavedAt";
                    break;
           }

            return result;
        }

        /// <summary>
        /// Returns DB column name for a dho property. This method will only
        /// provide mapping for public properties of a dho.
        /// </summary>
        /// <param name="propertyName">The DHO property name.</param>
        /// <returns>The DB column name.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Unlike ColumnNameFromEnum, the keys here are DHO property names, so several differ
            // from their columns: "Class" gives "ItemClass", "Description" gives
            // "ItemDescription", "ID" gives "ItemID", "RecordNumber" gives "ItemRecordNumber" and
            // "Revision" gives "LastUpdateCounter". Any name without a case, including the
            // array-backed properties such as CustomField, PriceLevels and SalesAmount, returns
            // null.
            string result = null;
            // A string switch compares with ordinal, case-sensitive equality, so the mixed
            // spellings "PurchasingUpC_SCC" and "SalesUMGuid" must be matched exactly. For
            // example, "PurchasingUPC_SCC" returns null here even though it is the column's own
            // name.
            switch (propertyName)
            {
               case "Category":
                    result = "Category";
                    break;
               case "COGSAcctRecordNumber":
                    result = "COGSAcctRecordNumber";
                    break;
               case "CostMethod":
                    result = "CostMethod";
                    break;
               case "DefaultForPurchasing":
                    result = "DefaultForPurchasing";
                    break;
               case "DefaultForSales":
                    result = "DefaultForSales";
                    break;
               case "EmpRecordNumber":
                    result = "EmpRecordNumber";
                    break;
               // The upper-case "GUID" is the column name used in the select list, the WHERE text
               // and the Guid key columns.
               case "Guid":
                    result = "GUID";
                    break;
               case "HasCommission":
                    result = "HasCommission";
                    break;
               case "InvAcctRecordNumber":
                    result = "InvAcctRecordNumber";
                    break;
               case "Class":
                    result = "ItemClass";
                    break;
               case "Description":
                    result = "ItemDescription";
                    break;
               // Values of the ID property are capped at LENGTH_ITEM_ID characters by
               // ValidateKeyLengths whenever they appear in a key.
               case "ID":
                    result = "ItemID";
                    break;
               case "IsInactive":
                    result = "ItemIsInactive";
                    break;
               case "RecordNumber":
                    result = "ItemRecordNumber";
                    break;
               case "ItemsMaster":
                    result = "ItemsMaster";
                    break;
               case "ItemUnused7":
                    result = "ItemUnused7";
                    break;
               case "ItemUnused8":
                    result = "ItemUnused8";
                    break;
               case "LaborCost":
                    result = "LaborCost";
                    break;
               case "Location":
                    result = "Location";
                    break;
               case "MasterItemID":
                    result = "MasterItemID";
                    break;
               case "Note":
                    result = "Note";
                    break;
               case "OrderQuantity":
                    result = "OrderQty";
                    break;
               case "PartNumber":
                    result = "PartNumber";
                    break;
               // Nested members are addressed with an underscore: "PrimaryFields_Name" is the Name
               // of the PrimaryFields object, stored in "PrimaryAttribName".
               // "SecondaryFields_Name" below follows the same pattern.
               case "PrimaryFields_Name":
                    result = "PrimaryAttribName";
                    break;
               case "PrintComponents":
                    result = "PrintComponents";
                    break;
               case "PurchaseDescription":
                    result = "PurchaseDescription";
                    break;
               case "PurchasingUMGUID":
                    result = "PurchasingUMGUID";
                    break;
               case "PurchasingUpC_SCC":
                    result = "PurchasingUPC_SCC";
                    break;
               case "PurchasingWeight":
                    result = "PurchasingWeight";
                    break;
               case "QtyDiscGUID":
                    result = "QtyDiscGUID";
                    break;
               case "ReorderPoint":
                    result = "ReorderPoint";
                    break;
               case "Revision":
                    result = "LastUpdateCounter";
                    break;
               case "SaleAcctRecordNumber":
                    result = "SaleAcctRecordNumber";
                    break;
               case "SalesDescription":
                    result = "SalesDescription";
                    break;
               case "SalesUMGuid":
                    result = "SalesUMGUID";
                    break;
               case "SalesUPC_SCC":
                    result = "SalesUPC_SCC";
                    break;
               case "SalesWeight":
                    result = "SalesWeight";
                    break;
               case "SecondaryFields_Name":
                    result = "SecondaryAttribName";
                    break;
               // The single-selection attribute properties map to the "SS"-prefixed columns, so
               // "PrimaryAttribID" gives "SSPrimaryAttribID". The numbered PrimaryAttribID1 to
               // PrimaryAttribID20 columns have no property name here.
               case "PrimaryAttribDescription":
                    result = "SSPrimaryAttribDesc";
                    break;
               case "PrimaryAttribID":
                    result = "SSPrimaryAttribID";
                    break;
               case "SecondAttribDescription":
                    result = "SSSecondAttribDesc";
                    break;
               case "SecondAttribID":
                    result = "SSSecondAttribID";
                    break;
               case "StockingUM":
                    result = "StockingUM";
                    break;
               case "TaxFlag":
                    result = "TaxFlag";
                    break;
               case "UPC_SKU":
                    result = "UPC_SKU";
                    break;
               case "UseMultiPacks":
                    result = "UseMultiPacks";
                    break;
               case "VendorRecordNumber":
                    result = "VendorRecordNumber";
                    break;
               case "WarrantyPeriod":
                    result = "WarrantyPeriod";
                    break;
               case "WarrantySpan":
                    result = "WarrantySpan";
                    break;
               case "Weight":
                    result = "Weight";
                    break;
               case "LastSavedAt":
                    result = "LastSavedAt";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Appends a ?-parameter for a value described by the specified PropertySortOrder.
        /// </summary>
        /// <param name="command">The DB command.</param>
        /// <param name="parameterName">The DB parameter name.</param>
        /// <param name="sortOrder">A PropertySortOrder.</param>
        /// <param name="dho">A dho with the property value.</param>
        /// <returns>The newly appended parameter.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Builds one parameter holding the DHO's current value of the property chosen by
            // sortOrder. Its DbType, and its size or precision, match how the same column is bound
            // elsewhere in this class.
            InventoryItemDHO objDHO = (InventoryItemDHO)dho;
            IDbDataParameter param = command.CreateParameter();

            // Only single-valued properties have cases. Any other enum value reaches the default
            // branch and throws InvalidCastException with "Unknown property given.".
            switch ((PP.InventoryItemProperty)sortOrder.Property)
            {
               // String sizes are fixed per column. Size is 20 here and for ItemID, MasterItemID,
               // PartNumber, StockingUM, the UPC/SCC fields and the attribute names and SS
               // descriptions. ItemDescription is 30, Location 10, Note 250, the sales and
               // purchase descriptions 160, and the SS attribute IDs 4. ItemID's 20 equals
               // LENGTH_ITEM_ID.
               case PP.InventoryItemProperty.Category:
                  param.Value = objDHO.Category;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.COGSAcctRecordNumber:
                  param.Value = objDHO.COGSAcctRecordNumber;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.CostMethod:
                  param.Value = objDHO.CostMethod;
                  param.DbType = DbType.Int32;
                  break;
               // Boolean flags are bound as DbType.Byte, matching the byte columns that
               // FillDHOFromReader turns back into bool with GetBooleanByte. HasCommission,
               // ItemIsInactive, PrintComponents and UseMultiPacks below are handled the same way.
               case PP.InventoryItemProperty.DefaultForPurchasing:
                  param.Value = objDHO.DefaultForPurchasing;
                  param.DbType = DbType.Byte;
                  break;
               case PP.InventoryItemProperty.DefaultForSales:
                  param.Value = objDHO.DefaultForSales;
                  param.DbType = DbType.Byte;
                  break;
               case PP.InventoryItemProperty.EmpRecordNumber:
                  param.Value = objDHO.EmpRecordNumber;
                  param.DbType = DbType.UInt32;
                  break;
               // GUID columns are bound as the 16-byte array from Guid.ToByteArray with Size 16.
               // PurchasingUMGUID, QtyDiscGUID and SalesUMGUID below use the same conversion.
               case PP.InventoryItemProperty.Guid:
                  param.Value = objDHO.Guid.ToByteArray();
                  param.DbType = DbType.Binary;
                  param.Size = 16;
                  break;
               case PP.InventoryItemProperty.HasCommission:
                  param.Value = objDHO.HasCommission;
                  param.DbType = DbType.Byte;
                  break;
               case PP.InventoryItemProperty.InvAcctRecordNumber:
                  param.Value = objDHO.InvAcctRecordNumber;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.ItemClass:
                  param.Value = objDHO.Class;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.ItemDescription:
                  param.Value = objDHO.Description;
                  param.DbType = DbType.String;
                  param.Size = 30;
                  break;
               case PP.InventoryItemProperty.ItemID:
                  param.Value = objDHO.ID;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.ItemIsInactive:
                  param.Value = objDHO.IsInactive;
                  param.DbType = DbType.Byte;
                  break;
               // RecordNumber is an int on the DHO and is read with GetInt32 in FillDHOFromReader,
               // so it is bound as signed Int32. The other record-number columns here use UInt32.
               case PP.InventoryItemProperty.ItemRecordNumber:
                  param.Value = objDHO.RecordNumber;
                  param.DbType = DbType.Int32;
                  break;
               case PP.InventoryItemProperty.ItemsMaster:
                  param.Value = objDHO.ItemsMaster;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.ItemUnused7:
                  param.Value = objDHO.ItemUnused7;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.ItemUnused8:
                  param.Value = objDHO.ItemUnused8;
                  param.DbType = DbType.UInt32;
                  break;
               // Decimal columns use precision 39 and scale 19, which leaves 20 digits before the
               // decimal point. The insert and update builders set the same pair on every decimal
               // parameter.
               case PP.InventoryItemProperty.LaborCost:
                  param.Value = objDHO.LaborCost;
                  param.DbType = DbType.Decimal;
                  param.Precision = 39;
                  param.Scale = 19;
                  break;
               case PP.InventoryItemProperty.Location:
                  param.Value = objDHO.Location;
                  param.DbType = DbType.String;
                  param.Size = 10;
                  break;
               case PP.InventoryItemProperty.MasterItemID:
                  param.Value = objDHO.MasterItemID;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.Note:
                  param.Value = objDHO.Note;
                  param.DbType = DbType.String;
                  param.Size = 250;
                  break;
               case PP.InventoryItemProperty.OrderQty:
                  param.Value = objDHO.OrderQuantity;
                  param.DbType = DbType.Decimal;
                  param.Precision = 39;
                  param.Scale = 19;
                  break;
               case PP.InventoryItemProperty.PartNumber:
                  param.Value = objDHO.PartNumber;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               // Reads Name from the nested PrimaryFields object. SecondaryAttribName below reads
               // SecondaryFields.Name the same way.
               case PP.InventoryItemProperty.PrimaryAttribName:
                  param.Value = objDHO.PrimaryFields.Name;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.PrintComponents:
                  param.Value = objDHO.PrintComponents;
                  param.DbType = DbType.Byte;
                  break;
               case PP.InventoryItemProperty.PurchaseDescription:
                  param.Value = objDHO.PurchaseDescription;
                  param.DbType = DbType.String;
                  param.Size = 160;
                  break;
               case PP.InventoryItemProperty.PurchasingUMGUID:
                  param.Value = objDHO.PurchasingUMGUID.ToByteArray();
                  param.DbType = DbType.Binary;
                  param.Size = 16;
                  break;
               case PP.InventoryItemProperty.PurchasingUPC_SCC:
                  param.Value = objDHO.PurchasingUpC_SCC;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.PurchasingWeight:
                  param.Value = objDHO.PurchasingWeight;
                  param.DbType = DbType.Decimal;
                  param.Precision = 39;
                  param.Scale = 19;
                  break;
               case PP.InventoryItemProperty.QtyDiscGUID:
                  param.Value = objDHO.QtyDiscGUID.ToByteArray();
                  param.DbType = DbType.Binary;
                  param.Size = 16;
                  break;
               case PP.InventoryItemProperty.ReorderPoint:
                  param.Value = objDHO.ReorderPoint;
                  param.DbType = DbType.Decimal;
                  param.Precision = 39;
                  param.Scale = 19;
                  break;
               // Binds the DHO's Revision property, the name ColumnNameFromProperty maps to
               // "LastUpdateCounter". FillDHOFromReader stores this column in
               // MyRevision.RevisionNumber.
               case PP.InventoryItemProperty.LastUpdateCounter:
                  param.Value = objDHO.Revision;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.SaleAcctRecordNumber:
                  param.Value = objDHO.SaleAcctRecordNumber;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.SalesDescription:
                  param.Value = objDHO.SalesDescription;
                  param.DbType = DbType.String;
                  param.Size = 160;
                  break;
               case PP.InventoryItemProperty.SalesUMGUID:
                  param.Value = objDHO.SalesUMGuid.ToByteArray();
                  param.DbType = DbType.Binary;
                  param.Size = 16;
                  break;
               case PP.InventoryItemProperty.SalesUPC_SCC:
                  param.Value = objDHO.SalesUPC_SCC;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.SalesWeight:
                  param.Value = objDHO.SalesWeight;
                  param.DbType = DbType.Decimal;
                  param.Precision = 39;
                  param.Scale = 19;
                  break;
               case PP.InventoryItemProperty.SecondaryAttribName:
                  param.Value = objDHO.SecondaryFields.Name;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.SSPrimaryAttribDesc:
                  param.Value = objDHO.PrimaryAttribDescription;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.SSPrimaryAttribID:
                  param.Value = objDHO.PrimaryAttribID;
                  param.DbType = DbType.String;
                  param.Size = 4;
                  break;
               case PP.InventoryItemProperty.SSSecondAttribDesc:
                  param.Value = objDHO.SecondAttribDescription;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.SSSecondAttribID:
                  param.Value = objDHO.SecondAttribID;
                  param.DbType = DbType.String;
                  param.Size = 4;
                  break;
               case PP.InventoryItemProperty.StockingUM:
                  param.Value = objDHO.StockingUM;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               // TaxFlag is the only UInt16 value in this switch. This matches GetUInt16 in
               // FillDHOFromReader and the ushort cast in the insert and update builders.
               case PP.InventoryItemProperty.TaxFlag:
                  param.Value = objDHO.TaxFlag;
                  param.DbType = DbType.UInt16;
                  break;
               case PP.InventoryItemProperty.UPC_SKU:
                  param.Value = objDHO.UPC_SKU;
                  param.DbType = DbType.String;
                  param.Size = 20;
                  break;
               case PP.InventoryItemProperty.UseMultiPacks:
                  param.Value = objDHO.UseMultiPacks;
                  param.DbType = DbType.Byte;
                  break;
               case PP.InventoryItemProperty.VendorRecordNumber:
                  param.Value = objDHO.VendorRecordNumber;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.WarrantyPeriod:
                  param.Value = objDHO.WarrantyPeriod;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.WarrantySpan:
                  param.Value = objDHO.WarrantySpan;
                  param.DbType = DbType.UInt32;
                  break;
               case PP.InventoryItemProperty.Weight:
                  param.Value = objDHO.Weight;
                  param.DbType = DbType.Decimal;
                  param.Precision = 39;
                  param.Scale = 19;
                  break;
               // Bound as DateTime with no size, and read back with GetDateTime.
               case PP.InventoryItemProperty.LastSavedAt:
                  param.Value = objDHO.LastSavedAt;
                  param.DbType = DbType.DateTime;
                  break;
               default:
                  throw (new System.InvalidCastException("Unknown property given."));
            }

            // The name is set and the parameter added only after the switch succeeds, so a throw
            // from the default branch leaves command.Parameters unchanged. The caller gets back
            // the same object that was added.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Returns an array of key column names for a given key type.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Key column names.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // Chooses key columns by the key's runtime generic type. The array order decides which
            // KeyValue index feeds which column, and ValidateKeyLengths and GetKeyFromReader both
            // rely on that order.
            string[] result = null;

            // For the five-part key the order is ItemID, ItemsMaster, ItemIsInactive, ItemClass,
            // ItemRecordNumber. GetKeyFromReader reads the same values from reader columns 0 to 4,
            // so the two must change together.
            if (key is KeyInfo<string, uint, bool, InventoryItemType, int>)
            {
                result = new string[] { "ItemID", "ItemsMaster", "ItemIsInactive", "ItemClass", "ItemRecordNumber" };
            }
            else
            {
                // Single-value keys: an int key selects by ItemRecordNumber, a Guid key by GUID,
                // and a string key by ItemID.
                if (key is KeyInfo<int>)
                {
                    result = new string[] { "ItemRecordNumber" };
                }
                else if (key is KeyInfo<Guid>)
                {
                    result = new string[] { "GUID" };
                }
                else if (key is KeyInfo<string>)
                {
                    result = new string[] { "ItemID" };
                }
                else
                {
                    // Any other key type is logged and rejected with ArgumentException.
                    // ValidateKeyLengths calls this method first, so an unsupported key fails
                    // validation with this exception instead of returning false.
                    Log.Error(LogFile.LogCategory.Default, "Bad key type given for InventoryItem");
                    throw new ArgumentException("Unknown key type", "key");
                }
            }

            return result;
        }

        /// <summary>
        /// Performs validation on the key given to make sure that the values
        /// don't exceed the string lengths available in the database.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>boolean</returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            // Starts true, so a key with no ItemID column, such as an int or Guid key, passes
            // without any check.
            bool result = true;

            // Reuses the key column lookup so that index i in keyColumnNames lines up with
            // key.KeyValue(i). ItemID is at index 0 for both the five-part key and the string key.
            string[] keyColumnNames = LookupKeyColumnNames(key);
            for (int i = 0; i < keyColumnNames.Length; i++)
            {
                string thisColumnName = keyColumnNames[i];
                // Only ItemID is length-checked, against LENGTH_ITEM_ID: a 20-character ID gives
                // 20 <= 20 and passes, while a 21-character ID fails. The value is taken with 'as
                // string', so a non-string or null value at that index throws
                // NullReferenceException on Length.
                if (thisColumnName == "ItemID")
                {
                    result = ((key.KeyValue(i) as string).Length <= LENGTH_ITEM_ID);
                }
            
                // Stops at the first failing column. Only ItemID can set the result to false, so
                // the loop ends immediately after a too-long ID.
                if (!result)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets the key of the DHO from the DB.
        /// </summary>
        /// <param name="reader">Open reader from which to read the data.</param>
        /// <param name="keyInfoType">Key type.</param>
        /// <returns>Key from record</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            // Only the five-part key is built here. Every other key type goes to
            // base.GetKeyFromReader.
            KeyInfoBase result = null;
            if (keyInfoType is KeyInfo<string, uint, bool, InventoryItemType, int>)
            {
                // Reads columns 0 to 4 in the order LookupKeyColumnNames returns them, so the
                // reader must have the key columns first and in that order.
                string itemId = GetString(reader, 0);
                uint itemsMaster = GetUInt32(reader, 1);
                // ItemIsInactive is stored as a byte and becomes bool through GetBooleanByte.
                // ItemClass is read as UInt32 and cast to InventoryItemType; a C# enum cast
                // accepts any number, including one with no named member.
                bool itemIsInactive = GetBooleanByte(reader, 2);
                InventoryItemType itemClass = (InventoryItemType)GetUInt32(reader, 3);
                int itemRecordNumber = GetInt32(reader, 4);
                result = new KeyInfo<string, uint, bool, InventoryItemType, int>(itemId, itemsMaster, itemIsInactive, itemClass, itemRecordNumber);
            }
            else
            {
                result = base.GetKeyFromReader(reader, keyInfoType);
            }

            return result;
        }

        /// <summary>
        /// Performs tasks after a command is executed but before the command
        /// is unprepared and returned to the pool.
        /// </summary>
        /// <param name="operation">The operation being performed.</param>
        /// <param name="dho">The operating DHO.</param>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="dbOperation">Operation context.</param>
        /// <param name="command">The executed command, if applicable.</param>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // Base handling runs first. The record-number copy below only reads the executed
            // command afterwards.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            // Updates and other operations leave the DHO untouched. For inserts,
            // ":ItemRecordNumber", which AddInsertCommandParametersForDHO adds with Direction
            // Output, carries the record number back.
            if (operation == DbOperationType.Insert)
            {
                InventoryItemDHO physicalNumberDHO = (InventoryItemDHO)dho;

                // If this is an add, handle the case where the database sets the ItemRecordNumber
                if (groupNumber == 0 && physicalNumberDHO.IsAdded)
                {
                    // Takes the parameter at index 0. ":ItemRecordNumber" is the first parameter
                    // this class adds on insert, ahead of the values. Convert.ToInt32 turns the
                    // returned value into the int RecordNumber. An entry that is not an
                    // IDbDataParameter leaves RecordNumber unchanged.
                    IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
                    if (param != null)
                    {
                        physicalNumberDHO.RecordNumber = Convert.ToInt32(param.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the columns of the DHO.
        /// </summary>
        /// <param name="groupNumber">Group number of the columns in this query.</param>
        /// <param name="record">Open record from which to read the data.</param>
        /// <param name="baseDHO">The DataHierarchyObject to fill in.</param>
        /// <param name="currentColumn">First column within the group to read from.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn, so every read
            // below starts where the base stopped. This is why each read uses currentColumn++
            // instead of a fixed index.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            InventoryItemDHO dho = (InventoryItemDHO)baseDHO;
            // Group 0 is the only group here. Any other number throws ApplicationException, as it
            // also does in SelectFieldsForGroup and GetUpdateColumnsForGroup.
            if (groupNumber == 0)
            {
                // Reads the 310 columns that SelectFieldsForGroup lists for group 0, one per
                // currentColumn++, in the same order. Adding, removing or reordering a column in
                // only one of the two places shifts every later read onto the wrong column.
                dho.Category = GetString(record, currentColumn++);
                // Record-number columns are read as UInt32 and cast to int for the DHO. The insert
                // and update builders cast them back to uint.
                dho.COGSAcctRecordNumber = (int)GetUInt32(record, currentColumn++);
                dho.CostMethod = GetInt32(record, currentColumn++);
                // CustomField1 to CustomField5 fill indexes 0 to 4 of CustomField. The insert and
                // update builders use the 1-based column number minus one for the same mapping.
                for (int CustomFields = 0; CustomFields < 5; CustomFields++)
                {
                    dho.CustomField[CustomFields] = GetString(record, currentColumn++);
                }
                dho.DefaultForPurchasing = GetBooleanByte(record, currentColumn++);
                dho.DefaultForSales = GetBooleanByte(record, currentColumn++);
                dho.EmpRecordNumber = (int)GetUInt32(record, currentColumn++);
                dho.Guid = GetGuid(record, currentColumn++);
                dho.HasCommission = GetBooleanByte(record, currentColumn++);
                dho.InvAcctRecordNumber = (int)GetUInt32(record, currentColumn++);
                // Class goes from uint to int and then to the enum, the reverse of the (uint)(int)
                // cast used when inserting.
                dho.Class = (InventoryItemType)((int)GetUInt32(record, currentColumn++));
                dho.Description = GetString(record, currentColumn++);
                dho.ID = GetString(record, currentColumn++);
                dho.IsInactive = GetBooleanByte(record, currentColumn++);
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.ItemsMaster = GetUInt32(record, currentColumn++);
                dho.ItemUnused7 = GetUInt32(record, currentColumn++);
                dho.ItemUnused8 = GetUInt32(record, currentColumn++);
                dho.LaborCost = GetDecimal(record, currentColumn++);
                dho.Location = GetString(record, currentColumn++);
                dho.MasterItemID = GetString(record, currentColumn++);
                dho.Note = GetString(record, currentColumn++);
                dho.OrderQuantity = GetDecimal(record, currentColumn++);
                dho.PartNumber = GetString(record, currentColumn++);
                // Each of the 10 price levels takes nine consecutive columns, from ItemDontUse6n
                // to ItemDontUse7n. Level n therefore starts 28 + 9*(n-1) columns past the base
                // columns; level 3, for example, starts at column 46.
                for (int PriceLevels = 0; PriceLevels < 10; PriceLevels++)
                {
                    dho.PriceLevels[PriceLevels].Name = GetString(record, currentColumn++);
                    // The four code fields are read as UInt16 and stored as short. The insert and
                    // update builders cast them back to ushort.
                    dho.PriceLevels[PriceLevels].Level = (short)GetUInt16(record, currentColumn++);
                    dho.PriceLevels[PriceLevels].InvCalculationBase = (short)GetUInt16(record, currentColumn++);
                    dho.PriceLevels[PriceLevels].Operation = (short)GetUInt16(record, currentColumn++);
                    dho.PriceLevels[PriceLevels].Rounding = (short)GetUInt16(record, currentColumn++);
                    // The property names do not follow the column names: SalesPriceNAdjValue feeds
                    // IncDecimalValue, SalesPriceNRndNo feeds RoundToCent, PriceLevelNAmount feeds
                    // UnitPrice and ItemDontUse7N feeds CalculationBase. Earlier,
                    // SalesPriceNCalcBase fed InvCalculationBase.
                    dho.PriceLevels[PriceLevels].IncDecimalValue = GetDecimal(record, currentColumn++);
                    dho.PriceLevels[PriceLevels].RoundToCent = GetDecimal(record, currentColumn++);
                    dho.PriceLevels[PriceLevels].UnitPrice = GetDecimal(record, currentColumn++);
                    dho.PriceLevels[PriceLevels].CalculationBase = GetDecimal(record, currentColumn++);
                }
                // The name column comes before its 20 IDs and 20 descriptions.
                // PrimaryAttribID1..20 fill PrimaryFields.ID[0..19], then PrimaryAttribDesc1..20
                // fill PrimaryFields.Description[0..19].
                dho.PrimaryFields.Name = GetString(record, currentColumn++);
                for (int PrimaryFields = 0; PrimaryFields < 20; PrimaryFields++)
                {
                    dho.PrimaryFields.ID[PrimaryFields] = GetString(record, currentColumn++);
                }
                for (int PrimaryFields2 = 0; PrimaryFields2 < 20; PrimaryFields2++)
                {
                    dho.PrimaryFields.Description[PrimaryFields2] = GetString(record, currentColumn++);
                }
                dho.PrintComponents = GetBooleanByte(record, currentColumn++);
                dho.PurchaseDescription = GetString(record, currentColumn++);
                dho.PurchasingUMGUID = GetGuid(record, currentColumn++);
                dho.PurchasingUpC_SCC = GetString(record, currentColumn++);
                dho.PurchasingWeight = GetDecimal(record, currentColumn++);
                dho.QtyDiscGUID = GetGuid(record, currentColumn++);
                dho.ReorderPoint = GetDecimal(record, currentColumn++);
                // The counter is stored in MyRevision.RevisionNumber. Both the update builder and
                // AddUpdateWhereParametersForDHO later send this value for the concurrency match.
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                dho.SaleAcctRecordNumber = (int)GetUInt32(record, currentColumn++);
                // SalesAmt1..42 fill SalesAmount[0..41]. SalesDescription sits between this block
                // and the SalesQty1..42 block, matching its position in the select list.
                for (int SalesAmount = 0; SalesAmount < 42; SalesAmount++)
                {
                    dho.SalesAmount[SalesAmount] = GetDecimal(record, currentColumn++);
                }
                dho.SalesDescription = GetString(record, currentColumn++);
                for (int SalesQuantity = 0; SalesQuantity < 42; SalesQuantity++)
                {
                    dho.SalesQuantity[SalesQuantity] = GetDecimal(record, currentColumn++);
                }
                dho.SalesUMGuid = GetGuid(record, currentColumn++);
                dho.SalesUPC_SCC = GetString(record, currentColumn++);
                dho.SalesWeight = GetDecimal(record, currentColumn++);
                // Same layout as the primary attributes: the name first, then SecondAttribID1..20,
                // then SecondAttribDesc1..20.
                dho.SecondaryFields.Name = GetString(record, currentColumn++);
                for (int SecondaryFields = 0; SecondaryFields < 20; SecondaryFields++)
                {
                    dho.SecondaryFields.ID[SecondaryFields] = GetString(record, currentColumn++);
                }
                for (int SecondaryFields2 = 0; SecondaryFields2 < 20; SecondaryFields2++)
                {
                    dho.SecondaryFields.Description[SecondaryFields2] = GetString(record, currentColumn++);
                }
                // The single-selection attribute columns are read description before ID, as the
                // select list orders them. Changing the order in only one place would swap the two
                // values.
                dho.PrimaryAttribDescription = GetString(record, currentColumn++);
                dho.PrimaryAttribID = GetString(record, currentColumn++);
                dho.SecondAttribDescription = GetString(record, currentColumn++);
                dho.SecondAttribID = GetString(record, currentColumn++);
                dho.StockingUM = GetString(record, currentColumn++);
                dho.TaxFlag = GetUInt16(record, currentColumn++);
                dho.UPC_SKU = GetString(record, currentColumn++);
                dho.UseMultiPacks = GetBooleanByte(record, currentColumn++);
                dho.VendorRecordNumber = (int)GetUInt32(record, currentColumn++);
                dho.WarrantyPeriod = GetUInt32(record, currentColumn++);
                dho.WarrantySpan = GetUInt32(record, currentColumn++);
                dho.Weight = GetDecimal(record, currentColumn++);
                dho.LastSavedAt = GetDateTime(record, currentColumn++);

                // Set after every property assignment, so the freshly loaded DHO ends in the
                // unchanged state whatever the setters above did.
                dho.IsUnchanged = true;
            }
            else
            {
                // Unsupported groups fail with a message that names the group and the runtime
                // type, for example "Group 1 is not supported by InventoryItemDLO.".
                throw (new System.ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }

        /// <summary>
        /// Returns a string with all of the fields and literals to select for a group.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <returns>The string with fields to select.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Starts from the base column list and adds a comma only when that list is non-empty,
            // so the result never begins with a stray comma. If the base returns null, += treats
            // it as an empty string.
            string result = base.SelectFieldsForGroup(groupNumber);

            if (result != null && result.Length != 0)
            {
                result += ", ";
            }

            // The quoted identifiers must stay in step with FillDHOFromReader, which reads them by
            // position. A group other than 0 throws before any text is returned.
            if (groupNumber == 0)
            {
                // All identifiers are double-quoted, so they are matched with the case written
                // here. ItemRecordNumber is selected but is absent from the SET list built by
                // GetUpdateColumnsForGroup, so updates never change it.
                result += "\"Category\", \"COGSAcctRecordNumber\", \"CostMethod\", " +
                          "\"CustomField1\", \"CustomField2\", \"CustomField3\", \"CustomField4\", \"CustomField5\", " +
                          "\"DefaultForPurchasing\", \"DefaultForSales\", \"EmpRecordNumber\", \"GUID\", \"HasCommission\", " +
                          "\"InvAcctRecordNumber\", \"ItemClass\", \"ItemDescription\", \"ItemID\", \"ItemIsInactive\", \"ItemRecordNumber\", " +
                          "\"ItemsMaster\", \"ItemUnused7\", \"ItemUnused8\", \"LaborCost\", \"Location\", \"MasterItemID\", \"Note\", \"OrderQty\", \"PartNumber\", " +
                          "\"ItemDontUse61\", \"nPriceLevel1\",\"SalesPrice1CalcBase\",\"SalesPrice1OpCode\",\"SalesPrice1Rnd\",\"SalesPrice1AdjValue\",\"SalesPrice1RndNo\",\"PriceLevel1Amount\",\"ItemDontUse71\", " + 
                          "\"ItemDontUse62\", \"nPriceLevel2\",\"SalesPrice2CalcBase\",\"SalesPrice2OpCode\",\"SalesPrice2Rnd\",\"SalesPrice2AdjValue\",\"SalesPrice2RndNo\",\"PriceLevel2Amount\",\"ItemDontUse72\", " + 
                          "\"ItemDontUse63\", \"nPriceLevel3\",\"SalesPrice3CalcBase\",\"SalesPrice3OpCode\",\"SalesPrice3Rnd\",\"SalesPrice3AdjValue\",\"SalesPrice3RndNo\",\"PriceLevel3Amount\",\"ItemDontUse73\", " + 
                          "\"ItemDontUse64\", \"nPriceLevel4\",\"SalesPrice4CalcBase\",\"SalesPrice4OpCode\",\"SalesPrice4Rnd\",\"SalesPrice4AdjValue\",\"SalesPrice4RndNo\",\"PriceLevel4Amount\",\"ItemDontUse74\", " +
                          "\"ItemDontUse65\", \"nPriceLevel5\",\"SalesPrice5CalcBase\",\"SalesPrice5OpCode\",\"SalesPrice5Rnd\",\"SalesPrice5AdjValue\",\"SalesPrice5RndNo\",\"PriceLevel5Amount\",\"ItemDontUse75\", " + 
                          "\"ItemDontUse66\", \"nPriceLevel6\",\"SalesPrice6CalcBase\",\"SalesPrice6OpCode\",\"SalesPrice6Rnd\",\"SalesPrice6AdjValue\",\"SalesPrice6RndNo\",\"PriceLevel6Amount\",\"ItemDontUse76\", " +
                          "\"ItemDontUse67\", \"nPriceLevel7\",\"SalesPrice7CalcBase\",\"SalesPrice7OpCode\",\"SalesPrice7Rnd\",\"SalesPrice7AdjValue\",\"SalesPrice7RndNo\",\"PriceLevel7Amount\",\"ItemDontUse77\", " +
                          "\"ItemDontUse68\", \"nPriceLevel8\",\"SalesPrice8CalcBase\",\"SalesPrice8OpCode\",\"SalesPrice8Rnd\",\"SalesPrice8AdjValue\",\"SalesPrice8RndNo\",\"PriceLevel8Amount\",\"ItemDontUse78\", " + 
                          "\"ItemDontUse69\", \"nPriceLevel9\",\"SalesPrice9CalcBase\",\"SalesPrice9OpCode\",\"SalesPrice9Rnd\",\"SalesPrice9AdjValue\",\"SalesPrice9RndNo\",\"PriceLevel9Amount\",\"ItemDontUse79\", " + 
                          "\"ItemDontUse610\", \"nPriceLevel10\",\"SalesPrice10CalcBase\",\"SalesPrice10OpCode\",\"SalesPrice10Rnd\",\"SalesPrice10AdjValue\",\"SalesPrice10RndNo\",\"PriceLevel10Amount\",\"ItemDontUse710\", " + 
                          "\"PrimaryAttribName\", " +
                          "\"PrimaryAttribID1\", \"PrimaryAttribID2\", \"PrimaryAttribID3\", \"PrimaryAttribID4\", \"PrimaryAttribID5\", \"PrimaryAttribID6\", \"PrimaryAttribID7\", \"PrimaryAttribID8\", \"PrimaryAttribID9\", \"PrimaryAttribID10\", " +
                          "\"PrimaryAttribID11\", \"PrimaryAttribID12\", \"PrimaryAttribID13\", \"PrimaryAttribID14\", \"PrimaryAttribID15\", \"PrimaryAttribID16\", \"PrimaryAttribID17\", \"PrimaryAttribID18\", \"PrimaryAttribID19\", \"PrimaryAttribID20\", " +
                          "\"PrimaryAttribDesc1\", \"PrimaryAttribDesc2\", \"PrimaryAttribDesc3\", \"PrimaryAttribDesc4\", \"PrimaryAttribDesc5\", \"PrimaryAttribDesc6\", \"PrimaryAttribDesc7\", \"PrimaryAttribDesc8\", \"PrimaryAttribDesc9\", \"PrimaryAttribDesc10\", " +
                          "\"PrimaryAttribDesc11\", \"PrimaryAttribDesc12\", \"PrimaryAttribDesc13\", \"PrimaryAttribDesc14\", \"PrimaryAttribDesc15\", \"PrimaryAttribDesc16\", \"PrimaryAttribDesc17\", \"PrimaryAttribDesc18\", \"PrimaryAttribDesc19\", \"PrimaryAttribDesc20\", " +
                          "\"PrintComponents\", \"PurchaseDescription\", \"PurchasingUMGUID\", \"PurchasingUPC_SCC\", \"PurchasingWeight\", \"QtyDiscGUID\", \"ReorderPoint\", \"LastUpdateCounter\", \"SaleAcctRecordNumber\", " +
                          "\"SalesAmt1\", \"SalesAmt2\", \"SalesAmt3\", \"SalesAmt4\", \"SalesAmt5\", \"SalesAmt6\", \"SalesAmt7\", \"SalesAmt8\", \"SalesAmt9\", \"SalesAmt10\", \"SalesAmt11\", \"SalesAmt12\", \"SalesAmt13\", \"SalesAmt14\", \"SalesAmt15\", \"SalesAmt16\", \"SalesAmt17\", \"SalesAmt18\", \"SalesAmt19\", \"SalesAmt20\", \"SalesAmt21\", \"SalesAmt22\", \"SalesAmt23\", \"SalesAmt24\", \"SalesAmt25\", \"SalesAmt26\", \"SalesAmt27\", \"SalesAmt28\", \"SalesAmt29\", \"SalesAmt30\", \"SalesAmt31\", \"SalesAmt32\", \"SalesAmt33\", \"SalesAmt34\", \"SalesAmt35\", \"SalesAmt36\", \"SalesAmt37\", \"SalesAmt38\", \"SalesAmt39\", \"SalesAmt40\", \"SalesAmt41\", \"SalesAmt42\", " +
                          "\"SalesDescription\", " +
                          "\"SalesQty1\", \"SalesQty2\", \"SalesQty3\", \"SalesQty4\", \"SalesQty5\", \"SalesQty6\", \"SalesQty7\", \"SalesQty8\", \"SalesQty9\", \"SalesQty10\", \"SalesQty11\", \"SalesQty12\", \"SalesQty13\", \"SalesQty14\", \"SalesQty15\", \"SalesQty16\", \"SalesQty17\", \"SalesQty18\", \"SalesQty19\", \"SalesQty20\", \"SalesQty21\", \"SalesQty22\", \"SalesQty23\", \"SalesQty24\", \"SalesQty25\", \"SalesQty26\", \"SalesQty27\", \"SalesQty28\", \"SalesQty29\", \"SalesQty30\", \"SalesQty31\", \"SalesQty32\", \"SalesQty33\", \"SalesQty34\", \"SalesQty35\", \"SalesQty36\", \"SalesQty37\", \"SalesQty38\", \"SalesQty39\", \"SalesQty40\", \"SalesQty41\", \"SalesQty42\", " +
                          "\"SalesUMGUID\", \"SalesUPC_SCC\", \"SalesWeight\", " +
                          "\"SecondaryAttribName\", \"SecondAttribID1\", \"SecondAttribID2\", \"SecondAttribID3\", \"SecondAttribID4\", \"SecondAttribID5\", \"SecondAttribID6\", \"SecondAttribID7\", \"SecondAttribID8\", \"SecondAttribID9\", \"SecondAttribID10\", \"SecondAttribID11\", \"SecondAttribID12\", \"SecondAttribID13\", \"SecondAttribID14\", \"SecondAttribID15\", \"SecondAttribID16\", \"SecondAttribID17\", \"SecondAttribID18\", \"SecondAttribID19\", \"SecondAttribID20\", " +
                          "\"SecondAttribDesc1\", \"SecondAttribDesc2\", \"SecondAttribDesc3\", \"SecondAttribDesc4\", \"SecondAttribDesc5\", \"SecondAttribDesc6\", \"SecondAttribDesc7\", \"SecondAttribDesc8\", \"SecondAttribDesc9\", \"SecondAttribDesc10\", \"SecondAttribDesc11\", \"SecondAttribDesc12\", \"SecondAttribDesc13\", \"SecondAttribDesc14\", \"SecondAttribDesc15\", \"SecondAttribDesc16\", \"SecondAttribDesc17\", \"SecondAttribDesc18\", \"SecondAttribDesc19\", \"SecondAttribDesc20\", " +
                          "\"SSPrimaryAttribDesc\", \"SSPrimaryAttribID\", \"SSSecondAttribDesc\", \"SSSecondAttribID\", \"StockingUM\", \"TaxFlag\", \"UPC_SKU\", \"UseMultiPacks\", \"VendorRecordNumber\", \"WarrantyPeriod\", \"WarrantySpan\", \"Weight\", \"LastSavedAt\"";
            }
            else
            {
                throw (new System.ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return result;
        }

        /// <summary>
        /// This method is used to add the available parameters in the specified
        /// DHO to the Insertcommand for the given group.  The command object is
        /// filled in with command parameters for the properties available to the
        /// group and values from the DHO.
        /// </summary>
        /// <param name="baseDHO">The DHO from which to take values.</param>
        /// <param name="command">The command to which parameters should be added.</param>
        /// <param name="dbOperation">The operation context</param>
        /// <param name="isReusingCmd">True if the command has been reused.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters come first. Each call below appends one more, so reordering the
            // calls changes which value lands in which position.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            InventoryItemDHO objDHOGroup0 = (InventoryItemDHO)baseDHO;

            // Seeded with 0 and marked Output. After the insert runs, PostExecuteCommand reads the
            // returned value from parameter index 0 and copies it to RecordNumber.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            // The values after the output parameter follow the same order as
            // AddUpdateCommandParametersForDHO, from ItemID through LastSavedAt. LastUpdateCounter
            // is the only value that differs.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemID", DbType.String, objDHOGroup0.ID);
            // GUID values use AddGuidParameter instead of AddParameter. This applies to GUID,
            // PurchasingUMGUID, SalesUMGUID and QtyDiscGUID.
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", objDHOGroup0.Guid);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemDescription", DbType.String, objDHOGroup0.Description);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemIsInactive", DbType.Byte, objDHOGroup0.IsInactive);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":UPC_SKU", DbType.String, objDHOGroup0.UPC_SKU);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemsMaster", DbType.UInt32, objDHOGroup0.ItemsMaster);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":MasterItemID", DbType.String, objDHOGroup0.MasterItemID);
            // The double cast takes the enum's int value and reinterprets it as uint for the
            // UInt32 column, the reverse of the conversion in FillDHOFromReader.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemClass", DbType.UInt32, (uint)(int)objDHOGroup0.Class);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SSSecondAttribID", DbType.String, objDHOGroup0.SecondAttribID);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":UseMultiPacks", DbType.Byte, objDHOGroup0.UseMultiPacks);
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":PurchasingUMGUID", objDHOGroup0.PurchasingUMGUID);
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":SalesUMGUID", objDHOGroup0.SalesUMGuid);
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":QtyDiscGUID", objDHOGroup0.QtyDiscGUID);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesDescription", DbType.String, objDHOGroup0.SalesDescription);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PurchaseDescription", DbType.String, objDHOGroup0.PurchaseDescription);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Category", DbType.String, objDHOGroup0.Category);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":StockingUM", DbType.String, objDHOGroup0.StockingUM);
            // SaleAcct, InvAcct, COGSAcct, Vendor and Emp record numbers are int on the DHO. Each
            // is cast to uint for its UInt32 column, mirroring the (int) casts used when reading.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SaleAcctRecordNumber", DbType.UInt32, (uint)objDHOGroup0.SaleAcctRecordNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":TaxFlag", DbType.UInt16, (ushort)objDHOGroup0.TaxFlag);
            // Parameter names use 1-based suffixes, :SalesAmt1 to :SalesAmt42, while the array is
            // 0-based, hence SalesAmount[i - 1]. The next loop does the same for :SalesQty1 to
            // :SalesQty42.
            for (int i = 1; i <= 42; i++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesAmt{0}", i), DbType.Decimal, objDHOGroup0.SalesAmount[i - 1]);
                param.Precision = 39;
                param.Scale = 19;
            }
            for (int ii = 1; ii <= 42; ii++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesQty{0}", ii), DbType.Decimal, objDHOGroup0.SalesQuantity[ii - 1]);
                param.Precision = 39;
                param.Scale = 19;
            }
            param = EntityDLO.AddParameter(command, isReusingCmd, ":InvAcctRecordNumber", DbType.UInt32, (uint)objDHOGroup0.InvAcctRecordNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":COGSAcctRecordNumber", DbType.UInt32, (uint)objDHOGroup0.COGSAcctRecordNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.UInt32, (uint)objDHOGroup0.VendorRecordNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PartNumber", DbType.String, objDHOGroup0.PartNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Location", DbType.String, objDHOGroup0.Location);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ReorderPoint", DbType.Decimal, objDHOGroup0.ReorderPoint);
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":OrderQty", DbType.Decimal, objDHOGroup0.OrderQuantity);
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Note", DbType.String, objDHOGroup0.Note);
            // Same 1-based naming over the 0-based CustomField array, so :CustomField1 carries
            // index 0.
            for(int CustomFields = 1; CustomFields <= 5; CustomFields++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":CustomField{0}", CustomFields), DbType.String, objDHOGroup0.CustomField[CustomFields-1]);
            }
            param = EntityDLO.AddParameter(command, isReusingCmd, ":CostMethod", DbType.Int32, objDHOGroup0.CostMethod);
            // Each level adds nine parameters in column-list order, with Name in :ItemDontUse6N
            // and CalculationBase in :ItemDontUse7N. For level 10 the names are :ItemDontUse610
            // and :ItemDontUse710.
            for (int PriceLevels = 1; PriceLevels <= 10; PriceLevels++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":ItemDontUse6{0}", PriceLevels), DbType.String, objDHOGroup0.PriceLevels[PriceLevels-1].Name);
                // The short code fields are cast to ushort for UInt16 parameters, undoing the
                // short casts made when reading.
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":nPriceLevel{0}", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].Level);
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}CalcBase", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].InvCalculationBase);
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}OpCode", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].Operation);
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}Rnd", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].Rounding);
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}AdjValue", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels-1].IncDecimalValue);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}RndNo", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels - 1].RoundToCent);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PriceLevel{0}Amount", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels-1].UnitPrice);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":ItemDontUse7{0}", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels-1].CalculationBase);
                param.Precision = 39;
                param.Scale = 19;
            }
            param = EntityDLO.AddParameter(command, isReusingCmd, ":HasCommission", DbType.Byte, objDHOGroup0.HasCommission);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PrintComponents", DbType.Byte, objDHOGroup0.PrintComponents);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LaborCost", DbType.Decimal, objDHOGroup0.LaborCost);
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Weight", DbType.Decimal, objDHOGroup0.Weight);
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)objDHOGroup0.EmpRecordNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PrimaryAttribName", DbType.String, objDHOGroup0.PrimaryFields.Name);
            for (int PrimaryFields = 1; PrimaryFields <= 20; PrimaryFields++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PrimaryAttribID{0}", PrimaryFields), DbType.String, objDHOGroup0.PrimaryFields.ID[PrimaryFields-1]);
            }
            for (int PrimaryFields2 = 1; PrimaryFields2 <= 20; PrimaryFields2++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PrimaryAttribDesc{0}", PrimaryFields2), DbType.String, objDHOGroup0.PrimaryFields.Description[PrimaryFields2-1]);
            }
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SecondaryAttribName", DbType.String, objDHOGroup0.SecondaryFields.Name);
            for (int SecondaryFields = 1; SecondaryFields <= 20; SecondaryFields++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SecondAttribID{0}", SecondaryFields), DbType.String, objDHOGroup0.SecondaryFields.ID[SecondaryFields-1]);
            }
            for (int SecondaryFields2 = 1; SecondaryFields2 <= 20; SecondaryFields2++)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SecondAttribDesc{0}", SecondaryFields2), DbType.String, objDHOGroup0.SecondaryFields.Description[SecondaryFields2-1]);
            }
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SSPrimaryAttribID", DbType.String, objDHOGroup0.PrimaryAttribID);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SSPrimaryAttribDesc", DbType.String, objDHOGroup0.PrimaryAttribDescription);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":SSSecondAttribDesc", DbType.String, objDHOGroup0.SecondAttribDescription);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemUnused7", DbType.UInt32, objDHOGroup0.ItemUnused7);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemUnused8", DbType.UInt32, objDHOGroup0.ItemUnused8);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PurchasingUPC_SCC", DbType.String, objDHOGroup0.PurchasingUpC_SCC);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PurchasingWeight", DbType.Decimal, objDHOGroup0.PurchasingWeight);
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":DefaultForPurchasing", DbType.Byte, objDHOGroup0.DefaultForPurchasing);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesUPC_SCC", DbType.String, objDHOGroup0.SalesUPC_SCC);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesWeight", DbType.Decimal, objDHOGroup0.SalesWeight);
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":DefaultForSales", DbType.Byte, objDHOGroup0.DefaultForSales);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WarrantySpan", DbType.UInt32, objDHOGroup0.WarrantySpan);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WarrantyPeriod", DbType.UInt32, objDHOGroup0.WarrantyPeriod);
            // The insert writes the revision plus one directly, so a new DHO at revision 0 is
            // stored with counter 1. Updates send the unchanged revision and let the SQL text add
            // one.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, objDHOGroup0.MyRevision.RevisionNumber + 1);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, objDHOGroup0.LastSavedAt);
       }

        /// <summary>
        /// This method is used to add the available parameters in the specified
        /// DHO to the update command for the given group.  The command object is
        /// filled in with command parameters for the properties available to the
        /// group and values from the DHO.
        /// </summary>
        /// <param name="groupNumber">Group number to update.</param>
        /// <param name="baseDHO">The DHO from which to take values.</param>
        /// <param name="command">The command to which parameters should be added.</param>
        /// <param name="dbOperation">The operation context.</param>
        /// <param name="isReusingCmd">True if the command has been reused.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters are added before the group check, so they are already on the command
            // when an unsupported group then throws.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            InventoryItemDHO objDHOGroup0 = (InventoryItemDHO)baseDHO;

            if (groupNumber == 0)
            {
                // The values must be added in exactly the order of the unnamed "?" markers from
                // GetUpdateColumnsForGroup. ItemRecordNumber has no marker there, so it is not
                // sent.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemID", DbType.String, objDHOGroup0.ID);
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", objDHOGroup0.Guid);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemDescription", DbType.String, objDHOGroup0.Description);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemIsInactive", DbType.Byte, objDHOGroup0.IsInactive);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":UPC_SKU", DbType.String, objDHOGroup0.UPC_SKU);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemsMaster", DbType.UInt32, objDHOGroup0.ItemsMaster);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":MasterItemID", DbType.String, objDHOGroup0.MasterItemID);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemClass", DbType.UInt32, (uint)objDHOGroup0.Class);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SSSecondAttribID", DbType.String, objDHOGroup0.SecondAttribID);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":UseMultiPacks", DbType.Byte, objDHOGroup0.UseMultiPacks);
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":PurchasingUMGUID", objDHOGroup0.PurchasingUMGUID);
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":SalesUMGUID", objDHOGroup0.SalesUMGuid);
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":QtyDiscGUID", objDHOGroup0.QtyDiscGUID);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesDescription", DbType.String, objDHOGroup0.SalesDescription);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PurchaseDescription", DbType.String, objDHOGroup0.PurchaseDescription);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Category", DbType.String, objDHOGroup0.Category);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":StockingUM", DbType.String, objDHOGroup0.StockingUM);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SaleAcctRecordNumber", DbType.UInt32, (uint)objDHOGroup0.SaleAcctRecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":TaxFlag", DbType.UInt16, (ushort)objDHOGroup0.TaxFlag);
                for (int i = 1; i <= 42; i++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesAmt{0}", i), DbType.Decimal, objDHOGroup0.SalesAmount[i - 1]);
                    param.Precision = 39;
                    param.Scale = 19;
                }
                for (int ii = 1; ii <= 42; ii++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesQty{0}", ii), DbType.Decimal, objDHOGroup0.SalesQuantity[ii - 1]);
                    param.Precision = 39;
                    param.Scale = 19;
                }
                param = EntityDLO.AddParameter(command, isReusingCmd, ":InvAcctRecordNumber", DbType.UInt32, (uint)objDHOGroup0.InvAcctRecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":COGSAcctRecordNumber", DbType.UInt32, (uint)objDHOGroup0.COGSAcctRecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.UInt32, (uint)objDHOGroup0.VendorRecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PartNumber", DbType.String, objDHOGroup0.PartNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Location", DbType.String, objDHOGroup0.Location);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ReorderPoint", DbType.Decimal, objDHOGroup0.ReorderPoint);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":OrderQty", DbType.Decimal, objDHOGroup0.OrderQuantity);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Note", DbType.String, objDHOGroup0.Note);
                for(int CustomFields = 1; CustomFields <= 5; CustomFields++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":CustomField{0}", CustomFields), DbType.String, objDHOGroup0.CustomField[CustomFields-1]);
                }
                param = EntityDLO.AddParameter(command, isReusingCmd, ":CostMethod", DbType.Int32, objDHOGroup0.CostMethod);
                for (int PriceLevels = 1; PriceLevels <= 10; PriceLevels++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":ItemDontUse6{0}", PriceLevels), DbType.String, objDHOGroup0.PriceLevels[PriceLevels-1].Name);
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":nPriceLevel{0}", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].Level);
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}CalcBase", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].InvCalculationBase);
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}OpCode", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].Operation);
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}Rnd", PriceLevels), DbType.UInt16, (ushort)objDHOGroup0.PriceLevels[PriceLevels-1].Rounding);
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}AdjValue", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels-1].IncDecimalValue);
                    param.Precision = 39;
                    param.Scale = 19;
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SalesPrice{0}RndNo", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels - 1].RoundToCent);
                    param.Precision = 39;
                    param.Scale = 19;
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PriceLevel{0}Amount", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels-1].UnitPrice);
                    param.Precision = 39;
                    param.Scale = 19;
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":ItemDontUse7{0}", PriceLevels), DbType.Decimal, objDHOGroup0.PriceLevels[PriceLevels-1].CalculationBase);
                    param.Precision = 39;
                    param.Scale = 19;
                }
                param = EntityDLO.AddParameter(command, isReusingCmd, ":HasCommission", DbType.Byte, objDHOGroup0.HasCommission);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PrintComponents", DbType.Byte, objDHOGroup0.PrintComponents);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LaborCost", DbType.Decimal, objDHOGroup0.LaborCost);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Weight", DbType.Decimal, objDHOGroup0.Weight);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)objDHOGroup0.EmpRecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PrimaryAttribName", DbType.String, objDHOGroup0.PrimaryFields.Name);
                for (int PrimaryFields = 1; PrimaryFields <= 20; PrimaryFields++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PrimaryAttribID{0}", PrimaryFields), DbType.String, objDHOGroup0.PrimaryFields.ID[PrimaryFields-1]);
                }
                for (int PrimaryFields2 = 1; PrimaryFields2 <= 20; PrimaryFields2++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PrimaryAttribDesc{0}", PrimaryFields2), DbType.String, objDHOGroup0.PrimaryFields.Description[PrimaryFields2-1]);
                }
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SecondaryAttribName", DbType.String, objDHOGroup0.SecondaryFields.Name);
                for (int SecondaryFields = 1; SecondaryFields <= 20; SecondaryFields++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SecondAttribID{0}", SecondaryFields), DbType.String, objDHOGroup0.SecondaryFields.ID[SecondaryFields-1]);
                }
                for (int SecondaryFields2 = 1; SecondaryFields2 <= 20; SecondaryFields2++)
                {
                    param = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":SecondAttribDesc{0}", SecondaryFields2), DbType.String, objDHOGroup0.SecondaryFields.Description[SecondaryFields2-1]);
                }
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SSPrimaryAttribID", DbType.String, objDHOGroup0.PrimaryAttribID);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SSPrimaryAttribDesc", DbType.String, objDHOGroup0.PrimaryAttribDescription);
			    param = EntityDLO.AddParameter(command, isReusingCmd, ":SSSecondAttribDesc", DbType.String, objDHOGroup0.SecondAttribDescription);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemUnused7", DbType.UInt32, objDHOGroup0.ItemUnused7);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ItemUnused8", DbType.UInt32, objDHOGroup0.ItemUnused8);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PurchasingUPC_SCC", DbType.String, objDHOGroup0.PurchasingUpC_SCC);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PurchasingWeight", DbType.Decimal, objDHOGroup0.PurchasingWeight);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":DefaultForPurchasing", DbType.Byte, objDHOGroup0.DefaultForPurchasing);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesUPC_SCC", DbType.String, objDHOGroup0.SalesUPC_SCC);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesWeight", DbType.Decimal, objDHOGroup0.SalesWeight);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":DefaultForSales", DbType.Byte, objDHOGroup0.DefaultForSales);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":WarrantySpan", DbType.UInt32, objDHOGroup0.WarrantySpan);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":WarrantyPeriod", DbType.UInt32, objDHOGroup0.WarrantyPeriod);
                // Sends the revision as loaded. The SET text reads "LastUpdateCounter" = ?+1, so a
                // row read with counter 7 is written back with 8.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, objDHOGroup0.MyRevision.RevisionNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, objDHOGroup0.LastSavedAt);
                return;
            }
            else
            {
                throw (new System.ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }

        /// <summary>
        /// This method is used to add the available parameters in the specified
        /// DHO to the update command's where clause for the given group.  The command object is
        /// filled in with command parameters for the properties available to the
        /// group and values from the DHO.
        /// </summary>
        /// <param name="groupNumber">Group number to update.</param>
        /// <param name="baseDHO">The DHO from which to take values.</param>
        /// <param name="command">The command to which parameters should be added.</param>
        /// <param name="dbOperation">Same context in which the DHO was filled.</param>
        /// <param name="isReusingCmd">True if the command has been reused.</param>
        protected override void AddUpdateWhereParametersForDHO(
            int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base WHERE parameters come first, then the two values for the text GetWhereClause
            // appends, GUID and then LastUpdateCounter, matching the order of their markers.
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            InventoryItemDHO dho = (InventoryItemDHO)baseDHO;
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);

            // Pick the LastUpdateCounter value to send:
            //  In the simple, single-table case, it's always the dho's original value. Unless we pass an
            //  optimistic concurrency test, we expect that number.
            //  When we have child tables, we actually get things in two steps. The first update for the
            //  prime DHO group gets a new value; the updates for the child tables look for that new value.
            uint nRevision = dho.MyRevision.RevisionNumber;
            // With a loaded revision of 7, group 0 matches on 7, and any later group matches on 8,
            // the value written by group 0's "?+1".
            if (0 < groupNumber)
                ++nRevision;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, nRevision);
        }

        /// <summary>
        /// Returns a string with all of the column names with '=?' for the
        /// specified group.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <returns>String with columns to update.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // Same separator handling as SelectFieldsForGroup: a comma follows the base list only
            // when that list is non-empty.
            string result = base.GetUpdateColumnsForGroup(groupNumber);
            if (result != null && result.Length != 0)
            {
                result += ", ";
            }

            if (groupNumber == 0)
            {
                // Each "column" = ? pair takes one parameter from AddUpdateCommandParametersForDHO
                // in order. LastUpdateCounter is the only entry with arithmetic: "?+1" increments
                // the stored counter within the same statement.
                result += "\"ItemID\" = ?, \"GUID\" = ?, \"ItemDescription\" = ?, \"ItemIsInactive\" = ?, \"UPC_SKU\" = ?, " +
                            "\"ItemsMaster\" = ?, \"MasterItemID\" = ?, \"ItemClass\" = ?, \"SSSecondAttribID\" = ?, " +
                            "\"UseMultiPacks\" = ?, \"PurchasingUMGUID\" = ?, \"SalesUMGUID\" = ?, \"QtyDiscGUID\" = ?, \"SalesDescription\" = ?, \"PurchaseDescription\" = ?, \"Category\" = ?, " +
                            "\"StockingUM\" = ?, \"SaleAcctRecordNumber\" = ?, \"TaxFlag\" = ?, " +
                            "\"SalesAmt1\" = ?, \"SalesAmt2\" = ?, \"SalesAmt3\" = ?, \"SalesAmt4\" = ?, \"SalesAmt5\" = ?, \"SalesAmt6\" = ?, \"SalesAmt7\" = ?, \"SalesAmt8\" = ?, \"SalesAmt9\" = ?, \"SalesAmt10\" = ?, \"SalesAmt11\" = ?, \"SalesAmt12\" = ?, \"SalesAmt13\" = ?, \"SalesAmt14\" = ?, \"SalesAmt15\" = ?, \"SalesAmt16\" = ?, " +
                            "\"SalesAmt17\" = ?, \"SalesAmt18\" = ?, \"SalesAmt19\" = ?, \"SalesAmt20\" = ?, \"SalesAmt21\" = ?, \"SalesAmt22\" = ?, \"SalesAmt23\" = ?, \"SalesAmt24\" = ?, \"SalesAmt25\" = ?, \"SalesAmt26\" = ?, \"SalesAmt27\" = ?, \"SalesAmt28\" = ?, \"SalesAmt29\" = ?, \"SalesAmt30\" = ?, \"SalesAmt31\" = ?, \"SalesAmt32\" = ?, " +
                            "\"SalesAmt33\" = ?, \"SalesAmt34\" = ?, \"SalesAmt35\" = ?, \"SalesAmt36\" = ?, \"SalesAmt37\" = ?, \"SalesAmt38\" = ?, \"SalesAmt39\" = ?, \"SalesAmt40\" = ?, \"SalesAmt41\" = ?, \"SalesAmt42\" = ?, " +
                            "\"SalesQty1\" = ?, \"SalesQty2\" = ?, \"SalesQty3\" = ?, \"SalesQty4\" = ?, \"SalesQty5\" = ?, \"SalesQty6\" = ?, \"SalesQty7\" = ?, \"SalesQty8\" = ?, \"SalesQty9\" = ?, \"SalesQty10\" = ?, \"SalesQty11\" = ?, \"SalesQty12\" = ?, \"SalesQty13\" = ?, \"SalesQty14\" = ?, \"SalesQty15\" = ?, \"SalesQty16\" = ?," +
                            "\"SalesQty17\" = ?, \"SalesQty18\" = ?, \"SalesQty19\" = ?, \"SalesQty20\" = ?, \"SalesQty21\" = ?, \"SalesQty22\" = ?, \"SalesQty23\" = ?, \"SalesQty24\" = ?, \"SalesQty25\" = ?, \"SalesQty26\" = ?, \"SalesQty27\" = ?, \"SalesQty28\" = ?, \"SalesQty29\" = ?, \"SalesQty30\" = ?, \"SalesQty31\" = ?, \"SalesQty32\" = ?, " +
                            "\"SalesQty33\" = ?, \"SalesQty34\" = ?, \"SalesQty35\" = ?, \"SalesQty36\" = ?, \"SalesQty37\" = ?, \"SalesQty38\" = ?, \"SalesQty39\" = ?, \"SalesQty40\" = ?, \"SalesQty41\" = ?, \"SalesQty42\" = ?, " +
                            "\"InvAcctRecordNumber\" = ?, \"COGSAcctRecordNumber\" = ?, \"VendorRecordNumber\" = ?, \"PartNumber\" = ?, \"Location\" = ?, \"ReorderPoint\" = ?, \"OrderQty\" = ?, \"Note\" = ?, " +
                            "\"CustomField1\" = ?, \"CustomField2\" = ?, \"CustomField3\" = ?, \"CustomField4\" = ?, \"CustomField5\" = ?, \"CostMethod\" = ?, " +
                            "\"ItemDontUse61\" = ?, \"nPriceLevel1\" = ?, \"SalesPrice1CalcBase\" = ?, \"SalesPrice1OpCode\" = ?, \"SalesPrice1Rnd\" = ?, \"SalesPrice1AdjValue\" = ?, \"SalesPrice1RndNo\" = ?, \"PriceLevel1Amount\" = ?, \"ItemDontUse71\" = ?, " + 
                            "\"ItemDontUse62\" = ?, \"nPriceLevel2\" = ?, \"SalesPrice2CalcBase\" = ?, \"SalesPrice2OpCode\" = ?, \"SalesPrice2Rnd\" = ?, \"SalesPrice2AdjValue\" = ?, \"SalesPrice2RndNo\" = ?, \"PriceLevel2Amount\" = ?, \"ItemDontUse72\" = ?, " + 
                            "\"ItemDontUse63\" = ?, \"nPriceLevel3\" = ?, \"SalesPrice3CalcBase\" = ?, \"SalesPrice3OpCode\" = ?, \"SalesPrice3Rnd\" = ?, \"SalesPrice3AdjValue\" = ?, \"SalesPrice3RndNo\" = ?, \"PriceLevel3Amount\" = ?, \"ItemDontUse73\" = ?, " + 
                            "\"ItemDontUse64\" = ?, \"nPriceLevel4\" = ?, \"SalesPrice4CalcBase\" = ?, \"SalesPrice4OpCode\" = ?, \"SalesPrice4Rnd\" = ?, \"SalesPrice4AdjValue\" = ?, \"SalesPrice4RndNo\" = ?, \"PriceLevel4Amount\" = ?, \"ItemDontUse74\" = ?, " + 
                            "\"ItemDontUse65\" = ?, \"nPriceLevel5\" = ?, \"SalesPrice5CalcBase\" = ?, \"SalesPrice5OpCode\" = ?, \"SalesPrice5Rnd\" = ?, \"SalesPrice5AdjValue\" = ?, \"SalesPrice5RndNo\" = ?, \"PriceLevel5Amount\" = ?, \"ItemDontUse75\" = ?, " + 
                            "\"ItemDontUse66\" = ?, \"nPriceLevel6\" = ?, \"SalesPrice6CalcBase\" = ?, \"SalesPrice6OpCode\" = ?, \"SalesPrice6Rnd\" = ?, \"SalesPrice6AdjValue\" = ?, \"SalesPrice6RndNo\" = ?, \"PriceLevel6Amount\" = ?, \"ItemDontUse76\" = ?, " + 
                            "\"ItemDontUse67\" = ?, \"nPriceLevel7\" = ?, \"SalesPrice7CalcBase\" = ?, \"SalesPrice7OpCode\" = ?, \"SalesPrice7Rnd\" = ?, \"SalesPrice7AdjValue\" = ?, \"SalesPrice7RndNo\" = ?, \"PriceLevel7Amount\" = ?, \"ItemDontUse77\" = ?, " + 
                            "\"ItemDontUse68\" = ?, \"nPriceLevel8\" = ?, \"SalesPrice8CalcBase\" = ?, \"SalesPrice8OpCode\" = ?, \"SalesPrice8Rnd\" = ?, \"SalesPrice8AdjValue\" = ?, \"SalesPrice8RndNo\" = ?, \"PriceLevel8Amount\" = ?, \"ItemDontUse78\" = ?, " + 
                            "\"ItemDontUse69\" = ?, \"nPriceLevel9\" = ?, \"SalesPrice9CalcBase\" = ?, \"SalesPrice9OpCode\" = ?, \"SalesPrice9Rnd\" = ?, \"SalesPrice9AdjValue\" = ?, \"SalesPrice9RndNo\" = ?, \"PriceLevel9Amount\" = ?, \"ItemDontUse79\" = ?, " + 
                            "\"ItemDontUse610\" = ?, \"nPriceLevel10\" = ?, \"SalesPrice10CalcBase\" = ?, \"SalesPrice10OpCode\" = ?, \"SalesPrice10Rnd\" = ?, \"SalesPrice10AdjValue\" = ?, \"SalesPrice10RndNo\" = ?, \"PriceLevel10Amount\" = ?, \"ItemDontUse710\" = ?, " + 
                            "\"HasCommission\" = ?, \"PrintComponents\" = ?, \"LaborCost\" = ?, \"Weight\" = ?, \"EmpRecordNumber\" = ?, " +
                            "\"PrimaryAttribName\" = ?, " +
                            "\"PrimaryAttribID1\" = ?, \"PrimaryAttribID2\" = ?, \"PrimaryAttribID3\" = ?, \"PrimaryAttribID4\" = ?, \"PrimaryAttribID5\" = ?, \"PrimaryAttribID6\" = ?, \"PrimaryAttribID7\" = ?, \"PrimaryAttribID8\" = ?, \"PrimaryAttribID9\" = ?, \"PrimaryAttribID10\" = ?, " +
                            "\"PrimaryAttribID11\" = ?, \"PrimaryAttribID12\" = ?, \"PrimaryAttribID13\" = ?, \"PrimaryAttribID14\" = ?, \"PrimaryAttribID15\" = ?, \"PrimaryAttribID16\" = ?, \"PrimaryAttribID17\" = ?, \"PrimaryAttribID18\" = ?, \"PrimaryAttribID19\" = ?, \"PrimaryAttribID20\" = ?, " +
                            "\"PrimaryAttribDesc1\" = ?, \"PrimaryAttribDesc2\" = ?, \"PrimaryAttribDesc3\" = ?, \"PrimaryAttribDesc4\" = ?, \"PrimaryAttribDesc5\" = ?, \"PrimaryAttribDesc6\" = ?, \"PrimaryAttribDesc7\" = ?, \"PrimaryAttribDesc8\" = ?, \"PrimaryAttribDesc9\" = ?, \"PrimaryAttribDesc10\" = ?, " +
                            "\"PrimaryAttribDesc11\" = ?, \"PrimaryAttribDesc12\" = ?, \"PrimaryAttribDesc13\" = ?, \"PrimaryAttribDesc14\" = ?, \"PrimaryAttribDesc15\" = ?, \"PrimaryAttribDesc16\" = ?, \"PrimaryAttribDesc17\" = ?, \"PrimaryAttribDesc18\" = ?, \"PrimaryAttribDesc19\" = ?, \"PrimaryAttribDesc20\" = ?, " +
                            "\"SecondaryAttribName\" = ? , " +
                            "\"SecondAttribID1\" = ?, \"SecondAttribID2\" = ?, \"SecondAttribID3\" = ?, \"SecondAttribID4\" = ?, \"SecondAttribID5\" = ?, \"SecondAttribID6\" = ?, \"SecondAttribID7\" = ?, \"SecondAttribID8\" = ?, \"SecondAttribID9\" = ?, \"SecondAttribID10\" = ?, " +
                            "\"SecondAttribID11\" = ?, \"SecondAttribID12\" = ?, \"SecondAttribID13\" = ?, \"SecondAttribID14\" = ?, \"SecondAttribID15\" = ?, \"SecondAttribID16\" = ?, \"SecondAttribID17\" = ?, \"SecondAttribID18\" = ?, \"SecondAttribID19\" = ?, \"SecondAttribID20\" = ?, " +
                            "\"SecondAttribDesc1\" = ?, \"SecondAttribDesc2\" = ?, \"SecondAttribDesc3\" = ?, \"SecondAttribDesc4\" = ?, \"SecondAttribDesc5\" = ?, \"SecondAttribDesc6\" = ?, \"SecondAttribDesc7\" = ?, \"SecondAttribDesc8\" = ?, \"SecondAttribDesc9\" = ?, \"SecondAttribDesc10\" = ?, " +
                            "\"SecondAttribDesc11\" = ?, \"SecondAttribDesc12\" = ?, \"SecondAttribDesc13\" = ?, \"SecondAttribDesc14\" = ?, \"SecondAttribDesc15\" = ?, \"SecondAttribDesc16\" = ?, \"SecondAttribDesc17\" = ?, \"SecondAttribDesc18\" = ?, \"SecondAttribDesc19\" = ?, \"SecondAttribDesc20\" = ?, " +
                            "\"SSPrimaryAttribID\" = ?, \"SSPrimaryAttribDesc\" = ?, \"SSSecondAttribDesc\" = ?, \"ItemUnused7\" = ?, \"ItemUnused8\" = ?, \"PurchasingUPC_SCC\" = ?, \"PurchasingWeight\" = ?, \"DefaultForPurchasing\" = ?, \"SalesUPC_SCC\" = ?, \"SalesWeight\" = ?, \"DefaultForSales\" = ?, \"WarrantySpan\" = ?, \"WarrantyPeriod\" = ?, \"LastUpdateCounter\" = ?+1, \"LastSavedAt\" = ?";
            }
            else
            {
                throw (new System.ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return result;
        }

        /// <summary>
        /// Gets the where clause for this DLO.
        /// </summary>
        /// <returns>Where clause in the form of "CUSTOMER_ID = ? AND CUSTOMER_TYPE = ?".</returns>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();

            // An update changes no row when another write has already moved the counter away from
            // the value sent in the second marker.
            string customWhereText = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";

            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = customWhereText;
            }
            else
            {
                // With a base clause X, the result is "(X) AND (\"GUID\" = ? AND
                // \"LastUpdateCounter\" = ?)". The base parameters therefore precede the GUID and
                // counter values.
                whereClause = string.Format("({0}) AND ({1})", whereClause, customWhereText);
            }

            return whereClause;
        }
        #endregion


        #region Data Members
        /// <summary>
        /// This property returns the singleton instance of the class.
        /// </summary>
        /// <value>The singleton instance</value>
        public static InventoryItemDLO Instance
        {
            get
            {
                // Double-checked locking on a volatile field is thread-safe.
                if (s_DLO == null)
                {
                    // The lock is taken only while the field is null, so later reads do not lock.
                    // The second null check inside the lock stops two threads that both saw null
                    // from each creating an instance.
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new InventoryItemDLO();
                    }
                }
                return s_DLO;
            }
        }

        /// <summary>
        /// Default select statement order by.
        /// </summary>
        protected override string DefaultOrderByColumns
        {
            get { return "ItemID"; }
        }

        /// <summary>
        /// This method is called to append ID-specific and Type-specific information into the
        /// where clause for a general "IN" list or "RANGE" query.
        /// </summary>
        /// <param name="command">The DB command to which to apply the parameters.</param>
        /// <param name="whereText">The text to modify.</param>
        /// <param name="filter">Hit filter specifying object conditions.</param>
        /// <param name="dho">DHO on which the filter is operating to pass in additional info.</param>
        /// <param name="isForEnumerator">True - Where clause is for Enumerator and Hit List queries. False - Where clause is for Pick List queries.</param>
        /// <param name="isMovingForward">True - Enumerator or Pick List is moving forward. False - Enumerator or Pick List is moving backwards.</param>
        public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            // Records the length before the base call, so a change in length shows whether the
            // base appended any condition.
            int preAppendWhereLen = whereText.Length;

            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);

            // The flag is true when the base call left the text unchanged. " AND " is written only
            // when the flag is false, that is, when a base condition already exists and must be
            // joined.
            bool appendedSomething = preAppendWhereLen == whereText.Length;
            // Only an InventoryItemFilter adds item-class conditions. Any other filter type, or a
            // null filter, leaves the text as the base built it.
            Filter.InventoryItemFilter invItemFilter = filter as Filter.InventoryItemFilter;
            if (invItemFilter != null)
            {
                // ID and Item type ranges
                if (invItemFilter.InventoryItemsTypesToInclude != null)
                {
                    // The inclusion object is tried first as a list and then as a range. An object
                    // of neither type adds nothing.
                    Filter.InventoryItemTypeList typeList = invItemFilter.InventoryItemsTypesToInclude as Filter.InventoryItemTypeList;
                    Filter.InventoryItemTypeRange typeRange = invItemFilter.InventoryItemsTypesToInclude as Filter.InventoryItemTypeRange;
                    if (typeList != null)
                    {
                        // An empty type list never enters the loop, so firstItem stays true and
                        // neither the IN clause nor its closing parenthesis is written.
                        bool firstItem = true;
                        foreach (InventoryItemType type in typeList.InventoryItemTypesToInclude)
                        {
                            if (firstItem)
                            {
                                if (!appendedSomething)
                                {
                                    whereText.Append(" AND ");
                                }
                                appendedSomething = false;
                                // With base text present and two types, the loop appends " AND
                                // ItemClass IN (?, ?)" and two parameters, placed after the base's
                                // parameters.
                                whereText.Append(" ItemClass IN (");
                                firstItem = false;
                            }
                            else
                            {
                                whereText.Append(", ");
                            }
                            whereText.AppendFormat("?");
                            // Each marker gets an unnamed UInt16 parameter added immediately,
                            // keeping command.Parameters in the same order as the markers in the
                            // text.
                            IDbDataParameter param = command.CreateParameter();
                            param.DbType = DbType.UInt16;
                            param.Value = (ushort)type;
                            command.Parameters.Add(param);
                        }
                        if (!firstItem)
                        {
                            whereText.Append(")");
                        }
                    }
                    else if (typeRange != null)
                    {
                        if (!appendedSomething)
                        {
                            whereText.Append(" AND ");
                        }
                        appendedSomething = false;
                        // The range test is inclusive at both ends. StartAt is bound before EndAt
                        // to match the marker order, so a StartAt above EndAt matches no rows.
                        whereText.AppendFormat(" (ItemClass >= ? AND ItemClass <= ?)");
                        IDbDataParameter param = command.CreateParameter();
                        param.DbType = DbType.UInt16;
                        param.Value = (ushort)typeRange.StartAt;
                        command.Parameters.Add(param);
                        param = command.CreateParameter();
                        param.DbType = DbType.UInt16;
                        param.Value = (ushort)typeRange.EndAt;
                        command.Parameters.Add(param);
                    }
                }
            }
        }

        /// <summary>
        /// Returns number of inventory items
        /// </summary>
        /// <returns>number of inventory items</returns>
        public int RowCount()
        {
            // Counts every row in the table with no filter, so inactive items are included. The
            // context comes directly from DbManager.Instance and is disposed by the using block.
            int retVal;
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandText = "SELECT COUNT(*) FROM " + this.TableName;
                // COUNT(*) always yields one row, so ExecuteScalar returns a number that
                // Convert.ToInt32 narrows to int.
                retVal = Convert.ToInt32(command.ExecuteScalar());
            }
            return retVal;
        }

        /// <summary>
        /// Finds Actual Quantity for a given inventory item and as of date
        /// </summary>
        /// <param name="itemRecNumber">Item Record Number</param>
        /// <param name="asOfDate">As of Date</param>
        /// <returns>Actual Quantity</returns>
        public decimal LookupQuantityOnHand(int itemRecNumber, DateTime asOfDate)
        {
            decimal quantityOnHand = 0;
            // Each lookup gets its own context from GetDbOperationContext(true) and disposes it at
            // the end of the using block.
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                // Picks the latest InventoryCosts row dated on or before asOfDate with RecordType
                // 50 and returns its Quantity. The parameters are added in marker order: item,
                // date, record type.
                command.CommandText =
                        "SELECT TOP 1 " +
                        "\"Quantity\" " +
                        "FROM \"InventoryCosts\" " +
                        "WHERE (\"ItemRecNumber\" = ?) " +
                        "AND (\"TransDate\" <= ?) " +
                        "AND (\"RecordType\" = ?) " +
                        "ORDER BY \"TransDate\" DESC";
                command.Parameters.Add(CreateDbParameter(itemRecNumber));
                command.Parameters.Add(CreateDbParameter(asOfDate));
                // The record type is the int literal 50, the same value LookupBalanceAsOfDate
                // sends, so both methods read the same kind of InventoryCosts row.
                command.Parameters.Add(CreateDbParameter(50));

                // When no row qualifies, ExecuteScalar returns null and Convert.ToDecimal(null)
                // gives 0, so an item with no cost history reports zero on hand.
                quantityOnHand = Convert.ToDecimal(command.ExecuteScalar());
            }
            return quantityOnHand;
        }

        /// <summary>
        /// Sums StockingQuantity minus StockingQtyReceived over journal-11 rows dated on or before
        /// the date marker. Their header must be posted and not closed, and must also have
        /// JournalEx other than 20 or ProposalAccepted equal to 1. The date marker precedes the
        /// item marker.
        /// </summary>
        private static readonly string QuantityOnSOQueryString =
            @"SELECT
			    SUM(StockingQuantity - StockingQtyReceived) as QtyOnSOs    		
			FROM
			    JrnlRow JROW
			    INNER JOIN JrnlHdr HDR
			    ON JROW.PostOrder = HDR.PostOrder
			WHERE
			    HDR.TrxIsPosted=1 AND (HDR.JournalEx != 20 OR ProposalAccepted = 1) 
			    AND HDR.POSOIsClosed = 0 
			    AND JROW.Journal IN (11) AND JROW.RowDate <= ?
                AND JROW.ItemRecordNumber = ?";

        /// <summary>
        /// Finds On Sales Order quantity for a given inventory item and as of date
        /// </summary>
        /// <param name="itemRecNumber">Item Record Number</param>
        /// <param name="asOfDate">As of Date</param>
        /// <returns>Quantity on Sales Order</returns>
        public decimal LookupQuantityOnSO(int itemRecNumber, DateTime asOfDate)
        {
            decimal qtyOnSOs = 0;
            // The date is passed as an invariant "yyyy-MM-dd" string, so the time of day is
            // dropped before the comparison with RowDate, and the text does not depend on the
            // thread's culture.
            string sqlAsOfDate = asOfDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            using (DbOperationContext dbOperation = this.GetDbOperationContext(true))
            {
                // Get qty on SO's:
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandText = QuantityOnSOQueryString;
                // Parameters follow the marker order in the query: date first, then item record
                // number.
                command.Parameters.Add(this.CreateDbParameter(sqlAsOfDate));
                command.Parameters.Add(this.CreateDbParameter(itemRecNumber));
                object result = command.ExecuteScalar();
                // SUM over no matching rows returns NULL, which arrives as DBNull. That case keeps
                // the initial 0 instead of converting.
                if (result is DBNull == false)
                {
                    qtyOnSOs = Convert.ToDecimal(result);
                }
            }

            return qtyOnSOs;
        }

        /// <summary>
        /// Same shape as the sales-order query, but over journal 10 and without the
        /// JournalEx/ProposalAccepted condition. The QtyOnSOs alias does not matter, because
        /// ExecuteScalar takes the first column whatever its name.
        /// </summary>
        private static readonly string QuantityOnPOQueryString =
            @"SELECT SUM(StockingQuantity - StockingQtyReceived) as QtyOnSOs 	
			FROM
			    JrnlRow JROW
			    INNER JOIN JrnlHdr HDR
			    ON JROW.PostOrder = HDR.PostOrder
			WHERE
			    HDR.TrxIsPosted=1
			    AND HDR.POSOIsClosed = 0 
			    AND JROW.Journal IN (10) AND JROW.RowDate <= ?
                AND JROW.ItemRecordNumber = ?";

        /// <summary>
        /// Finds On Purchase Order quantity for a given inventory item and as of date
        /// </summary>
        /// <param name="itemRecNumber">Item Record Number</param>
        /// <param name="asOfDate">As of Date</param>
        /// <returns>Quantity on Purchase Order</returns>
        public decimal LookupQuantityOnPO(int itemRecNumber, DateTime asOfDate)
        {
            decimal qtyOnPOs = 0;
            // Formats the date exactly as LookupQuantityOnSO does, so both lookups compare RowDate
            // against the same text for a given asOfDate.
            string sqlAsOfDate = asOfDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            using (DbOperationContext dbOperation = this.GetDbOperationContext(true))
            {
                // Get qty on PO's:
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandText = QuantityOnPOQueryString;
                command.Parameters.Add(this.CreateDbParameter(sqlAsOfDate));
                command.Parameters.Add(this.CreateDbParameter(itemRecNumber));
                object result = command.ExecuteScalar();
                // A DBNull sum, meaning no open rows matched, leaves the result at 0.
                if (result is DBNull == false)
                {
                    qtyOnPOs = Convert.ToDecimal(result);
                }
            }
            return qtyOnPOs;
        }

        /// <summary>
        /// Finds Balance Amount for a given inventory item and as of date
        /// </summary>
        /// <param name="itemRecNumber">Item Record Number</param>
        /// <param name="asOfDate">As of Date</param>
        /// <returns>Balance Amount</returns>
        public decimal LookupBalanceAsOfDate(int itemRecNumber, DateTime asOfDate)
        {
            decimal balance = 0;
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                // Same latest-row query as LookupQuantityOnHand but returning TransAmount. The
                // date is sent as a DateTime here, unlike the string used by the order lookups.
                command.CommandText =
                        "SELECT TOP 1 " +
                        "\"TransAmount\" " +
                        "FROM \"InventoryCosts\" " +
                        "WHERE (\"ItemRecNumber\" = ?) " +
                        "AND (\"TransDate\" <= ?) " +
                        "AND (\"RecordType\" = ?) " +
                        "ORDER BY \"TransDate\" DESC";
                command.Parameters.Add(CreateDbParameter(itemRecNumber));
                command.Parameters.Add(CreateDbParameter(asOfDate));
                command.Parameters.Add(CreateDbParameter(50));

                // No qualifying row makes ExecuteScalar return null, which converts to a balance
                // of 0.
                balance = Convert.ToDecimal(command.ExecuteScalar());
            }
            return balance;
        }

        /// <summary>
        /// Checks if inventory item has any serial numbers.
        /// </summary>
        /// <param name="itemRecordNumber">Item Record Number</param>
        /// <returns>true if it has serial numbers else false</returns>
        public bool HasSerialNumbers(int itemRecordNumber)
        {
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                // Counts jrnlsnum rows for the item. A count of 0 returns false, and 1 or more
                // returns true.
                command.CommandText = "SELECT COUNT(*) FROM jrnlsnum WHERE ItemRecordNumber = ?";
                command.Parameters.Add(CreateDbParameter(itemRecordNumber));

                int serialNumberItemCount = Convert.ToInt32(command.ExecuteScalar());
                // Returning inside the using block still disposes the operation context before the
                // value reaches the caller.
                return (serialNumberItemCount > 0);
            }
        }
        #endregion
    }
}
