/*
 * Wraps a business-logic InventoryItem as a labor item domain entity. Each getter reads a field of
 * the wrapped entity, and each setter writes that field only when the value changes and then calls
 * PostPropertySet with the domain property name. Four reference properties (COGS, salary, sales
 * account and vendor) cache an EntityReference built from an integer record number, write the
 * number back when set, and lose their caches in DetachFromDataSource. The static helpers turn
 * domain property paths, filter values, filters and sort requests into business-logic form,
 * passing any name not listed here to InventoryItem. The static dictionary maps business-logic
 * names back to domain names and has to agree with those switch statements.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// A domain LaborItem object.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(LaborItemFactory))]
    public class LaborItem : InventoryItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LaborItem"/> class.
        /// </summary>
        /// <param name="owningContext">The owning context.</param>
        /// <param name="zenvatoEntity">The BLL inventory item.</param>
        internal LaborItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
             : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the key for this LaborItem instance.
        /// </summary>
        public EntityReference<LaborItem> Key
        {
            // Read-only; the key is exposed with the LaborItem type even though the wrapped object
            // is a plain business-logic InventoryItem.
            get
            {
                // The cast relies on the key having been created as an EntityReference<LaborItem>,
                // which is the type GenerateKeyFromWrappedEntity below returns; any other type
                // would throw InvalidCastException here.
                return (EntityReference<LaborItem>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// When overridden by derived classes, retrieves the key of the inner Zenvato entity.
        /// </summary>
        /// <returns>An instance of a class derived from EntityReference.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the key from the wrapped entity's own key values, typed as LaborItem so that
            // Key's cast succeeds.
            return EntityReference.Create<LaborItem>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Returns the zenvato inventory item
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            // Every property of this class reads and writes through this getter.
            get
            {
                // If WrappedEntity is not a business-logic InventoryItem this cast throws
                // InvalidCastException, so every property below depends on it.
                return (Sage.Zenvato.BusinessLogic.InventoryItem)WrappedEntity;
            }
        }

        /// <summary>
        /// Cache for COGSAccountReference: null means not built yet. It is filled on the next get
        /// from COGSAcctRecordNumber and cleared again by DetachFromDataSource.
        /// </summary>
        private EntityReference<Account> m_cogsAccountReference = null;
        /// <summary>
        /// the cost of goods sold account reference.
        /// </summary>
        public EntityReference<Account> COGSAccountReference
        {
            get
            {
                // Lazy build: the reference is created once from the current record number and
                // reused until the setter or DetachFromDataSource replaces it.
                if(m_cogsAccountReference == null)
                {
                    // A record number of 0 still produces a reference wrapping key 0, so this
                    // getter never returns null after building.
                    m_cogsAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.COGSAcctRecordNumber));
                }
                return m_cogsAccountReference;
            }
            set
            {
                // Reading the getter first fills the cache, so the comparison is against a built
                // reference; when it reports no change, nothing is written and no change is
                // posted.
                if (COGSAccountReference != value)
                {
                    // Null and empty references are treated alike: both unlink the account by
                    // storing record number 0.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        // Only an int KeyInfo can be stored as a record number; a reference keyed
                        // any other way is rejected with RecordNotFoundException, which, unlike
                        // the string setters, is not passed through ExceptionTranslator.
                        if (null != key)
                        {
                            MyEntity.COGSAcctRecordNumber= key.Key;
                        }
                        else
                        {
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.COGSAcctRecordNumber= 0;
                    }
                    // Worked example: setting a reference with int key 42 writes 42 into
                    // COGSAcctRecordNumber and caches that same reference. Setting null writes 0
                    // and caches null, so the next get rebuilds a reference for key 0.
                    m_cogsAccountReference = value;
                    PostPropertySet("COGSAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the LaborItem to be used on purchase related documents such as Purchase Orders and Purchase Invoices.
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
                    // Comparing before writing means assigning the current value again neither
                    // touches the wrapped entity nor posts a change.
                    if (DescriptionForPurchases != value)
                    {
                        MyEntity.PurchaseDescription = value;
                        PostPropertySet("DescriptionForPurchases", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the wrapped setter or from PostPropertySet is replaced by
                    // whatever ExceptionTranslator.TranslateDomainException returns for this
                    // entity.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the LaborItem to be used on sales related documents such as Sales Orders and Sales Invoices.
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
                    // Same change check as DescriptionForPurchases; the property name passed to
                    // PostPropertySet is the domain name, not the wrapped SalesDescription.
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
        /// Gets or sets the location of the LaborItem
        /// </summary>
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
        /// Cache for SalaryAccountReference, backed by the wrapped InvAcctRecordNumber field, the
        /// same field name used in the mapping switch and the dictionary below.
        /// </summary>
        private EntityReference<Account> m_salaryAccountReference = null;
        /// <summary>
        /// Gets or sets the inventory or other asset account reference
        /// </summary>
        public EntityReference<Account> SalaryAccountReference
        {
            get
            {
                if(m_salaryAccountReference == null)
                {
                    // As with COGS, record number 0 still yields a non-null reference wrapping key
                    // 0.
                    m_salaryAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.InvAcctRecordNumber));
                }

                return m_salaryAccountReference;
            }
            set
            {
                // Same flow as COGSAccountReference: compare, resolve the int key or fall back to
                // 0, cache the assigned value, then post the change.
                if(SalaryAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            MyEntity.InvAcctRecordNumber= key.Key;
                        }
                        else
                        {
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.InvAcctRecordNumber = 0;
                    }
                    m_salaryAccountReference = value;
                    PostPropertySet("SalaryAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Cache for the override of InventoryItem's SalesAccountReference, backed by
        /// SaleAcctRecordNumber and cleared by DetachFromDataSource.
        /// </summary>
        private EntityReference<Account> m_salesAccountReference = null;
        /// <summary>
        /// Gets or sets the sales income account reference
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get
            {
                if(m_salesAccountReference == null)
                {
                    m_salesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.SaleAcctRecordNumber));
                }

                return m_salesAccountReference;
            }
            set
            {
                if(SalesAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            MyEntity.SaleAcctRecordNumber= key.Key;
                        }
                        else
                        {
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.SaleAcctRecordNumber = 0;
                    }
                    m_salesAccountReference = value;
                    // The value is cached before posting, so a reader reacting to the posted
                    // change already gets the new reference from the getter.
                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the stocking unit of measure associated with the LaborItem.
        /// </summary>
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
                    // The wrapped StockingUM is written as given; no trimming or validation
                    // happens at this level.
                    if (StockingUM != value)
                    {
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
        /// Whether this item has a commission attached to it.
        /// </summary>
        public bool SubjectToCommission
        {
            get
            {
                return MyEntity.HasCommission;
            }
            set
            {
                try
                {
                    // For a bool the change check is exact, so only a real flip of HasCommission
                    // posts a change.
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
        /// The UPC#, also known as SKU.
        /// </summary>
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
        /// Cache for VendorReference, typed to Vendor but stored as the int VendorRecordNumber in
        /// the same way as the account references.
        /// </summary>
        private EntityReference<Vendor> m_vendorReference = null;
        /// <summary>
        /// the vendor reference for this labor item.
        /// </summary>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if(m_vendorReference == null)
                {
                    m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));
                }
                return m_vendorReference;
            }
            set
            {
                if (VendorReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            // Worked example: a Vendor reference with key 7 stores 7 in
                            // VendorRecordNumber; a null or empty reference stores 0 instead.
                            MyEntity.VendorRecordNumber= key.Key;
                        }
                        else
                        {
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.VendorRecordNumber= 0;
                    }
                    m_vendorReference = value;
                    PostPropertySet("VendorReference", value);
                }
            }
        }


        #region internal interface
        /// <summary>
        /// When overridden by derived classes, detaches
        /// an entity from it's data source so that it can
        /// do it's own processing without altering it's data source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Clearing all four caches makes each reference getter rebuild from the wrapped
            // entity's record numbers on its next read, so references cached before detaching are
            // not handed out afterwards.
            m_cogsAccountReference = null;

            m_salaryAccountReference = null;

            m_salesAccountReference = null;

            m_vendorReference = null;

            // The base class detaches its own state after this class has cleared its reference
            // caches.
            base.DetachFromDataSource();
        }

        internal static string MapLaborItemPropertyPath(string propertyPath)
        {
            // Returns the business-logic property name for a domain property path, or whatever the
            // InventoryItem mapper returns for names not listed here.
            string domainProperty = string.Empty;
            // Only the property name taken from the path is switched on, e.g. a path ending in
            // VendorReference maps to VendorRecordNumber.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // The key maps to the wrapped Guid property, not to any record number.
                case "Key":
                    domainProperty = "Guid";
                    break;

                case "COGSAccountReference":
                    domainProperty = "COGSAcctRecordNumber";
                    break;

                case "DescriptionForPurchases":
                    domainProperty = "PurchaseDescription";
                    break;

                case "DescriptionForSales":
                    domainProperty = "SalesDescription";
                    break;

                case "Location":
                    domainProperty = "Location";
                    break;

                case "SalaryAccountReference":
                    domainProperty = "InvAcctRecordNumber";
                    break;

                case "SalesAccountReference":
                    domainProperty = "SaleAcctRecordNumber";
                    break;

                case "StockingUM":
                    domainProperty = "StockingUM";
                    break;

                case "SubjectToCommission":
                    domainProperty = "HasCommission";
                    break;

                case "UPC":
                    domainProperty = "UPC_SKU";
                    break;

                case "VendorReference":
                    domainProperty = "VendorRecordNumber";
                    break;

                // A new LaborItem property needs a case here and matching entries in the
                // transform, filter and sort switches and in the dictionary, or it is handled as
                // an InventoryItem property.
                default:
                    domainProperty = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
                    break;
            }
            return domainProperty;
        }

        /// <summary>
        /// Converts a filter value given in domain form into the value the business-logic field
        /// holds, such as an int record number for a reference.
        /// </summary>
        internal static object TransformLaborItemPropertyValue(string propertyPath, object value)
        {
            // The input is the default result, so any case that does not replace it returns the
            // value unchanged.
            object outValue = value;
            string name = GetPropertyNameFromPropertyPath(propertyPath);
            switch (name)
            {
                case "Key":
                    // The is check is also false for null, so a null filter value on Key throws
                    // ArgumentException rather than passing through.
                    if(value is EntityReference<LaborItem>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<LaborItem>)value).GetKey<KeyInfo<Guid>>();

                        // If the reference holds no Guid KeyInfo, outValue stays the
                        // EntityReference object itself rather than a Guid.
                        if (null != key)
                        {
                            outValue= key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // Each of the three account cases turns an EntityReference<Account> into its int
                // record number, e.g. a reference with key 42 becomes 42 to match
                // COGSAcctRecordNumber.
                case "COGSAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            outValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "SalaryAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            outValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "SalesAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            outValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // The vendor case demands an EntityReference<Vendor>; an Account reference passed
                // here fails the is check and throws.
                case "VendorReference":
                    if (value is EntityReference<Vendor>)
                    {
                        KeyInfo<int> key = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            outValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                // Plain-value properties declared here, such as Location or UPC, have no case and
                // so also go to the InventoryItem transform.
                default:
                    outValue = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return outValue;
        }

        internal static FilterExpression TranslateLaborItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // Starts null; every branch below assigns it, either with the original expression or
            // with InventoryItem's translation.
            FilterExpression newExpr = null;
            string name = GetPropertyNameFromPropertyPath(propertyPath);
            // Every property this class declares, Key included, keeps the expression exactly as
            // given; only inherited or unknown names are handed to InventoryItem.
            switch (name)
            {
                case "Key":
                    newExpr = propExpr;
                    break;

                case "COGSAccountReference":
                case "DescriptionForPurchases":
                case "DescriptionForSales":
                case "Location":
                case "SalaryAccountReference":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                case "VendorReference":
                    newExpr = propExpr;
                    break;

                default:
                    newExpr = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return newExpr;
        }

        /// <summary>
        /// The domain path only selects the case; the sort itself is built on bllPropertyPath.
        /// </summary>
        internal static SortExpression TranslateLaborItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sort = null;
            // bllPropertyPath must already be the business-logic name, e.g. VendorRecordNumber for
            // VendorReference, because the case branches use it unchanged.
            string name = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (name)
            {
                case "Key":
                    if (isAscending)
                        sort = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sort = SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                case "COGSAccountReference":
                case "DescriptionForPurchases":
                case "DescriptionForSales":
                case "Location":
                case "SalaryAccountReference":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                case "VendorReference":
                    // The direction flag alone chooses between ascending and descending order on
                    // the wrapped property.
                    if (isAscending)
                        sort = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sort = SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                default:
                    // Names not declared on LaborItem are sorted by InventoryItem's rules, which
                    // receive both paths unchanged.
                    sort = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return sort;
        }

        // GetPropertyFromWrappedProperty is a method that takes the wrapped (BLL) property name and
        // translates it into the corresponding string that it needs to in the domain object for the same
        // domain property name. In this case the wrapped (BLL) property name is the same as the
        // domain properety name for most of the wrapped properties/
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            // Reverse lookup: given a business-logic name, returns the domain property name, e.g.
            // InvAcctRecordNumber gives SalaryAccountReference.
            string propertyName = string.Empty;
            // TryGetValue sets propertyName to null on a miss, and the base lookup then replaces
            // it; Guid is not a key, so it is always resolved by the base class.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return propertyName;
        }

        // None of the base classes have a class with the same name as this
        // class so use this opportunity to verify that this class supports
        // the 'property' that is provided.
        internal static bool DoesLaborItemPropertyExist(string propertyName)
        {
            // ContainsValue checks the domain names (the dictionary values) by a linear scan of
            // the ten entries; Key is not among them, so its existence is answered by
            // InventoryItem.DoesInventoryItemPropertyExist.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || InventoryItem.DoesInventoryItemPropertyExist(propertyName));
        }

        // This dictionary is used to return the 'PropertyName' given a 'wrappedPropertyName'
        // in all cases the propertyName refers the domain object while wrappedPropertyName refers
        // to the BLL object.
        static private Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            { "COGSAcctRecordNumber", "COGSAccountReference" },
            { "PurchaseDescription", "DescriptionForPurchases" },
            { "SalesDescription", "DescriptionForSales" },
            { "Location", "Location" },
            { "InvAcctRecordNumber", "SalaryAccountReference" },
            { "SaleAcctRecordNumber", "SalesAccountReference" },
            { "StockingUM", "StockingUM" },
            { "HasCommission", "SubjectToCommission" },
            { "UPC_SKU", "UPC" },
            { "VendorRecordNumber", "VendorReference" }
        };

        #endregion
    }
}
