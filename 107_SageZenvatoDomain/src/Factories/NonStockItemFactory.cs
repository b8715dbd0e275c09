using System;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using EntityList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.NonStockItem>;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BaseInventoryType = Sage.Zenvato.BusinessLogic.InventoryItem;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="NonStockItem"/> objects.
	/// </summary>
	public class NonStockItemFactory : Sage.Zenvato.Domain.Factories.EntityFactoryBase<Sage.Zenvato.Domain.Entities.NonStockItem>, 
		Sage.Zenvato.Domain.Factories.ISupportsFilters
	{
		// Performs additional initializations on entities created or loaded through this factory.
		// Override this method to perform specialized initialization behavior.
		// Primary keys and defaults will be handled by the base functionality. 
		// <param name="entity">The entity to initialize</param>
		protected override void InitializeEntity(Sage.Zenvato.Domain.Entities.NonStockItem entity)
		{
			// The base initialization runs first so that the non-stock classification set below is
			// the final value.
			base.InitializeEntity(entity);

			// set the discriminator
			entity.Classification = InventoryItemType.ItemOnly;
		}

    /// <summary>
    /// Non-stock and master stock items share one inventory store, so this filter keeps only rows
    /// classified as non-stock items.
    /// </summary>
    internal override FilterExpression GetImplicitFilters()
    {
      // The path and constant must match the value that InitializeEntity assigns, or new non-stock
      // items would not show up in this factory's queries.
      return FilterExpression.Equal(
        FilterExpression.Property("NonStockItem.Classification"),
        FilterExpression.Constant(Sage.Zenvato.DataTypes.InventoryItemType.ItemOnly));
    }

		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal NonStockItemFactory(CompanyContext owningContext) : base(owningContext)
		{

		}

		/// <summary>
		/// Creates a new, unsaved <see cref="NonStockItem"/> object.
		/// </summary>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.NonStockItem-->non stock item entity</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Sage.Zenvato.Domain.Common.DomainProgrammingException.#ctor(System.String,Sage.Sage.DALRONO.RALNONO.Framework.Common.Resources.IResourceMessage)", Justification = "The method that creates the message throws an exception itself, so we know it's not null.")]
		public override Sage.Zenvato.Domain.Entities.NonStockItem Create()
		{

			// The open company is checked before MyCompany.WrappedContext is touched.
			this.AssertOpenCompany();

			// The business-layer inventory record is made first, so the domain wrapper always has
			// a backing object.
			BaseInventoryType wrappedNonStockItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
      Entities.NonStockItem nonStockItem = new Sage .Zenvato.Domain.Entities.NonStockItem(MyCompany, wrappedNonStockItem);
			// The classification is set before LoadDefaults runs, so the defaults can see the item
			// type.
			this.InitializeEntity(nonStockItem);

			nonStockItem.LoadDefaults();

			return nonStockItem;
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="NonStockItem"/> object.
		/// </summary>
		/// <param name="initializingData">Data used to initialize the new non stock item entity</param>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.NonStockItem-->non stock item</returns>
		public override Entities.NonStockItem Create(object initializingData)
		{
			// A null or wrongly typed argument gives a new defaulted item instead of an exception.
			this.AssertOpenCompany();

			if (initializingData is BaseInventoryType) //initializingData is a BaseInventoryItem
			{
				// The existing data is wrapped as it is, with no InitializeEntity and no defaults.
				// The stored classification is kept.
				return new Entities.NonStockItem(MyCompany, (BaseInventoryType) initializingData);
			}
			else
				return Create();
		}

    #region ISupportsFilters Members
    /// <summary>
    /// The element name is taken from the path before mapping, so prefixed paths and bare names
    /// both resolve.
    /// </summary>
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.NonStockItem.MapNonStockItemPropertyPath(element);
    }
    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.NonStockItem.TransformNonStockItemPropertyValue(element, value);
    }
		/// <summary>
		/// The entity receives the raw element, its mapped path and the direction, and builds the
		/// business-layer sort from them.
		/// </summary>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);

      string entityPropertyPath = Sage.Zenvato.Domain.Entities.NonStockItem.MapNonStockItemPropertyPath(element);
			bool isAscending = domainSort.IsAscending;
      return Sage.Zenvato.Domain.Entities.NonStockItem.TranslateNonStockItemSorter(element, entityPropertyPath, isAscending);
    }
		/// <summary>
		/// The element comes from the separate propertyPath argument, not from the path inside
		/// propExpr.
		/// </summary>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.NonStockItem.TranslateNonStockItemPropertyFilterExpression(propExpr, element);
    }
    #endregion

    #region Load

		/// <summary>
		/// Loads a existing non stock item by it's primary key
		/// </summary>
		/// <param name="key">A non stock item reference that defines the primary key of the entity you want to load.</param>
		/// <returns>An existing <see cref="NonStockItem">non stock item</see> entity</returns>
		/// <exception cref="System.ArgumentException">If <paramref name="key"/> is not an <see cref="EntityReference{NonStockItem}"/></exception>
		public override Sage.Zenvato.Domain.Entities.NonStockItem Load(Sage.Zenvato.Domain.Entities.EntityReference key)
		{
			Sage.Zenvato.Domain.Entities.NonStockItem result = null;

			// Any reference typed for another entity gives null here and leads to the
			// ArgumentException below.
			var typedKey = key as Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.NonStockItem>;

            if (null != typedKey)
            {
				// The untyped AnyKey is forwarded once the reference type has been checked.
				result = this.Load(key.AnyKey); 
            }
            else
            {
                // The message names Job, not non-stock item. It is kept word for word.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
			
			return result;
		}

		/// <summary>
		/// Loads an existing non stock item based on a KeyInfo object.
		/// </summary>
		/// <param name="keyInfo">The kind of key created by the BL framework</param>
		/// <returns>A rich, decorated, enhanced entity</returns>
		internal override Entities.NonStockItem Load(KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();

			// This throws InvalidCastException if the business layer returns something that is not
			// an inventory item.
			BaseInventoryType wrappedNonStockItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
			// Create(object) wraps without defaults, so the loaded values stay as stored.
			Entities.NonStockItem nonStockItem = this.Create(wrappedNonStockItem);

      // PostLoad runs only for loaded items, after the wrapping.
      nonStockItem.PostLoad();

			return nonStockItem;
		}

		#endregion Load

		/// <summary>
		/// Gets an unfiltered list of non stock items created in, and from, the domain layer.
		/// </summary>
		/// <returns>A list of <see cref="EntityList">NonStockItem entities</see></returns>
		public EntityList List()
		{
			this.AssertOpenCompany();

			// The list is unfiltered when built. The implicit filter from GetImplicitFilters
			// limits it to non-stock items.
			EntityList items = new EntityList(this.MyCompany);
			return items;
		}    
	}
}
