using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Encapsulates knowledge of constructing <see cref="SerializedStockItem">SerializedStockItems</see>.
    /// </summary>
    public class SerializedStockItemFactory : EntityFactoryBase<Entities.SerializedStockItem>, ISupportsFilters
    {
        internal SerializedStockItemFactory(CompanyContext owningContext) : base(owningContext)
        {
        }


        /// <summary>
        /// Creates a <see cref="SerializedStockItem"/>.
        /// </summary>
        /// <returns> A new <see cref="SerializedStockItem"/> object. </returns>
        public override Entities.SerializedStockItem Create()
        {
            AssertOpenCompany();

            // The general inventory item factory is used. This subtype is distinguished only by
            // the Classification set in InitializeEntity.
            BusinessLogic.InventoryItem wrappedEntity = MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
            Entities.SerializedStockItem domainEntity = new Entities.SerializedStockItem(MyCompany, wrappedEntity);
            // Sets Classification to Serialized before LoadDefaults runs, so defaults are applied
            // to an item that already has its subtype.
            InitializeEntity(domainEntity);
            domainEntity.LoadDefaults();
            return domainEntity;
        }


        /// <summary>
        /// Creates a <see cref="SerializedStockItem"/> from provided data.
        /// </summary>
        /// <returns> A <see cref="SerializedStockItem"/> object. </returns>
        public override Entities.SerializedStockItem Create(object initializingData)
        {
            // Checked here as well, because the wrapping branch returns without going through
            // Create().
            AssertOpenCompany();

            // Any inventory item is accepted here whatever its Classification. No subtype check is
            // made on wrapped data.
            if (initializingData is BusinessLogic.InventoryItem)
            {
                BusinessLogic.InventoryItem wrappedEntity = (BusinessLogic.InventoryItem)initializingData;
                // InitializeEntity is skipped, so the wrapped record keeps its stored
                // Classification.
                return new Entities.SerializedStockItem(MyCompany, wrappedEntity);
            }

            // Any other input, null included, yields a fresh Serialized item with defaults.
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

            return Entities.SerializedStockItem.MapSerializedStockItemPropertyPath(rootPath);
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
            return Entities.SerializedStockItem.TransformSerializedStockItemPropertyValue(rootPath, value);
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
            string wrappedRootPath = Entities.SerializedStockItem.MapSerializedStockItemPropertyPath(domainRootPath);
            bool isAscending = domainSort.IsAscending;

            return Entities.SerializedStockItem.TranslateSerializedStockItemSorter(domainRootPath, wrappedRootPath, isAscending);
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

            return Entities.SerializedStockItem.TranslateSerializedStockItemPropertyFilterExpression(propExpr, domainRootPath);
        }

        #endregion


        /// <summary>
        /// Loads a <see cref="SerializedStockItem"/> with the specified key from the database.
        /// </summary>
        /// <param name="key"> The key of the entity to load. </param>
        /// 
        /// <returns> A <see cref="SerializedStockItem"/> object. </returns>
        public override Entities.SerializedStockItem Load(Entities.EntityReference key)
        {
            Entities.SerializedStockItem loadedEntity = null;

            // A reference typed for another item subtype becomes null here and is rejected, even
            // though every subtype wraps the same inventory item.
            Entities.EntityReference<Entities.SerializedStockItem> specificRef = key as Entities.EntityReference<Entities.SerializedStockItem>;

            if (specificRef != null)
            {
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
        /// Loads a <see cref="SerializedStockItem"/> with the specified key from the database.
        /// </summary>
        /// <param name="keyInfo"> The key of the entity to load. </param>
        /// 
        /// <returns> A <see cref="SerializedStockItem"/> object. </returns>
        internal override Entities.SerializedStockItem Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();

            // The key alone decides which record is read. Its Classification is not checked in
            // this method.
            BusinessLogic.InventoryItem wrappedEntity = MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
            Entities.SerializedStockItem domainEntity = Create(wrappedEntity);
            // Called only after wrapping, so post-load work sees the loaded values.
            domainEntity.PostLoad();
            return domainEntity;
        }


        /// <summary>
        /// Retrieves a list of entities.
        /// </summary>
        /// <returns>A list of entities.</returns>
        public Collections.Generic.EntityList<Entities.SerializedStockItem> List()
        {
            AssertOpenCompany();
            // The list is bound to the current company and is only built once the company is known
            // to be open.
            return new Collections.Generic.EntityList<Entities.SerializedStockItem>(MyCompany);
        }
        #region Subtype restrictions

        /// <summary>
        /// Defines the subtype restrictions for EDO translation
        /// </summary>
        protected override void InitializeEntity(Entities.SerializedStockItem entity)
        {
            // The base initialization runs first, so the subtype Classification set next is not
            // overwritten by it.
            base.InitializeEntity(entity);
            // This value must match the constant in GetImplicitFilters, or created items would not
            // show up in this subtype's lists.
            entity.Classification = Sage.Zenvato.DataTypes.InventoryItemType.SerializedStockItem;
        }


        /// <summary>
        /// Defines the subtype restrictions for EDO translation
        /// </summary>
        internal override Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression GetImplicitFilters()
        {
            // Restricts queries to Serialized items. The property path is prefixed with the domain
            // entity name, not the wrapped one.
            return Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression
               .Equal(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression.Property("SerializedStockItem.Classification"), Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression.Constant(Sage.Zenvato.DataTypes.InventoryItemType.SerializedStockItem));
        }

        #endregion
    }
}
