/*
 * Wraps a business-logic inventory item as a non-stock item domain entity and exposes its fields
 * as domain properties. Five reference properties turn EntityReference keys into int record
 * numbers on the wrapped item, and they cache the reference they build or receive. The scalar
 * properties read straight through to the wrapped item; their setters write only on change, then
 * raise PostPropertySet and translate any exception. Static helpers convert domain property paths,
 * filter values, filter expressions and sort keys into wrapped-entity terms, and hand unknown
 * names on to InventoryItem. A static dictionary maps wrapped property names back to domain names
 * for change tracking, and DetachFromDataSource clears the reference caches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Validations;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Domain entity representing a Zenvato non-stock inventory item. 
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Zenvato.Domain.Factories.NonStockItemFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(InventoryItem))]
    public class NonStockItem : InventoryItem
    {
        #region Data members

        /// <summary>
        /// Caches for the five reference properties. Each getter builds its cache from the wrapped
        /// record number on first read, each setter replaces it, and DetachFromDataSource resets
        /// it. Null here means "not built yet", not "no related record".
        /// </summary>
        EntityReference<Employee> m_buyerReference;
        EntityReference<Account> m_cogsAccountReference;
        EntityReference<Account> m_salaryAccountReference;
        EntityReference<Account> m_salesAccountReference;
        EntityReference<Vendor> m_vendorReference;
       
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the NonStockItem class.
        /// </summary>
        /// <param name="owningContext">The parent CompanyContext object.</param>
        /// <param name="zenvatoEntity">The InventoryItem wrapped object.</param>
        internal NonStockItem(CompanyContext owningContext, Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {          
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns an EntityReference to this NonStockItem.
        /// </summary>
        public EntityReference<NonStockItem> Key
        {
            // The cast works when KeyAsBaseType holds the reference that
            // GenerateKeyFromWrappedEntity builds, because that method creates an
            // EntityReference<NonStockItem>.
            get { return (EntityReference<NonStockItem>)KeyAsBaseType; }
        }

        #endregion

        #region BaseDomainEntity override methods

        /// <summary>
        /// Gets the EntityReference for this object.
        /// </summary>
        /// <returns>The reference of the NonStockItem entity.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Declares a non-null result as a Code Contracts postcondition.
            Contract.Ensures(Contract.Result<EntityReference>() != null);
            // The keys come from the wrapped entity, and the typed Create gives the reference type
            // that the Key property casts to.
            return EntityReference.Create<NonStockItem>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Gets the wrapped business logic inventory item.
        /// </summary>
        internal Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            // The cast assumes the base class always wraps a Zenvato.BusinessLogic.InventoryItem,
            // which the constructor enforces by taking only that type.
            get { return (Zenvato.BusinessLogic.InventoryItem)WrappedEntity; }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets and sets the NonStockItem's buyer.
        /// </summary>
        public EntityReference<Employee> BuyerReference
        {
            // Lazily builds the buyer reference from the wrapped EmpRecordNumber and keeps it
            // until a set or a detach.
            get
            {
                // A record number of 0 still yields a reference object. For example, after
                // BuyerReference is set to null the cache holds null and EmpRecordNumber is 0, so
                // the next read builds a reference whose int key is 0.
                if (m_buyerReference == null)
                    m_buyerReference = EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));

                return m_buyerReference;
            }

            set
            {
                // Reading the property here fills the cache before the comparison. An unchanged
                // value writes nothing to the wrapped entity and raises no PostPropertySet.
                if (BuyerReference != value)
                {
                    // Null and empty references are both stored as record number 0 on the wrapped
                    // entity.
                    if (value != null && !value.IsEmpty)
                    {
                        // The key must be readable as an int KeyInfo, because the wrapped entity
                        // stores the buyer as an int record number.
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                    
                        // If no int key comes back, the throw happens before the wrapped entity,
                        // the cache or any notification is touched, so the entity keeps its old
                        // buyer.
                        if (null != key)
                            MyEntity.EmpRecordNumber = key.Key;   
                        else
                            throw new RecordNotFoundException(value.ToString(), String.Empty);
                    }
                    else
                    {                    
                        // Record number 0 is how the wrapped entity is given "no buyer" when the
                        // caller passes null or an empty reference.
                        MyEntity.EmpRecordNumber = 0;
                    }

                    // The cache takes the caller's reference as given, including null, and only
                    // after the wrapped write has succeeded. If the wrapped setter throws, the
                    // cache and the notification are skipped. Unlike the scalar setters, this
                    // setter has no try/catch, so such an exception reaches the caller without
                    // going through ExceptionTranslator.
                    m_buyerReference = value;
                    // The name passed must match the public property name, and it is the same
                    // string used as a key in the mapping and filter switches below.
                    PostPropertySet("BuyerReference", value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the NonStockItem's CGS account.
        /// </summary>
        public EntityReference<Account> COGSAccountReference
        {
            // Follows the same lazy-cache pattern as BuyerReference, backed by the wrapped
            // COGSAcctRecordNumber.
            get
            {
                if (m_cogsAccountReference == null)
                    m_cogsAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.COGSAcctRecordNumber));

                return m_cogsAccountReference;
            }

            set
            {
                // An unchanged value causes no write and no notification. A null or empty value
                // clears the wrapped account number to 0, and a reference without an int key
                // throws RecordNotFoundException before anything changes.
                if (COGSAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                    
                        if (null != key)
                            MyEntity.COGSAcctRecordNumber = key.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), String.Empty);
                    }
                    else
                    {
                        MyEntity.COGSAcctRecordNumber = 0;
                    }

                    // The cache and the notification are updated only after the wrapped
                    // COGSAcctRecordNumber write has succeeded.
                    m_cogsAccountReference = value;
                    PostPropertySet("COGSAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NonStockItem's purchase description.
        /// </summary>
        public string DescriptionForPurchases
        {
            // There is no local cache. Every read goes to the wrapped PurchaseDescription, so a
            // detach or reload shows up right away.
            get
            {
                return MyEntity.PurchaseDescription;
            }
            
            set
            {
                // The comparison, the write and the notification are all inside the try block, so
                // a failure in any of them leaves as a translated domain exception.
                try
                {
                    // The string comparison is by value and ordinal, so a change in letter case
                    // counts as a change and is written and reported.
                    if (DescriptionForPurchases != value)
                    {
                        MyEntity.PurchaseDescription = value;
                        PostPropertySet("DescriptionForPurchases", value);
                    }
                }
                catch (Exception ex)
                {
                    // ExceptionTranslator turns the wrapped entity's exception into a domain
                    // exception for this entity and rethrows it. The original exception is not
                    // rethrown as-is.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NonStockItem's sales description.
        /// </summary>
        public string DescriptionForSales
        {
            // Reads straight through to the wrapped SalesDescription with no caching.
            get
            {
                return MyEntity.SalesDescription;
            }
            
            set
            {
                try
                {
                    // Setting the same text again leaves the wrapped entity untouched and raises
                    // no PostPropertySet.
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
        /// Gets or sets the NonStockItem's location.
        /// </summary>
        public string Location
        {
            // The domain name and the wrapped name are both Location, as the mapping switch and
            // the dictionary also show.
            get
            {
                return MyEntity.Location;
            }

            set
            {
                try
                {
                    // The wrapped Location is written and the change reported only when the new
                    // value differs by ordinal string comparison.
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
        /// Gets and sets the NonStockItem's payroll expense account.
        /// </summary>
        public EntityReference<Account> SalaryAccountReference
        {
            // This property is backed by the wrapped InvAcctRecordNumber, and the mapping switch
            // and the dictionary use the same pairing, so a change to one must be matched in all
            // three.
            get
            {
                if (m_salaryAccountReference == null)
                    m_salaryAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.InvAcctRecordNumber));

                return m_salaryAccountReference;
            }

            set
            {
                // Same rules as the other reference setters. No change means no write. Null or
                // empty sets InvAcctRecordNumber to 0. A reference without an int key throws
                // RecordNotFoundException.
                if (SalaryAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                    
                        if (null != key)
                            MyEntity.InvAcctRecordNumber = key.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), String.Empty);
                    }
                    else
                    {
                        MyEntity.InvAcctRecordNumber = 0;
                    }
                    
                    // Caching the caller's reference here means the next read returns that same
                    // object instead of one rebuilt from InvAcctRecordNumber.
                    m_salaryAccountReference = value;
                    PostPropertySet("SalaryAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the NonStockItem's sales account.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            // This overrides the base SalesAccountReference with its own cache field, backed by
            // the wrapped SaleAcctRecordNumber.
            get
            {
                if (m_salesAccountReference == null)
                    m_salesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.SaleAcctRecordNumber));

                return m_salesAccountReference;
            }

            set
            {
                // The comparison goes through this override's getter, so it is against this
                // class's cached reference.
                if (SalesAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                    
                        if (null != key)
                            MyEntity.SaleAcctRecordNumber = key.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), String.Empty);
                    }
                    else
                    {
                        MyEntity.SaleAcctRecordNumber = 0;
                    }

                    // The cache is updated and the notification raised only after
                    // SaleAcctRecordNumber has been written without an exception.
                    m_salesAccountReference = value;
                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NonStock's unit of measure.
        /// </summary>
        public string StockingUM
        {
            // Reads the wrapped StockingUM directly. Domain and wrapped names match here.
            get
            {
                return MyEntity.StockingUM;
            }

            set
            {
                try
                {
                    // Unchanged units cause no write and no notification. Any exception is
                    // translated below.
                    if (StockingUM != value)
                    {
                        MyEntity.StockingUM = value;
                        PostPropertySet("StockingUM", value);
                    }
                }
                catch(Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this NonStockItem is subject to commission.
        /// </summary>
        public bool SubjectToCommission
        {
            // Maps to the wrapped HasCommission flag with no caching.
            get
            {
                return MyEntity.HasCommission;
            }

            set
            {
                try
                {
                    // Setting the flag to its current value does nothing, so no PostPropertySet is
                    // raised.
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
        /// Gets or sets the NonStockItem's UPC code.
        /// </summary>
        public string UPC
        {
            // The domain UPC is stored in the wrapped UPC_SKU field, the same pairing the mapping
            // switch and the dictionary use.
            get
            {
                return MyEntity.UPC_SKU;
            }

            set
            {
                try
                {
                    // A new value is written to UPC_SKU and reported under the domain name "UPC",
                    // not the wrapped name.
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
        /// Gets and sets the NonStockItem's vendor.
        /// </summary>
        public EntityReference<Vendor> VendorReference
        {
            // Lazily builds the vendor reference from the wrapped VendorRecordNumber.
            get
            {
                if (m_vendorReference == null)
                    m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));

                return m_vendorReference;
            }

            set
            {
                // Same rules as the other reference setters. An unchanged reference is ignored,
                // null or empty clears VendorRecordNumber to 0, and a reference without an int key
                // throws RecordNotFoundException.
                if (VendorReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if (null != key)
                            MyEntity.VendorRecordNumber = key.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), String.Empty);
                    }
                    else
                    {
                        MyEntity.VendorRecordNumber = 0;
                    }

                    // The cache and the notification follow the wrapped write, so a failed write
                    // leaves both untouched.
                    m_vendorReference = value;
                    PostPropertySet("VendorReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NonStockItem's weight.
        /// </summary>
        public decimal Weight
        {
            // Reads the wrapped decimal Weight with no caching.
            get
            {
                return MyEntity.Weight;
            }
            
            set
            {
                try
                {
                    // The comparison is by decimal value, so 1.0 and 1.00 count as equal and cause
                    // no write.
                    if (Weight != value)
                    {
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

        #region Internal methods
        /// <summary>
        ///  Detach the domain entity object from its data source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            //Initialize or clear the domain references
            m_buyerReference = null;
            // Clearing the caches makes each reference getter rebuild from the wrapped record
            // numbers on its next read. Without this, references cached before the detach could
            // disagree with the wrapped entity.
            m_cogsAccountReference = null;
            m_salaryAccountReference = null;
            m_salesAccountReference = null;
            m_vendorReference = null;

            //Call the base class
            base.DetachFromDataSource();
        }

        #endregion

        #region Property Mapping

        /// <summary>
        /// Map a property path to a path composed of all BLL entity properties.
        /// </summary>
        /// <param name="propertyPath">A property path that may contain domain-to-domain references.</param>           
        /// <returns>Equivalent property path in terms of the wrapped entity (i.e. property path that does not contain domain-to-domain references).</returns>
        internal static string MapNonStockItemPropertyPath(string propertyPath)
        {
            // Every branch of the switch overwrites this initial value.
            string wrappedPropertyPath = string.Empty;

            // The switch is on the name that GetPropertyNameFromPropertyPath takes from the path.
            // For example, "BuyerReference" becomes "EmpRecordNumber", and any name not listed
            // goes to InventoryItem's mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Key maps to the wrapped Guid, which matches the Guid KeyInfo that
                    // TransformNonStockItemPropertyValue reads from a Key filter value.
                    wrappedPropertyPath =  "Guid";
                    break;

                // Each reference property maps to the int record-number column that its setter
                // writes, so filters and sorts run on the stored number.
                case "BuyerReference":
                    wrappedPropertyPath = "EmpRecordNumber";
                    break;

                case "COGSAccountReference":
                    wrappedPropertyPath = "COGSAcctRecordNumber";
                    break;

                case "DescriptionForPurchases":
                    wrappedPropertyPath = "PurchaseDescription";
                    break;

                case "DescriptionForSales":
                    wrappedPropertyPath = "SalesDescription";
                    break;

                case "Location":
                    wrappedPropertyPath = "Location";
                    break;

                // SalaryAccountReference maps to InvAcctRecordNumber, the same field its setter
                // writes.
                case "SalaryAccountReference":
                    wrappedPropertyPath = "InvAcctRecordNumber";
                    break;

                case "SalesAccountReference":
                    wrappedPropertyPath = "SaleAcctRecordNumber";
                    break;

                case "StockingUM":
                    wrappedPropertyPath = "StockingUM";
                    break;

                case "SubjectToCommission":
                    wrappedPropertyPath = "HasCommission";
                    break;

                case "UPC":
                    wrappedPropertyPath = "UPC_SKU";
                    break;

                case "VendorReference":
                    wrappedPropertyPath = "VendorRecordNumber";
                    break;

                case "Weight":
                    wrappedPropertyPath = "Weight";
                    break;

                default:
                    // Names this class does not declare are resolved by the InventoryItem base
                    // mapping, which may map them further or reject them.
                    wrappedPropertyPath = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
                    break;
            }

            return wrappedPropertyPath;
        }


        /// <summary>
        /// Transform BusinessFramework filter values into the filter values used to filter BL entities.
        /// </summary>
        /// <param name="propertyPath">A property path that may contain domain-to-domain references.</param>
        /// <param name="value">The original value to use in the expression.</param>
        /// <returns>The transformed value.</returns>
        internal static object TransformNonStockItemPropertyValue(string propertyPath, object value)
        {            
            // The value starts unchanged. If a reference case finds no key of the expected type,
            // the EntityReference itself is returned unconverted.
            object returnValue = value;

            // Only the reference-typed properties need value conversion here. Every other name,
            // scalar properties included, goes to the default branch.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                {
                    // A Key filter value must be an EntityReference<NonStockItem>. Its Guid key
                    // becomes the comparison value for the wrapped Guid column.
                    EntityReference<NonStockItem> nonStockItemRef = value as EntityReference<NonStockItem>;
                    // Anything else, including a null value since 'as' returns null, throws
                    // ArgumentException, so a raw Guid cannot be used to filter on Key.
                    if (nonStockItemRef != null)
                    {
                        KeyInfo<Guid> key = nonStockItemRef.GetKey<KeyInfo<Guid>>();
                        if (null != key)
                            returnValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                                                                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                                                  propertyPath));
                    break;
                }

                case "BuyerReference":
                {
                    // A buyer filter takes an EntityReference<Employee> and passes its int key,
                    // for example an employee reference with key 12 becomes 12, compared with
                    // EmpRecordNumber.
                    EntityReference<Employee> employeeRef = value as EntityReference<Employee>;
                    if (employeeRef != null)
                    {
                        KeyInfo<int> key = employeeRef.GetKey<KeyInfo<int>>();
                        if (null != key)
                           returnValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                                                                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                                                  propertyPath));
                    break;
                }

                case "COGSAccountReference":
                {
                    // The Account reference becomes its int key, compared with
                    // COGSAcctRecordNumber after path mapping.
                    EntityReference<Account> accountRef = value as EntityReference<Account>;
                    if (accountRef != null)
                    {
                        KeyInfo<int> key = accountRef.GetKey<KeyInfo<int>>();
                        if (null != key)
                            returnValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                                                                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                                                  propertyPath));
                    break;
                }

                case "SalaryAccountReference":
                {
                    // Same conversion as for the COGS account, here matched against
                    // InvAcctRecordNumber.
                    EntityReference<Account> accountRef = value as EntityReference<Account>;
                    if (accountRef != null)
                    {
                        KeyInfo<int> key = accountRef.GetKey<KeyInfo<int>>();
                        if (null != key)
                            returnValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                                                                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                                                  propertyPath));
                    break;
                }

                case "SalesAccountReference":
                {
                    // Converts the Account reference to its int key for the SaleAcctRecordNumber
                    // column.
                    EntityReference<Account> accountRef = value as EntityReference<Account>;
                    if (accountRef != null)
                    {
                        KeyInfo<int> key = accountRef.GetKey<KeyInfo<int>>();
                        if (null != key)
                            returnValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                                                                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                                                  propertyPath));
                    break;
                }

                case "VendorReference":
                {
                    // A vendor filter takes an EntityReference<Vendor> and passes its int key for
                    // VendorRecordNumber.
                    EntityReference<Vendor> vendorRef = value as EntityReference<Vendor>;
                    if (vendorRef != null)
                    {
                        KeyInfo<int> key = vendorRef.GetKey<KeyInfo<int>>();
                        if (null != key)
                            returnValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                                                                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                                                  propertyPath));
                    break;
                }

                default:
                    // For names not declared here, InventoryItem decides how the value is
                    // transformed.
                    returnValue = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return returnValue;
        }


        /// <summary>
        /// Convert the BusinessFramework property filter expression into a BLL property filter expression.
        /// </summary>
        /// <param name="propExpr">The abstracted, Expression-free, property-based filter expression.</param>
        /// <param name="propertyPath">A property path that may contain domain-to-domain references.</param>
        /// <returns>A BLL filter expression.</returns>
        internal static FilterExpression TranslateNonStockItemPropertyFilterExpression(PropertyFilterExpression propExpr,
                                                                                       string propertyPath)
        {
            // This stays null only if the base translation returns null. Every case assigns a
            // value.
            FilterExpression returnFilter = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // Filters on properties declared here pass through unchanged, because their paths
                // and values are already mapped by the two methods above. Only unknown names are
                // translated further by the base class.
                case "Key":
                case "BuyerReference":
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
                case "Weight":
                    returnFilter = propExpr;
                    break;

                default:
                    returnFilter = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return returnFilter;
        }


        /// <summary>
        /// Convert the BusinessFramework property sort key into a BLL compatible SortExpression object.
        /// </summary>
        /// <param name="domainPropertyPath">The name of the domain object property that contains a reference to the related object which contains the property name used to sort.</param>
        /// <param name="bllPropertyPath">The name of the domain object's related object property used to sort.</param>
        /// <param name="isAscending">A flag indicating if ascending (or descending) sort order should be used.</param>
        /// <returns>A BLL SortExpression object.</returns>
        internal static SortExpression TranslateNonStockItemSorter(string domainPropertyPath,
                                                                   string bllPropertyPath,
                                                                   bool isAscending)
        {
            // Every branch assigns a sorter, so the result stays null only if the base translation
            // returns null.
            SortExpression dbSorter = null;

            // bllPropertyPath is used exactly as given, with no mapping in this method. The switch
            // only decides whether this class or InventoryItem builds the sort.
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // The Key case builds the same ascending or descending sort as the grouped
                    // cases below. It just sits in its own branch.
                    if (isAscending)
                        dbSorter = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        dbSorter = SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                case "BuyerReference":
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
                case "Weight":
                    // All twelve listed properties produce a single-column sort on bllPropertyPath
                    // in the requested direction.
                    if (isAscending)
                        dbSorter = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        dbSorter = SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                default:
                    // For properties this class does not declare, the sort is built by
                    // InventoryItem's translation.
                    dbSorter = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                break;
            }

            return dbSorter;
        }

                
        #endregion

        #region IChangeTracking methods

        /// <summary>
        /// Gets the name of the domain property that corresponds to a property of the wrapped object.
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the property in the wrapped object.</param>
        /// <returns>The name of the corresponding domain property.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            // TryGetValue sets this to null when the name is missing, and the base lookup then
            // overwrites it.
            string returnValue = string.Empty;

            // The dictionary is keyed by wrapped name, for example "HasCommission" gives
            // "SubjectToCommission". Names not found are resolved by the base class.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out returnValue))
            {
                returnValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
  
            return returnValue;
        }


        /// <summary>
        /// Does the property exist?
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>true if the property exists on this domain entity.</returns>
        internal static bool DoesNonStockItemPropertyExist(string propertyName)
        {
            // ContainsValue searches the domain-name side of the dictionary one entry at a time.
            // Key is not one of its values, so a query for "Key" is answered only by
            // InventoryItem.DoesInventoryItemPropertyExist.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || InventoryItem.DoesInventoryItemPropertyExist(propertyName);
        }

        /// <summary>
        /// Maps the names of the wrapped object's properties to the names of the domain properties.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> s_propertyToWrappedPropertyList = new System.Collections.Generic.Dictionary<string, string>() 
        {
            {"EmpRecordNumber", "BuyerReference"}, {"COGSAcctRecordNumber", "COGSAccountReference"}, {"PurchaseDescription", "DescriptionForPurchases"}, {"SalesDescription", "DescriptionForSales"}, {"Location", "Location"}, 
            {"InvAcctRecordNumber", "SalaryAccountReference"}, {"SaleAcctRecordNumber", "SalesAccountReference"}, {"StockingUM", "StockingUM"}, {"HasCommission", "SubjectToCommission"}, {"UPC_SKU", "UPC"}, 
            {"VendorRecordNumber", "VendorReference"}, {"Weight", "Weight"}, 
        };
        
        #endregion       

    }
}
