using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Framework = Sage.DALRONO.RALNONO.Framework;

namespace Sage.Zenvato.Domain.Entities
{
    /// <exclude/>
    public
        abstract
        class DomainAddress : Sage.Zenvato.Domain.Entities.BaseDomainEntity
    {
        /// <summary>
        /// Creates an address that wraps the given business-logic component.
        /// </summary>
        /// <param name="owningContext"></param>
        /// <param name="zenvatoEntity"></param>
        /// <exclude />
        internal
            DomainAddress(Sage.Zenvato.Domain.CompanyContext owningContext, Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        /// <summary>
        /// Typed view of the wrapped component; the cast assumes derived addresses always wrap a
        /// business-logic Address.
        /// </summary>
        internal 
            Sage.Zenvato.BusinessLogic.Address MyEntity
        {
            get
            {
                // An InvalidCastException is thrown here if the wrapped component is not an
                // Address.
                return (Sage.Zenvato.BusinessLogic.Address)WrappedValidatingComponent;
            }
        }
        /// <summary />
        public
            abstract
            string
            Address1
        {
            get;
            set;
        }
        /// <summary />
        public
            abstract
            string
            Address2
        {
            get;
            set;
        }
        /// <summary />
        public
            abstract
            string
            City
        {
            get;
            set;
        }
        /// <summary />
        public
            abstract
            string
            State
        {
            get;
            set;
        }
        /// <summary />
        public
            abstract
            string
            Zip
        {
            get;
            set;
        }
        /// <summary />
        public
            abstract
            string
            Country
        {
            get;
            set;
        }
        /// <summary />
        public
            abstract
            string
            SalesTaxCode
        {
            get;
            set;
        }

        /// <summary>
        /// Maps the 'affixed' property paths from the domain entity to their associated "wrapped" entity paths.
        /// </summary>
        /// <exclude />
        internal
            static
            string
            MapDomainAddressPropertyPath(string propertyPath)
        {
            // The extracted property name is discarded; every address path is handed to the base
            // mapping unchanged.
            BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            return Sage.Zenvato.Domain.Entities.BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
        }
        /// <summary>
        /// Performs any specified transformations on the values of the properties when they are translated to the underlying Zenvato entity.
        /// </summary>
        /// <exclude />
        internal
            static
            object
            TransformDomainAddressPropertyValue(string propertyPath, object value)
        {
            // As with the mapping, the name is unused and all values take the base transformation.
            BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            return Sage.Zenvato.Domain.Entities.BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
        }
        /// <summary>
        /// Translates any specified custom filter values for the properties of the domain entity to a type
        /// that is supported by the Zenvato COM API.
        /// </summary>
        /// <exclude />
        internal
            static
            FilterExpression
            TranslateDomainAddressPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // Address adds no properties of its own to filtering, so filter translation is fully
            // delegated.
            return Sage.Zenvato.Domain.Entities.BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
        }
        /// <summary>
        /// Translates a sort for a given domain property into one that will be supported by the underlying COM API.
        /// </summary>
        /// <exclude />
        internal
            static
            SortExpression
            TranslateDomainAddressSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            // Sorts likewise use the base entity's translation for every path.
            return Sage.Zenvato.Domain.Entities.BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
        }
        /// <summary>
        /// Determines if the specified framework propertyName exists for the DomainAddress entity type.
        /// </summary>
        /// <param name="propertyName">Name of the property to check for existence.</param>
        /// <returns>True if exists; otherwise, false.</returns>
        /// <exclude />
        internal
            static
            bool
            DoesDomainAddressPropertyExist(string propertyName)
        {
            // Only base entity properties are reported; the abstract address properties are not
            // listed here, so derived types must report them themselves.
            return
                BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
    }
}
