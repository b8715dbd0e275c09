/*
 * Presents a service-type inventory record as a domain entity by wrapping the business-logic
 * inventory item and forwarding each property to one of its fields. Setters skip unchanged values,
 * write through to the wrapped entity, then call PostPropertySet. Account and vendor links are
 * held as cached EntityReference objects that are rebuilt from integer record numbers, and
 * DetachFromDataSource drops those caches. Static helpers translate query filters, filter values
 * and sorts from domain property names to backend field names. They handle the names this class
 * adds and pass any other name to the matching InventoryItem helper, which in turn falls back to
 * the base entity helpers.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using D = Sage.DALRONO.RALNONO.Framework.DataTypes;
using f = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using BLL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using RelatedTypeCategories = Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Both attributes tie this domain type to the business-logic inventory item class it wraps,
    /// the same class InventoryItem wraps, and to ServiceItemFactory as its factory.
    /// </summary>
    [BLL.RelatedFrameworkTypes(RelatedTypeCategories.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [BLL.RelatedFrameworkTypes(RelatedTypeCategories.FactoryClass, typeof(ServiceItemFactory))]
    public class ServiceItem : InventoryItem
    {
        #region Fields

        /// <summary>
        /// Lazily built reference caches. Each stays null until its getter first runs, is replaced
        /// by its setter, and is reset by DetachFromDataSource so that the next read rebuilds it
        /// from the wrapped record number.
        /// </summary>
        private EntityReference<Account> m_cogsAccountReference;
        /// <summary>
        /// Salary account reference, backed by the wrapped InvAcctRecordNumber field rather than a
        /// field named for salary.
        /// </summary>
        private EntityReference<Account> m_salaryAccountReference;
        private EntityReference<Account> m_salesAccountReference;
        private EntityReference<Vendor> m_vendorReference;

        #endregion

		#region Constructors

		/// <summary>
		/// Create a new business ServiceItem entity.  The new entity is a constructed from
		/// an InventoryItem entity passed in.
		/// </summary>
		/// <param name="owningContext">Source of the business ServiceItem entity</param>
		/// <param name="zenvatoEntity">The Zenvato InventoryItem entity wrapped by this entity</param>
		internal ServiceItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity) { }

		#endregion

        #region Key

        /// <summary>
        /// Typed view of KeyAsBaseType. The cast expects that key to be an
        /// EntityReference&lt;ServiceItem&gt;, which is the type GenerateKeyFromWrappedEntity below
        /// creates.
        /// </summary>
        public EntityReference<ServiceItem> Key
        {
            get
            {
                return (EntityReference<ServiceItem>)KeyAsBaseType;
            }
        }

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the key from the wrapped entity's own keys and types it as a ServiceItem
            // reference, so Key filters and the cast in Key match this class.
            return EntityReference.Create<ServiceItem>(this.WrappedEntity.GetKeys());
        }

        #endregion

        #region Abstract Overrides

        /// <summary>
        /// Same cast of WrappedEntity as in InventoryItem, giving this class direct access to
        /// service fields such as COGSAcctRecordNumber and UPC_SKU.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.InventoryItem)this.WrappedEntity; }
        }



        public EntityReference<Account> COGSAccountReference
        {
            get
            {
                // The first read wraps the stored COGS record number in a KeyInfo<Int32>. Later
                // reads return that cached object until a setter or DetachFromDataSource replaces
                // it.
                if (m_cogsAccountReference == null)
                {
                    m_cogsAccountReference = EntityReference.Create<Account>(new D.KeyInfo<Int32>(MyEntity.COGSAcctRecordNumber));
                }
                return m_cogsAccountReference;
            }
            set
            {
                // A null value always passes this test, so clearing an already cleared reference
                // still writes 0 again and posts another PostPropertySet notification.
                if (m_cogsAccountReference != value || value == null)
                {
                    // Null and empty references both take the else branch and store record number
                    // 0. Because the cache then holds the passed value, a null here makes the next
                    // read rebuild the reference from the stored number.
                    if (value != null && !value.IsEmpty)
                    {
                        // Only integer keys can be written. When GetKey yields no KeyInfo<int>,
                        // RecordNotFoundException is thrown before anything is stored. These
                        // reference setters have no ExceptionTranslator wrapping, so that
                        // exception reaches the caller as thrown.
                        D.KeyInfo<int> key = value.GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.COGSAcctRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new D.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else // empty entity reference, so set to 0
                    {
                        MyEntity.COGSAcctRecordNumber = 0;
                    }

                    // The cache is updated only after the wrapped field has been written, so an
                    // exception from the steps above leaves the previous cached reference in
                    // place.
                    m_cogsAccountReference = value;
                    PostPropertySet("COGSAccountReference", value);
                }
            }
        }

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
                    // String properties compare through their getter, so setting the current
                    // wrapped value does nothing and posts no change. Exceptions from the wrapped
                    // entity are rethrown through ExceptionTranslator with this entity attached.
                    if (DescriptionForPurchases != value)
                    {
                        MyEntity.PurchaseDescription = value;
                        PostPropertySet("DescriptionForPurchases", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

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
                        // The sales description is a wrapped field separate from both the
                        // inherited Description property and PurchaseDescription.
                        MyEntity.SalesDescription = value;
                        PostPropertySet("DescriptionForSales", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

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
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }
 
        public EntityReference<Account> SalaryAccountReference
        {
            get
            {
                if (m_salaryAccountReference == null)
                {
                    // Same lazy pattern as COGSAccountReference, reading InvAcctRecordNumber. The
                    // name table and MapServiceItemPropertyPath use the same pairing, so filters
                    // on SalaryAccountReference run against InvAcctRecordNumber.
                    m_salaryAccountReference = EntityReference.Create<Account>(new D.KeyInfo<Int32>(MyEntity.InvAcctRecordNumber));
                }
                return m_salaryAccountReference;
            }
            set
            {
                // Same rules as COGSAccountReference: a null or empty value stores 0, a key that
                // is not an integer throws RecordNotFoundException, and the cache takes the passed
                // value.
                if (m_salaryAccountReference != value || value == null)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        D.KeyInfo<int> key = value.GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.InvAcctRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new D.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else // empty entity reference, so set to 0
                    {
                        MyEntity.InvAcctRecordNumber = 0;
                    }

                    m_salaryAccountReference = value;
                    PostPropertySet("SalaryAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Implements the abstract SalesAccountReference of InventoryItem, so code that holds an
        /// InventoryItem reaches this reference backed by SaleAcctRecordNumber.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get
            {
                if (m_salesAccountReference == null)
                {
                    m_salesAccountReference = EntityReference.Create<Account>(new D.KeyInfo<Int32>(MyEntity.SaleAcctRecordNumber));
                }
                return m_salesAccountReference;
            }
            set
            {
                // Follows the same null, empty and key rules as the other reference setters,
                // writing SaleAcctRecordNumber.
                if (m_salesAccountReference != value || value == null)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        D.KeyInfo<int> key = value.GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.SaleAcctRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new D.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else // empty entity reference, so set to 0
                    {
                        MyEntity.SaleAcctRecordNumber = 0;
                    }

                    m_salesAccountReference = value;
                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }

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
                    // Stocking unit of measure is passed through as a plain string, with no check
                    // at this level against any list of units.
                    if (StockingUM != value)
                    {
                        MyEntity.StockingUM = value;
                        PostPropertySet("StockingUM", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

        public bool SubjectToCommission
        {
            get
            {
                // The domain name differs from the wrapped HasCommission field. The name tables
                // below pair the two in both directions, so filters and sorts on
                // SubjectToCommission use HasCommission.
                return MyEntity.HasCommission;
            }
            set
            {
                try
                {
                    if (SubjectToCommission != value)
                    {
                        MyEntity.HasCommission = value;
                        PostPropertySet("SubjectToCommission", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

        public string UPC
        {
            get
            {
                // UPC is stored in the wrapped UPC_SKU field. Renaming either side means updating
                // both name tables below as well.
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
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if (m_vendorReference == null)
                {
                    // Vendor references use integer record numbers, like the account references,
                    // but are built as EntityReference<Vendor>.
                    m_vendorReference = EntityReference.Create<Vendor>(new D.KeyInfo<Int32>(MyEntity.VendorRecordNumber));
                }
                return m_vendorReference;
            }
            set
            {
                if (m_vendorReference != value || value == null)
                {
                    // Same null, empty and key rules as the account setters: 0 is stored for no
                    // vendor.
                    if (value != null && !value.IsEmpty)
                    {
                        D.KeyInfo<int> key = value.GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.VendorRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new D.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else // empty entity reference, so set to 0
                    {
                        MyEntity.VendorRecordNumber = 0;
                    }

                    m_vendorReference = value;
                    PostPropertySet("VendorReference", value);
                }
            }
        }

        #endregion
		#region Processing Methods
		/// <summary>
		/// Holder for all child entities.  This allows us to dereference all children simultaneously.
		/// </summary>
		protected override void DetachFromDataSource()
		{
            // Drops the four reference caches before the base clears its own caches (custom
            // fields, price levels and the taxable flag), so every lazily built child is rebuilt
            // from the newly attached data on its next read.
            m_cogsAccountReference = null;
            m_salaryAccountReference = null;
            m_salesAccountReference = null;
            m_vendorReference = null;
			base.DetachFromDataSource();
		}

        #region Evaluate Support

        /// <summary>
        /// Lookup table for property name bindings between DOM and BLL).  Note that this excludes any fully qualified path
        /// and array indices which are handled in MapPropertyPath.
		/// Base class' property name binding is also checked if not a key in this instance.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string> {
			{"COGSAcctRecordNumber", "COGSAccountReference"},
			{"PurchaseDescription", "DescriptionForPurchases"},
			{"SalesDescription", "DescriptionForSales"},
			{"Location", "Location"},
			{"InvAcctRecordNumber", "SalaryAccountReference"},
			{"SaleAcctRecordNumber", "SalesAccountReference"},
			{"StockingUM", "StockingUM"},
			{"HasCommission", "SubjectToCommission"},
			{"UPC_SKU", "UPC"},
			{"VendorRecordNumber", "VendorReference"},
		};

        /// <summary>
        /// Given a Zenvato domain property path, find the BLL or Framework SDK property path
        /// that is used by the backend.
        /// </summary>
        /// <param name="propertyPath"></param>
        /// <returns>BLL property path</returns>
        internal static string MapServiceItemPropertyPath(string propertyPath)
        {
            // Resolves only the names this class adds. Any other name goes to
            // MapInventoryItemPropertyPath and from there to the base mapping. Example: "UPC"
            // yields "UPC_SKU", while "SalesTaxType" misses here and yields "TaxFlag" from
            // InventoryItem.
            string bllEntityProperty = string.Empty;

            //Whole property only because there are no SubEntity Domain entities for InventoryItemDetail
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // Key is matched here before the inventory item mapping and yields Guid, the same
                // field InventoryItem maps it to.
                case "Key":
                    bllEntityProperty = "Guid";
                    break;
                case "COGSAccountReference":
                    bllEntityProperty = "COGSAcctRecordNumber";
                    break;
                case "DescriptionForPurchases":
                    bllEntityProperty = "PurchaseDescription";
                    break;
                case "DescriptionForSales":
                    bllEntityProperty = "SalesDescription";
                    break;
                case "Location":
                    bllEntityProperty = "Location";
                    break;
                // Salary account filters run against InvAcctRecordNumber, the field the
                // SalaryAccountReference setter writes.
                case "SalaryAccountReference":
                    bllEntityProperty = "InvAcctRecordNumber";
                    break;
                case "SalesAccountReference":
                    bllEntityProperty = "SaleAcctRecordNumber";
                    break;
                case "StockingUM":
                    bllEntityProperty = "StockingUM";
                    break;
                case "SubjectToCommission":
                    bllEntityProperty = "HasCommission";
                    break;
                case "UPC":
                    bllEntityProperty = "UPC_SKU";
                    break;
                case "VendorReference":
                    bllEntityProperty = "VendorRecordNumber";
                    break;
                // Inherited names such as Category or SalesTaxType fall through, and so does any
                // unknown name.
                default:
                    bllEntityProperty = MapInventoryItemPropertyPath(propertyPath);
                    break;
            }

            return bllEntityProperty;
        }

        /// <summary>
        /// Take the value the user declares in the filter and transform it to a value that the
        /// BLL/framework understands.
        /// </summary>
        /// <param name="propertyPath">filter property path</param>
        /// <param name="value">filter value</param>
        /// <returns></returns>
        internal static object TransformServiceItemPropertyValue(string propertyPath, object value)
        {
            // Starts as the raw value. If a reference's key is not of the expected type, GetKey
            // yields null and the reference itself is returned unchanged.
            object translation = value;
            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // Key filters need an EntityReference<ServiceItem>, whose Guid key is extracted. A
                // reference to another entity type, or a null value, fails the is test and throws
                // ArgumentException.
                case "Key":
                    if (value is EntityReference<ServiceItem>)
                    {
                        D.KeyInfo<Guid> key = ((EntityReference<ServiceItem>)value).GetKey<D.KeyInfo<Guid>>();
                        if (null != key)
                        { translation = key.Key; }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                // Account and vendor references reduce to their integer record numbers, the form
                // stored in the mapped fields. For example, a reference holding KeyInfo<int> 42
                // becomes 42 for comparison with COGSAcctRecordNumber.
                case "COGSAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        D.KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        { translation = key.Key; }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalaryAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        D.KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        { translation = key.Key; }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        D.KeyInfo<int> key = ((EntityReference<Account>)value).GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        { translation = key.Key; }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                // Vendor filters must use an EntityReference<Vendor>. An account reference here
                // fails the is test and throws, even though it also carries an integer key.
                case "VendorReference":
                    if (value is EntityReference<Vendor>)
                    {
                        D.KeyInfo<int> key = ((EntityReference<Vendor>)value).GetKey<D.KeyInfo<int>>();
                        if (null != key)
                        { translation = key.Key; }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                // Other names go to the InventoryItem transform. For example, a SalesTaxType value
                // of 3 becomes the unsigned TaxFlag 2 there.
                default:
                    translation = TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return translation;
        }

        /// <summary>
        /// Transform a filter to a structure that is compatible with the backend.  The source
        /// propExpr is a filter based on domain entity properties.  The resultant filter has 
        /// properties that are compatible with the BLL/Framework SDK.
        /// </summary>
        /// <param name="propExpr">filter expression input with domain properties</param>
        /// <param name="propertyPath">domain entity translation is based upon</param>
        /// <returns>translated filter expression</returns>
        internal static f.FilterExpression TranslateServiceItemPropertyFilterExpression(f.PropertyFilterExpression propExpr, string propertyPath)
        {
            f.FilterExpression filterExpr = null;

            // Each name this class adds returns propExpr unchanged. Other names, including
            // inherited ones, go to the InventoryItem translator.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    filterExpr = propExpr;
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
                    filterExpr = propExpr;
                    break;
                default:
                    filterExpr = TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filterExpr;
        }

        /// <summary>
        /// Translate a filter that will be used to subsort entities.
        /// </summary>
        /// <param name="domainPropertyPath">filter expressing in domain property path terms</param>
        /// <param name="bllPropertyPath">equivalent filter expressed in BLL/Framework SDK terms</param>
        /// <param name="isAscending">sort direction</param>
        /// <returns>resultant translated filter</returns>
        internal static f.SortExpression TranslateServiceItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            f.SortExpression sortExpr = null;

            // Key and the service names all sort directly on the already mapped bllPropertyPath.
            // The domain path only selects the branch, and isAscending picks the direction.
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if (isAscending)
                    { sortExpr = f.SortExpression.OrderByAscending(bllPropertyPath); }
                    else
                    { sortExpr = f.SortExpression.OrderByDescending(bllPropertyPath); }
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
                    if (isAscending)
                    { sortExpr = f.SortExpression.OrderByAscending(bllPropertyPath); }
                    else
                    { sortExpr = f.SortExpression.OrderByDescending(bllPropertyPath); }
                    break;
                // Inherited names go to the InventoryItem sorter, which applies the same ascending
                // or descending choice for its own names.
                default:
                    sortExpr = TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sortExpr;
        }

        /// <summary>
        /// For property path mapping: BLL to DOM
        /// </summary>
        /// <param name="wrappedPropertyName">BLL property path</param>
        /// <returns>DOM property path</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;

            // The lookup is by BLL name, the dictionary key, and returns the domain name. Misses
            // go to the InventoryItem table and then further up. Example: "UPC_SKU" gives "UPC",
            // and "TaxFlag" gives "SalesTaxType" from the base table.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            { propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName); }

            return propertyName;
        }

        /// <summary>
        /// Used to validate whether or not the expression exists is valid or not.
        /// </summary>
        /// <param name="propertyName">filter path name</param>
        /// <returns>true, if property name expression can be validated</returns>
        internal static bool DoesServiceItemPropertyExist(string propertyName)
        {
            // Checks domain names, which are the dictionary values, not BLL names.
            // "VendorReference" is found here but "VendorRecordNumber" is not. A miss falls
            // through to the InventoryItem table and then to the base check.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesInventoryItemPropertyExist(propertyName);
        }


        #endregion

		#endregion
    }
}
