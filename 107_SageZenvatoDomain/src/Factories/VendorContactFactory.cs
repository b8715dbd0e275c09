/*
 * Builds domain VendorContact entities on top of business-logic Address objects from the wrapped
 * AddressFactory, and passes filter and sort translation to static helpers on VendorContact.
 * Create() makes a new Address and then initializes it and loads defaults. Create(object) wraps an
 * existing Address unchanged. Loading by key fetches an Address, wraps it through Create(object)
 * and then calls PostLoad.
 */
using System;
using System.Collections.Generic;
using ACSFrame = Sage.DALRONO.RALNONO.Framework;
namespace Sage.Zenvato.Domain.Factories
{
	//Manufacture domain objects
	/// <summary>
	///Vendor ContactFactory Factory Class
	/// </summary>
	
	
	public class VendorContactFactory : EntityFactoryBase<Entities.VendorContact>, ISupportsFilters
	{
		/// <summary> 
		///Constructor
		/// </summary>
		internal VendorContactFactory ( CompanyContext owningContext ) : base (owningContext)
		{
		}

		/// <summary> 
		/// Creates a new VendorContact
		/// </summary>
		public override Entities.VendorContact Create(  )
		{
			AssertOpenCompany ();
			// A contact is backed by an Address object, the same business-logic type that
			// VendorAddressFactory wraps.
			BusinessLogic.Address wrapped = 
				MyCompany.WrappedContext.Factories.AddressFactory.Create();
				
			Entities.VendorContact newEntity = new Entities.VendorContact(MyCompany, wrapped);
			InitializeEntity (newEntity);
			newEntity.LoadDefaults ();
			return newEntity;
			
		}
		
		/// <summary> 
		/// Creates a new VendorContact with initializing data
		/// </summary>
		public override Entities.VendorContact Create( object initializingData )
		{
			AssertOpenCompany ();
			// Only an Address is wrapped as given, without InitializeEntity or LoadDefaults. Null
			// or another type falls through to Create() for a new default contact.
			if (initializingData is BusinessLogic.Address)
			{
				BusinessLogic.Address wrapped = (BusinessLogic.Address)initializingData;
				return new Entities.VendorContact(MyCompany, wrapped);
			}
			
			return Create();
			
		}

		#region ISupportsFilters members
		
		string ISupportsFilters.MapPropertyPath ( string propertyPath )
		{
			// The incoming path is reduced to its element (false here and in each member below)
			// before VendorContact maps it.
			return Entities.VendorContact.MapVendorContactPropertyPath(GetElementFromPropertyPath(propertyPath, false));
		}
		
		object ISupportsFilters.TransformPropertyValue ( string propertyPath, object value  )
		{
			return Entities.VendorContact.TransformVendorContactPropertyValue
											(GetElementFromPropertyPath(propertyPath, false), value );
		}
		
		ACSFrame.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter (  ACSFrame.Common.Collections.Generic.SortExpression domainSort )
		{
			// The sorter is rebuilt from the reduced name, the mapped name and the original
			// ascending flag.
			string baseProper = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mapped = Entities.VendorContact.MapVendorContactPropertyPath(baseProper);
			bool asc = domainSort.IsAscending;
			return Entities.VendorContact.TranslateVendorContactSorter (baseProper, mapped, asc);
		}
		
		ACSFrame.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression 
					(ACSFrame.Common.Collections.Generic.PropertyFilterExpression propExpr,
					string propertyPath )
		{
			string baseProper = GetElementFromPropertyPath(propertyPath, false);
			return Entities.VendorContact.TranslateVendorContactPropertyFilterExpression(propExpr, baseProper);		
		}
		
		#endregion
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		public override Entities.VendorContact Load(Entities.EntityReference key)
		{
			Entities.VendorContact retVal = null;
			// A null key or a reference of a different entity type gives null from the cast and
			// reaches the throw. A matching key loads by AnyKey.
			Entities.EntityReference<Entities.VendorContact> typedKey = key as Entities.EntityReference<Entities.VendorContact>;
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
		
		internal override Entities.VendorContact Load(ACSFrame.DataTypes.KeyInfoBase keyInfo)
		{
			AssertOpenCompany ();
						
			// Create(wrapped) wraps the fetched Address if it is non-null; otherwise it gives a
			// default contact. PostLoad then runs on whichever entity results.
			BusinessLogic.Address wrapped = 
				MyCompany.WrappedContext.Factories.AddressFactory.Create(keyInfo);
			Entities.VendorContact retVal = Create(wrapped);
			retVal.PostLoad();
			return retVal;
		}

		
		/// <summary>
		/// Returns a list of all entities of this type
		/// </summary>
		public Collections.Generic.EntityList<Entities.VendorContact> List()
		{
			AssertOpenCompany();
			// Only the company context is given; no filtering is done in this method.
			return new Collections.Generic.EntityList<Entities.VendorContact>(MyCompany);
			
		}
		
		
	}
}
