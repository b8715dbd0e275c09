using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
	// Register related types (used by the Product Customization Compatibility Framework) --
	// by designating them as "related" to this PAW type, since they are accessible through
	// public members/properties of this type, or are used as arguments for the public methods/properties of this type.
	//
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.UnitMeasure))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.UnitOfMeasureFactory))]
	public class UnitOfMeasure : BaseDomainEntity
    {
        #region Internal constructor -- called by the factory, to wrap a Business Logic entity

        /// <remarks>
        /// Make this internal -- the constructor should not be accessible to anybody outside of 
        /// the Domain/DataAccess assembly, so that any instantiation of a Domain entity must be done 
        /// through the factory.
        /// </remarks>
        internal UnitOfMeasure(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.UnitMeasure zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion

        #region Public properties
        /// <summary>
        /// A shortcut property for accessing the unit of measure's entity key.
        /// </summary>
        /// <remarks>
        /// This property is merely a shortcut to the 'Key' property, also defined on the base type
        /// <c>BaseDomainEntity</c>; the 'Key' in the base type is defined for uniformity across all domain
        /// entities -- this property is the unit of measure specific accessor method that can
        /// be used to retrieve the entity reference for a specific unit of measure instance.
        /// </remarks>
        public EntityReference<UnitOfMeasure> Key
        {
            // The cast holds because GenerateKeyFromWrappedEntity builds the key with
            // EntityReference.Create<UnitOfMeasure>, so the base key is always of this generic
            // type.
            get { return (EntityReference<UnitOfMeasure>)KeyAsBaseType; }
        }

        #endregion

        #region Implementation details

        /// <summary>
        /// Get a reference to (i.e. key of) the underlying BLL entity for this domain entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from whatever GetKeys returns for the wrapped record;
            // TransformUnitOfMeasurePropertyValue later reads it back as KeyInfo<Guid>, so the two
            // must agree.
            return EntityReference.Create<UnitOfMeasure>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Typed view of the wrapped record; the cast matches the type the internal constructor
        /// accepts.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.UnitMeasure MyEntity
        {
            get
            {
                return (Sage.Zenvato.BusinessLogic.UnitMeasure)WrappedEntity;
            }
        }

        /// <summary>
        /// Convert a domain property path (for a unit of measure) into a corresponding BLL property path (if needed).
        /// </summary>
        internal static string MapUnitOfMeasurePropertyPath(string propertyPath)
        {
            string bllPropertyPath = string.Empty;

            // "Key" exists only on the domain side, so it is routed to the record's UMGuID column;
            // every other name falls through to the shared base mapping.
            if (GetPropertyNameFromPropertyPath(propertyPath) == "Key")
            {
                bllPropertyPath = "UMGuID";
            }
            else
            {
                bllPropertyPath = MapBaseDomainEntityPropertyPath(propertyPath);
            }

            return bllPropertyPath;
        }

        /// <summary>
        /// Convert a value destined for a unit of measure's property into a correct value type 
        /// (for subsequent use with the corresponding BLL property).
        /// </summary>
        internal static object TransformUnitOfMeasurePropertyValue(string propertyPath, object value)
        {
            object bllValue = value;

            if (GetPropertyNameFromPropertyPath(propertyPath) == "Key")
            {
                // Only an EntityReference<UnitOfMeasure> is accepted for "Key"; a raw Guid, a
                // reference to another entity type or null all reach the throw below.
                if (value is EntityReference<UnitOfMeasure>)
                {
                    KeyInfo<Guid> keyInfo = ((EntityReference<UnitOfMeasure>)value).GetKey<KeyInfo<Guid>>();
                    // If the reference holds no KeyInfo<Guid>, the reference itself is passed on
                    // unchanged as the filter value.
                    if (null != keyInfo)
                    {
                        bllValue = keyInfo.Key;
                    }
                }
                else
                {
                    // Raised for any non-reference value, including null, so a caller cannot
                    // filter on "Key" with a bare Guid.
                    throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                bllValue = TransformBaseDomainEntityPropertyValue(propertyPath, value);
            }

            return bllValue;
        }

        /// <summary>
        /// Convert a domain property filter expression (for a unit of measure) into a corresponding BLL property
        /// filter expression.
        /// </summary>
        internal static FilterExpression TranslateUnitOfMeasurePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression bllExpr = null;

            if (GetPropertyNameFromPropertyPath(propertyPath) == "Key")
            {
                // A "Key" filter is passed through as is; the value translation above is what
                // turns its reference into a Guid.
                bllExpr = propExpr;
            }
            else
            {
                bllExpr = TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
            }

            return bllExpr;
        }

        /// <summary>
        /// Convert a domain property sorter expression (for a unit of measure) into a corresponding BLL property
        /// sorter expression.
        /// </summary>
        internal static SortExpression TranslateUnitOfMeasureSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpression = null;

            // Sorting on "Key" just orders by the already mapped record path, such as UMGuID, in
            // the requested direction.
            if (GetPropertyNameFromPropertyPath(domainPropertyPath) == "Key")
            {
                if (isAscending)
                    sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                else
                    sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
            }
            else
            {
                sortExpression = TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
            }

            return sortExpression;
        }

        /// <summary>
        /// Maps a record property name back to the domain name, using this type's table first and
        /// the base mapping for anything not found.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string property = string.Empty;

            // Translate certain names into their domain alternatives...
            if (s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property) == false)
                property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);

            return property;
        }

        internal static bool DoesUnitOfMeasurePropertyExist(string propertyName)
        {
            // The table is searched by value, so a name counts as existing only if it is a domain
            // name in the table or known to the base type.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesBaseDomainEntityPropertyExist(propertyName));
        }

        // Mappings for each BLL property to their domain mapping...
        //
        static private Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>();

        #endregion

	}
}
