using System;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using EntityList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.MasterStockItem>;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BaseInventoryType = Sage.Zenvato.BusinessLogic.InventoryItem;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="MasterStockItem"/> objects.
	/// </summary>
	public class MasterStockItemFactory : Sage.Zenvato.Domain.Factories.EntityFactoryBase<Sage.Zenvato.Domain.Entities.MasterStockItem>, 
		Sage.Zenvato.Domain.Factories.ISupportsFilters
	{
		// Performs additional initializations on entities created or loaded through this factory.
		// Override this method to perform specialized initialization behavior.
		// Primary keys and defaults will be handled by the base functionality. 
		// <param name="entity">The entity to initialize</param>
		protected override void InitializeEntity(Sage.Zenvato.Domain.Entities.MasterStockItem entity)
		{
			// Runs the base initialization first so the classification set below is the last write
			// and is not overwritten by base defaults.
			base.InitializeEntity(entity);

			// set the discriminator
			entity.Classification = InventoryItemType.MasterStockItem;
		}

    /// <summary>
    /// Every query through this factory is limited to rows classified as master stock items,
    /// because master stock and non-stock items share the inventory item store.
    /// </summary>
    internal override FilterExpression GetImplicitFilters()
    {
      // The property path must name the same Classification value that InitializeEntity assigns,
      // or new items would not appear in lists from this factory.
      return FilterExpression.Equal(
        FilterExpression.Property("MasterStockItem.Classification"), 
        FilterExpression.Constant(Sage.Zenvato.DataTypes.InventoryItemType.MasterStockItem));
    }

		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal MasterStockItemFactory(CompanyContext owningContext) : base(owningContext)
		{

		}

		/// <summary>
		/// Creates a new, unsaved <see cref="MasterStockItem"/> object.
		/// </summary>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.MasterStockItem-->master stock item entity</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Sage.Zenvato.Domain.Common.DomainProgrammingException.#ctor(System.String,Sage.Sage.DALRONO.RALNONO.Framework.Common.Resources.IResourceMessage)", Justification = "The method that creates the message throws an exception itself, so we know it's not null.")]
		public override Sage.Zenvato.Domain.Entities.MasterStockItem Create()
		{

			// Every public entry point checks for an open company first, because
			// MyCompany.WrappedContext is used straight after.
			this.AssertOpenCompany();

			// The business-layer inventory item is created first and then wrapped, so the domain
			// entity never exists without its backing record.
			BaseInventoryType wrappedMasterStockItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
      Entities.MasterStockItem masterStockItem = new Sage .Zenvato.Domain.Entities.MasterStockItem(MyCompany, wrappedMasterStockItem);
			// Initialization comes before LoadDefaults, so the classification is already set when
			// the defaults are applied.
			this.InitializeEntity(masterStockItem);

			masterStockItem.LoadDefaults();

			return masterStockItem;
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="MasterStockItem"/> object.
		/// </summary>
		/// <param name="initializingData">Data used to initialize the new master stock item entity</param>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.MasterStockItem-->master stock item</returns>
		public override Entities.MasterStockItem Create(object initializingData)
		{
			// Any argument that is not an inventory item, including null, falls through to the
			// parameterless Create and gives a fresh, defaulted item.
			this.AssertOpenCompany();

			if (initializingData is BaseInventoryType) //initializingData is a BaseInventoryItem
			{
				// This path wraps existing data only. It neither calls InitializeEntity nor loads
				// defaults, so the classification and other values stay as stored.
				return new Entities.MasterStockItem(MyCompany, (BaseInventoryType) initializingData);
			}
			else
				return Create();
		}

    #region ISupportsFilters Members
    /// <summary>
    /// The element is taken from the path before mapping, so callers may pass a prefixed path as
    /// well as a bare element name.
    /// </summary>
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.MasterStockItem.MapMasterStockItemPropertyPath(element);
    }
    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.MasterStockItem.TransformMasterStockItemPropertyValue(element, value);
    }
		/// <summary>
		/// Only the direction is carried over. The entity decides the sort expression from both the
		/// element and its mapped path.
		/// </summary>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);

      string entityPropertyPath = Sage.Zenvato.Domain.Entities.MasterStockItem.MapMasterStockItemPropertyPath(element);
			bool isAscending = domainSort.IsAscending;
      return Sage.Zenvato.Domain.Entities.MasterStockItem.TranslateMasterStockItemSorter(element, entityPropertyPath, isAscending);
    }
		/// <summary>
		/// The incoming property path is used instead of the one inside propExpr, so both must
		/// refer to the same element.
		/// </summary>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.MasterStockItem.TranslateMasterStockItemPropertyFilterExpression(propExpr, element);
    }
    #endregion

    #region Load

		/// <summary>
		/// Loads a existing master stock item by it's primary key
		/// </summary>
		/// <param name="key">A master stock item reference that defines the primary key of the entity you want to load.</param>
		/// <returns>An existing <see cref="MasterStockItem">master stock item</see> entity</returns>
		/// <exception cref="System.ArgumentException">If <paramref name="key"/> is not an <see cref="EntityReference{MasterStockItem}"/></exception>
		public override Sage.Zenvato.Domain.Entities.MasterStockItem Load(Sage.Zenvato.Domain.Entities.EntityReference key)
		{
			Sage.Zenvato.Domain.Entities.MasterStockItem result = null;

			// A reference typed for any other entity converts to null and is rejected below, even
			// if its key would match a stored record.
			var typedKey = key as Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.MasterStockItem>;

            if (null != typedKey)
            {
				// The untyped key is passed on. The typed check serves only to confirm the entity
				// type.
				result = this.Load(key.AnyKey); 
            }
            else
            {
                // The message says Job although this factory loads master stock items. It is kept
                // word for word here.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
			
			return result;
		}

		/// <summary>
		/// Loads an existing master stock item based on a KeyInfo object.
		/// </summary>
		/// <param name="keyInfo">The kind of key created by the BL framework</param>
		/// <returns>A rich, decorated, enhanced entity</returns>
		internal override Entities.MasterStockItem Load(KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();

			// The cast throws InvalidCastException if the business layer returns something that is
			// not an inventory item.
			BaseInventoryType wrappedMasterStockItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
			// Going through Create(object) wraps the loaded data without defaults, so stored
			// values are not overwritten.
			Entities.MasterStockItem masterStockItem = this.Create(wrappedMasterStockItem);

      // PostLoad runs only on this load path and never on newly created items.
      masterStockItem.PostLoad();

			return masterStockItem;
		}

		#endregion Load

		/// <summary>
		/// Gets an unfiltered list of master stock items created in, and from, the domain layer.
		/// </summary>
		/// <returns>A list of <see cref="EntityList">MasterStockItem entities</see></returns>
		public EntityList List()
		{
			this.AssertOpenCompany();

			// The list starts unfiltered. The implicit classification filter from this factory is
			// what narrows it to master stock items.
			EntityList items = new EntityList(this.MyCompany);
			return items;
		}    
	}
}
