/*
 * Wraps a business-layer address record as a vendor's address and exposes the owning vendor as a
 * typed entity reference. The reference is built lazily from the wrapped VendorRecordNumber and
 * cached, its setter writes the number back before updating the cache and calling PostPropertySet,
 * and DetachFromDataSource clears the cache. The static Map, Transform and Translate methods
 * convert domain property paths, filter values and sort requests for Key and VendorEntityReference
 * and pass every other name to the Address versions. A static dictionary supports reverse lookup
 * and existence checks.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using BizLogic = Sage.Zenvato.BusinessLogic;

#endregion

namespace Sage.Zenvato.Domain.Entities
    {
    /// <summary>
    /// The address to send correspondence to the vendor contact.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BizLogic.Address))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorAddressFactory))]
    public class VendorAddress : Address
    {
    #region Internal Constructors

        /// <summary>
        /// Hands the context and wrapped address to the base unchanged; the vendor reference cache
        /// starts null.
        /// </summary>
        internal VendorAddress(CompanyContext owningContext, BizLogic.Address zenvatoEntity) :
            base(owningContext, zenvatoEntity)
        {
        }

    #endregion Internal Constructors

    #region Public Properties

        /// <summary>
        /// Provides the key for this <see cref="VendorAddress"/>.
        /// </summary>
        public EntityReference<VendorAddress> Key
        {
            // The explicit cast throws if the base key is a reference to another entity type.
            get { return (EntityReference<VendorAddress>) KeyAsBaseType; }
        }

        /// <summary>
        /// Generates a key, based on values from the wrapped entity
        /// </summary>
        /// <returns>
        /// An <see cref="EntityReference"/> that contains the key values for the wrapped entity
        /// </returns>
        protected override EntityReference GenerateKeyFromWrappedEntity() { return EntityReference.Create<VendorAddress>(WrappedEntity.GetKeys()); }
    
        /// <summary>
        /// Returns the wrapped business object.
        /// </summary>
        internal BizLogic.Address MyEntity { get { return (BizLogic.Address) WrappedEntity; } }

        /// <summary>
        /// Returns an entity reference to the vendor entity.
        /// </summary>
        public EntityReference<Vendor> VendorEntityReference
            {
            get
                {
                // Unlike a missing link elsewhere, a VendorRecordNumber of 0 still produces a
                // reference, keyed by KeyInfo<int>(0), and that reference is cached.
                if (m_vendorEntityReference == null)
                    {
                    m_vendorEntityReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));
                    }
                return m_vendorEntityReference;
                }
            set
                {
                // An equal value writes nothing and skips PostPropertySet; the comparison goes
                // through the getter, so it may build the cache first.
                if (VendorEntityReference != value)
                    {
                    if (null != value && false == value.IsEmpty)
                        {
                        // Only a KeyInfo<int> key can be stored; any other key type throws
                        // RecordNotFoundException before the record changes.
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                            MyEntity.VendorRecordNumber = key.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    else
                        {
                        // Null or empty references store 0; after the cache is cleared, the getter
                        // then returns a reference keyed by 0 instead of null.
                        MyEntity.VendorRecordNumber = 0;
                        }
                    // The cache is set after the record write so a failure above leaves both in
                    // agreement.
                    m_vendorEntityReference = value;
                    PostPropertySet("VendorEntityReference", value);
                    }
                }
            }
    
    
        /// <summary>
        /// Clears out all data in the wrapped entity, leaving it as a null entity.
        /// </summary>
        protected override void DetachFromDataSource()
            {
            // In a derived class that defines properties of EntityReference type, 
            // set values to null and they will be regenerated when next referenced.
            m_vendorEntityReference = null;
            // Base cleanup runs once the cached reference has been nulled.
            base.DetachFromDataSource();
            }

    #endregion Public Properties

        /// <summary>
        /// Maps the domain property name to the address field used in queries, such as
        /// "VendorEntityReference" to "VendorRecordNumber"; Key maps to "Guid", and other names go
        /// to MapAddressPropertyPath.
        /// </summary>
        internal static string MapVendorAddressPropertyPath(string propertyPath)
            {
            string propertyName = string.Empty;
    
            switch (GetPropertyNameFromPropertyPath(propertyPath))
                {
                case "Key":
                    propertyName = "Guid";
                    break;
    
                case "VendorEntityReference":
                    propertyName = "VendorRecordNumber";
                    break;
    
                default:
                    propertyName = MapAddressPropertyPath(propertyPath);
                    break;
                }
            return propertyName;
            }
    
        /// <summary>
        /// Reduces filter values to the stored form; for example a vendor reference keyed by 7
        /// becomes the integer 7.
        /// </summary>
        internal static object TransformVendorAddressPropertyValue(string propertyPath, object value)
            {
            object newValue = value;
            string typeName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (typeName)
            {
                case "Key":
                    // Values that are not a VendorAddress reference with a Guid key pass through
                    // unchanged.
                    var guid1 = (value as EntityReference<VendorAddress>)?.GetKey<KeyInfo<Guid>>();
                    if (null != guid1)
                        newValue = guid1.Key;
                    break;
            
                    case "VendorEntityReference":
                    // Reference to a Vendor entity. Extract the record number.
                    var reference1 = value as EntityReference<Vendor>;
                    // Filtering on the vendor reference needs an EntityReference<Vendor>; null or
                    // any other type throws ArgumentException.
                    if (null == reference1)
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    // A reference whose key is not KeyInfo<int> is passed on as the reference
                    // object itself.
                    var key1 = reference1.GetKey<KeyInfo<int>>();
                    if (null != key1)
                        newValue = key1.Key;
                    break;
    
                default:
                    // Try the base class
                    newValue = TransformAddressPropertyValue(propertyPath, value);
                    break;
                }
            return newValue;
            }

        /// <summary>
        /// Both own properties keep the expression exactly as given; other paths are translated by
        /// the Address base.
        /// </summary>
        internal static FilterExpression TranslateVendorAddressPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
            {
            FilterExpression filter = null;
    
            string typeName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (typeName)
            {
                case "Key":
                    filter = propExpr;
                    break;
    
                case "VendorEntityReference":
                    filter = propExpr;
                    break;
    
                default:
                    // Try the base class
                    filter = TranslateAddressPropertyFilterExpression(propExpr, propertyPath);
                    break;
                }
            return filter;
            }
    
        /// <summary>
        /// Key and the vendor reference sort on the business-layer path in the requested direction;
        /// everything else is sorted by the base.
        /// </summary>
        internal static SortExpression TranslateVendorAddressSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
            {
            SortExpression sorter = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
            case "Key":
                if(isAscending)
                    sorter = SortExpression.OrderByAscending(bllPropertyPath);
                else
                    sorter = SortExpression.OrderByDescending(bllPropertyPath);
                break;
    
            case "VendorEntityReference":
                if(isAscending)
                    sorter = SortExpression.OrderByAscending(bllPropertyPath);
                else
                    sorter = SortExpression.OrderByDescending(bllPropertyPath);
                break;

            default:
                // Try the base class
                sorter = TranslateAddressSorter(domainPropertyPath, bllPropertyPath, isAscending);
                break;
            }
            return sorter;
            }

        /// <summary>
        /// Looks up the domain property for a wrapped field, for example "VendorRecordNumber" to
        /// "VendorEntityReference", and asks the base on a miss.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
            {
            string propertyName = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return propertyName;
            }
    
        internal static bool DoesVendorAddressPropertyExist(string propertyName)
            {
            // Tests the domain-side names (dictionary values), then falls back to the Address
            // check.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Address.DoesAddressPropertyExist(propertyName);
            }

        /// <summary>
        /// Wrapped field name to domain property name; one shared static map that the code here
        /// only reads.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
            {
                { "VendorRecordNumber", "VendorEntityReference" }
            };

        /// <summary>
        /// Cached vendor reference; null until first read and again after detaching.
        /// </summary>
        private EntityReference<Vendor> m_vendorEntityReference;
    }
    }
