using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using EA = Sage.Zenvato.Domain.Entities;
using BL = Sage.Zenvato.BusinessLogic;
using T = Sage.Zenvato.DataTypes;
using C = Sage.Zenvato.Common;
using RDT = Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Domain.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// A factory for manufacturing <see cref="Entities.AssemblyItem"/> entities.
    /// </summary>
    public class AssemblyItemFactory : EntityFactoryBase<EA.AssemblyItem>, ISupportsFilters
    {
        #region Instance Methods overriding the base factory

        /// <summary>
        /// Initializes a newly created entity with required and safe initial values.
        /// </summary>
        /// <param name="entity">The newly created entity.</param>
        protected override void InitializeEntity(EA.AssemblyItem entity)
        {
            // The base step runs first so the classification set next is never overwritten by
            // shared initialization.
            base.InitializeEntity(entity);
            // Marks the new inventory record as an assembly, matching the implicit filter that
            // restricts queries to assembly items.
            entity.Classification = T.InventoryItemType.Assembly;
        }
        #endregion

        /// <summary>
        /// Provide entity specific filters that restrict the results to assembly items.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // Appended to every AssemblyItem query, so items of any other classification never
            // appear in lists built from this factory.
            return FilterExpression.Equal(
                FilterExpression.Property("AssemblyItem.Classification"),
                FilterExpression.Constant(RDT.InventoryItemType.Assembly));
        }

        #region Constructors
        /// <summary>
        /// Initializes the factory
        /// </summary>
        /// <param name="owningContext">The context from which this factory is managed.</param>
        internal AssemblyItemFactory(Sage.Zenvato.Domain.CompanyContext owningContext)
            : base(owningContext)
        {
        }

        #endregion

        #region Creation methods

        /// <summary>
        /// Creates a new, empty AssemblyItem all ready for population.
        /// </summary>
        /// <returns>The newly created assembly item.</returns>
        public override AssemblyItem Create()
        {
            // Throws before touching the wrapped factories when no company is open.
            AssertOpenCompany();

            //Create the BL InventoryItem
            BL.InventoryItem jobCostBillingEntity = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();

            //Create the domain class and initialize defaults
            AssemblyItem newEntity = new AssemblyItem(this.MyCompany, jobCostBillingEntity);
            // Initialization runs before LoadDefaults, so defaults are applied to an entity that
            // already carries the assembly classification.
            InitializeEntity(newEntity);
            // PostLoad is not called here; that step is reserved for entities filled from stored
            // data.
            newEntity.LoadDefaults();

            //NOTE: No need to call PostLoad as no data has been loaded from the database yet

            return newEntity;
        }

        /// <summary>
        /// Checks if <paramref name="initializingData"/> is a valid data source otherwise creates 
        /// a new, empty <see cref="Entities.BaseDomainEntity"/> all ready for population.
        /// This version of Create() uses the initialization data of type 'BL.InventoryItem'. 
        /// </summary>
        /// <param name="initializingData">The initialization data for the assembly item.</param>
        /// <returns>The self constructed assembly item.</returns>
        public override AssemblyItem Create(Object initializingData)
        {
            // Checked even when wrapping existing data, so no entity is built without an open
            // company.
            AssertOpenCompany();

            // Any other type, including null, falls through to a new empty item rather than
            // failing.
            if (initializingData is BL.InventoryItem)
            {
                // Wrap the BL InventoryItem
                BL.InventoryItem invoiceDocument = (BL.InventoryItem)initializingData;
                // The wrapped record is used as is; InitializeEntity and LoadDefaults are not
                // applied, so an existing classification is kept.
                return new AssemblyItem(this.MyCompany, invoiceDocument);
            }
            else
            {
                // Unusable initialization data is silently replaced by a fresh entity with
                // defaults.
                return this.Create(); // Create a new, empty entity
            }
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Only the property part of "ClassName.PropertyName" is mapped; the class part is
            // discarded.
            return AssemblyItem.MapAssemblyItemPropertyPath(this.GetElementFromPropertyPath(propertyPath, false));
        }
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return AssemblyItem.TransformAssemblyItemPropertyValue(this.GetElementFromPropertyPath(propertyPath, false), value);
        }
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Throws ArgumentException unless the path has exactly two dot-separated parts.
            var domainPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The mapped business path is passed alongside the domain name so the sorter can use
            // either.
            var busPropertyPath = AssemblyItem.MapAssemblyItemPropertyPath(domainPropertyPath);
            bool isAscending = domainSort.IsAscending;

            return AssemblyItem.TranslateAssemblyItemSorter(domainPropertyPath, busPropertyPath, isAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // The property name alone is handed on, e.g. "AssemblyItem.Description" becomes
            // "Description".
            var pathElement = this.GetElementFromPropertyPath(propertyPath, false);
            return AssemblyItem.TranslateAssemblyItemPropertyFilterExpression(propExpr, pathElement);
        }

        #endregion
        #region Loading methods
        /// <summary>
        /// Load an AssemblyItem.
        /// </summary>
        /// <param name="key">The key for the AssemblyItem to load.</param>
        /// <returns>The loaded assembly item.</returns>
        public override AssemblyItem Load(EntityReference key)
        {
            AssemblyItem newEntity = null;

            // Verify the key is correct type
            EntityReference<AssemblyItem> keyTest = key as EntityReference<AssemblyItem>;
            // Rejects references typed for any other entity, so a key can only load its own kind.
            if (keyTest != null)
            {
                newEntity = this.Load(key.AnyKey);
            }
            else
            {
                // The message names a Job for every entity type; callers should rely on the
                // parameter name, not the text.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return newEntity;
        }

        /// <summary>
        /// Loads an AssemblyItem by key information
        /// </summary>
        /// <param name="keyInfo">The key class for the AssemblyItem to load.</param>
        /// <returns>The loaded assembly item.</returns>
        internal override AssemblyItem Load(KeyInfoBase keyInfo)
        {
            base.AssertOpenCompany();

            // The wrapped factory is asked to build the record from the key; failures surface from
            // that call.
            BL.InventoryItem wrappedEntity = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
            // Create(object) wraps the loaded record without applying defaults, so stored values
            // stay intact.
            AssemblyItem domainEntity = Create(wrappedEntity);
            // PostLoad runs only after wrapping loaded data, unlike the Create paths.
            domainEntity.PostLoad();
            return domainEntity;
        }
        #endregion

        /// <summary>
        /// Lists all the AssemblyItems in the opened company.
        /// </summary>
        /// <returns>An EntityList of type <see typeref="Entities.AssemblyItem"/>.</returns>
        public EntityList<AssemblyItem> List()
        {
            base.AssertOpenCompany();

            // The list is bound to the open company; the implicit filter limits it to assemblies.
            return new EntityList<AssemblyItem>(this.MyCompany);
        }
    }
}
