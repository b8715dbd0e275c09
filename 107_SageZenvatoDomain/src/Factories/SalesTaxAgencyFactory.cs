using System;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using BLL = Sage.Zenvato.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for SalesTaxAgency domain entities. Each one wraps a BLL.SalesTaxAuthority record,
    /// so the domain name and the business-layer name differ.
    /// </summary>
    public class SalesTaxAgencyFactory : EntityFactoryBase<SalesTaxAgency>, ISupportsFilters
    {
        #region Create Methods

        internal SalesTaxAgencyFactory(CompanyContext owningContext) : base(owningContext) 
        {
        }

        public override SalesTaxAgency Create()
        {
            // An open company is required because the authority record is obtained through
            // MyCompany.WrappedContext.
            this.AssertOpenCompany();

            BLL.SalesTaxAuthority authority = MyCompany.WrappedContext.Factories.SalesTaxAuthorityFactory.Create();
            SalesTaxAgency salestaxagencyEntity = new SalesTaxAgency(this.MyCompany, authority);
            // InitializeEntity must run before LoadDefaults, so the defaults land on an
            // initialized entity.
            this.InitializeEntity(salestaxagencyEntity);

            salestaxagencyEntity.LoadDefaults();
            
            return salestaxagencyEntity;
        }


        /// <summary>
        /// An existing BLL.SalesTaxAuthority is wrapped without InitializeEntity or LoadDefaults,
        /// so its values are kept. Any other argument, or null, falls back to Create() and gives a
        /// new defaulted agency.
        /// </summary>
        public override SalesTaxAgency Create(object initializingData)
        {
            this.AssertOpenCompany();

            if (initializingData is BLL.SalesTaxAuthority)
            {
                BLL.SalesTaxAuthority initDataObj = (BLL.SalesTaxAuthority) initializingData;

                return new SalesTaxAgency(this.MyCompany, initDataObj);
            }            
            
            return Create();
        }

        #endregion Create Methods

        #region ISupportsFilters Branch
        // The following methods support the ISupportsFilters interface.
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            // Paths are reduced to their neutral element and then mapped to SalesTaxAuthority-side
            // names by the entity's static mapper.
            return SalesTaxAgency.MapSalesTaxAgencyPropertyPath(neutralPropertyPath);
        }

        Object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            return SalesTaxAgency.TransformSalesTaxAgencyPropertyValue(neutralPropertyPath, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The sorter translation receives both the neutral and the mapped provider path.
            string neutralPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);            
            string providerPropertyPath = SalesTaxAgency.MapSalesTaxAgencyPropertyPath(neutralPropertyPath);
            bool ascending = domainSort.IsAscending ;

            // Use any of our translation methods to apply subclass attributes.
            return SalesTaxAgency.TranslateSalesTaxAgencySorter(neutralPropertyPath, providerPropertyPath, ascending);
        }

        /// <summary>
        /// Converts a PropertyFilterExpression that is specified in terms of the Domain Layer (i.e. a property of DomainEntity)
        /// to a specification in terms of the Shared Business Layer (i.e. a property of a SharedBusinessEntity.
        /// </summary>
        /// <param name="propExpr">The PropertyFilterExpression that is specified in Domain Layer terms.</param>
        /// <param name="propertyPath">The name of the Domain Layer property that is being filtered on.</param>
        /// <returns>A FilterExpression that is specified in SBD terms.</returns>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);

            // Use any of our translation methods to apply subclass attributes.
            return SalesTaxAgency.TranslateSalesTaxAgencyPropertyFilterExpression(propExpr, neutralPropertyPath);
        }
        #endregion

        #region Load and Get Methods
        /// <summary>
        /// Only an EntityReference typed for SalesTaxAgency is accepted. Anything else, including
        /// null, throws ArgumentException.
        /// </summary>
        public override SalesTaxAgency Load(EntityReference key)
        {
            SalesTaxAgency egj = null;
            EntityReference<SalesTaxAgency> gjRef = key as EntityReference<SalesTaxAgency>;
            if (null != gjRef)
            {
                egj = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
            }

            return egj;
        }

        /// <summary>
        /// The record is wrapped through Create(object), so no defaults overwrite the loaded data,
        /// and PostLoad runs after wrapping.
        /// </summary>
        internal override SalesTaxAgency Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            BLL.SalesTaxAuthority eBLL = MyCompany.WrappedContext.Factories.SalesTaxAuthorityFactory.Create(keyInfo);            
            SalesTaxAgency e = this.Create(eBLL);
            e.PostLoad();
            return e;
        }
        /// <summary>
        /// The returned list is only bound to the company; nothing is fetched here.
        /// </summary>
        public EntityList<SalesTaxAgency> List()
        {
            this.AssertOpenCompany();
            
            EntityList<SalesTaxAgency> eEntities = new EntityList<SalesTaxAgency>(MyCompany);
            return eEntities;
        }

        #endregion
    }
}
