/*
 * Builds domain VendorAddress entities that wrap business-logic Address objects taken from the
 * wrapped AddressFactory, and hands filter and sort translation to static helpers on
 * VendorAddress. Create() makes a new address and then initializes it and loads defaults.
 * Create(object) wraps an existing Address directly. Loading by key fetches the Address, wraps it
 * through Create(object) and then calls PostLoad.
 */
using System;
using System.Collections.Generic;
using ACSFrame = Sage.DALRONO.RALNONO.Framework;
namespace Sage.Zenvato.Domain.Factories
{
	//Manufacture domain objects
	/// <summary>
	///Vendor AddressFactory Factory Class
	/// </summary>
	
	
	public class VendorAddressFactory : EntityFactoryBase<Entities.VendorAddress>, ISupportsFilters
	{
		/// <summary> 
		///Constructor
		/// </summary>
		internal VendorAddressFactory ( CompanyContext owningContext ) : base (owningContext)
		{
		}

		/// <summary> 
		/// Creates a new VendorAddress
		/// </summary>
		public override Entities.VendorAddress Create(  )
		{
			AssertOpenCompany ();
			// The underlying object is a plain Address from AddressFactory. InitializeEntity and
			// LoadDefaults then run, in that order.
			BusinessLogic.Address wrapped = 
				MyCompany.WrappedContext.Factories.AddressFactory.Create();
				
			Entities.VendorAddress newEntity = new Entities.VendorAddress(MyCompany, wrapped);
			InitializeEntity (newEntity);
			newEntity.LoadDefaults ();
			return newEntity;
			
		}
		
		/// <summary> 
		/// Creates a new VendorAddress with initializing data
		/// </summary>
		public override Entities.VendorAddress Create( object initializingData )
		{
			AssertOpenCompany ();
			// Only an Address instance is wrapped as given, skipping initialization and defaults.
			// Null or any other object yields a fresh entity from Create().
			if (initializingData is BusinessLogic.Address)
			{
				BusinessLogic.Address wrapped = (BusinessLogic.Address)initializingData;
				return new Entities.VendorAddress(MyCompany, wrapped);
			}
			
			return Create();
			
		}

		#region ISupportsFilters members
		
		string ISupportsFilters.MapPropertyPath ( string propertyPath )
		{
			// The incoming path is cut to its element (with false, as in each filter member below)
			// before VendorAddress maps it.
			return Entities.VendorAddress.MapVendorAddressPropertyPath(GetElementFromPropertyPath(propertyPath, false));
		}
		
		object ISupportsFilters.TransformPropertyValue ( string propertyPath, object value  )
		{
			return Entities.VendorAddress.TransformVendorAddressPropertyValue
											(GetElementFromPropertyPath(propertyPath, false), value );
		}
		
		ACSFrame.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter (  ACSFrame.Common.Collections.Generic.SortExpression domainSort )
		{
			// Both the reduced and the mapped names go to the entity's sorter builder, along with
			// the direction.
			string baseProper = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mapped = Entities.VendorAddress.MapVendorAddressPropertyPath(baseProper);
			bool asc = domainSort.IsAscending;
			return Entities.VendorAddress.TranslateVendorAddressSorter (baseProper, mapped, asc);
		}
		
		ACSFrame.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression 
					(ACSFrame.Common.Collections.Generic.PropertyFilterExpression propExpr,
					string propertyPath )
		{
			string baseProper = GetElementFromPropertyPath(propertyPath, false);
			return Entities.VendorAddress.TranslateVendorAddressPropertyFilterExpression(propExpr, baseProper);		
		}
		
		#endregion
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		public override Entities.VendorAddress Load(Entities.EntityReference key)
		{
			Entities.VendorAddress retVal = null;
			// A null key or a reference typed for another entity makes the cast return null and
			// leads to the ArgumentException. A matching reference loads through its AnyKey.
			Entities.EntityReference<Entities.VendorAddress> typedKey = key as Entities.EntityReference<Entities.VendorAddress>;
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
		
		internal override Entities.VendorAddress Load(ACSFrame.DataTypes.KeyInfoBase keyInfo)
		{
			AssertOpenCompany ();
						
			// The fetched Address goes through Create(object); a null result would fail its type
			// test and produce a new default entity before PostLoad runs.
			BusinessLogic.Address wrapped = 
				MyCompany.WrappedContext.Factories.AddressFactory.Create(keyInfo);
			Entities.VendorAddress retVal = Create(wrapped);
			retVal.PostLoad();
			return retVal;
		}

		
		/// <summary>
		/// Returns a list of all entities of this type
		/// </summary>
		public Collections.Generic.EntityList<Entities.VendorAddress> List()
		{
			AssertOpenCompany();
			// The list is given only the company context; no filter is applied here.
			return new Collections.Generic.EntityList<Entities.VendorAddress>(MyCompany);
			
		}
		
		
	}
}
