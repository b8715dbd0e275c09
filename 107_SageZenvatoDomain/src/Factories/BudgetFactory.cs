namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.Domain;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.Entities;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using LegacyBizLogic = Sage.Zenvato.BusinessLogic;
    using LegacyDataTypes = Sage.Zenvato.DataTypes;
    using System.Collections.Generic;
    using System.Linq;
    using SysCfg = System.Configuration;
    using Microsoft.Win32;

    /// <summary>
    /// This class represents a factory that creates instances of Budget(s) in 
    /// the Domain model.
    /// </summary>
    public class BudgetFactory : EntityFactoryBase<Budget>, ISupportsFilters
    {
        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="owningContext">The company context that owns
        /// this factory instance.</param>
        internal BudgetFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new (Unsaved) Budget
        /// </summary>
        /// <defaults>
        /// When the Budget is saved an entity key is automatically generated.
        /// </defaults>
        /// <returns>A new Budget</returns>
        public override Budget Create()
        {
            this.AssertOpenCompany();

            LegacyBizLogic.Budget wrappedBudget =
                this.MyCompany.WrappedContext.Factories.BudgetFactory.Create();

            
            // The domain Budget wraps the legacy record; InitializeEntity and LoadDefaults below
            // run only for new budgets.
            Budget newBudget = new Budget(this.MyCompany, wrappedBudget);
            this.InitializeEntity(newBudget);
            newBudget.LoadDefaults();

            return newBudget;
        }

        /// <summary>
        /// Creates a new Budget from initializing data.
        /// </summary>
        /// <param name="initializingData">A LegacyBizLogic.Entity, LegacyDataTypes.Data,
        /// LegacyDataTypes.Structure or LegacyDataTypes.FieldDefinition that serves to initialize the state
        /// of a new Budget</param>
        /// <returns>An instance of a Budget that represents the data
        /// in the initializing data.</returns>
        public override Budget Create(object initializingData)
        {
            this.AssertOpenCompany();

            // A wrapped Budget is wrapped without defaults; anything else, including null, returns
            // a new default Budget rather than an error.
            if (initializingData is LegacyBizLogic.Budget)
            {
                LegacyBizLogic.Budget wrappedBudget =
                    (LegacyBizLogic.Budget)initializingData;

                return new Budget(this.MyCompany, wrappedBudget);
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
            // Reduces the path to its last element before mapping, so nested paths resolve against
            // Budget's own property names.
            string current = GetElementFromPropertyPath(propertyPath, false);

            return Budget.MapBudgetPropertyPath(current);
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
            return Budget.TransformBudgetPropertyValue(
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
            // The domain name and the wrapped name are passed together so the sorter can translate
            // by domain property and sort on the wrapped field.
            string wrappedPropName = Budget.MapBudgetPropertyPath(propName);
            bool isAscending = domainSort.IsAscending;

            return Budget.TranslateBudgetSorter(propName, wrappedPropName, isAscending);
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
            return Budget.TranslateBudgetPropertyFilterExpression(propExpr, elementName);
        }

        #endregion

        /// <summary>
        /// Loads a BusinessObject
        /// </summary>
        /// <param name="key">An EntityReference that refers to the BusinessObject to load.</param>
        /// <returns>The entity referred to by the key.</returns>
        public override Budget Load(EntityReference key)
        {
            Budget entity = null;
            EntityReference<Budget> typedKey = key as EntityReference<Budget>;

            // Only a Budget-typed reference is accepted; any other reference throws
            // ArgumentException.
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
        /// Loads a Budget
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying Budget entity key.</param>
        /// <returns>The Budget referred to by the key.</returns>
        internal override Budget Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            LegacyBizLogic.Budget wrappedBudget =
                this.MyCompany.WrappedContext.Factories.BudgetFactory.Create(keyInfo);
            // Reuses Create(object) so the loaded budget is not given defaults, then PostLoad runs
            // after the wrap.
            Budget retEntity = this.Create(wrappedBudget);
            retEntity.PostLoad();

            return retEntity;
        }

        /// <summary>
        /// Returns a list of all Budget(s)
        /// </summary>
        /// <returns>An EntityList of Budget(s)</returns>
        public EntityList<Budget> List()
        {
            this.AssertOpenCompany();
            // Budget has no implicit filter here, so the list spans every budget the wrapped layer
            // returns for the company.
            EntityList<Budget> list = new EntityList<Budget>(this.MyCompany);
            return list;
        }
    }
}
