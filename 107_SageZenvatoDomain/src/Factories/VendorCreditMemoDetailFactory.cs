/*
 * Builds domain VendorCreditMemoDetail entities that wrap business-logic credit memo detail rows,
 * choosing a more specific line factory from each row's JournalRowEx value. Create() makes a new
 * detail and then initializes it and loads defaults. Create(object) dispatches existing rows by
 * type. Loading by key fetches the row, routes it through that same dispatch and then calls
 * PostLoad. The implicit filter comes from TransactionDetailFactory, keyed by this entity's type
 * name.
 */
using System;
using System.Collections.Generic;
using ACSFrame = Sage.DALRONO.RALNONO.Framework;
namespace Sage.Zenvato.Domain.Factories
{
	//Manufacture domain objects
	/// <summary>
	///Vendor Credit Memo DetailFactory Factory Class
	/// </summary>
	
	
	public class VendorCreditMemoDetailFactory : EntityFactoryBase<Entities.VendorCreditMemoDetail>, ISupportsFilters
	{
		/// <summary> 
		///Constructor
		/// </summary>
		internal VendorCreditMemoDetailFactory ( CompanyContext owningContext ) : base (owningContext)
		{
		}

		/// <summary> 
		/// Creates a new VendorCreditMemoDetail
		/// </summary>
		public override Entities.VendorCreditMemoDetail Create(  )
		{
			AssertOpenCompany ();
			// A fresh detail is initialized and then given defaults; no row type is chosen on this
			// path.
			BusinessLogic.VendorCreditMemoDetail wrapped = 
				MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create();
				
			Entities.VendorCreditMemoDetail newEntity = new Entities.VendorCreditMemoDetail(MyCompany, wrapped);
			InitializeEntity (newEntity);
			newEntity.LoadDefaults ();
			return newEntity;
			
		}
		
		#region ISupportsFilters members
		
		string ISupportsFilters.MapPropertyPath ( string propertyPath )
		{
			// The incoming path is reduced to its element (false here and in each filter member
			// below) before the entity maps it.
			return Entities.VendorCreditMemoDetail.MapVendorCreditMemoDetailPropertyPath(GetElementFromPropertyPath(propertyPath, false));
		}
		
		object ISupportsFilters.TransformPropertyValue ( string propertyPath, object value  )
		{
			return Entities.VendorCreditMemoDetail.TransformVendorCreditMemoDetailPropertyValue
											(GetElementFromPropertyPath(propertyPath, false), value );
		}
		
		ACSFrame.Common.Collections.Generic.SortExpression ISupportsFilters.TranslateSorter (  ACSFrame.Common.Collections.Generic.SortExpression domainSort )
		{
			// The reduced name, its mapped form and the direction are all passed to the entity's
			// sorter builder.
			string baseProper = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mapped = Entities.VendorCreditMemoDetail.MapVendorCreditMemoDetailPropertyPath(baseProper);
			bool asc = domainSort.IsAscending;
			return Entities.VendorCreditMemoDetail.TranslateVendorCreditMemoDetailSorter (baseProper, mapped, asc);
		}
		
		ACSFrame.Common.Collections.Generic.FilterExpression ISupportsFilters.TranslatePropertyFilterExpression 
					(ACSFrame.Common.Collections.Generic.PropertyFilterExpression propExpr,
					string propertyPath )
		{
			string baseProper = GetElementFromPropertyPath(propertyPath, false);
			return Entities.VendorCreditMemoDetail.TranslateVendorCreditMemoDetailPropertyFilterExpression(propExpr, baseProper);		
		}
		
		#endregion
		
		/// <summary> 
		/// Loads an Entity with the specified Reference.
		/// </summary>
		public override Entities.VendorCreditMemoDetail Load(Entities.EntityReference key)
		{
			Entities.VendorCreditMemoDetail retVal = null;
			// A null key or a reference typed for another entity fails the cast and throws. A
			// matching reference loads by its AnyKey.
			Entities.EntityReference<Entities.VendorCreditMemoDetail> typedKey = key as Entities.EntityReference<Entities.VendorCreditMemoDetail>;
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
		
		internal override Entities.VendorCreditMemoDetail Load(ACSFrame.DataTypes.KeyInfoBase keyInfo)
		{
			AssertOpenCompany ();
						
			// Because Create(wrapped) dispatches on JournalRowEx, a loaded invoice or purchases
			// row comes back from its own line factory before PostLoad runs.
			BusinessLogic.VendorCreditMemoDetail wrapped = 
				MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create(keyInfo);
			Entities.VendorCreditMemoDetail retVal = Create(wrapped);
			retVal.PostLoad();
			return retVal;
		}

		
		/// <summary>
		/// Returns a list of all entities of this type
		/// </summary>
		public Collections.Generic.EntityList<Entities.VendorCreditMemoDetail> List()
		{
			AssertOpenCompany();
			// The list receives only the company context; no filter is applied here.
			return new Collections.Generic.EntityList<Entities.VendorCreditMemoDetail>(MyCompany);
			
		}
		
		#region Create with initializing data
		public override Entities.VendorCreditMemoDetail Create(object initializingData)
		{
			Entities.VendorCreditMemoDetail retVal = null;
			AssertOpenCompany();
			if (initializingData is BusinessLogic.VendorCreditMemoDetail)
			{
				BusinessLogic.VendorCreditMemoDetail wrapped = (BusinessLogic.VendorCreditMemoDetail)initializingData;
				// Invoice rows and purchases rows go to their own line factories, whose results
				// are assignable to VendorCreditMemoDetail. Retainage rows and every other value
				// are wrapped as a plain VendorCreditMemoDetail. None of these branches runs
				// InitializeEntity or LoadDefaults here.
				switch (wrapped.JournalRowEx)
				{
					case Sage.Zenvato.DataTypes.JournalRowExType.VendorCreditMemoInvoiceRow:
						retVal = MyCompany.Factories.VendorCreditMemoInvoiceLineFactory.Create(wrapped);
						break;
					case Sage.Zenvato.DataTypes.JournalRowExType.VendorCreditMemoPurchasesRow:
						retVal = MyCompany.Factories.VendorCreditMemoPurchasesLineFactory.Create(wrapped);
						break;
					case Sage.Zenvato.DataTypes.JournalRowExType.VendorCreditMemoRetainageRow:
						retVal = new Sage.Zenvato.Domain.Entities.VendorCreditMemoDetail(MyCompany, wrapped);
						break;
					default:
						retVal = new Sage.Zenvato.Domain.Entities.VendorCreditMemoDetail(MyCompany, wrapped);
						break;
				}
				
			}
			else
			{
				// Null or a non-detail object gives a new default detail.
				retVal = Create();//default instance
			}
			return retVal;
		}
		#endregion
		
		internal override ACSFrame.Common.Collections.Generic.FilterExpression GetImplicitFilters()
		{
			// typeof(...).Name gives the simple class name "VendorCreditMemoDetail", which selects
			// the row-number and row-type filters from the shared helper.
			return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Entities.VendorCreditMemoDetail).Name);
		}
		
	}
}
