/*
 * Builds domain PurchaseOrder entities that wrap business-logic purchase orders, and routes filter
 * and sort translation to static helpers on the PurchaseOrder entity. Create() asks the wrapped
 * PurchaseOrderFactory for a new order, then runs InitializeEntity and LoadDefaults.
 * Create(object) wraps an existing order as it is. Loading by key fetches the order through the
 * wrapped factory, wraps it with Create(object) and finishes with PostLoad.
 */
using System;
using System.Collections.Generic;
using ACSFrame = Sage.DALRONO.RALNONO.Framework;
namespace Sage.Zenvato.Domain.Factories
{
	//Manufacture domain objects
	/// <summary>
	///Purchase OrderFactory Factory Class
	/// </summary>
	
	
	public class PurchaseOrderFactory : EntityFactoryBase<Entities.PurchaseOrder>, ISupportsFilters
	{
		/// <summary> 
		///Constructor
		/// </summary>
		internal PurchaseOrderFactory ( CompanyContext owningContext ) : base (owningContext)
		{
		}

		/// <summary> 
		/// Creates a new PurchaseOrder
		/// </summary>
		public override Entities.PurchaseOrder Create(  )
		{
			AssertOpenCompany ();
			// The new entity wraps a fresh business-logic order and is then initialized and given
			// defaults, in that order.
			BusinessLogic.PurchaseOrder wrapped = 
				MyCompany.WrappedContext.Factories.PurchaseOrderFactory.Create();
				
			Entities.PurchaseOrder newEntity = new Entities.PurchaseOrder(MyCompany, wrapped);
			InitializeEntity (newEntity);
			newEntity.LoadDefaults ();
			return newEntity;
			
		}
		
		/// <summary> 
		/// Creates a new PurchaseOrder with initializing data
		/// </summary>
		public override Entities.PurchaseOrder Create( object initializingData )
		{
			AssertOpenCompany ();
			// An existing order is wrapped without InitializeEntity or LoadDefaults. Null or any
			// other type falls through to Create(), which gives a new default order.
			if (initializingData is BusinessLogic.PurchaseOrder)
			{
				BusinessLogic.PurchaseOrder wrapped = (BusinessLogic.PurchaseOrder)initializingData;
				return new Entities.PurchaseOrder(MyCompany, wrapped);
			}
			
			return Create();
			
		}

		#region ISupportsFilters members
		
		string ISupportsFilters.MapPropertyPath ( string propertyPath )
		{
			// The path is first reduced to its element (the false argument is passed the same way
			// by every filter member here), then mapped by the entity.
			return Entities.PurchaseOrder.MapPurchaseOrderPropertyPath(GetElementFromPropertyPath(propertyPath, false));
		}
		
		object ISupportsFilters.TransformPropertyValue ( string propertyPath, object value  )
		{
			return Entities.PurchaseOrder.TransformPurchaseOrderPropertyValue
											(GetElementFromPropertyPath(propertyPath, false), value );
		}
		
		ACSFrame.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter (  ACSFrame.Common.Collections.Generic.SortExpression domainSort )
		{
			// The sorter is rebuilt from the reduced name, its mapped form and the original
			// direction.
			string baseProper = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mapped = Entities.PurchaseOrder.MapPurchaseOrderPropertyPath(baseProper);
			bool asc = domainSort.IsAscending;
			return Entities.PurchaseOrder.TranslatePurchaseOrderSorter (baseProper, mapped, asc);
		}
		
		ACSFrame.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression 
					(ACSFrame.Common.Collections.Generic.PropertyFilterExpression propExpr,
					string propertyPath )
		{
			string baseProper = GetElementFromPropertyPath(propertyPath, false);
			return Entities.PurchaseOrder.TranslatePurchaseOrderPropertyFilterExpression(propExpr, baseProper);		
		}
		
		#endregion
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		public override Entities.PurchaseOrder Load(Entities.EntityReference key)
		{
			Entities.PurchaseOrder retVal = null;
			// The `as` cast yields null both for a null key and for a reference to another entity
			// type, and either case throws. Only a matching reference loads, by its AnyKey.
			Entities.EntityReference<Entities.PurchaseOrder> typedKey = key as Entities.EntityReference<Entities.PurchaseOrder>;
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
		
		internal override Entities.PurchaseOrder Load(ACSFrame.DataTypes.KeyInfoBase keyInfo)
		{
			AssertOpenCompany ();
						
			// If the wrapped factory returns null, the type test in Create(object) fails and a new
			// default order is returned instead of a loaded one. PostLoad runs in either case.
			BusinessLogic.PurchaseOrder wrapped = 
				MyCompany.WrappedContext.Factories.PurchaseOrderFactory.Create(keyInfo);
			Entities.PurchaseOrder retVal = Create(wrapped);
			retVal.PostLoad();
			return retVal;
		}

		
		/// <summary>
		/// Returns a list of all entities of this type
		/// </summary>
		public Collections.Generic.EntityList<Entities.PurchaseOrder> List()
		{
			AssertOpenCompany();
			// No filtering happens here; the list receives only the company context.
			return new Collections.Generic.EntityList<Entities.PurchaseOrder>(MyCompany);
			
		}
		
		
	}
}
