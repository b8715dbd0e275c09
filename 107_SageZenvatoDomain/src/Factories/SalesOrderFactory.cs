using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Encapsulates knowledge of constructing <see cref="SalesOrder">SalesOrders</see>.
    /// </summary>
    public class SalesOrderFactory : EntityFactoryBase<Entities.SalesOrder>, ISupportsFilters
    {
        internal SalesOrderFactory(CompanyContext owningContext) : base(owningContext)
        {
        }


        /// <summary>
        /// Creates a <see cref="SalesOrder"/>.
        /// </summary>
        /// <returns> A new <see cref="SalesOrder"/> object. </returns>
        public override Entities.SalesOrder Create()
        {
            // Fails before the wrapped context is touched, so no entity is ever built without an
            // open company.
            AssertOpenCompany();

            // A brand-new business-logic record is wrapped. The domain object does not load an
            // existing one.
            BusinessLogic.SalesOrder wrappedEntity = MyCompany.WrappedContext.Factories.SalesOrderFactory.Create();
            Entities.SalesOrder domainEntity = new Entities.SalesOrder(MyCompany, wrappedEntity);
            // Runs before LoadDefaults, so any defaulting logic already sees an initialized
            // entity.
            InitializeEntity(domainEntity);
            domainEntity.LoadDefaults();
            return domainEntity;
        }


        /// <summary>
        /// Creates a <see cref="SalesOrder"/> from provided data.
        /// </summary>
        /// <returns> A <see cref="SalesOrder"/> object. </returns>
        public override Entities.SalesOrder Create(object initializingData)
        {
            // Checked here as well, because the wrapping branch returns without going through
            // Create().
            AssertOpenCompany();

            // Any other input, null included, falls through to a fresh entity with defaults rather
            // than failing.
            if (initializingData is BusinessLogic.SalesOrder)
            {
                BusinessLogic.SalesOrder wrappedEntity = (BusinessLogic.SalesOrder)initializingData;
                // The wrapped record is taken as it is. Neither InitializeEntity nor LoadDefaults
                // runs, so loaded values are kept.
                return new Entities.SalesOrder(MyCompany, wrappedEntity);
            }

            return Create();
        }


        #region ISupportsFilters Members

        /// <summary>
        /// Maps the path of a Domain Entity attribute to the corresponding
        /// path of a wrapped Business Logic attribute. Necessary when the
        /// names differ.
        /// </summary>
        /// 
        /// <param name="propertyPath"> The Domain entity attribute path in
        /// question. Are typically just single property names and not
        /// full-blown paths. </param>
        /// 
        /// <returns> The corresponding name in the wrapped entity. </returns>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Only the root element of the path is mapped. Deeper segments are not passed on.
            string rootPath = GetElementFromPropertyPath(propertyPath, false);

            return Entities.SalesOrder.MapSalesOrderPropertyPath(rootPath);
        }


        /// <summary>
        /// Transforms property values from the expected Domain types to the
        /// ones used by the wrapped entity.
        /// </summary>
        /// <param name="value"> The raw property value. </param>
        /// <param name="propertyPath"> The path to the property. </param>
        /// 
        /// <returns> The transformed value. </returns>
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            string rootPath = GetElementFromPropertyPath(propertyPath, false);
            // The value is converted against the root element only, matching how MapPropertyPath
            // resolves the same path.
            return Entities.SalesOrder.TransformSalesOrderPropertyValue(rootPath, value);
        }


        /// <summary>
        /// Translates a <see cref="SortExpression"/> on the Domain Entity into
        /// one on the wrapped Business Logic Entity.
        /// </summary>
        /// 
        /// <param name="domainSort"> The sort expression in question. </param>
        /// 
        /// <returns> The wrapped entity sort. </returns>
        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter
            (Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression domainSort)
        {
            // Both the domain root and its mapped name are passed on, so the sorter can tell the
            // two apart when they differ.
            string domainRootPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string wrappedRootPath = Entities.SalesOrder.MapSalesOrderPropertyPath(domainRootPath);
            bool isAscending = domainSort.IsAscending;

            return Entities.SalesOrder.TranslateSalesOrderSorter(domainRootPath, wrappedRootPath, isAscending);
        }


        /// <summary>
        /// Translates a <see cref="PropertyFilterExpression"/> on the Domain
        /// Entity into one on the wrapped Business Logic Entity.
        /// </summary>
        /// 
        /// <param name="propExpr"> The Domain Property filter in question. </param>
        /// <param name="propertyPath"> The path to the property. </param>
        /// 
        /// <returns> The wrapped entity filter. </returns>
        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression
            (Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, string propertyPath)
        {
            // The explicit propertyPath parameter is reduced, not the one inside propExpr.
            string domainRootPath = GetElementFromPropertyPath(propertyPath, false);

            return Entities.SalesOrder.TranslateSalesOrderPropertyFilterExpression(propExpr, domainRootPath);
        }

        #endregion


        /// <summary>
        /// Loads a <see cref="SalesOrder"/> with the specified key from the database.
        /// </summary>
        /// <param name="key"> The key of the entity to load. </param>
        /// 
        /// <returns> A <see cref="SalesOrder"/> object. </returns>
        public override Entities.SalesOrder Load(Entities.EntityReference key)
        {
            Entities.SalesOrder loadedEntity = null;

            // A reference typed for a different entity becomes null here and is rejected below.
            Entities.EntityReference<Entities.SalesOrder> specificRef = key as Entities.EntityReference<Entities.SalesOrder>;

            if (specificRef != null)
            {
                // Only the key is used from the reference. The internal Load overload does the
                // actual work.
                loadedEntity = Load(key.AnyKey);
            }
            else
            {
                // A null key also ends here, because `as` on null yields null.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return loadedEntity;
        }


        /// <summary>
        /// Loads a <see cref="SalesOrder"/> with the specified key from the database.
        /// </summary>
        /// <param name="keyInfo"> The key of the entity to load. </param>
        /// 
        /// <returns> A <see cref="SalesOrder"/> object. </returns>
        internal override Entities.SalesOrder Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();

            BusinessLogic.SalesOrder wrappedEntity = MyCompany.WrappedContext.Factories.SalesOrderFactory.Create(keyInfo);
            // A business-logic SalesOrder always takes the wrapping branch of Create(object), so
            // defaults are never applied to loaded data.
            Entities.SalesOrder domainEntity = Create(wrappedEntity);
            // Called only after wrapping, so post-load work sees the loaded values.
            domainEntity.PostLoad();
            return domainEntity;
        }


        /// <summary>
        /// Retrieves a list of entities.
        /// </summary>
        /// <returns>A list of entities.</returns>
        public Collections.Generic.EntityList<Entities.SalesOrder> List()
        {
            AssertOpenCompany();
            // The list is bound to the current company and is only built once the company is known
            // to be open.
            return new Collections.Generic.EntityList<Entities.SalesOrder>(MyCompany);
        }
    }
}
