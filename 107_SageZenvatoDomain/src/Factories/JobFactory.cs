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
	/// A factory for subclasses of <see cref="MODELS.Job">Job</see> models.
	/// </summary>
	public class JobFactory : EntityFactoryBase<MODELS.Job>, ISupportsFilters
	{
		//------------------------------------------------------------------
		// Constructor for classes in this namespace.

		internal JobFactory(CompanyContext owningContext) : base(owningContext) { }

		#region EntityFactoryBase<Job> support
		/// <summary>
		/// Builds a new business-layer job, wraps it, initializes it, and loads defaults, in that
		/// order.
		/// </summary>
		public override MODELS.Job Create()
		{
			this.AssertOpenCompany();
			BLL_OBJS.Job bllJob = this.MyCompany.WrappedContext.Factories.JobFactory.Create();
			// No need to hook up events, since this is a new instance. Hooking up must be the last thing we do.
			MODELS.Job result = new MODELS.Job(this.MyCompany, bllJob);
			// Must come before LoadDefaults so that the defaults apply to an initialized entity.
			this.InitializeEntity(result);
			result.LoadDefaults();
			return result;
		}


		/// <summary>
		/// An existing business-layer job is wrapped as is, with no defaults. Other input, null
		/// included, yields a new defaulted job.
		/// </summary>
		public override MODELS.Job Create(object initializingData)
		{
			this.AssertOpenCompany();

			if (initializingData is BLL_OBJS.Job)
			{
				BLL_OBJS.Job bllJob = (BLL_OBJS.Job)initializingData;
				// No need to hook up events, since this is a new instance. Hooking up must be the last thing we do.
				return new MODELS.Job(this.MyCompany, bllJob);
			}

			// No recognized initializing data, we are done.
			return this.Create();
		}

		#endregion EntityFactoryBase<Job> support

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
			// For the case of all of the Job factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			// The root element is dropped, and only the child name is mapped by the job model.
			return MODELS.Job.MapJobPropertyPath(childElement);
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
			// For the case of all of the Job factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			return MODELS.Job.TransformJobPropertyValue(childElement, value);
		}


		/// <summary>
		/// Called during List and Find processing (only) to translate a SortExpression from the domain level to 
		/// an equivalent actionable SortExpression for the BLL.
		/// </summary>
		/// <param name="domainSort">a result-ordering property-path and orientation expressed in domain terms.</param>
		/// <returns>a result-ordering property-path and orientation expressed in BLL terms.</returns>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// For the case of all of the Job factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string modelProp = base.GetElementFromPropertyPath(domainSort.PropertyPath, false);
			// The mapped business-layer name travels with the domain name into the job sorter.
			string bllProp = MODELS.Job.MapJobPropertyPath(modelProp);
			bool ascending = domainSort.IsAscending;
			return MODELS.Job.TranslateJobSorter(modelProp, bllProp, ascending);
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
			// For the case of all of the Job factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			return MODELS.Job.TranslateJobPropertyFilterExpression(propExpr, childElement);
		}
		#endregion ISupportsFilters Implementation

		#region Load and List support

		/// <summary>
		/// Only a Job-typed reference is accepted. Any other reference, including null, raises
		/// ArgumentException.
		/// </summary>
		public override MODELS.Job Load(MODELS.EntityReference key)
		{
			MODELS.Job result = null;
			MODELS.EntityReference<MODELS.Job> typedRef = (object)key as MODELS.EntityReference<MODELS.Job>;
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
		/// Loads by key, wraps the result without defaults, then runs PostLoad so that loaded
		/// values are processed after wrapping.
		/// </summary>
		internal override MODELS.Job Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			BLL_OBJS.Job bllJob = this.MyCompany.WrappedContext.Factories.JobFactory.Create(keyInfo);
			MODELS.Job modelObj = this.Create(bllJob);
			modelObj.PostLoad();
			return modelObj;
		}


		/// <summary>
		/// Provides access to a particular <see cref="Job">Job</see> element (or all of them), 
		/// or a window upon such a member or set, thereof.
		/// </summary>
		/// <returns>a list representation of <see cref="Job"/></returns>
		public Collections.Generic.EntityList<MODELS.Job> List()
		{
			AssertOpenCompany();
			// Lists the jobs of the open company. The check on the line above throws when no
			// company is open.
			return new Collections.Generic.EntityList<MODELS.Job>(this.MyCompany);
		}
		#endregion Load and List support
	}
}
