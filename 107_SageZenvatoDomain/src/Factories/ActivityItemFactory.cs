namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using InventoryItemTypeEnum = Sage.Zenvato.DataTypes.InventoryItemType;
    using InventoryItem = Sage.Zenvato.BusinessLogic.InventoryItem;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;

    /// <summary>
    /// Use this factory class to create or load ActivityItem objects.
    /// </summary>
    public class ActivityItemFactory : EntityFactoryBase<ActivityItem>, ISupportsFilters
    {
        /// <inheritdoc/>
        protected override void InitializeEntity(ActivityItem entity)
        {
            // The base initialization runs first so the classification set below is not
            // overwritten by base defaults.
            base.InitializeEntity(entity);

            // Every new item made through Create() is stamped as an activity item, which is what
            // GetImplicitFilters matches on, so a record made here is found again by this
            // factory's queries.
            entity.Classification = InventoryItemTypeEnum.ActivityItem;
        }
        
        /// <summary>
        /// Returns a where-clause elements to restrict the search to only Activity Items.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // Added to every query from this factory so that inventory items of other
            // classifications sharing the same table are excluded.
            return FilterExpression.Equal(
                FilterExpression.Property("ActivityItem.Classification"),
                FilterExpression.Constant(InventoryItemTypeEnum.ActivityItem));
        }

        /// <summary>
        /// Do not use this constructor, it is used internally. Use the properties on CompanyContext instead.
        /// </summary>
        internal ActivityItemFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates an unsaved ActivityItem.
        /// </summary>
        /// <returns>A new ActivityItem object</returns>
        public override ActivityItem Create()
        {
            AssertOpenCompany();
            InventoryItem bizObj = MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
            ActivityItem entity = new ActivityItem(MyCompany, bizObj);
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }

        /// <summary>
        /// Creates an ActivityItem object using the argument object to fill in some properties
        /// </summary>
        /// <param name="initializingData">Object to use for initializing the new ActivityItem. Can be any supported type: 
        /// BusinessLogic.InventoryItem
        /// </param>
        /// <returns>A new ActivityItem object</returns>
        public override ActivityItem Create(object initializingData)
        {
            AssertOpenCompany();
            // A wrapped InventoryItem is used as is, with no InitializeEntity or LoadDefaults, so
            // its stored classification is kept; any other argument, including null, falls back to
            // a fresh default item.
            if (initializingData is InventoryItem)
            {
                InventoryItem bizObj = (InventoryItem)initializingData;
                return new ActivityItem(MyCompany, bizObj);
            }
            return this.Create();
        }

        /// <summary>
        /// Filter and sort paths are reduced to their last element and then mapped by the entity's
        /// own static helpers, so all four members resolve names the same way.
        /// </summary>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            return ActivityItem.MapActivityItemPropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return ActivityItem.TransformActivityItemPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string propPath = ActivityItem.MapActivityItemPropertyPath(propName);
            // The sort direction is passed through unchanged; only the property is translated.
            bool sortAscending = domainSort.IsAscending;
            return ActivityItem.TranslateActivityItemSorter(propName, propPath, sortAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string propName = GetElementFromPropertyPath(propertyPath, false);
            return ActivityItem.TranslateActivityItemPropertyFilterExpression(propExpr, propName);
        }

        /// <summary>
        /// Loads an ActivityItem persisted at the database and identified by the given key.
        /// </summary>
        /// <param name="key">Uniquely identifies an ActivityItem at the database.</param>
        /// <returns>A new ActivityItem</returns>
        /// <exception cref="System.ArgumentException">
        /// The argument key must be of type EntityKey, and it must have been created for ActivityItem objects.
        /// </exception>
        public override ActivityItem Load(EntityReference key)
        {
            ActivityItem entity = null;
            // Only a reference typed for ActivityItem is accepted; the error text says Job, but
            // the rule is the ActivityItem type check.
            if (key is EntityReference<ActivityItem>)
            {
                entity = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return entity;
        }

        internal override ActivityItem Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // The business object is built from the key, then wrapped through Create(object), so
            // loaded items skip defaults and keep saved values.
            InventoryItem bizObj = MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
            ActivityItem entity = Create(bizObj);
            // PostLoad runs only after wrapping, so it sees the entity with its loaded business
            // object.
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Returns a new list of ActivityItem (lazy) objects. The items in the list are read only 
        /// and are obtained from the first record all the way to the last record in the table.
        /// </summary>
        /// <returns>A list of ActivityItem</returns>
        public EntityList<ActivityItem> List()
        {
            AssertOpenCompany();
            // The list covers every record the implicit filter allows, from first to last, and
            // holds read-only items.
            return new EntityList<ActivityItem>(MyCompany);
        }
    }
}
