/*
 * Presents an assembly-type inventory item as a domain entity whose properties read and write
 * fields of a wrapped business-layer InventoryItem. Scalar properties pass straight through.
 * Employee, account and vendor links are stored as integer record numbers and exposed as
 * EntityReference objects, which are built and cached on first read. Each setter acts only when
 * the value changes: it writes the wrapped field and then calls PostPropertySet with the domain
 * property name. Static helpers turn domain property paths, filter values, filter expressions and
 * sort orders into wrapped-field terms, and pass any name not listed here to the InventoryItem
 * versions. A dictionary holds the reverse mapping.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Data;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Client = Sage.Zenvato.BusinessLogic;
using DataAccessTypes = Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This class is used to represent a single AssemblyItem.  A AssemblyItem is a kind of InventoryItem.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.AssemblyItemFactory))]
    public class AssemblyItem : InventoryItem
    {
        #region Constructor

        /// <summary>
        /// To keep bllLayer from being exposed to domain layer, this constructor is internal
        /// </summary>
        /// <param name="owningContext"></param>
        /// <param name="zenvatoEntity"></param>
        internal AssemblyItem(CompanyContext owningContext, Client.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion Constructor

        #region Derived Properties

        /// <summary>
        /// Returns the EntityReference for this particular instance of the entity.
        /// </summary>
        public new EntityReference<AssemblyItem> Key
        {
            // The cast succeeds only when the base-type key is an EntityReference<AssemblyItem>,
            // which is what GenerateKeyFromWrappedEntity creates. A key of any other type would
            // raise InvalidCastException on this read.
            get { return (EntityReference<AssemblyItem>)base.KeyAsBaseType; }
        }

        #endregion Derived Properties

        #region Overrides

        /// <summary>
        /// Ensures the consistency of the item's unique identifier
        /// </summary>
        /// <returns></returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the key from whatever keys the wrapped entity reports, typed as AssemblyItem
            // so that the Key cast above holds. The path mapper sends Key to the wrapped "Guid"
            // field, and the value transform expects a KeyInfo<Guid> inside this reference.
            return EntityReference.Create<AssemblyItem>(this.WrappedEntity.GetKeys());
        }

        #endregion Overrides

        #region Internal Properties

        /// <summary>
        /// Wrapped business layer object
        /// </summary>
        internal Client.InventoryItem MyEntity
        {
            // Every persisted property below reads and writes through this cast. It throws
            // InvalidCastException if WrappedEntity is not a Client.InventoryItem.
            get { return (Client.InventoryItem)this.WrappedEntity; }
        }
        #endregion

        #region Persisted Properties


        #region Buyer

        /// <summary>
        /// Gets or sets the Employee who buys this assembly's raw material.
        /// </summary>
        public EntityReference<Employee> BuyerReference
        {
            get
            {
                // Builds the reference lazily from the stored integer, including when that integer
                // is 0. The result is kept until the setter replaces it or DetachFromDataSource
                // clears it. While it is cached, changes made directly to EmpRecordNumber on the
                // wrapped entity are not seen here.
                if (m_buyerReference == null)
                {
                    m_buyerReference = EntityReference.Create<Employee>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.EmpRecordNumber));
                }

                return m_buyerReference;
            }
            set
            {
                // Reading the property here may first build the cached reference from
                // EmpRecordNumber, so even the first call compares against the record's current
                // value. If the references are equal, the setter ends without touching the record
                // or calling PostPropertySet.
                if (BuyerReference != value)
                {
                    // A null or empty reference clears the link by storing 0 in the record. Any
                    // other reference must carry an integer KeyInfo.
                    if (value != null && !value.IsEmpty)
                    {
                        // Example: a reference holding KeyInfo<int> 42 writes EmpRecordNumber =
                        // 42. If GetKey yields null instead, the next branch throws.
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> convertedKey = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            this.MyEntity.EmpRecordNumber = convertedKey.Key;
                        }
                        else
                        {
                            // The throw happens before the record or the cache is changed, so a
                            // failed set leaves the previous buyer in place. The reference setters
                            // have no try/catch, so this exception, and any other raised while
                            // setting, reaches the caller untranslated.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.EmpRecordNumber = 0;
                    }

                    // The cache stores the value exactly as passed, even null. A null cache makes
                    // the next read rebuild a reference from the record number, which is 0 after a
                    // clear.
                    m_buyerReference = value;

                    // Called only after both the record and the cache hold the new value. The name
                    // passed matches the public property name, not the wrapped field name.
                    this.PostPropertySet("BuyerReference", value);
                }
            }
        }
        /// <summary>
        /// Cache behind BuyerReference. Null means it is rebuilt from EmpRecordNumber on the next
        /// read.
        /// </summary>
        private EntityReference<Employee> m_buyerReference;

        #endregion

        #region COGS Account

        /// <summary>
        /// Gets or sets the cost of goods sold Account for this assembly item.
        /// </summary>
        public EntityReference<Account> COGSAccountReference
        {
            get
            {
                // Same lazy pattern as BuyerReference, reading COGSAcctRecordNumber. A stored 0
                // still yields a reference built from key 0.
                if (m_cogsAccountReference == null)
                {
                    m_cogsAccountReference = EntityReference.Create<Account>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.COGSAcctRecordNumber));
                }
                return m_cogsAccountReference;
            }
            set
            {
                // Reading the property first ensures the cache exists, so an unchanged reference
                // returns early with no record write and no notification.
                if (COGSAccountReference != value)
                {
                    // Same rules as BuyerReference: null or empty stores 0, a reference holding
                    // KeyInfo<int> 7 stores COGSAcctRecordNumber = 7, and a reference with no
                    // integer key throws RecordNotFoundException before anything changes.
                    if (value != null && !value.IsEmpty)
                    {
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> convertedKey = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            this.MyEntity.COGSAcctRecordNumber = convertedKey.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.COGSAcctRecordNumber = 0;
                    }

                    // The cache and the record are updated together, so the next read returns this
                    // exact reference instead of rebuilding one.
                    m_cogsAccountReference = value;

                    this.PostPropertySet("COGSAccountReference", value);
                }
            }
        }
        /// <summary>
        /// Cache behind COGSAccountReference, cleared by DetachFromDataSource.
        /// </summary>
        private EntityReference<Account> m_cogsAccountReference;

        #endregion

        #region CostingMethod

        /// <summary>
        /// Gets or sets the chosen method for accounting for the business' stock of this item.
        /// </summary>
        public InventoryCostingMethod CostingMethod
        {
            // Casts the stored integer to the enum. An integer with no matching enum member still
            // casts and comes back as an unnamed enum value.
            get { return (InventoryCostingMethod)this.MyEntity.CostMethod; }
            set
            {
                try
                {
                    // Compares enum values, so writing the current method again neither changes
                    // the record nor raises PostPropertySet.
                    if (this.CostingMethod != value)
                    {
                        // Convert.ToInt32 on an enum gives its underlying integer, which is the
                        // form the wrapped CostMethod field holds.
                        this.MyEntity.CostMethod = Convert.ToInt32(value);

                        this.PostPropertySet("CostingMethod", value);
                    }
                }
                catch (Exception exp)
                {
                    // Any exception from the comparison, the wrapped field write or
                    // PostPropertySet is replaced by whatever the translator returns for this
                    // entity. Callers therefore see the translated exception rather than the
                    // original.
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region DescriptionForPurchases

        /// <summary>
        /// The text used to describe this assembly item on purchase transactions.
        /// </summary>
        public string DescriptionForPurchases
        {
            get { return this.MyEntity.PurchaseDescription; }
            set
            {
                try
                {
                    // String equality in C# is ordinal by content. Setting the same text, or null
                    // when the field is already null, does nothing.
                    if (this.DescriptionForPurchases != value)
                    {
                        this.MyEntity.PurchaseDescription = value;

                        this.PostPropertySet("DescriptionForPurchases", value);
                    }
                }
                catch (Exception exp)
                {
                    // Same translation as the other scalar setters, so failures from the wrapped
                    // field surface in domain terms.
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region DescriptionForSales

        /// <summary>
        /// The text used to describe the assembly item on sales transactions.
        /// </summary>
        public string DescriptionForSales
        {
            get { return this.MyEntity.SalesDescription; }
            set
            {
                try
                {
                    // Unchanged text skips both the field write and the PostPropertySet call.
                    if (this.DescriptionForSales != value)
                    {
                        this.MyEntity.SalesDescription = value;

                        this.PostPropertySet("DescriptionForSales", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region InventoryAccount

        /// <summary>
        /// Gets and sets the inventory Account associated with this assembly item.
        /// </summary>
        public EntityReference<Account> InventoryAccountReference
        {
            get
            {
                // Same lazy pattern as the other references, reading InvAcctRecordNumber.
                if (m_inventoryAccountReference == null)
                {
                    m_inventoryAccountReference = EntityReference.Create<Account>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.InvAcctRecordNumber));
                }
                return m_inventoryAccountReference;
            }
            set
            {
                // Forces the cache to be built before comparing, so the first set compares against
                // the stored account.
                if (InventoryAccountReference != value)
                {
                    // Null or empty stores 0. A reference holding KeyInfo<int> 12 stores
                    // InvAcctRecordNumber = 12. A reference without an integer key throws before
                    // any change.
                    if (value != null && !value.IsEmpty)
                    {
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> convertedKey = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            this.MyEntity.InvAcctRecordNumber = convertedKey.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.InvAcctRecordNumber = 0;
                    }

                    // Keeps the cache in step with the record so that reads match what was just
                    // written.
                    m_inventoryAccountReference = value;

                    this.PostPropertySet("InventoryAccountReference", value);
                }
            }
        }
        /// <summary>
        /// Cache behind InventoryAccountReference, cleared by DetachFromDataSource.
        /// </summary>
        private EntityReference<Account> m_inventoryAccountReference;

        #endregion

        #region Location

        /// <summary>
        /// Gets or sets the physical location where this inventory item is stored.
        /// </summary>
        public string Location
        {
            get { return this.MyEntity.Location; }
            set
            {
                try
                {
                    // Ordinal comparison: "Shelf A" and "shelf a" count as different, so changing
                    // only case still writes and notifies.
                    if (this.Location != value)
                    {
                        this.MyEntity.Location = value;

                        this.PostPropertySet("Location", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region MinimumStock

        /// <summary>
        /// Gets or sets the Reorder point for this stocked inventory item.
        /// </summary>
        public decimal MinimumStock
        {
            // The domain name MinimumStock maps to the wrapped ReorderPoint field. The mapper and
            // the reverse dictionary hold the same pairing.
            get { return this.MyEntity.ReorderPoint; }
            set
            {
                try
                {
                    // Decimal equality ignores scale, so 5m and 5.00m compare equal. Changing only
                    // the scale is treated as no change and the field keeps its old
                    // representation.
                    if (this.MinimumStock != value)
                    {
                        this.MyEntity.ReorderPoint = value;

                        this.PostPropertySet("MinimumStock", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region ReorderQuantity

        /// <summary>
        /// Gets or sets the quantity to order when this item is reordered.
        /// </summary>
        public decimal ReorderQuantity
        {
            // The domain name ReorderQuantity maps to the wrapped OrderQuantity field.
            get { return this.MyEntity.OrderQuantity; }
            set
            {
                try
                {
                    // Only a numeric change reaches the record; equal decimals of different scale
                    // are skipped, as with MinimumStock.
                    if (this.ReorderQuantity != value)
                    {
                        this.MyEntity.OrderQuantity = value;

                        this.PostPropertySet("ReorderQuantity", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region SalesAccountRef

        /// <summary>
        /// Gets or sets the Sales account to be used when using this assembly item in Sales transactions.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            // Overrides the inherited property so that, for assembly items, the sales account is
            // read from and written to SaleAcctRecordNumber, with the same lazy caching as the
            // other references.
            get
            {
                if (m_salesAccountReference == null)
                {
                    m_salesAccountReference = EntityReference.Create<Account>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.SaleAcctRecordNumber));
                }
                return m_salesAccountReference;
            }
            set
            {
                // The getter runs first and may build the cache, so the comparison always has the
                // stored account to compare against.
                if (SalesAccountReference != value)
                {
                    // Null or empty stores 0. A reference holding KeyInfo<int> 3 stores
                    // SaleAcctRecordNumber = 3. Other keys throw RecordNotFoundException with the
                    // record untouched.
                    if (value != null && !value.IsEmpty)
                    {
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> convertedKey = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            this.MyEntity.SaleAcctRecordNumber = convertedKey.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.SaleAcctRecordNumber = 0;
                    }

                    m_salesAccountReference = value;

                    this.PostPropertySet("SalesAccountReference", value);
                }
            }
        }
        /// <summary>
        /// Cache behind SalesAccountReference, cleared by DetachFromDataSource.
        /// </summary>
        private EntityReference<Account> m_salesAccountReference;

        #endregion

        #region Stocking Unit Of Measure

        /// <summary>
        /// Gets or sets the stocking unit of measure text, passed unchanged to and from the wrapped
        /// StockingUM field. The domain and wrapped names are the same.
        /// </summary>
        public string StockingUM
        {
            get { return this.MyEntity.StockingUM; }
            set
            {
                try
                {
                    // Ordinal string comparison, so only a real text change writes the field and
                    // raises PostPropertySet.
                    if (this.StockingUM != value)
                    {
                        this.MyEntity.StockingUM = value;

                        this.PostPropertySet("StockingUM", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region SubjectToCommisison

        /// <summary>
        /// Gets or sets a value indicating whether or not this assembly item is subject to a sales commission.
        /// </summary>
        public bool SubjectToCommission
        {
            // Reads the wrapped HasCommission flag directly, with no caching.
            get { return this.MyEntity.HasCommission; }
            set
            {
                try
                {
                    // Setting the flag to its current value is a no-op.
                    if (this.SubjectToCommission != value)
                    {
                        this.MyEntity.HasCommission = value;

                        this.PostPropertySet("SubjectToCommission", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region UPC

        /// <summary>
        /// Gets or sets the UPC-SKU assembly item's identification code.
        /// </summary>
        public string UPC
        {
            // The domain name UPC maps to the wrapped UPC_SKU field. The mapper and the reverse
            // dictionary hold the same pairing.
            get { return this.MyEntity.UPC_SKU; }
            set
            {
                try
                {
                    // Unchanged text skips the write, so PostPropertySet fires only for a real
                    // change.
                    if (this.UPC != value)
                    {
                        this.MyEntity.UPC_SKU = value;

                        this.PostPropertySet("UPC", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #region Vendor

        /// <summary>
        /// Gets or sets the vendor who supplies this assembly's raw material.
        /// </summary>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                // Same lazy pattern as the other references, reading VendorRecordNumber.
                if (m_vendorReference == null)
                {
                    m_vendorReference = EntityReference.Create<Vendor>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.VendorRecordNumber));
                }
                return m_vendorReference;
            }
            set
            {
                // Building the cache through the getter lets an unchanged vendor return early
                // without notification.
                if (VendorReference != value)
                {
                    // Null or empty stores 0. A reference holding KeyInfo<int> 88 stores
                    // VendorRecordNumber = 88. A reference without an integer key throws before
                    // anything changes.
                    if (value != null && !value.IsEmpty)
                    {
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> convertedKey = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            this.MyEntity.VendorRecordNumber = convertedKey.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.VendorRecordNumber = 0;
                    }

                    // After this, reads return the assigned reference until it is replaced or
                    // detached.
                    m_vendorReference = value;

                    this.PostPropertySet("VendorReference", value);
                }
            }
        }
        /// <summary>
        /// Cache behind VendorReference, cleared by DetachFromDataSource.
        /// </summary>
        private EntityReference<Vendor> m_vendorReference;

        #endregion

        #region Weight

        /// <summary>
        /// Gets or sets the weight of this assembly item.
        /// </summary>
        public decimal Weight
        {
            get { return this.MyEntity.Weight; }
            set
            {
                try
                {
                    // Decimal comparison as for MinimumStock: 1.5m and 1.50m are equal, so no
                    // write happens.
                    if (this.Weight != value)
                    {
                        this.MyEntity.Weight = value;

                        this.PostPropertySet("Weight", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }

        #endregion

        #endregion Persisted Properties

        #region Methods to ensure all entity references are final before createNew/update/Delete
        /// <summary>
        /// Releases the cached entity references.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Clearing all five caches makes each reference property rebuild from the wrapped
            // record numbers on its next read, so no reference built before the detach survives
            // it. The caches are cleared before the base method runs.
            this.m_buyerReference = null;
            this.m_cogsAccountReference = null;
            this.m_inventoryAccountReference = null;
            this.m_salesAccountReference = null;
            this.m_vendorReference = null;

            base.DetachFromDataSource();
        }
        #endregion

        #region Internal Members

        #region Property Mapping

        internal static string MapAssemblyItemPropertyPath(String propertyPath)
        {
            // Every branch of the switch assigns this value, so the empty string is never returned
            // from here.
            string zenvatoProperty = string.Empty;
            // Only the property name that BaseDomainEntity extracts from the path is matched. Any
            // leading parts of the path do not affect the result.
            string thisProperty = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (thisProperty)
            {
                // Key maps to the wrapped "Guid" field rather than to a record number.
                case "Key":
                    zenvatoProperty = "Guid";
                    break;

                // Example: "BuyerReference" gives "EmpRecordNumber". These cases hold the same
                // pairs as s_propertyToWrappedPropertyList in reverse, except Key, so the two must
                // change together.
                case "BuyerReference":
                    zenvatoProperty = "EmpRecordNumber";
                    break;

                case "COGSAccountReference":
                    zenvatoProperty = "COGSAcctRecordNumber";
                    break;

                case "CostingMethod":
                    zenvatoProperty = "CostMethod";
                    break;

                case "DescriptionForPurchases":
                    zenvatoProperty = "PurchaseDescription";
                    break;

                case "DescriptionForSales":
                    zenvatoProperty = "SalesDescription";
                    break;

                case "InventoryAccountReference":
                    zenvatoProperty = "InvAcctRecordNumber";
                    break;

                case "Location":
                    zenvatoProperty = "Location";
                    break;

                case "MinimumStock":
                    zenvatoProperty = "ReorderPoint";
                    break;

                case "ReorderQuantity":
                    zenvatoProperty = "OrderQuantity";
                    break;

                case "SalesAccountReference":
                    zenvatoProperty = "SaleAcctRecordNumber";
                    break;

                case "StockingUM":
                    zenvatoProperty = "StockingUM";
                    break;

                case "SubjectToCommission":
                    zenvatoProperty = "HasCommission";
                    break;

                case "UPC":
                    zenvatoProperty = "UPC_SKU";
                    break;

                case "VendorReference":
                    zenvatoProperty = "VendorRecordNumber";
                    break;

                case "Weight":
                    zenvatoProperty = "Weight";
                    break;

                default:
                    // Names not listed here, including inherited properties, are resolved by the
                    // InventoryItem mapping, and its result is returned as is.
                    zenvatoProperty = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
                    break;
            }

            return zenvatoProperty;
        }
        internal static object TransformAssemblyItemPropertyValue(String propertyPath, object value)
        {
            // Holds the input value unchanged, so a case that does not convert returns the
            // original value. The default branch replaces it entirely.
            object retVal = value;
            String propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // A Key value that is not an EntityReference<AssemblyItem>, or whose key is not a
                // KeyInfo<Guid>, passes through unchanged. Unlike the reference cases below,
                // nothing is thrown here.
                case "Key":
                    if (value is EntityReference<AssemblyItem>)
                    {
                        KeyInfo<Guid> convertedKey = ((EntityReference<AssemblyItem>)value).GetKey<KeyInfo<Guid>>();
                        if (null != convertedKey)
                        {
                            retVal = convertedKey.Key;
                        }
                    }
                    break;

                // Example: an EntityReference<Employee> holding KeyInfo<int> 42 becomes the
                // integer 42, comparable with EmpRecordNumber. A reference without an integer key
                // is returned unchanged.
                case "BuyerReference":
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<int> convertedKey = ((EntityReference<Employee>)value).GetKey<KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            retVal = convertedKey.Key;
                        }
                    }
                    else
                    {
                        // Any other value, including null or a raw integer, fails the type test
                        // and is rejected, so filters on this property must be written with
                        // references.
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // Same conversion as BuyerReference, but the value must be an
                // EntityReference<Account>. Anything else throws ArgumentException.
                case "COGSAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> convertedKey = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            retVal = convertedKey.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // An EntityReference<Account> is reduced to its integer key for
                // InvAcctRecordNumber. A non-reference value throws ArgumentException.
                case "InventoryAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> convertedKey = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            retVal = convertedKey.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // An EntityReference<Account> is reduced to its integer key for
                // SaleAcctRecordNumber. A non-reference value throws ArgumentException.
                case "SalesAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> convertedKey = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            retVal = convertedKey.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // Requires an EntityReference<Vendor>. For example, KeyInfo<int> 88 becomes 88 for
                // VendorRecordNumber.
                case "VendorReference":
                    if (value is EntityReference<Vendor>)
                    {
                        KeyInfo<int> convertedKey = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
                        if (null != convertedKey)
                        {
                            retVal = convertedKey.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // Scalar properties such as CostingMethod, Weight and UPC have no case here, so
                // their values also go through the InventoryItem transform rather than being
                // returned directly.
                default:
                    retVal = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return retVal;
        }
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslateAssemblyItemPropertyFilterExpression(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, String propertyPath)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression retVal = null;
            // Matches on the extracted property name, like the mapper and the value transform.
            String propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // Key and every property listed below return the expression unchanged. Name
                // mapping and value conversion are done by the two methods above, not here.
                case "Key":
                    retVal = propExpr;
                    break;

                case "BuyerReference":
                case "COGSAccountReference":
                case "CostingMethod":
                case "DescriptionForPurchases":
                case "DescriptionForSales":
                case "InventoryAccountReference":
                case "Location":
                case "MinimumStock":
                case "ReorderQuantity":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                case "VendorReference":
                case "Weight":
                    retVal = propExpr;
                    break;

                default:
                    // Unlisted names are handled by InventoryItem, which may return a different
                    // expression or null.
                    retVal = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return retVal;
        }
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression TranslateAssemblyItemSorter(String domainPropertyPath, String bllPropertyPath, Boolean isAscending)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression retVal = null;
            // The switch uses the domain name, but the sort itself is built on bllPropertyPath
            // exactly as passed, so that argument decides the sort column.
            String propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (propertyName)
            {
                case "Key":
                    // For Key, MapAssemblyItemPropertyPath gives "Guid", which is the wrapped path
                    // this branch is expected to receive.
                    if (isAscending)
                    {
                        retVal = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        retVal = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                case "BuyerReference":
                case "COGSAccountReference":
                case "CostingMethod":
                case "DescriptionForPurchases":
                case "DescriptionForSales":
                case "InventoryAccountReference":
                case "Location":
                case "MinimumStock":
                case "ReorderQuantity":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                case "VendorReference":
                case "Weight":
                    // Each listed property sorts directly on the given wrapped path, in the
                    // requested direction.
                    if (isAscending)
                    {
                        retVal = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        retVal = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                default:
                    // Unlisted names are sorted by the InventoryItem rules.
                    retVal = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return retVal;
        }

        internal override String GetPropertyFromWrappedProperty(String wrappedPropertyName)
        {
            String propertyName = String.Empty;
            // Reverse lookup: "UPC_SKU" gives "UPC". A wrapped name not in the dictionary, such as
            // "Guid", is resolved by the base class instead. On a miss, TryGetValue sets the local
            // to null, and the base result then overwrites it.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }

        internal static Boolean DoesAssemblyItemPropertyExist(String propertyName)
        {
            // Checks the domain names held as dictionary values, not the wrapped keys, using a
            // linear ContainsValue scan. "Key" is not among the values, so for it the answer
            // depends on the InventoryItem check.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || InventoryItem.DoesInventoryItemPropertyExist(propertyName);
        }
        #endregion Property Mapping

        #endregion Internal Members

        #region Private Members
        /// <summary>
        /// Keys are wrapped field names and values are domain names, the reverse of
        /// MapAssemblyItemPropertyPath. A duplicate key in this initializer would make Add throw
        /// during type initialization, which would stop the class from loading. The values are also
        /// distinct, so each domain name maps back from exactly one wrapped field.
        /// </summary>
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"EmpRecordNumber", "BuyerReference"},
            {"COGSAcctRecordNumber", "COGSAccountReference"},
            {"CostMethod", "CostingMethod"},
            {"PurchaseDescription", "DescriptionForPurchases"},
            {"SalesDescription", "DescriptionForSales"},
            {"InvAcctRecordNumber", "InventoryAccountReference"},
            {"Location", "Location"},
            {"ReorderPoint", "MinimumStock"},
            {"OrderQuantity", "ReorderQuantity"},
            {"SaleAcctRecordNumber", "SalesAccountReference"},
            {"StockingUM", "StockingUM"},
            {"HasCommission", "SubjectToCommission"},
            {"UPC_SKU", "UPC"},
            {"VendorRecordNumber", "VendorReference"},
            {"Weight", "Weight"}
        };

        #endregion Private Members
    }
}
