using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Entities;
using ZenvatoDataTypes = Sage.Zenvato.DataTypes;
using CF = Sage.Zenvato.DataAccess.CustomFieldData;
using Sage.Zenvato.Domain.Factories;
using D = Sage.DALRONO.RALNONO.Framework.DataTypes;
using f = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using BLL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using RelatedTypeCategories = Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category;
using System.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Both attributes tie this domain type to the wrapped business-logic InventoryItem and to its
    /// factory, so the framework can find the related types from this class.
    /// </summary>
    [BLL.RelatedFrameworkTypes(RelatedTypeCategories.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [BLL.RelatedFrameworkTypes(RelatedTypeCategories.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.InventoryItemFactory))]
    public abstract class InventoryItem : BaseDomainEntity
    {
        #region Properties

        /// <summary>
        /// Each derived type maps this to its own backing record number, so the abstract
        /// declaration leaves storage to them.
        /// </summary>
        public abstract EntityReference<Account> SalesAccountReference  { get; set; }

        /// <summary>
        /// Get quantity on-hand as of a given date.  This amount is the
        /// total of all the quantities recorded for the InventoryActivity entries
        /// for this InventoryItem entry for the given time period.
        /// So if the date given is the present date, this amount is the current
        /// quantity on-hand.
        /// </summary>
        /// <param name="date">date for determination of quantity on-hand</param>
        /// <returns>quantity on-hand</returns>
        public decimal QuantityOnHand(DateTime date)
        {
            // Any exception from the wrapped entity is rethrown as a domain exception, so callers
            // see one exception family.
            try
            {
                return MyEntity.LookupQuantityOnHand(date);
            }
            catch (Exception ime)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ime);
            }
        }

        /// <summary>
        /// Get quantity available as of a given date.  This amount is the
        /// total of all the initial available quantities recorded for this InventoryItem entry
        /// and all the quantities on-hand recorded for the InventoryActivity entries
        /// for this InventoryItem entry for the given time period.
        /// So if the date given is the present date, this amount is the current
        /// quantity available.
        /// </summary>
        /// <param name="date">date for determination of quantity available</param>
        /// <returns>quantity available</returns>
        public decimal QuantityAvailable(DateTime date)
        {
            try
            {
                // The stored default is an integer flag. Only the value 1 counts purchase orders
                // in the available quantity; 0 or any other value leaves them out.
                return MyEntity.CalculateQuantityAvailable(date, InvDefaults.Instance.IncludePOWhenCalcQuantityAvail == 1 ? true : false);
            }
            catch (Exception ime)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ime);
            }
        }

        /// <summary>
        /// Built on first read and kept until DetachFromDataSource clears it.
        /// </summary>
        private List<PriceLevel> m_priceLevels;
        /// <summary>
        /// Accesor methods to a list of PriceLevel domain entities
        /// </summary>
        public virtual List<PriceLevel> PriceLevels
        {
            get
            {
                // Each PriceLevel gets the whole PriceLevels array plus its index rather than a
                // copy of one element. With an array of length 3, the list holds entries for
                // indexes 0, 1 and 2. An empty array gives an empty list.
                if (m_priceLevels == null)
                {
                    m_priceLevels = new List<PriceLevel>();
                    for (int i = 0; i < MyEntity.PriceLevels.Length; ++i)
                    {
                        m_priceLevels.Add(new PriceLevel(MyEntity.PriceLevels, i));
                    }
                }
                return m_priceLevels;
            }
        }

        /// <summary>
        /// Built on first read from the item's stored custom field values and the company-wide
        /// custom field definitions. Kept until DetachFromDataSource.
        /// </summary>
        private CustomFieldValueList m_customFieldValues;
        /// <summary>
        /// Accesor methods to a list of CustomFieldValue domain entities
        /// </summary>
        public CustomFieldValueList CustomFieldValues
        {
            get
            {
                if (m_customFieldValues == null)
                {
                    CF[] customFieldData = InvDefaults.Instance.CustomFields;
                    m_customFieldValues = new CustomFieldValueList(this.Context,
                                                                   new D.PrimitiveOwnedArray<string>(this.MyEntity, "CustomField", this.MyEntity.CustomField),
                                                                   customFieldData);
                }

                return m_customFieldValues;
            }
            set
            {
                // The comparison goes through the getter, so the lazy list is built first if it
                // does not exist yet. Assigning the same instance posts no change notice.
                if (CustomFieldValues != value)
                {
                    m_customFieldValues = value;
                    PostPropertySet("CustomFieldValues", value);
                }
            }
        }

        /// <summary>
        /// Cache of the taxable flag taken from the AR sales type table. The SalesTaxType setter
        /// and DetachFromDataSource reset it to null, so the next read looks it up again.
        /// </summary>
        private bool? m_isTaxable;
        public bool IsTaxable
        {
            get
            {
                if (!m_isTaxable.HasValue)
                {
                    // TaxFlag is the zero-based index into ARDefaults.SalesType. Its value is used
                    // as stored, without the +1 that SalesTaxType adds.
                    m_isTaxable = Sage.Zenvato.BusinessLogic.ARDefaults.Instance.SalesType[(int)MyEntity.TaxFlag].Taxable;
                }

                return m_isTaxable.Value;
            }
        }

        /// <summary>
        /// Example: a stored TaxFlag of 0 reads as SalesTaxType 1, and setting SalesTaxType 3
        /// stores TaxFlag 2.
        /// </summary>
        public int SalesTaxType
        {
            // From 1 to [5;11] but actually in Zenvato the value range is [0;10], 
            // Therefore -1 or +1 is needed so backend will work
            get { return Convert.ToInt32(MyEntity.TaxFlag + 1); }
            set 
            {
                if (this.SalesTaxType != value)
                {
                    // A value of 0 or less gives a negative result here, and Convert.ToUInt32
                    // throws OverflowException for it. That exception is not translated, because
                    // this setter has no try/catch.
                    MyEntity.TaxFlag = Convert.ToUInt32(value - 1);
                    // The taxable flag depends on TaxFlag, so the cache must be dropped whenever
                    // TaxFlag changes.
                    m_isTaxable = null;
                    PostPropertySet("SalesTaxType", value);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new business InventoryItem entity.  The new entity is a constructed from
        /// an InventoryItem entity passed in.
        /// </summary>
        /// <param name="owningContext">Source of the business InventoryItem entity</param>
        /// <param name="zenvatoEntity">The Zenvato InventoryItem entity wrapped by this entity</param>
        internal InventoryItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity) : base(owningContext, zenvatoEntity) { }

        #endregion

        #region Abstract Overrides

        /// <summary>
        /// Typed view of WrappedEntity. The cast holds because the constructor only accepts a
        /// business-logic InventoryItem.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.InventoryItem)this.WrappedEntity; }
        }

        public string Category
        {
            get
            {
                return MyEntity.Category;
            }
            set
            {
                try
                {
                    // Each setter writes through and posts a change notice only when the value
                    // differs, so assigning the current value raises no notice. If the wrapped
                    // entity rejects the value, the notice is not posted.
                    if (Category != value)
                    {
                        MyEntity.Category = value;
                        PostPropertySet("Category", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

	    public ZenvatoDataTypes.InventoryItemType Classification
	    {
		    get
		    {
			    return MyEntity.Class;
		    }
		    set
		    {
                try
                {
			        if (Classification != value)
			        {
				        MyEntity.Class = value;
                        PostPropertySet("Classification", value);
			        }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
	    }

        public string Description
        {
            get
            {
                return MyEntity.Description;
            }
            set
            {
                try
                {
                    if (Description != value)
                    {
                        MyEntity.Description = value;
                        PostPropertySet("Description", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

        public string ID
        {
            get
            {
                return MyEntity.ID;
            }
            set
            {
                try
                {
                    if (ID != value)
                    {
                        MyEntity.ID = value;
                        PostPropertySet("ID", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

        public bool IsInactive
        {
            get
            {
                return MyEntity.IsInactive;
            }
            set
            {
                try
                {
                    if (IsInactive != value)
                    {
                        MyEntity.IsInactive = value;
                        PostPropertySet("IsInactive", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
        }

        /// <summary>
        /// Read-only. The wrapped entity sets this when the record is saved, so no setter or change
        /// notice exists.
        /// </summary>
        public DateTime LastSavedAt
        {
            get
            {
                return MyEntity.LastSavedAt;
            }
        }

	    public string Note
	    {
		    get
		    {
			    return MyEntity.Note;
		    }
		    set
		    {
                try
                {
			        if (Note != value)
			        {
				        MyEntity.Note = value;
                        PostPropertySet("Note", value);
			        }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
                }
            }
	    }

        public string PartNumber
        {
            get
            {
                return MyEntity.PartNumber;
            }
            set
            {
                try
                {
                    if (PartNumber != value)
                    {
                        MyEntity.PartNumber = value;
                        PostPropertySet("PartNumber", value);
                    }
                }
                catch (Exception wrappedEntityException)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, wrappedEntityException);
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
            // Drops every cached child built from the wrapped entity, so nothing stale survives
            // once the entity is detached. The caches are cleared before the base detach runs.
            m_customFieldValues = null;
            m_priceLevels = null;
            m_isTaxable = null;
            base.DetachFromDataSource();
        }

        #region Evaluate Support

        /// <summary>
        /// Lookup table for property name bindings between DOM and BLL).  Note that this excludes any fully qualified path
        /// and array indices which are handled in MapPropertyPath.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string> {
			{"Category", "Category"},
			{"Class", "Classification"},
			{"CustomField", "CustomFieldValues"},
			{"Description", "Description"},
			{"NOMAPPING_EntityReferenceType", "EntityReferenceType"},
			{"ID", "ID"},
			{"IsInactive", "IsInactive"},
			{"NOMAPPING_IsTaxable", "IsTaxable"},
			{"LastSavedAt", "LastSavedAt"},
			{"Note", "Note"},
			{"PartNumber", "PartNumber"},
			{"Data", "PriceLevels"},
			{"TaxFlag", "SalesTaxType"},
		};

        /// <summary>
        /// Given a Zenvato domain property path, find the BLL or Framework SDK property path
        /// that is used by the backend.
        /// </summary>
        /// <param name="propertyPath"></param>
        /// <returns>BLL property path</returns>
        internal static string MapInventoryItemPropertyPath(string propertyPath)
        {
            // Maps the domain name to the BLL name. Names not listed fall through to the base
            // entity mapping. Only the final property name is considered, never a nested path.
            string bllEntityProperty = string.Empty;

            //Whole property only because there are no SubEntity Domain entities for InventoryItemDetail
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // The domain Key is filtered and sorted through the record's Guid column.
                case "Key":
                    bllEntityProperty = "Guid";
                    break;
                case "Category":
                    bllEntityProperty = "Category";
                    break;
                case "Classification":
                    bllEntityProperty = "Class";
                    break;
                case "Description":
                    bllEntityProperty = "Description";
                    break;
                case "ID":
                    bllEntityProperty = "ID";
                    break;
                case "IsInactive":
                    bllEntityProperty = "IsInactive";
                    break;
                case "LastSavedAt":
                    bllEntityProperty = "LastSavedAt";
                    break;
                case "Note":
                    bllEntityProperty = "Note";
                    break;
                case "PartNumber":
                    bllEntityProperty = "PartNumber";
                    break;
                case "SalesTaxType":
                    bllEntityProperty = "TaxFlag";
                    break;
                default:
                    bllEntityProperty = MapBaseDomainEntityPropertyPath(propertyPath);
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
        internal static object TransformInventoryItemPropertyValue(string propertyPath, object value)
        {
            object translation = value;
            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            // A filter on Key must use an EntityReference<InventoryItem>. Its Guid key replaces
            // the value. If the reference has no Guid key, the value passes on unchanged. Any
            // other value type throws ArgumentException.
            if (propertyName == "Key")
            {
                if (value is EntityReference<InventoryItem>)
                {
                    D.KeyInfo<Guid> key = ((EntityReference<InventoryItem>)value).GetKey<D.KeyInfo<Guid>>();
                    if (null != key)
                    { translation = key.Key; }
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }

            }

            else if (propertyName == "SalesTaxType")
            {
                // The exposed number is one higher than the stored unsigned TaxFlag.
                if (value != null)
                { translation = Convert.ToUInt32(Convert.ToInt32(value) - 1); }
            }
            else
            {
                // Every property other than Key goes to the base entity transform, including the
                // plain fields of this class.
                translation = TransformBaseDomainEntityPropertyValue(propertyPath, value);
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
        internal static f.FilterExpression TranslateInventoryItemPropertyFilterExpression(f.PropertyFilterExpression propExpr, string propertyPath)
        {
            f.FilterExpression filterExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // The value has already been transformed and the name mapped by the methods above,
                // so these properties need no restructuring and the expression passes through
                // unchanged.
                case "Key":
                    filterExpr = propExpr;
                    break;
                case "Category":
                case "Classification":
                case "Description":
                case "ID":
                case "IsInactive":
                case "LastSavedAt":
                case "Note":
                case "PartNumber":
                case "SalesTaxType":
                    filterExpr = propExpr;
                    break;
                default:
                    filterExpr = TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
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
        internal static f.SortExpression TranslateInventoryItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            f.SortExpression sortExpr = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                // bllPropertyPath is expected to be already mapped (for example Key to Guid), so
                // the sort uses it as given. Unlisted names go to the base sorter.
                case "Key":
                    if (isAscending)
                    { sortExpr = f.SortExpression.OrderByAscending(bllPropertyPath); }
                    else
                    { sortExpr = f.SortExpression.OrderByDescending(bllPropertyPath); }
                    break;
                case "Category":
                case "Classification":
                case "Description":
                case "ID":
                case "IsInactive":
                case "LastSavedAt":
                case "Note":
                case "PartNumber":
                case "SalesTaxType":
                    if (isAscending)
                    { sortExpr = f.SortExpression.OrderByAscending(bllPropertyPath); }
                    else
                    { sortExpr = f.SortExpression.OrderByDescending(bllPropertyPath); }
                    break;
                default:
                    sortExpr = TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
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

            // Falls back to the base mapping when the BLL name is not a key in this class's table.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            { propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName); }

            return propertyName;
        }

        /// <summary>
        /// Used to validate whether or not the expression exists is valid or not.
        /// </summary>
        /// <param name="propertyName">filter path name</param>
        /// <returns>true, if property name expression can be validated</returns>
        internal static bool DoesInventoryItemPropertyExist(string propertyName)
        {
            // Matches domain names, so it searches the values, not the keys, of the lookup table.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesBaseDomainEntityPropertyExist(propertyName);
        }


        #endregion


        #endregion
    }
}
