/*
 * Exposes an activity-type inventory record as a domain entity by wrapping a business-layer
 * InventoryItem and forwarding each property to a differently named field on it. Each setter
 * writes to the wrapped entity only when the value changes, then reports the change through
 * PostPropertySet. The sales account is held as a cached EntityReference that is built from the
 * wrapped record number and cleared on detach. Static helpers turn domain property paths, filter
 * values, filters and sort orders into their business-layer forms. They handle the properties this
 * class adds and pass every other name on to the matching InventoryItem helper.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using DTDecimal = System.Decimal;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.DataTypes;
namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Domain entity for an activity item; it adds six mapped properties to the inventory item
    /// domain class and wraps the same business-layer type.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass,typeof(global::Sage.Zenvato.BusinessLogic.InventoryItem))]
[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass,typeof(Sage.Zenvato.Domain.Factories.ActivityItemFactory))]
public class ActivityItem : InventoryItem
    {
        /// <summary>
        /// Cached sales account reference; null means it has not been built yet or was reset, and
        /// the getter then rebuilds it from the wrapped record number on the next read.
        /// </summary>
        private EntityReference<Account> m_salesAccountReference;
        #region Constructor(s)
        internal ActivityItem(CompanyContext owningContext, global::Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        #endregion
        #region Properties
        #region Identifier
        /// <summary>
        /// An object reference that can be used to store and GUIDR later.
        /// </summary>
        public EntityReference<ActivityItem> Key
        {
            get
            {
                // The cast expects the base key to be an EntityReference<ActivityItem>, which is
                // the type GenerateKeyFromWrappedEntity creates; a key of any other type fails
                // with InvalidCastException.
                return (EntityReference<ActivityItem>)KeyAsBaseType;
            }
        }
        #endregion Identifier
        #region Wrapping BLL                    
        /// <summary>
        /// Gets the KeyInfoBase instance for the currently wrapped BLL entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the typed reference from the key values the wrapped entity reports, so the
            // key follows the wrapped record and nothing stored in this class.
            return EntityReference.Create<ActivityItem>(this.WrappedEntity.GetKeys());
        }
        /// <summary>
        /// The actual zenvato entity that is being wrapped.
        /// </summary>
        internal global::Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            get
            {
                // Every property in this class reads and writes through this cast view of the
                // wrapped entity.
                return (global::Sage.Zenvato.BusinessLogic.InventoryItem)WrappedEntity;
            }
        }
        #endregion Wrapping BLL
        #region Derived from Abstract Classes (e.g. BaseDomainEntity) 
        #endregion Derived from Abstract Classes
        #region Relationship(s)       
        #endregion Relationship(s)
        #region Client Setable Property(s)
        /// <summary>
        /// Gets or sets the DescriptionForSales for this ActivityItem instance.
        /// </summary>
        public string DescriptionForSales
        {
            get { return MyEntity.SalesDescription; }
            set
            {
                try
                {
                    // Compares through the getter, so assigning the current value causes no write
                    // and no change notice; string inequality here compares values, not
                    // references.
                    if (DescriptionForSales != value)
                    {
                        MyEntity.SalesDescription = value;

                        // The notice uses the domain name, not the business-layer name
                        // SalesDescription.
                        PostPropertySet("DescriptionForSales", value);
                    }
                }
                catch (Exception exp)
                {
                    // Any failure from the wrapped entity or from the change notice reaches the
                    // caller as the domain exception that ExceptionTranslator builds.
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Location for this ActivityItem instance.
        /// </summary>
        public string Location
        {
            get { return MyEntity.Location; }
            set
            {
                try
                {
                    if (Location != value)
                    {
                        // Domain and business-layer names are the same for Location, so its
                        // mapping below is one to one.
                        MyEntity.Location = value;

                        PostPropertySet("Location", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }
        /// <summary>
        /// Gets or sets the SalesAccountReference for this ActivityItem instance.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get
            {
                // Built on first read and reused afterwards. Example: a wrapped record number of
                // 42 gives a reference whose key is a KeyInfo<Int32> holding 42.
                if (m_salesAccountReference == null)
                {
                    
                    m_salesAccountReference =  
                                 EntityReference.Create<Account>(
                                 new KeyInfo<Int32>(MyEntity.SaleAcctRecordNumber));
                }

                return m_salesAccountReference;
            }
            set
            {
                // Reading the getter here may first build the cached reference, so when nothing is
                // cached the comparison is made against the current record number.
                if (SalesAccountReference != value)
                {
                    // Null and empty references take the else branch, which writes 0 into the
                    // wrapped record number.
                    if(value != null && !value.IsEmpty)
                    {
                        KeyInfo<Int32> keyValue = value.GetKey<KeyInfo<Int32>>();
                        // When GetKey returns no Int32 key, the value is refused with
                        // RecordNotFoundException, and the record number and cache stay as they
                        // were.
                        if (null != keyValue)
                        {
                            MyEntity.SaleAcctRecordNumber = keyValue.Key;
                        }
                        else
                        {
                            // This setter has no try block, so this exception, and any thrown by
                            // the wrapped entity, reach the caller without going through
                            // ExceptionTranslator.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.SaleAcctRecordNumber = 0;
                    }
                    
                    // Caches the value as given, including null; after a null, the next read
                    // rebuilds a reference from the record number that was just set to 0. Example:
                    // setting a reference keyed 42 writes 42 to SaleAcctRecordNumber, caches that
                    // reference and sends one change notice.
                    m_salesAccountReference = value;

                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }
        /// <summary>
        /// Gets or sets the StockingUM for this ActivityItem instance.
        /// </summary>
        public string StockingUM
        {
            get { return MyEntity.StockingUM; }
            set
            {
                try
                {
                    if (StockingUM != value)
                    {
                        MyEntity.StockingUM = value;

                        PostPropertySet("StockingUM", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }
        /// <summary>
        /// Gets or sets the SubjectToCommission for this ActivityItem instance.
        /// </summary>
        public bool SubjectToCommission
        {
            get { return MyEntity.HasCommission; }
            set
            {
                try
                {
                    if (SubjectToCommission != value)
                    {
                        // The domain name SubjectToCommission maps to the business-layer flag
                        // HasCommission.
                        MyEntity.HasCommission = value;

                        PostPropertySet("SubjectToCommission", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }
        /// <summary>
        /// Gets or sets the UPC for this ActivityItem instance.
        /// </summary>
        public string UPC
        {
            get { return MyEntity.UPC_SKU; }
            set
            {
                try
                {
                    if (UPC != value)
                    {
                        // Maps to UPC_SKU on the wrapped entity; the same pair appears in the
                        // query maps below.
                        MyEntity.UPC_SKU = value;

                        PostPropertySet("UPC", value);
                    }
                }
                catch (Exception exp)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exp);
                }
            }
        }
        #endregion Client Setable Property(s)
        #endregion Properties
        #region Methods
        #region Derived from Abstract Classes (e.g. BaseDomainEntity) 
        protected override void DetachFromDataSource()
        {
            // Drops the cached account reference so that the next read rebuilds it from the
            // wrapped entity and does not return a reference built earlier.
            m_salesAccountReference = null;
            base.DetachFromDataSource();    // Important to call this last.
        }
        #endregion Derived from Abstract Classes
        #region LINQ Helper(s)
        // Map providied domain property path to BLL property path
        internal static string MapActivityItemPropertyPath(string propertyPath)
        {
            string bllPropertyPath = string.Empty;
            // Only the property name taken from the path chooses the branch; the default branch
            // still passes the full path on to the base mapper.
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            // Example: "DescriptionForSales" gives "SalesDescription" and "Key" gives "Guid". A
            // name not listed here is resolved by InventoryItem.MapInventoryItemPropertyPath.
            switch (propertyName)
            {
                case "Key":
                    bllPropertyPath = "Guid";
                    break;
                case "DescriptionForSales":
                    bllPropertyPath = "SalesDescription";
                    break;
                case "Location":
                    bllPropertyPath = "Location";
                    break;
                case "SalesAccountReference":
                    bllPropertyPath = "SaleAcctRecordNumber";
                    break;
                case "StockingUM":
                    bllPropertyPath = "StockingUM";
                    break;
                case "SubjectToCommission":
                    bllPropertyPath = "HasCommission";
                    break;
                case "UPC":
                    bllPropertyPath = "UPC_SKU";
                    break;
                default:
                    bllPropertyPath = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
                    break;
            }

            return bllPropertyPath;
        }

        // Translate domain property value to BLL property value based on domain property path
        internal static object TransformActivityItemPropertyValue(string propertyPath, object value)
        {
            // Starts as the input, so the value passes through unchanged when no branch replaces
            // it. That includes a matching reference whose GetKey returns null.
            object propertyValue = value;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                case "Key":
                    // A Key filter must compare against an EntityReference<ActivityItem>, and its
                    // Guid key becomes the business-layer value. Any other type, null included,
                    // raises ArgumentException because the "is" test fails.
                    if (value is EntityReference<ActivityItem>)
                    {
                        KeyInfo<Guid> bllKeyInfo = ((EntityReference<ActivityItem>)value).GetKey<KeyInfo<Guid>>();
                        if (null != bllKeyInfo)
                        {
                            propertyValue = bllKeyInfo.Key; 
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break; 
                case "SalesAccountReference":
                    // The same rule applies to the sales account: the Int32 record number inside
                    // the reference is the value compared in the business layer, so a reference
                    // keyed 42 becomes the int 42.
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<Int32> bllKeyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<Int32>>();
                        if (null != bllKeyInfo)
                        {
                            propertyValue = bllKeyInfo.Key; 
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    // Every other name, including the plain string and bool properties declared
                    // above, is transformed by the InventoryItem rules.
                    propertyValue = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return propertyValue;
        }

        // Translate domain property filter expression to BLL property filter expression based on domain property path
        internal static FilterExpression TranslateActivityItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression bllFilterExpression = null;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            // This class's properties keep the expression unchanged; any unlisted name is
            // translated by InventoryItem.
            switch (propertyName)
            {
                case "Key":
                    bllFilterExpression = propExpr;
                    break;
                case "DescriptionForSales":
                case "Location":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                    bllFilterExpression = propExpr;
                    break;
                default:
                    bllFilterExpression = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return bllFilterExpression;
        }

        // Translate domain property sorter SortExpression to BLL property SortExpression based on domain property path
        internal static SortExpression TranslateActivityItemSorter(string domainPropertyPath, string bllPropertyPath, Boolean isAscending)
        {
            SortExpression bllSorter = null;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);

            // The domain path only chooses the branch; for this class's properties the sort is
            // built on bllPropertyPath exactly as it was passed in.
            switch (propertyName)
            {
                case "Key":
                    if (isAscending)
                    {
                        bllSorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        bllSorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "DescriptionForSales":
                case "Location":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                    if (isAscending)
                    {
                        bllSorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        bllSorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default:
                    bllSorter = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return bllSorter;
        }

        // Get the corresponding BLL property name from the domain property name
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainProperty = string.Empty;

            // Looks the business-layer name up among the dictionary keys, so "HasCommission" gives
            // "SubjectToCommission". Names not held here, such as those of the base class, go to
            // the base override.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainProperty))
            {
                // if not found, try base class
                domainProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return domainProperty;
        }

        // Check to see if the property exists
        internal static bool DoesActivityItemPropertyExist(string propertyName)
        {
            // Checks domain names, which are the dictionary values, so "UPC" is found here but
            // "UPC_SKU" is found only if InventoryItem knows it. Key has no entry, so its answer
            // comes from the InventoryItem check.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                         InventoryItem.DoesInventoryItemPropertyExist(propertyName));
        }
        #endregion LINQ Helper(s)
        #region Static Helper Method(s) 
        /// <summary>
        /// Maps each business-layer name to its domain name for the six properties this class adds.
        /// The keys serve the reverse name lookup and the values serve the existence check.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
        { "SalesDescription", "DescriptionForSales" },          
        { "Location", "Location" },          
        { "SaleAcctRecordNumber", "SalesAccountReference" },          
        { "StockingUM", "StockingUM" },          
        { "HasCommission", "SubjectToCommission" },          
        { "UPC_SKU", "UPC" },        
        };
        #endregion Static Helper Method(s)
        #endregion Methods
    }
}
