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
    /// A domain ChargeItem object.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ChargeItemFactory))]
    public class ChargeItem : InventoryItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChargeItem"/> class.
        /// </summary>
        /// <param name="owningContext">The owning context.</param>
        /// <param name="zenvatoEntity">The BLL inventory item.</param>
        internal ChargeItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
             : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the key for this ChargeItem instance.
        /// </summary>
        public EntityReference<ChargeItem> Key
        {
            get
            {
                return (EntityReference<ChargeItem>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// When overridden by derived classes, retrieves the key of the inner Zenvato entity.
        /// </summary>
        /// <returns>An instance of a class derived from EntityReference.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<ChargeItem>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Returns the zenvato inventory item
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            get
            {
                return (Sage.Zenvato.BusinessLogic.InventoryItem)WrappedEntity;
            }
        }

        /// <summary>
        /// Gets or sets the description of the Charge Item to be used on sales related documents such as Sales Orders and Sales Invoices.
        /// </summary>
        public string DescriptionForSales
        {
            get
            {
                return MyEntity.SalesDescription;
            }
            set
            {
                // Unlike the account reference setter, this setter wraps failures from the
                // business object through ExceptionTranslator so callers see domain exceptions.
                try
                {
                    // Assigning the current value is a no-op and raises no PostPropertySet
                    // notification.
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
        /// Gets or sets the location of the ChargeItem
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
        /// Cached reference built lazily from the record number; it is cleared in
        /// DetachFromDataSource so the next read rebuilds it from the wrapped entity.
        /// </summary>
        private EntityReference<Account> m_salesAccountReference = null;
        /// <summary>
        /// Gets or sets the sales income account reference
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get
            {
                // Built once from SaleAcctRecordNumber and reused, so later writes made straight
                // to MyEntity are not seen until the cache is cleared.
                if(m_salesAccountReference == null)
                {
                    m_salesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.SaleAcctRecordNumber));
                }

                return m_salesAccountReference;
            }
            set
            {
                // Compares references with the != operator, so a different reference instance to
                // the same account still runs the setter and raises PostPropertySet again.
                if(SalesAccountReference != value)
                {
                    // A null or empty reference clears the link by writing record number 0 rather
                    // than leaving the old number in place.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        // A reference whose key is not an int KeyInfo cannot be stored as a record
                        // number, so it fails with RecordNotFoundException and neither the entity
                        // nor the cache changes.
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
                    // The caller's reference is cached as given, even a null one; a null cache
                    // makes the next read rebuild a reference around record number 0.
                    m_salesAccountReference = value;
                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the stocking unit of measure associated with the ChargeItem.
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


        #region internal interface
        /// <summary>
        /// When overridden by derived classes, detaches
        /// an entity from it's data source so that it can
        /// do it's own processing without altering it's data source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            m_salesAccountReference = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Maps a domain property path to the business-object field name used in queries; names not
        /// listed here are passed on to InventoryItem, so each new property needs a case here and
        /// an entry in s_propertyToWrappedPropertyList.
        /// </summary>
        internal static string MapChargeItemPropertyPath(string propertyPath)
        {
            string domainProperty = string.Empty;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Key filters and sorts go against the Guid field, not the int record number
                    // used by the account references.
                    domainProperty = "Guid";
                    break;

                case "DescriptionForSales":
                    domainProperty = "SalesDescription";
                    break;

                case "Location":
                    domainProperty = "Location";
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

                default:
                    domainProperty = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
                    break;
            }
            return domainProperty;
        }

        /// <summary>
        /// Turns a filter value given as a domain reference into the raw key the business object
        /// stores, for example an account reference holding key 42 becomes the int 42.
        /// </summary>
        internal static object TransformChargeItemPropertyValue(string propertyPath, object value)
        {
            object outValue = value;
            string name = GetPropertyNameFromPropertyPath(propertyPath);
            switch (name)
            {
                case "Key":
                    // Key filters must pass an EntityReference<ChargeItem>; any other type, null
                    // included, throws ArgumentException.
                    if(value is EntityReference<ChargeItem>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<ChargeItem>)value).GetKey<KeyInfo<Guid>>();

                        // If the reference carries no Guid key, outValue stays as the reference
                        // object itself and is passed on unchanged.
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

                default:
                    outValue = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return outValue;
        }

        /// <summary>
        /// Every property declared here filters without change; only inherited properties are
        /// rewritten by InventoryItem.
        /// </summary>
        internal static FilterExpression TranslateChargeItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression newExpr = null;
            string name = GetPropertyNameFromPropertyPath(propertyPath);
            switch (name)
            {
                case "Key":
                    newExpr = propExpr;
                    break;

                case "DescriptionForSales":
                case "Location":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                    newExpr = propExpr;
                    break;

                default:
                    newExpr = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return newExpr;
        }

        /// <summary>
        /// bllPropertyPath is expected to be the name already produced by
        /// MapChargeItemPropertyPath; this method only picks the direction.
        /// </summary>
        internal static SortExpression TranslateChargeItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sort = null;
            string name = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (name)
            {
                case "Key":
                    if (isAscending)
                        sort = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sort = SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                case "DescriptionForSales":
                case "Location":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "UPC":
                    if (isAscending)
                        sort = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sort = SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                default:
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
            // Unlisted names fall back to the base mapping, so only the ChargeItem fields need to
            // be in the dictionary.
            string propertyName = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return propertyName;
        }

        // None of the base classes have a class with the same name as this
        // class so use this opportunity to verify that this class supports
        // the 'property' that is provided.
        internal static bool DoesChargeItemPropertyExist(string propertyName)
        {
            // Checks the values, meaning the domain names, so callers must pass domain property
            // names and not business-object field names.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || InventoryItem.DoesInventoryItemPropertyExist(propertyName));
        }

        // This dictionary is used to return the 'PropertyName' given a 'wrappedPropertyName'
        // in all cases the propertyName refers the domain object while wrappedPropertyName refers
        // to the BLL object.
        static private Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            { "SalesDescription", "DescriptionForSales" },
            { "Location", "Location" },
            { "SaleAcctRecordNumber", "SalesAccountReference" },
            { "StockingUM", "StockingUM" },
            { "HasCommission", "SubjectToCommission" },
            { "UPC_SKU", "UPC" }
        };

        #endregion

    }
}
