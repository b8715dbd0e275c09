/*
 * Builds domain VendorCreditMemo entities that wrap business-logic credit memos, and hands filter
 * and sort translation to static helpers on VendorCreditMemo. Create() gets a new memo from the
 * wrapped factory and then initializes it and loads defaults. Create(object) wraps an existing
 * memo directly. Loading by key fetches the memo, wraps it through Create(object) and then calls
 * PostLoad. Detail rows are handled separately by VendorCreditMemoDetailFactory.
 */
using System;
using System.Collections.Generic;
using ACSFrame = Sage.DALRONO.RALNONO.Framework;
namespace Sage.Zenvato.Domain.Factories
{
	//Manufacture domain objects
	/// <summary>
	///Vendor Credit MemoFactory Factory Class
	/// </summary>
	
	
	public class VendorCreditMemoFactory : EntityFactoryBase<Entities.VendorCreditMemo>, ISupportsFilters
	{
		/// <summary> 
		///Constructor
		/// </summary>
		internal VendorCreditMemoFactory ( CompanyContext owningContext ) : base (owningContext)
		{
		}

		/// <summary> 
		/// Creates a new VendorCreditMemo
		/// </summary>
		public override Entities.VendorCreditMemo Create(  )
		{
			AssertOpenCompany ();
			// The new memo is wrapped and then put through InitializeEntity and LoadDefaults, in
			// that order.
			BusinessLogic.VendorCreditMemo wrapped = 
				MyCompany.WrappedContext.Factories.VendorCreditMemoFactory.Create();
				
			Entities.VendorCreditMemo newEntity = new Entities.VendorCreditMemo(MyCompany, wrapped);
			InitializeEntity (newEntity);
			newEntity.LoadDefaults ();
			return newEntity;
			
		}
		
		/// <summary> 
		/// Creates a new VendorCreditMemo with initializing data
		/// </summary>
		public override Entities.VendorCreditMemo Create( object initializingData )
		{
			AssertOpenCompany ();
			// An existing memo is wrapped as it is, without initialization or defaults. Null or
			// any other object falls through to a fresh Create().
			if (initializingData is BusinessLogic.VendorCreditMemo)
			{
				BusinessLogic.VendorCreditMemo wrapped = (BusinessLogic.VendorCreditMemo)initializingData;
				return new Entities.VendorCreditMemo(MyCompany, wrapped);
			}
			
			return Create();
			
		}

		#region ISupportsFilters members
		
		string ISupportsFilters.MapPropertyPath ( string propertyPath )
		{
			// The path is reduced to its element (false, as in each filter member below) before
			// VendorCreditMemo maps it.
			return Entities.VendorCreditMemo.MapVendorCreditMemoPropertyPath(GetElementFromPropertyPath(propertyPath, false));
		}
		
		object ISupportsFilters.TransformPropertyValue ( string propertyPath, object value  )
		{
			return Entities.VendorCreditMemo.TransformVendorCreditMemoPropertyValue
											(GetElementFromPropertyPath(propertyPath, false), value );
		}
		
		ACSFrame.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter (  ACSFrame.Common.Collections.Generic.SortExpression domainSort )
		{
			// The sort is rebuilt from the reduced name, its mapped form and the original
			// direction.
			string baseProper = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mapped = Entities.VendorCreditMemo.MapVendorCreditMemoPropertyPath(baseProper);
			bool asc = domainSort.IsAscending;
			return Entities.VendorCreditMemo.TranslateVendorCreditMemoSorter (baseProper, mapped, asc);
		}
		
		ACSFrame.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression 
					(ACSFrame.Common.Collections.Generic.PropertyFilterExpression propExpr,
					string propertyPath )
		{
			string baseProper = GetElementFromPropertyPath(propertyPath, false);
			return Entities.VendorCreditMemo.TranslateVendorCreditMemoPropertyFilterExpression(propExpr, baseProper);		
		}
		
		#endregion
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		public override Entities.VendorCreditMemo Load(Entities.EntityReference key)
		{
			Entities.VendorCreditMemo retVal = null;
			// The cast returns null for a null key or a reference to another entity type, and both
			// cases throw. A matching reference loads by AnyKey.
			Entities.EntityReference<Entities.VendorCreditMemo> typedKey = key as Entities.EntityReference<Entities.VendorCreditMemo>;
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
		
		internal override Entities.VendorCreditMemo Load(ACSFrame.DataTypes.KeyInfoBase keyInfo)
		{
			AssertOpenCompany ();
						
			// A null result from the wrapped factory would fail the type test in Create(object)
			// and produce a default memo. PostLoad runs on whatever is returned.
			BusinessLogic.VendorCreditMemo wrapped = 
				MyCompany.WrappedContext.Factories.VendorCreditMemoFactory.Create(keyInfo);
			Entities.VendorCreditMemo retVal = Create(wrapped);
			retVal.PostLoad();
			return retVal;
		}

		
		/// <summary>
		/// Returns a list of all entities of this type
		/// </summary>
		public Collections.Generic.EntityList<Entities.VendorCreditMemo> List()
		{
			AssertOpenCompany();
			// Only the company context is passed; no filter is applied here.
			return new Collections.Generic.EntityList<Entities.VendorCreditMemo>(MyCompany);
			
		}
		
		
	}
}
