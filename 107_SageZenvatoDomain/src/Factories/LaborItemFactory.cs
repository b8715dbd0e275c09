/*
 * Builds domain LaborItem entities around inventory items from the wrapped business-logic context,
 * and translates filter and sort requests into that layer's terms. New items come from the wrapped
 * InventoryItemFactory. InitializeEntity marks them as Labor, and then defaults are loaded. Loads
 * fetch the inventory item by key, wrap it through Create(object) and call PostLoad. The implicit
 * filter matches the same Labor classification that InitializeEntity assigns, so items made by
 * Create() satisfy it.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using ACSFrame = Sage.DALRONO.RALNONO.Framework;
namespace Sage.Zenvato.Domain.Factories
{
	//Manufacture domain objects
	/// <summary>
	///Labor ItemFactory Factory Class
	/// </summary>
	
	
	public class LaborItemFactory : EntityFactoryBase<Entities.LaborItem>, ISupportsFilters
	{
		#region EntityFiltering
		///<summary>
		///Initializes the object with the specified type
		///</summary>
		protected override void InitializeEntity(Entities.LaborItem entity)
		{
			// Base initialization runs first, so the Labor classification set next is the value in
			// place when this override returns.
			base.InitializeEntity(entity);
			entity.Classification = Sage.Zenvato.DataTypes.InventoryItemType.Labor;
		}
		///<summary>
		///Returns filters determined by overridden implementation in entities or factories
		///</summary>
		internal override ACSFrame.Common.Collections.Generic.FilterExpression GetImplicitFilters()
		{
			// Compares the property path LaborItem.Classification with the Labor constant, which
			// is the value InitializeEntity writes.
			return FilterExpression.Equal(FilterExpression.Property("LaborItem.Classification"),
			                          FilterExpression.Constant(Sage.Zenvato.DataTypes.InventoryItemType.Labor));
		}
		#endregion
		/// <summary> 
		///Constructor
		/// </summary>
		internal LaborItemFactory ( CompanyContext owningContext ) : base (owningContext)
		{
		}

		/// <summary> 
		/// Creates a new LaborItem
		/// </summary>
		public override Entities.LaborItem Create(  )
		{
			AssertOpenCompany ();
			// The new entity wraps a fresh InventoryItem; InitializeEntity and then LoadDefaults
			// run on it, in that order.
			BusinessLogic.InventoryItem wrapped = 
				MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
				
			Entities.LaborItem newEntity = new Entities.LaborItem(MyCompany, wrapped);
			InitializeEntity (newEntity);
			newEntity.LoadDefaults ();
			return newEntity;
			
		}
		
		/// <summary> 
		/// Creates a new LaborItem with initializing data
		/// </summary>
		public override Entities.LaborItem Create( object initializingData )
		{
			AssertOpenCompany ();
			// A passed-in InventoryItem is wrapped directly, without InitializeEntity or
			// LoadDefaults, so Classification is not set on this path. Any other object, including
			// null, falls through to a fresh Create().
			if (initializingData is BusinessLogic.InventoryItem)
			{
				BusinessLogic.InventoryItem wrapped = (BusinessLogic.InventoryItem)initializingData;
				return new Entities.LaborItem(MyCompany, wrapped);
			}
			
			return Create();
			
		}

		#region ISupportsFilters members
		
		string ISupportsFilters.MapPropertyPath ( string propertyPath )
		{
			// GetElementFromPropertyPath with false reduces the incoming path to its element
			// before the entity's static mapper translates it. The other filter members below use
			// the same reduction.
			return Entities.LaborItem.MapLaborItemPropertyPath(GetElementFromPropertyPath(propertyPath, false));
		}
		
		object ISupportsFilters.TransformPropertyValue ( string propertyPath, object value  )
		{
			return Entities.LaborItem.TransformLaborItemPropertyValue
											(GetElementFromPropertyPath(propertyPath, false), value );
		}
		
		ACSFrame.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter (  ACSFrame.Common.Collections.Generic.SortExpression domainSort )
		{
			// The reduced name and its mapped form are both passed on, together with the sort
			// direction.
			string baseProper = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mapped = Entities.LaborItem.MapLaborItemPropertyPath(baseProper);
			bool asc = domainSort.IsAscending;
			return Entities.LaborItem.TranslateLaborItemSorter (baseProper, mapped, asc);
		}
		
		ACSFrame.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression 
					(ACSFrame.Common.Collections.Generic.PropertyFilterExpression propExpr,
					string propertyPath )
		{
			string baseProper = GetElementFromPropertyPath(propertyPath, false);
			return Entities.LaborItem.TranslateLaborItemPropertyFilterExpression(propExpr, baseProper);		
		}
		
		#endregion
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		public override Entities.LaborItem Load(Entities.EntityReference key)
		{
			Entities.LaborItem retVal = null;
			// A null key, or a reference to another entity type, gives null here and ends in the
			// ArgumentException. A typed key loads by its AnyKey.
			Entities.EntityReference<Entities.LaborItem> typedKey = key as Entities.EntityReference<Entities.LaborItem>;
			if (null != typedKey)
			{
				//load from the Key:
				retVal = Load(key.AnyKey);
			}
			else
			{
				throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}
			return retVal;
		}
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		
		internal override Entities.LaborItem Load(ACSFrame.DataTypes.KeyInfoBase keyInfo)
		{
			AssertOpenCompany ();
						
			// Create(wrapped) takes the wrapping branch for a non-null InventoryItem, and PostLoad
			// then runs on the result.
			BusinessLogic.InventoryItem wrapped = 
				MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
			Entities.LaborItem retVal = Create(wrapped);
			retVal.PostLoad();
			return retVal;
		}

		
		/// <summary>
		/// Returns a list of all entities of this type
		/// </summary>
		public Collections.Generic.EntityList<Entities.LaborItem> List()
		{
			AssertOpenCompany();
			// The list is built on the company context alone; this method applies no filter.
			return new Collections.Generic.EntityList<Entities.LaborItem>(MyCompany);
			
		}
		
		
	}
}
