namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Entities;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

    using LegacyBizLogic = Sage.Zenvato.BusinessLogic;
    using LegacyDataAccess = Sage.Zenvato.DataAccess;

    /// <summary>
    /// This class represents a factory that creates instances of APIApplicationAccess(s) in 
    /// the Domain model.
    /// </summary>
    public class APIApplicationAccessFactory : EntityFactoryBase<APIApplicationAccess>, ISupportsFilters
    {
        ///
        /// Constructor
        /// 
        /// <param name="owningContext">The company context that owns
        /// this factory instance.</param>
        internal APIApplicationAccessFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new APIApplicationAccess
        /// </summary>
        /// <returns>A new APIApplicationAccess</returns>
        public override APIApplicationAccess Create()
        {
            this.AssertOpenCompany();

            // The legacy layer creates the underlying record; this factory then wraps it and
            // applies domain initialization.
            LegacyBizLogic.APIApplicationAccess wrappedAPIApplicationAccess = this.MyCompany.WrappedContext.Factories.APIApplicationAccessFactory.Create();
            APIApplicationAccess newAPIApplicationAccess = new APIApplicationAccess(this.MyCompany, wrappedAPIApplicationAccess);

            // InitializeEntity runs before LoadDefaults, matching the order used by the other
            // factories in this namespace.
            this.InitializeEntity(newAPIApplicationAccess);
            newAPIApplicationAccess.LoadDefaults();

            return newAPIApplicationAccess;
        }

        /// <summary>
        /// Creates a new APIApplicationAccess from another APIApplicationAccess.
        /// </summary>
        /// <param name="initializingData">A LegacyBizLogic.Entity, LegacyDataTypes.Data,
        /// LegacyDataTypes.Structure or LegacyDataTypes.FieldDefinition that serves to initialize the state
        /// of a new APIApplicationAccess.</param>
        /// <returns>An instance of a APIApplicationAccess that represents the data
        /// in the initializing data.</returns>
        public override APIApplicationAccess Create(object initializingData)
        {
            this.AssertOpenCompany();

            // Only a wrapped APIApplicationAccess is wrapped directly; any other argument,
            // including null, silently falls back to a defaulted new instance instead of failing.
            if (initializingData is LegacyBizLogic.APIApplicationAccess)
            {
                LegacyBizLogic.APIApplicationAccess wrappedEntity = (LegacyBizLogic.APIApplicationAccess)initializingData;
                return new APIApplicationAccess(this.MyCompany, wrappedEntity);
            }
            else
            {
                return this.Create();
            }
        }

        #region ISupportsFilters Members

        /// <summary>
        /// Gets the wrapped name of a domain entity property. This
        /// name will be used to construct query filters in the wrapped
        /// data access layer.
        /// </summary>
        /// <param name="propertyPath">The name of the entity property in the
        /// domain entity to be queried.</param>
        /// <returns>The corresponding name of the property
        /// in the wrapped BLL entity to use to run the query.</returns>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            string current = GetElementFromPropertyPath(propertyPath, false);
            // Maps only the last element of the incoming path; the entity's static mapper decides
            // the wrapped name.
            string mapped = APIApplicationAccess.MapAPIApplicationAccessPropertyPath(current);
            return mapped;
        }

        /// <summary>
        /// Transforms the supplied property value into a form that
        /// can be used to construct a query filter in the wrapped
        /// data access layer.
        /// </summary>
        /// <param name="propertyPath">The name of the DomainEntity property
        /// being queried.</param>
        /// <param name="value">The property value to transform.</param>
        /// <returns>The transformed property value</returns>
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return APIApplicationAccess.TransformAPIApplicationAccessPropertyValue(
                GetElementFromPropertyPath(propertyPath, false),
                value);
        }

        /// <summary>
        /// Converts a domain entity <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// into a wrapped data access layer <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// </summary>
        /// <param name="domainSort">The domain entity <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// to translate.</param>
        /// <returns>The wrapped data access layer <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/></returns>
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The sorter needs both names: the domain name to pick the rule and the wrapped name
            // for the column the data layer sorts on.
            string wrappedPropName = APIApplicationAccess.MapAPIApplicationAccessPropertyPath(propName);
            bool isAscending = domainSort.IsAscending;

            return APIApplicationAccess.TranslateAPIApplicationAccessSorter(propName, wrappedPropName, isAscending);
        }

        /// <summary>
        /// Reconstructs a <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression"/> that refers to a
        /// domain entity property into a corresponding <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression"/>
        /// that refers to the wrapped BLL entity as it's based on the wrapped data access namespace.
        /// </summary>
        /// <param name="propExpr">The original <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression"/>
        /// that refers to a domain entity property.</param>
        /// <param name="propertyPath">The resolved path that refers to a wrapped BLL
        /// entity property</param>
        /// <returns>A new <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression"/> that tests an equivalent
        /// property from the wrapped BLL entity.</returns>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = GetElementFromPropertyPath(propertyPath, false);
            return APIApplicationAccess.TranslateAPIApplicationAccessPropertyFilterExpression(propExpr, elementName);
        }

        #endregion

        /// <summary>
        /// Loads a APIApplicationAccess.
        /// </summary>
        /// <param name="key">An EntityReference that refers to the BusinessObject to load.</param>
        /// <returns>The entity referred to by the key.</returns>
        public override APIApplicationAccess Load(EntityReference key)
        {
            APIApplicationAccess entity = null;
            EntityReference<APIApplicationAccess> typedKey = key as EntityReference<APIApplicationAccess>;

            // The reference must be typed for APIApplicationAccess; any other reference throws,
            // even one that carries a usable key.
            if (typedKey != null)
            {
                entity = this.Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException(
                    "Load requires an EntityReference that refers to a Job.",
                    "key");
            }

            return entity;
        }

        /// <summary>
        /// Loads a APIApplicationAccess.
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying APIApplicationAccess entity key.</param>
        /// <returns>The APIApplicationAccess referred to by the key.</returns>
        internal override APIApplicationAccess Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            LegacyBizLogic.APIApplicationAccess wrappedAPIApplicationAccess = this.MyCompany.WrappedContext.Factories.APIApplicationAccessFactory.Create(keyInfo);
            // Wrapping through Create(object) skips LoadDefaults, so stored values survive, and
            // PostLoad then finishes the load.
            APIApplicationAccess retEntity = this.Create(wrappedAPIApplicationAccess);
            retEntity.PostLoad();

            return retEntity;
        }

        /// <summary>
        /// Returns a list of all APIApplicationAccess(s)
        /// </summary>
        /// <returns>An EntityList of APIApplicationAccess(s)</returns>
        public EntityList<APIApplicationAccess> List()
        {
            this.AssertOpenCompany();
            // This factory defines no implicit filter, so the list covers every record the wrapped
            // layer returns for the company.
            EntityList<APIApplicationAccess> list = new EntityList<APIApplicationAccess>(this.MyCompany);
            return list;
        }
    }
}
