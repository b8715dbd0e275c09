using System;
using System.Collections.Generic;
using MODELS = Sage.Zenvato.Domain.Entities;
using BLL_OBJS = Sage.Zenvato.BusinessLogic;
using SortExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression;
using FilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression;
using PropertyFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A factory for subclasses of <see cref="MODELS.QuoteDetail">Quote Detail</see> models.
	/// </summary>
	public class QuoteDetailFactory : EntityFactoryBase<MODELS.QuoteDetail>, ISupportsFilters
	{
		//------------------------------------------------------------------
		// Constructor for classes in this namespace.

		internal QuoteDetailFactory(CompanyContext owningContext) : base(owningContext) { }

		/// <summary>
		/// Restricts every query to rows of the QuoteDetail type, using the shared row-number and
		/// row-type filters for transaction details.
		/// </summary>
		internal override Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression GetImplicitFilters()
		{
			return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(MODELS.QuoteDetail).Name);
		}


		#region EntityFactoryBase<QuoteDetail> support
		/// <summary>
		/// Builds a new business-layer quote line, wraps it, initializes it, and loads defaults, in
		/// that order.
		/// </summary>
		public override MODELS.QuoteDetail Create()
		{
			this.AssertOpenCompany();
			BLL_OBJS.QuoteDetail bllQuoteDetail = this.MyCompany.WrappedContext.Factories.QuoteDetailFactory.Create();
			// No need to hook up events, since this is a new instance. Hooking up must be the last thing we do.
			MODELS.QuoteDetail result = new MODELS.QuoteDetail(this.MyCompany, bllQuoteDetail);
			// Must come before LoadDefaults so that the defaults apply to an initialized entity.
			this.InitializeEntity(result);
			result.LoadDefaults();
			return result;
		}


		/// <summary>
		/// An existing business-layer quote line is wrapped without initialization or defaults.
		/// Anything else, null included, yields a new defaulted line.
		/// </summary>
		public override MODELS.QuoteDetail Create(object initializingData)
		{
			this.AssertOpenCompany();

			if (initializingData is BLL_OBJS.QuoteDetail)
			{
				BLL_OBJS.QuoteDetail bllQuoteDetail = (BLL_OBJS.QuoteDetail)initializingData;
				// No need to hook up events, since this is a new instance. Hooking up must be the last thing we do.
				return new MODELS.QuoteDetail(this.MyCompany, bllQuoteDetail);
			}

			// No recognized initializing data, we are done.
			return this.Create();
		}

		#endregion EntityFactoryBase<QuoteDetail> support

		#region ISupportsFilters Implementation

		/// <summary>
		/// Called during filter translation (eg, before Load and List operations against the data repository).
		/// This method is responsible for mapping the input (domain entity) property path to the 
		/// equivalently behaving property path for the BLL object, or, if possible, provide the 
		/// equivalent property as a property of this type (see details below).
		/// </summary>
		/// <param name="propertyPath">a domain-supplied property path.</param>
		/// <returns>a property path suitable for use in the data layer (eg, the ACS BLL).</returns>
		/// <remarks>
		/// <para>Return value should be a string representation of the corresponding BLL filter property
		/// path for the given domain filter property path (that is to say, the value returned is the 
		/// mapping of the property path from domain to BLL namespace). In general, the 
		/// value returned from this method will be passed to the underlying repository and should 
		/// be comprehensible to the repository.
		/// </para>
		/// <para>Alternatively, if there is no such BLL property path available, it is also possible
		/// that the required filter can be effected by a property of this type.  To indicate that this
		/// is the case, return the string representation of your (string that you define)
		/// equivalent concept, and update <see cref="TransformPropertyValue(string,object)">TransformPropertyValue</see>
		/// accordingly to produce a value for that property.
		/// </para>
		/// </remarks>
		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			// For the case of all of the Quote Detail factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			// The root element is dropped, and only the child name is mapped by the model.
			return MODELS.QuoteDetail.MapQuoteDetailPropertyPath(childElement);
		}

		/// <summary>
		/// Transform the given property value from domain wrapper-class to equivalent BLL business object (as needed).
		/// </summary>
		/// <param name="propertyPath">the domain source property path.</param>
		/// <param name="value">the source value to be transformed.</param>
		/// <returns>a value acceptible to the BLL implementation as part of a query.</returns>
		/// <remarks>
		/// If propertyPath is not a path recognized by this method, return the value parameter unchanged.
		/// </remarks>
		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			// For the case of all of the Quote Detail factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			return MODELS.QuoteDetail.TransformQuoteDetailPropertyValue(childElement, value);
		}


		/// <summary>
		/// Called during List and Find processing (only) to translate a SortExpression from the domain level to 
		/// an equivalent actionable SortExpression for the BLL.
		/// </summary>
		/// <param name="domainSort">a result-ordering property-path and orientation expressed in domain terms.</param>
		/// <returns>a result-ordering property-path and orientation expressed in BLL terms.</returns>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// For the case of all of the Quote Detail factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string modelProp = base.GetElementFromPropertyPath(domainSort.PropertyPath, false);
			// Both the domain name and the mapped business-layer name are passed, so the model can
			// build the sorter from either.
			string bllProp = MODELS.QuoteDetail.MapQuoteDetailPropertyPath(modelProp);
			bool ascending = domainSort.IsAscending;
			return MODELS.QuoteDetail.TranslateQuoteDetailSorter(modelProp, bllProp, ascending);
		}


		/// <summary>
		/// This method supports the translation of a PropertyFilterExpression; this method represents
		/// an opportunity for the domain class to support more complex property expression translations
		/// (for example, translate "equal undefined"  == "wasUndefined","isUndefinedFalse")
		/// </summary>
		/// <param name="propExpr">the filter expression to translate from domain to BLL terms.</param>
		/// <param name="propertyPath">the translated property path (from MapPropertyPath) to use in the result.</param>
		/// <returns>
		/// a valid BLL FilterExpression based on the given domain FilterExpression.</returns>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			// For the case of all of the Quote Detail factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			return MODELS.QuoteDetail.TranslateQuoteDetailPropertyFilterExpression(propExpr, childElement);
		}
		#endregion ISupportsFilters Implementation

		#region Load and List support

		/// <summary>
		/// Only a QuoteDetail-typed reference is accepted. Any other reference, including null,
		/// raises ArgumentException.
		/// </summary>
		public override MODELS.QuoteDetail Load(MODELS.EntityReference key)
		{
			MODELS.QuoteDetail result = null;
			MODELS.EntityReference<MODELS.QuoteDetail> typedRef = (object)key as MODELS.EntityReference<MODELS.QuoteDetail>;
			if (typedRef != null)
			{
				result = this.Load(key.AnyKey);
			}
			else
			{
				throw new System.ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}
			return result;
		}


		/// <summary>
		/// Loads from the business layer by key, wraps it without defaults, then runs PostLoad on
		/// the loaded state.
		/// </summary>
		internal override MODELS.QuoteDetail Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			BLL_OBJS.QuoteDetail bllQuoteDetail = this.MyCompany.WrappedContext.Factories.QuoteDetailFactory.Create(keyInfo);
			MODELS.QuoteDetail modelObj = this.Create(bllQuoteDetail);
			modelObj.PostLoad();
			return modelObj;
		}


		/// <summary>
		/// Provides access to a particular <see cref="Quote Detail">Quote Detail</see> element (or all of them), 
		/// or a window upon such a member or set, thereof.
		/// </summary>
		/// <returns>a list representation of <see cref="Quote Detail"/></returns>
		public Collections.Generic.EntityList<MODELS.QuoteDetail> List()
		{
			AssertOpenCompany();
			// Company-scoped list. The implicit row-type filter keeps it to quote lines.
			return new Collections.Generic.EntityList<MODELS.QuoteDetail>(this.MyCompany);
		}
		#endregion Load and List support
	}
}
