using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents an stock item.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(StockItemFactory))]
    public class StockItem : InventoryItem
    {
        #region Constructors/Initializers
        /// <summary>
        /// Creates an instance of the <see cref="StockItem"/> class.
        /// </summary>
        /// <param name="owningContext">The company context that manages this entity.</param>
        /// <param name="zenvatoEntity">The PBL object that backs this entity.</param>
        internal StockItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {

        }

        #endregion

        #region IDataSourceBacked Members

        /// <summary>
        /// Gets the primary key for this instance.
        /// </summary>
        public new EntityReference<StockItem> Key
        {
            get
            {
                // The base key is cast to the strongly typed reference. It is built by
                // GenerateKeyFromWrappedEntity below, so the cast matches that type.
                return (EntityReference<StockItem>)this.KeyAsBaseType;
            }
        }

        /// <summary>
        /// Derived classes implement this method to create a strongly typed representation of their primary key.
        /// </summary>
        /// <returns>A strongly typed representation of the primary key.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key comes from the wrapped record's own keys. The mapping switch ties Key to the
            // record's Guid.
            return EntityReference.Create<StockItem>(WrappedEntity.GetKeys());
        }

        #endregion

        #region properties supported by the Zenvato object



        /// <summary>
        /// Gets the Zenvato InventoryItem entity that backs this instance.
        /// </summary>
        internal new Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            // This cast throws InvalidCastException if the wrapped entity is not a BLL
            // InventoryItem. The constructor only accepts that type.
            get { return (Sage.Zenvato.BusinessLogic.InventoryItem)WrappedEntity; }
        }
        
        #region Properties


        


        
        private EntityReference<Employee> m_buyerReference;
        /// <summary>
        /// Gets or sets the <see cref="Employee"/> entity to which this entity has a buyer relationship.
        /// </summary>
        public EntityReference<Employee> BuyerReference
        {
            get
            {
                // The reference is built lazily from the current record number and then cached. A
                // record number of 0 still yields a reference, one whose key is 0.
                if (m_buyerReference == null)
                {
                    m_buyerReference = EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));
                }
                return m_buyerReference;
            }
            set
            {
                // This compares against the cached reference, not against the record number.
                // Setting a new reference with the same key still writes the record and raises the
                // property notification.
                if (BuyerReference != value)
                {
                    // A null or empty reference clears the link by writing 0. The cache then holds
                    // that value, so after setting null the next get rebuilds a reference from
                    // record number 0.
                    if (null != value && false == value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        // A reference whose key is not a KeyInfo<int> is rejected before anything
                        // is written, so both the record and the cached reference stay as they
                        // were.
                        if (null != key)
                        {
                            MyEntity.EmpRecordNumber = key.Key;
                        }
                        else
                        {
                            // Unlike the scalar setters, the reference setters are not wrapped in
                            // ExceptionTranslator. Errors from the record surface untranslated,
                            // and this RecordNotFoundException is thrown as is.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    { 
                        MyEntity.EmpRecordNumber = 0;
                    }
                    // The cache is updated only after the record write succeeds, so a failed write
                    // leaves the getter and the record consistent.
                    m_buyerReference = value;
                    // Listeners are notified after both the record and the cache hold the new
                    // value.
                    PostPropertySet("BuyerReference", value);
                }
            }
        }




        /// <summary>
        /// This follows the same lazy-cache and 0-means-none rules as BuyerReference, against
        /// COGSAcctRecordNumber.
        /// </summary>
        private EntityReference<Account> m_cogsAccountReference;
        /// <summary>
        /// Gets or sets the <see cref="Account"/> entity to which this entity has a cost of goods sold relationship.
        /// </summary>
        public EntityReference<Account> COGSAccountReference
        {
            get
            {
                if (m_cogsAccountReference == null)
                {
                    m_cogsAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.COGSAcctRecordNumber));
                }
                return m_cogsAccountReference;
            }
            set
            {
                if (COGSAccountReference != value)
                {
                    if (null != value && false == value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.COGSAcctRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    { 
                        MyEntity.COGSAcctRecordNumber = 0;
                    }
                    m_cogsAccountReference = value;
                    PostPropertySet("COGSAccountReference", value);
                }
            }
        }



        /// <summary>
        /// Gets or sets the costing method.
        /// </summary>
        public InventoryCostingMethod CostingMethod
        {
            get
            {
                // The stored integer is cast straight to the enum. A number outside the defined
                // members still comes back as an InventoryCostingMethod value without error.
                return (InventoryCostingMethod)MyEntity.CostMethod;
            }
            set
            {
                try
                {
                    // The comparison reads through the getter, so an unchanged value writes
                    // nothing and raises no notification.
                    if (CostingMethod != value)
                    {
                        // Convert.ToInt32 on an enum yields its underlying number, which is what
                        // the record stores.
                        MyEntity.CostMethod = Convert.ToInt32(value);
                        PostPropertySet("CostingMethod", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the write or the notification is rethrown as a domain
                    // exception for this entity.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }





        /// <summary>
        /// Gets or sets the Description For Purchases.
        /// </summary>
        public string DescriptionForPurchases
        {
            get
            {
                return MyEntity.PurchaseDescription;
            }
            set
            {
                try
                {
                    // String comparison is by value, so assigning an equal string is a no-op.
                    if (DescriptionForPurchases != value)
                    {

                            MyEntity.PurchaseDescription = value;
                            PostPropertySet("DescriptionForPurchases", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }





        /// <summary>
        /// Gets or sets the Description For Sales.
        /// </summary>
        public string DescriptionForSales
        {
            get
            {
                return MyEntity.SalesDescription;
            }
            set
            {
                try
                {
                    if (DescriptionForSales != value)
                    {

                            MyEntity.SalesDescription = value;
                            PostPropertySet("DescriptionForSales", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }




        /// <summary>
        /// This follows the same lazy-cache and 0-means-none rules as BuyerReference, against
        /// InvAcctRecordNumber.
        /// </summary>
        private EntityReference<Account> m_inventoryAccountReference;
        /// <summary>
        /// Gets or sets the <see cref="Account"/> entity to which this entity has a default inventory account relationship.
        /// </summary>
        public EntityReference<Account> InventoryAccountReference
        {
            get
            {
                if (m_inventoryAccountReference == null)
                {
                    m_inventoryAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.InvAcctRecordNumber));
                }
                return m_inventoryAccountReference;
            }
            set
            {
                if (InventoryAccountReference != value)
                {
                    if (null != value && false == value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.InvAcctRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    { 
                        MyEntity.InvAcctRecordNumber = 0;
                    }
                    m_inventoryAccountReference = value;
                    PostPropertySet("InventoryAccountReference", value);
                }
            }
        }





        /// <summary>
        /// Gets or sets the Location.
        /// </summary>
        /// <remarks>
        /// Can be empty but not null.
        /// </remarks>
        public string Location
        {
            get
            {
                return MyEntity.Location;
            }
            set
            {
                try
                {
                    // The remarks say null is not allowed, but no check is made here. Any
                    // rejection comes from the record and is translated below.
                    if (Location != value)
                    {
                        MyEntity.Location = value;
                        PostPropertySet("Location", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }




        /// <summary>
        /// Gets or sets the Minimum Stock.
        /// </summary>
        public decimal MinimumStock
        {
            get
            {
                return MyEntity.ReorderPoint;
            }
            set
            {
                try
                {
                    // Decimal equality is numeric, so 5 and 5.00 count as equal and nothing is
                    // written.
                    if (MinimumStock != value)
                    {

                            // MinimumStock is stored as the record's ReorderPoint.
                            MyEntity.ReorderPoint = value;
                            PostPropertySet("MinimumStock", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }





        /// <summary>
        /// Gets or sets the Reorder Quantity.
        /// </summary>
        public decimal ReorderQuantity
        {
            get
            {
                return MyEntity.OrderQuantity;
            }
            set
            {
                try
                {
                    if (ReorderQuantity != value)
                    {

                            // ReorderQuantity is stored as the record's OrderQuantity.
                            MyEntity.OrderQuantity = value;
                            PostPropertySet("ReorderQuantity", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }








        /// <summary>
        /// This overrides the base sales account and keeps its own cache, cleared in
        /// DetachFromDataSource along with the others.
        /// </summary>
        private EntityReference<Account> m_salesAccountReference;
        /// <summary>
        /// Gets or sets the <see cref="Account"/> entity to which this entity has a sales account relationship.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get
            {
                if (m_salesAccountReference == null)
                {
                    m_salesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.SaleAcctRecordNumber));
                }
                return m_salesAccountReference;
            }
            set
            {
                if (SalesAccountReference != value)
                {
                    if (null != value && false == value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.SaleAcctRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    { 
                        MyEntity.SaleAcctRecordNumber = 0;
                    }
                    m_salesAccountReference = value;
                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }





        /// <summary>
        /// Gets or sets the StockingUM.
        /// </summary>
        /// <remarks>
        /// Can be empty but not null.
        /// </remarks>
        public string StockingUM
        {
            get
            {
                return MyEntity.StockingUM;
            }
            set
            {
                try
                {
                    if (StockingUM != value)
                    {
                        // Empty is allowed, per the remarks. Null reaches the record unchecked.
                        MyEntity.StockingUM = value;
                        PostPropertySet("StockingUM", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }




        /// <summary>
        /// Gets or sets SubjectToCommission.
        /// </summary>
        public bool SubjectToCommission
        {
            get
            {
                return MyEntity.HasCommission;
            }
            set
            {
                // A failing write on HasCommission is translated the same way as the other scalar
                // setters.
                try
                {
                    if (SubjectToCommission != value)
                    {
                        MyEntity.HasCommission = value;
                        PostPropertySet("SubjectToCommission", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets UPC.
        /// </summary>
        /// <remarks>
        /// It can be empty but not null.
        /// </remarks>
        public string UPC
        {
            get
            {
                return MyEntity.UPC_SKU;
            }
            set
            {
                try
                {
                    if (UPC != value)
                    {
                        // The domain UPC is stored in the record's UPC_SKU field, matching the
                        // mapping below.
                        MyEntity.UPC_SKU = value;
                        PostPropertySet("UPC", value);

                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// This follows the same lazy-cache and 0-means-none rules as BuyerReference, against
        /// VendorRecordNumber.
        /// </summary>
        private EntityReference<Vendor> m_vendorReference;
        /// <summary>
        /// Gets or sets the <see cref="Vendor"/> entity to which this entity has a vendor relationship.
        /// </summary>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if (m_vendorReference == null)
                {
                    m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));
                }
                return m_vendorReference;
            }
            set
            {
                if (VendorReference != value)
                {
                    if (null != value && false == value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.VendorRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    { 
                        MyEntity.VendorRecordNumber = 0;
                    }
                    m_vendorReference = value;
                    PostPropertySet("VendorReference", value);
                }
            }
        }



        /// <summary>
        /// Gets or sets the Weight.
        /// </summary>
        public decimal Weight
        {
            get
            {
                return MyEntity.Weight;
            }
            set
            {
                try
                {
                    if (Weight != value)
                    {
                        // Weight is stored as given, with no range check here. A negative value is
                        // accepted unless the record rejects it.
                        MyEntity.Weight = value;
                        PostPropertySet("Weight", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }


        #endregion

        #endregion

        #region BaseDomainEntity Members

        /// <summary>
        /// When overridden in a derived class, performs actions required for making an instance of an entity independent from the data source that it was
        /// retrieved from.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // The cached references are dropped so later gets rebuild them from the record's
            // current numbers instead of returning references captured before detaching.
            m_buyerReference = null;
            m_cogsAccountReference = null;
            m_inventoryAccountReference = null;
            m_salesAccountReference = null;
            m_vendorReference = null;
            // The caches are cleared before the base detach runs, so nothing stale survives it.
            base.DetachFromDataSource();
        }

        #endregion

        #region Generated Translation Methods

        /// <summary>
        /// Map a domain object level property name to a corresponding underlying BLL object level property name for this entity.
        /// </summary>
        /// <param name="propertyPath">The domain object level property name to map.</param>
        /// <returns>The BLL object level property name.</returns>
        internal static string MapStockItemPropertyPath(string propertyPath)
        {
            string bllPath = string.Empty;
            // Only the last segment of the path decides the mapping, while the full path is still
            // handed to the base entity.
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // Domain names map to BLL names used in queries, and some are identical, for
                // example Location to Location. Each case here must also appear in
                // s_propertyToWrappedPropertyList for the reverse lookup.
                case "Key":
                    // Base class's Key property contains our BLL wrapped entity's GUID, so map the path to that property
                    bllPath = "Guid";
                    break;
                case "BuyerReference":
                    // Reference properties filter and sort on the raw record number, not on the
                    // related entity.
                    bllPath = "EmpRecordNumber";
                    break;
                case "COGSAccountReference":
                    bllPath = "COGSAcctRecordNumber";
                    break;
                case "CostingMethod":
                    bllPath = "CostMethod";
                    break;
                case "DescriptionForPurchases":
                    bllPath = "PurchaseDescription";
                    break;
                case "DescriptionForSales":
                    bllPath = "SalesDescription";
                    break;
                case "InventoryAccountReference":
                    bllPath = "InvAcctRecordNumber";
                    break;
                case "Location":
                    bllPath = "Location";
                    break;
                case "MinimumStock":
                    bllPath = "ReorderPoint";
                    break;
                case "ReorderQuantity":
                    bllPath = "OrderQuantity";
                    break;
                case "SalesAccountReference":
                    bllPath = "SaleAcctRecordNumber";
                    break;
                case "StockingUM":
                    bllPath = "StockingUM";
                    break;
                case "SubjectToCommission":
                    bllPath = "HasCommission";
                    break;
                case "UPC":
                    bllPath = "UPC_SKU";
                    break;
                case "VendorReference":
                    bllPath = "VendorRecordNumber";
                    break;
                case "Weight":
                    bllPath = "Weight";
                    break;
                default:
                    //default to base class level mapping.
                    bllPath = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
                    break;
            }
            return bllPath;
        }

        /// <summary>
        /// Transform a domain object level property value to a corresponding underlying BLL object level property value for this entity.
        /// </summary>
        /// <param name="propertyPath">The domain object level property name that corresponds to the value.</param>
        /// <param name="value">The domain object level property value to transform.</param>
        /// <returns>The BLL object level property value.</returns>
        internal static object TransformStockItemPropertyValue(string propertyPath, object value)
        {
            object bllValue = value;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    if (value is EntityReference<StockItem>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<StockItem>)value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                        {
                            bllValue = key.Key;
                        }
                    }
                    else if (!(value is Guid)) throw new ArgumentException(String.Format("Invalid filter construct: use an EntityReference instance or a Guid value when filtering on EntityReference property '{0}'", propertyPath));
                    // A null filter value is never an EntityReference or a Guid, so filtering Key
                    // on null throws ArgumentException. If the reference's key is not a
                    // KeyInfo<Guid>, the EntityReference itself is passed on untranslated.
                    break;
                case "BuyerReference":
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<int> key = ((EntityReference<Employee>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            bllValue = key.Key;
                        }
                    }
                    else if (!(value is int)) throw new ArgumentException(String.Format("Invalid filter construct: use an EntityReference instance or an int value when filtering on EntityReference property '{0}'", propertyPath));
                    // The int reference properties follow the same rules: null throws
                    // ArgumentException, a raw int passes through as the record number, and a
                    // reference without a KeyInfo<int> is passed on unchanged. For example, a
                    // reference whose key is KeyInfo<int>(42) becomes the value 42.
                    break;
                case "COGSAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            bllValue = key.Key;
                        }
                    }
                    else if (!(value is int)) throw new ArgumentException(String.Format("Invalid filter construct: use an EntityReference instance or an int value when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "InventoryAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            bllValue = key.Key;
                        }
                    }
                    else if (!(value is int)) throw new ArgumentException(String.Format("Invalid filter construct: use an EntityReference instance or an int value when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "SalesAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            bllValue = key.Key;
                        }
                    }
                    else if (!(value is int)) throw new ArgumentException(String.Format("Invalid filter construct: use an EntityReference instance or an int value when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "VendorReference":
                    if (value is EntityReference<Vendor>)
                    {
                        KeyInfo<int> key = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            bllValue = key.Key;
                        }
                    }
                    else if (!(value is int)) throw new ArgumentException(String.Format("Invalid filter construct: use an EntityReference instance or an int value when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                default:
                    //default to base class level mapping.
                    bllValue = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }
            return bllValue;
        }

        /// <summary>
        /// Translate a <see cref="PropertyFilterExpression"/> from domain object property path semantic to BLL object property path semantic for this entity.
        /// </summary>
        /// <param name="propExpr">The filter expression.</param>
        /// <param name="propertyPath">The domain object level property name that corresponds to the value.</param>
        /// <returns>The translated BLL object level <see cref="PropertyFilterExpression"/>.</returns>
        internal static FilterExpression TranslateStockItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression newFilter = null;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Key filters are passed on unchanged; the path and value translation happens
                    // in the map and transform methods.
                    newFilter = propExpr;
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
                    newFilter = propExpr;
                    break;
                default:
                    // Properties not handled here fall through to InventoryItem, so a new
                    // StockItem property must be added to this case list as well as to the mapping
                    // switch, or its filter is translated by the base entity.
                    newFilter = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return newFilter;
        }

        /// <summary>
        /// Creates a corresponding BLL <see cref="SortExpression"/> for a given domain entity specific <see cref="SortExpression"/> for this entity.
        /// </summary>
        /// <param name="domainPropertyPath">The domain object level property path.</param>
        /// <param name="bllPropertyPath">The BLL object level property path.</param>
        /// <param name="isAscending">Is this sorter ascending.</param>
        /// <returns>A corresponding BLL <see cref="SortExpression"/>.</returns>
        internal static SortExpression TranslateStockItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sorter = null;
            string propertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Base class's Key property contains our wrapped BLL object's GUID, so sort using BLL's generated sort expressions for Guid
                    if (isAscending)
                    {
                        // The Key branch is identical to the branch below and sorts by the BLL
                        // path the caller already mapped, which for Key is the Guid.
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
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
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default:
                    // Only the properties listed above sort here; anything else is delegated to
                    // InventoryItem with the caller's paths unchanged.
                    sorter = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return sorter;
        }

        /// <summary>
        /// Narrow the search for a belonging domain object, based on the supplied BLL level property.
        /// </summary>
        /// <param name="wrappedPropertyName">The wrapped BLL object level property.</param>
        /// <returns>The matching Domain object level property, empty if not found.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = String.Empty;

            // The dictionary is keyed by BLL name, so a null wrappedPropertyName makes Dictionary
            // throw ArgumentNullException. Names not in this entity's map are resolved by the base
            // entity.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }

        /// <summary>
        /// Verify that the supplied properyname is exposed by this entity or its base entity.
        /// </summary>
        /// <param name="propertyName">Domain Property name.</param>
        /// <returns>True is the propertyname is exposed by this entity or its base entity, False otherwise.</returns>
        internal static bool DoesStockItemPropertyExist(string propertyName)
        {
            // ContainsValue scans the domain names linearly. "Key" is not among these values, so
            // it counts as existing only if DoesInventoryItemPropertyExist accepts it.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesInventoryItemPropertyExist(propertyName));
        }

        /// <summary>
        /// BLL to domain object property translator.
        /// Map the BLL object level name of an entity to the corresponding domain interface level property name.
        /// </summary>
        /// <remarks>This Dictionary is initialized during static construction, and stores
        /// the individual mappings for this entity type.
        /// </remarks>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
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
            {"Weight", "Weight"},
        };
        #endregion
    }
}
