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

    /// <summary>
    /// This class represents a factory that creates instances of ChargeItem(s) in 
    /// the Domain model.
    /// </summary>
    public class ChargeItemFactory : EntityFactoryBase<ChargeItem>, ISupportsFilters
    {
        /// <summary>
        /// Sets implicit values on newly constructed entities.
        /// </summary>
        /// <param name="entity">The newly created entity.</param>
        protected override void InitializeEntity(ChargeItem entity)
        {
            base.InitializeEntity(entity);
            // Set after the base initialization so the classification cannot be overwritten, and
            // so a saved ChargeItem matches the implicit filter below and can be found again.
            entity.Classification = InventoryItemType.ChargeItem;
        }

        #region IFilterImplementation

        /// <summary>
        /// Narrows every query made through this factory to inventory items classified as service
        /// charges, so other item types stored in the same wrapped table never come back as
        /// ChargeItem.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            FilterExpression classification = FilterExpression.Property("ChargeItem.Classification");
            FilterExpression constant = FilterExpression.Constant(InventoryItemType.ChargeItem);

            FilterExpression filterExpression = FilterExpression.Equal(
                classification,
                constant);

            return filterExpression;
        }

        #endregion

        ///
        /// Constructor
        /// 
        /// <param name="owningContext">The company context that owns
        /// this factory instance.</param>
        internal ChargeItemFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new (Unsaved) ChargeItem
        /// </summary>
        /// <defaults>
        /// When the ChargeItem is saved an entity key is automatically generated.
        /// </defaults>
        /// <returns>A new ChargeItem</returns>
        public override ChargeItem Create()
        {
            // Every public entry point checks for an open company first, because the wrapped
            // context and its factories are reached through MyCompany.
            this.AssertOpenCompany();

            LegacyBizLogic.InventoryItem wrappedInventoryItem =
                this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();

            ChargeItem newChargeItem = new ChargeItem(this.MyCompany, wrappedInventoryItem);
            // InitializeEntity must run before LoadDefaults so the classification is already set
            // when defaults are applied.
            this.InitializeEntity(newChargeItem);
            newChargeItem.LoadDefaults();

            return newChargeItem;
        }

        /// <summary>
        /// Creates a new ChargeItem from initializing data.
        /// </summary>
        /// <param name="initializingData">A LegacyBizLogic.Entity, LegacyDataTypes.Data,
        /// LegacyDataTypes.Structure or LegacyDataTypes.FieldDefinition that serves to initialize the state
        /// of a new ChargeItem</param>
        /// <returns>An instance of a ChargeItem that represents the data
        /// in the initializing data.</returns>
        public override ChargeItem Create(object initializingData)
        {
            this.AssertOpenCompany();

            // A wrapped inventory item is wrapped as it stands, with no InitializeEntity or
            // LoadDefaults, so loaded records keep their stored values and classification.
            if (initializingData is LegacyBizLogic.InventoryItem)
            {
                LegacyBizLogic.InventoryItem wrappedInventryItem =
                    (LegacyBizLogic.InventoryItem)initializingData;

                return new ChargeItem(this.MyCompany, wrappedInventryItem);
            }
            else
            {
                // Any other argument, including null, is ignored and a new default ChargeItem is
                // returned instead of an error.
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
            // Only the element name is taken from the path before mapping, so the lookup in
            // ChargeItem sees a bare property name rather than the full path.
            string current = GetElementFromPropertyPath(propertyPath, false);

            return ChargeItem.MapChargeItemPropertyPath(current);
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
            return ChargeItem.TransformChargeItemPropertyValue(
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
            // The sorter gets both the domain name and the mapped wrapped name, so the translation
            // can choose based on the domain property and still target the wrapped column.
            string wrappedPropName = ChargeItem.MapChargeItemPropertyPath(propName);
            bool isAscending = domainSort.IsAscending;

            return ChargeItem.TranslateChargeItemSorter(propName, wrappedPropName, isAscending);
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
            return ChargeItem.TranslateChargeItemPropertyFilterExpression(propExpr, elementName);
        }

        #endregion

        /// <summary>
        /// Loads a BusinessObject
        /// </summary>
        /// <param name="key">An EntityReference that refers to the BusinessObject to load.</param>
        /// <returns>The entity referred to by the key.</returns>
        public override ChargeItem Load(EntityReference key)
        {
            ChargeItem entity = null;
            EntityReference<ChargeItem> typedKey = key as EntityReference<ChargeItem>;

            // Only a reference typed for ChargeItem is accepted; an untyped or differently typed
            // reference throws even if its key would resolve.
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
        /// Loads a ChargeItem
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying ChargeItem entity key.</param>
        /// <returns>The ChargeItem referred to by the key.</returns>
        internal override ChargeItem Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            LegacyBizLogic.InventoryItem wrappedInventoryItem =
                this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
            
            // Going through Create(object) wraps the loaded item without applying defaults, and
            // PostLoad then runs on the already populated entity.
            ChargeItem retEntity = this.Create(wrappedInventoryItem);
            retEntity.PostLoad();

            return retEntity;
        }

        /// <summary>
        /// Returns a list of all ChargeItem(s)
        /// </summary>
        /// <returns>An EntityList of ChargeItem(s)</returns>
        public EntityList<ChargeItem> List()
        {
            this.AssertOpenCompany();
            // The list is tied to the company and is returned without being filled here; the
            // implicit filter above is what restricts it to service charges.
            EntityList<ChargeItem> list = new EntityList<ChargeItem>(this.MyCompany);
            return list;
        }
    }
}
