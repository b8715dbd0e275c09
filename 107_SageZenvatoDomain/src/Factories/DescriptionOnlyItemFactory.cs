/*
 * Builds DescriptionOnlyItem domain entities on top of business logic InventoryItem records.
 * During initialization a new item gets its Classification set to the description only kind, and
 * an implicit filter limits lists to items of that classification. An existing InventoryItem
 * object is wrapped as given. Loading by key fetches the item through the wrapped inventory
 * factory, then wraps it and calls PostLoad. Filter and sort translation is forwarded to static
 * helpers on the entity.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using InventoryItemType = Sage.Zenvato.DataTypes.InventoryItemType;
using InventoryItem = Sage.Zenvato.BusinessLogic.InventoryItem;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Factory class for creating instances of <see cref="DescriptionOnlyItem"/>.
	/// </summary>
	public class DescriptionOnlyItemFactory : EntityFactoryBase<DescriptionOnlyItem>, ISupportsFilters
	{
		/// <summary>
		/// The base initialization runs first, then the classification is set, so each item made
		/// through Create() is of the description only kind.
		/// </summary>
		protected override void InitializeEntity(DescriptionOnlyItem entity)
		{
			base.InitializeEntity(entity);
			entity.Classification = InventoryItemType.DescOnly;
		}
		/// <summary>
		/// This filter uses the same classification that InitializeEntity sets, so lists from this
		/// factory hold only description only items and leave out other inventory item kinds.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			return FilterExpression.Equal(
                FilterExpression.Property("DescriptionOnlyItem.Classification"),
                FilterExpression.Constant(InventoryItemType.DescOnly));
		}
		internal DescriptionOnlyItemFactory(CompanyContext owningContext)
			: base(owningContext)
		{

		}

		/// <summary>
		/// Create an empty instance of <see cref="DescriptionOnlyItem"/>
		/// </summary>
		public override DescriptionOnlyItem Create()
		{
			AssertOpenCompany();

			// A new item starts from the wrapped inventory factory's blank record.
			// InitializeEntity then sets the classification before LoadDefaults runs.
			var pteInventoryItem = MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
			var entity = new DescriptionOnlyItem(MyCompany, pteInventoryItem);

			InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="DescriptionOnlyItem"/> initialized with the provided data.
		/// </summary>
		/// <param name="initializingData">Data to initialize the new instance with.  Types understood are
		/// <see cref="InventoryItem"/>.</param>
		public override DescriptionOnlyItem Create(
			Object initializingData)
		{
			AssertOpenCompany();

            // Any InventoryItem is wrapped as it is, with no classification check and no
            // InitializeEntity call, so its stored classification is kept. Any other value, null
            // included, gives a new empty item.
            if (initializingData is InventoryItem)
            {
                InventoryItem pteInventoryItem = (InventoryItem)initializingData;
                return new DescriptionOnlyItem(MyCompany, pteInventoryItem);
            }

			return Create();
		}

		#region ISupportsFilters Members

		/// <summary>
		/// Each filter member reduces the path to its element name and defers to the static mapping
		/// helpers on DescriptionOnlyItem.
		/// </summary>
		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

            return DescriptionOnlyItem.MapDescriptionOnlyItemPropertyPath(elementName);
		}

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

			return DescriptionOnlyItem.TransformDescriptionOnlyItemPropertyValue(elementName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mappedPath = DescriptionOnlyItem.MapDescriptionOnlyItemPropertyPath(propName);
			bool sortAscending = domainSort.IsAscending;

			return DescriptionOnlyItem.TranslateDescriptionOnlyItemSorter(propName, mappedPath, sortAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);

			return DescriptionOnlyItem.TranslateDescriptionOnlyItemPropertyFilterExpression(propExpr, propertyName);
		}

		#endregion

		/// <summary>
		/// Load an instance of <see cref="DescriptionOnlyItem"/> referred to by key.
		/// </summary>
		/// <param name="key">EntityReference that refers to a DescriptionOnlyItem.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "LoadBegin should always work")]
		public override DescriptionOnlyItem Load(EntityReference key)
		{
			DescriptionOnlyItem pte = null;
			// A null key, or a reference typed for another entity, fails the cast and raises
			// ArgumentException.
			EntityReference<DescriptionOnlyItem> typedKey = key as EntityReference<DescriptionOnlyItem>;
			if (null != typedKey)
			{
				pte = this.Load(key.AnyKey);
			}
			else
			{
				throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}
			return pte;
		}

		internal override DescriptionOnlyItem Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

			// The key info goes to the general inventory item factory, and the fetched record's
			// classification is not checked before it is wrapped.
			InventoryItem pteInventoryItem = MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
			DescriptionOnlyItem entity = this.Create(pteInventoryItem);
			entity.PostLoad();
			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="EntityList{DescriptionOnlyItem}"/>.
		/// </summary>
		public EntityList<DescriptionOnlyItem> List()
		{
			AssertOpenCompany();

			// The list is tied to the owning company that this factory serves.
			return new EntityList<DescriptionOnlyItem>(MyCompany);
		}



	}
}
