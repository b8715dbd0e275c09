using System;
using System.Collections.Generic;
using MODELS = Sage.Zenvato.Domain.Entities;
using BLL_OBJS = Sage.Zenvato.BusinessLogic;
using DATA_TYPES = Sage.Zenvato.DataTypes;
using SortExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression;
using FilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression;
using PropertyFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A factory for subclasses of <see cref="MODELS.SubStockItem">Sub Stock Item</see> models.
	/// </summary>
	public class SubStockItemFactory : EntityFactoryBase<MODELS.SubStockItem>, ISupportsFilters
	{
		//------------------------------------------------------------------
		// Constructor for classes in this namespace.

		internal SubStockItemFactory(CompanyContext owningContext) : base(owningContext) { }

		#region EntityFactoryBase<SubStockItem> support
		/// <summary>
		/// Builds a new business-layer inventory item, wraps it, and tags it as a sub stock item
		/// before applying defaults.
		/// </summary>
		public override MODELS.SubStockItem Create()
		{
			// Checked first so that no business-layer object is created when no company is open.
			this.AssertOpenCompany();
			BLL_OBJS.InventoryItem bllSubStockItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
			// No need to hook up events, since this is a new instance. Hooking up must be the last thing we do.
			MODELS.SubStockItem result = new MODELS.SubStockItem(this.MyCompany, bllSubStockItem);
			// Must run before LoadDefaults so that the defaults are loaded with Classification
			// already set to SubStockItem.
			this.InitializeEntity(result);
			result.LoadDefaults();
			return result;
		}


		/// <summary>
		/// Wraps an existing business-layer inventory item as is. Any other input, including null,
		/// falls through to a brand-new item.
		/// </summary>
		public override MODELS.SubStockItem Create(object initializingData)
		{
			this.AssertOpenCompany();

			// This path skips InitializeEntity and LoadDefaults, so the wrapper keeps whatever
			// Classification and values the business object already holds.
			if (initializingData is BLL_OBJS.InventoryItem)
			{
				BLL_OBJS.InventoryItem bllSubStockItem = (BLL_OBJS.InventoryItem)initializingData;
				// No need to hook up events, since this is a new instance. Hooking up must be the last thing we do.
				return new MODELS.SubStockItem(this.MyCompany, bllSubStockItem);
			}

			// No recognized initializing data, we are done.
			return this.Create();
		}

		#endregion EntityFactoryBase<SubStockItem> support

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
			// For the case of all of the Sub Stock Item factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			// Only the element after the root class name is mapped. For example, a path of the
			// form "SubStockItem.X" hands just "X" to the model.
			return MODELS.SubStockItem.MapSubStockItemPropertyPath(childElement);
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
			// For the case of all of the Sub Stock Item factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			// Value conversion also works on the child element only, with the root class name
			// dropped as in MapPropertyPath.
			return MODELS.SubStockItem.TransformSubStockItemPropertyValue(childElement, value);
		}


		/// <summary>
		/// Called during List and Find processing (only) to translate a SortExpression from the domain level to 
		/// an equivalent actionable SortExpression for the BLL.
		/// </summary>
		/// <param name="domainSort">a result-ordering property-path and orientation expressed in domain terms.</param>
		/// <returns>a result-ordering property-path and orientation expressed in BLL terms.</returns>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// For the case of all of the Sub Stock Item factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string modelProp = base.GetElementFromPropertyPath(domainSort.PropertyPath, false);
			// The business-layer path is worked out here so that the model's sorter gets both the
			// domain name and the business-layer name.
			string bllProp = MODELS.SubStockItem.MapSubStockItemPropertyPath(modelProp);
			bool ascending = domainSort.IsAscending;
			return MODELS.SubStockItem.TranslateSubStockItemSorter(modelProp, bllProp, ascending);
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
			// For the case of all of the Sub Stock Item factories, the top-level element will be the client class name, so we
			// need to access the next element to find out what we're looking for here.
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			// The path given here has its root element stripped the same way before the model
			// builds the business-layer filter.
			return MODELS.SubStockItem.TranslateSubStockItemPropertyFilterExpression(propExpr, childElement);
		}
		#endregion ISupportsFilters Implementation

		#region Load and List support

		/// <summary>
		/// Accepts only a reference typed for SubStockItem. Any other reference, including null,
		/// raises ArgumentException instead of loading.
		/// </summary>
		public override MODELS.SubStockItem Load(MODELS.EntityReference key)
		{
			MODELS.SubStockItem result = null;
			MODELS.EntityReference<MODELS.SubStockItem> typedRef = (object)key as MODELS.EntityReference<MODELS.SubStockItem>;
			if (typedRef != null)
			{
				// The typed check only gates the call. The load itself goes through the untyped
				// key.
				result = this.Load(key.AnyKey);
			}
			else
			{
				throw new System.ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}
			return result;
		}


		/// <summary>
		/// Loads through the business-layer factory, then wraps the result with Create(object).
		/// That means no defaults are applied, and PostLoad runs on the loaded state.
		/// </summary>
		internal override MODELS.SubStockItem Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			BLL_OBJS.InventoryItem bllSubStockItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create(keyInfo);
			MODELS.SubStockItem modelObj = this.Create(bllSubStockItem);
			// Runs after wrapping so that post-load work sees the fully constructed model.
			modelObj.PostLoad();
			return modelObj;
		}


		/// <summary>
		/// Provides access to a particular <see cref="Sub Stock Item">Sub Stock Item</see> element (or all of them), 
		/// or a window upon such a member or set, thereof.
		/// </summary>
		/// <returns>a list representation of <see cref="Sub Stock Item"/></returns>
		public Collections.Generic.EntityList<MODELS.SubStockItem> List()
		{
			AssertOpenCompany();
			// The list is scoped to the company. GetImplicitFilters limits its rows to sub stock
			// items.
			return new Collections.Generic.EntityList<MODELS.SubStockItem>(this.MyCompany);
		}
		#endregion Load and List support


		/// <summary>
		/// This is not a typical pass-through call on the BLL, we're hooking up things inside 
		/// the client class as part of creation.
		/// </summary>
		protected override void InitializeEntity(MODELS.SubStockItem entity)
		{
			base.InitializeEntity(entity);
			// Runs after the base initialization. This tag is what the implicit filter in
			// GetImplicitFilters matches on.
			entity.Classification = DATA_TYPES.InventoryItemType.SubStockItem;
		}


		internal override FilterExpression GetImplicitFilters()
		{
			// Added to every query from this factory so that other item types stored in the same
			// business-layer table are excluded.
			return FilterExpression.Equal(FilterExpression.Property("SubStockItem.Classification"),
				FilterExpression.Constant(DATA_TYPES.InventoryItemType.SubStockItem));
		}
	}
}
