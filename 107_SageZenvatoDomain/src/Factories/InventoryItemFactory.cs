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
	/// A factory for subclasses of <see cref="MODELS.InventoryItem">Inventory Item</see> models.
	/// </summary>
	public class InventoryItemFactory : EntityFactoryBase<MODELS.InventoryItem>, ISupportsFilters
	{
		//------------------------------------------------------------------
		// Constructor for classes in this namespace.

		internal InventoryItemFactory(CompanyContext owningContext) : base(owningContext) { }

		#region EntityFactoryBase<InventoryItem> support
		/// <summary>
		/// The base type cannot be created directly. Use Create(InventoryItemType) so that a
		/// concrete subtype factory does the work.
		/// </summary>
		public override MODELS.InventoryItem Create()
		{
			throw new NotImplementedException("Create not allowed for base InventoryItem class");
		}


		/// <summary>
		/// Rejects anything that is not a business-layer inventory item, null included, with
		/// ArgumentException.
		/// </summary>
		public override MODELS.InventoryItem Create(object initializingData)
		{
			// note initializingData instance check
			if (initializingData is BLL_OBJS.InventoryItem)
			{
				// Hands off to the subtype factory picked by the business object's Class value.
				return this.WrapBOItem(initializingData as BLL_OBJS.InventoryItem);
			}
			else
			{
				throw new ArgumentException("InventoryItemFactory Create method called with invalid initializingData");
			}
		}

		/// <summary>
		/// Delegates to the matching subtype factory, then sets Classification again to the
		/// requested value. Every case in the switch must assign result before that line runs.
		/// </summary>
		public MODELS.InventoryItem Create(Sage.Zenvato.DataTypes.InventoryItemType itemClass)
		{
			MODELS.InventoryItem result = null;
			// switch on itemClass
			switch (itemClass)
			{
				case DATA_TYPES.InventoryItemType.ActivityItem:
					result = this.MyCompany.Factories.ActivityItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.Assembly:
					result = this.MyCompany.Factories.AssemblyItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.ChargeItem:
					result = this.MyCompany.Factories.ChargeItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.DescOnly:
					result = this.MyCompany.Factories.DescriptionOnlyItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.ItemOnly:
					result = this.MyCompany.Factories.NonStockItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.Labor:
					result = this.MyCompany.Factories.LaborItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.MasterStockItem:
					result = this.MyCompany.Factories.MasterStockItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.SerializedAssembly:
					result = this.MyCompany.Factories.SerializedAssemblyItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.SerializedStockItem:
					result = this.MyCompany.Factories.SerializedStockItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.Service:
					result = this.MyCompany.Factories.ServiceItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.StockItem:
					result = this.MyCompany.Factories.StockItemFactory.Create();
					break;
				case DATA_TYPES.InventoryItemType.SubStockItem:
					result = this.MyCompany.Factories.SubStockItemFactory.Create();
					break;
			}
			// Set the class as instructed.
			result.Classification = itemClass;
			return result;
		}


		/// <summary>
		/// Picks the subtype wrapper from boItem.Class. Each enum value maps to the factory of the
		/// same name.
		/// </summary>
		private MODELS.InventoryItem WrapBOItem(BLL_OBJS.InventoryItem boItem)
		{
			// note boItem switch (values correspond to wrapper subtype names)
			switch (boItem.Class)
			{
				case DATA_TYPES.InventoryItemType.ActivityItem:
					return this.MyCompany.Factories.ActivityItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.Assembly:
					return this.MyCompany.Factories.AssemblyItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.ChargeItem:
					return this.MyCompany.Factories.ChargeItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.DescOnly:
					return this.MyCompany.Factories.DescriptionOnlyItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.ItemOnly:
					return this.MyCompany.Factories.NonStockItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.Labor:
					return this.MyCompany.Factories.LaborItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.MasterStockItem:
					return this.MyCompany.Factories.MasterStockItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.SerializedAssembly:
					return this.MyCompany.Factories.SerializedAssemblyItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.SerializedStockItem:
					return this.MyCompany.Factories.SerializedStockItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.Service:
					return this.MyCompany.Factories.ServiceItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.StockItem:
					return this.MyCompany.Factories.StockItemFactory.Create(boItem);
				case DATA_TYPES.InventoryItemType.SubStockItem:
					return this.MyCompany.Factories.SubStockItemFactory.Create(boItem);
			}
			// Returns null when Class matches none of the listed types. Callers of Load and
			// Create(object) then get null instead of an exception.
			return null;
		}

		#endregion EntityFactoryBase<InventoryItem> support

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
			// Splits the path into its root element, which names the item class, and the child
			// element, which goes to that class's mapper.
			string result = String.Empty;
			string itemClass = base.GetElementFromPropertyPath(propertyPath, true);
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			// Accepts each concrete subtype name and also the base "InventoryItem" root. Any other
			// root throws.
			switch (itemClass)
			{
				case "ActivityItem":
					result = MODELS.ActivityItem.MapActivityItemPropertyPath(childElement);
					break;
				case "AssemblyItem":
					result = MODELS.AssemblyItem.MapAssemblyItemPropertyPath(childElement);
					break;
				case "ChargeItem":
					result = MODELS.ChargeItem.MapChargeItemPropertyPath(childElement);
					break;
				case "DescriptionOnlyItem":
					result = MODELS.DescriptionOnlyItem.MapDescriptionOnlyItemPropertyPath(childElement);
					break;
				case "NonStockItem":
					result = MODELS.NonStockItem.MapNonStockItemPropertyPath(childElement);
					break;
				case "LaborItem":
					result = MODELS.LaborItem.MapLaborItemPropertyPath(childElement);
					break;
				case "MasterStockItem":
					result = MODELS.MasterStockItem.MapMasterStockItemPropertyPath(childElement);
					break;
				case "SerializedAssemblyItem":
					result = MODELS.SerializedAssemblyItem.MapSerializedAssemblyItemPropertyPath(childElement);
					break;
				case "SerializedStockItem":
					result = MODELS.SerializedStockItem.MapSerializedStockItemPropertyPath(childElement);
					break;
				case "ServiceItem":
					result = MODELS.ServiceItem.MapServiceItemPropertyPath(childElement);
					break;
				case "StockItem":
					result = MODELS.StockItem.MapStockItemPropertyPath(childElement);
					break;
				case "SubStockItem":
					result = MODELS.SubStockItem.MapSubStockItemPropertyPath(childElement);
					break;
				// Paths rooted at the base class are mapped by the base model's own mapper.
				case "InventoryItem":
					result = MODELS.InventoryItem.MapInventoryItemPropertyPath(childElement);
					break;
				default:
					// Caller must have mistakenly supplied a path having a different root element.
					throw new ArgumentException("Unrecognized InventoryItem class used in property path");
			}
			return result; 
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
			// Starts from the input value, but every recognized root replaces it and every other
			// root throws, so it is never returned as is.
			object result = value;
			// Uses the same root and child split as MapPropertyPath, so both methods must accept
			// the same set of root names.
			string itemClass = base.GetElementFromPropertyPath(propertyPath, true);
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			switch (itemClass)
			{
				case "ActivityItem":
					result = MODELS.ActivityItem.TransformActivityItemPropertyValue(childElement, value);
					break;
				case "AssemblyItem":
					result = MODELS.AssemblyItem.TransformAssemblyItemPropertyValue(childElement, value);
					break;
				case "ChargeItem":
					result = MODELS.ChargeItem.TransformChargeItemPropertyValue(childElement, value);
					break;
				case "DescriptionOnlyItem":
					result = MODELS.DescriptionOnlyItem.TransformDescriptionOnlyItemPropertyValue(childElement, value);
					break;
				case "NonStockItem":
					result = MODELS.NonStockItem.TransformNonStockItemPropertyValue(childElement, value);
					break;
				case "LaborItem":
					result = MODELS.LaborItem.TransformLaborItemPropertyValue(childElement, value);
					break;
				case "MasterStockItem":
					result = MODELS.MasterStockItem.TransformMasterStockItemPropertyValue(childElement, value);
					break;
				case "SerializedAssemblyItem":
					result = MODELS.SerializedAssemblyItem.TransformSerializedAssemblyItemPropertyValue(childElement, value);
					break;
				case "SerializedStockItem":
					result = MODELS.SerializedStockItem.TransformSerializedStockItemPropertyValue(childElement, value);
					break;
				case "ServiceItem":
					result = MODELS.ServiceItem.TransformServiceItemPropertyValue(childElement, value);
					break;
				case "StockItem":
					result = MODELS.StockItem.TransformStockItemPropertyValue(childElement, value);
					break;
				case "SubStockItem":
					result = MODELS.SubStockItem.TransformSubStockItemPropertyValue(childElement, value);
					break;
				case "InventoryItem":
					result = MODELS.InventoryItem.TransformInventoryItemPropertyValue(childElement, value);
					break;
				default:
					// Caller must have mistakenly supplied a path having a different root element.
					throw new ArgumentException("Unrecognized InventoryItem class used in property path");
			}
			return result; 
		}


		/// <summary>
		/// Called during List and Find processing (only) to translate a SortExpression from the domain level to 
		/// an equivalent actionable SortExpression for the BLL.
		/// </summary>
		/// <param name="domainSort">a result-ordering property-path and orientation expressed in domain terms.</param>
		/// <returns>a result-ordering property-path and orientation expressed in BLL terms.</returns>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			string itemClass = base.GetElementFromPropertyPath(domainSort.PropertyPath, true);
			string childElement = base.GetElementFromPropertyPath(domainSort.PropertyPath, false);
			// The full path, root included, is passed here because MapPropertyPath needs the root
			// to pick the subtype mapper. An unknown root therefore throws at this point, before
			// the switch.
			string bllProp = ((ISupportsFilters)this).MapPropertyPath(domainSort.PropertyPath);
			SortExpression result = null;
			bool ascending = domainSort.IsAscending;
			switch (itemClass)
			{
				case "ActivityItem":
					result = MODELS.ActivityItem.TranslateActivityItemSorter(childElement, bllProp, ascending);
					break;
				case "AssemblyItem":
					result = MODELS.AssemblyItem.TranslateAssemblyItemSorter(childElement, bllProp, ascending);
					break;
				case "ChargeItem":
					result = MODELS.ChargeItem.TranslateChargeItemSorter(childElement, bllProp, ascending);
					break;
				case "DescriptionOnlyItem":
					result = MODELS.DescriptionOnlyItem.TranslateDescriptionOnlyItemSorter(childElement, bllProp, ascending);
					break;
				case "NonStockItem":
					result = MODELS.NonStockItem.TranslateNonStockItemSorter(childElement, bllProp, ascending);
					break;
				case "LaborItem":
					result = MODELS.LaborItem.TranslateLaborItemSorter(childElement, bllProp, ascending);
					break;
				case "MasterStockItem":
					result = MODELS.MasterStockItem.TranslateMasterStockItemSorter(childElement, bllProp, ascending);
					break;
				case "SerializedAssemblyItem":
					result = MODELS.SerializedAssemblyItem.TranslateSerializedAssemblyItemSorter(childElement, bllProp, ascending);
					break;
				case "SerializedStockItem":
					result = MODELS.SerializedStockItem.TranslateSerializedStockItemSorter(childElement, bllProp, ascending);
					break;
				case "ServiceItem":
					result = MODELS.ServiceItem.TranslateServiceItemSorter(childElement, bllProp, ascending);
					break;
				case "StockItem":
					result = MODELS.StockItem.TranslateStockItemSorter(childElement, bllProp, ascending);
					break;
				case "SubStockItem":
					result = MODELS.SubStockItem.TranslateSubStockItemSorter(childElement, bllProp, ascending);
					break;
				case "InventoryItem":
					result = MODELS.InventoryItem.TranslateInventoryItemSorter(childElement, bllProp, ascending);
					break;
				default:
					// Caller must have mistakenly supplied a path having a different root element.
					throw new ArgumentException("Unrecognized InventoryItem class used in property path");
			}
			return result;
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
			// Uses the same root and child split and the same root-name set as the other
			// translation methods.
			string itemClass = base.GetElementFromPropertyPath(propertyPath, true);
			string childElement = base.GetElementFromPropertyPath(propertyPath, false);
			FilterExpression result = null;
			switch (itemClass)
			{
				case "ActivityItem":
					result = MODELS.ActivityItem.TranslateActivityItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "AssemblyItem":
					result = MODELS.AssemblyItem.TranslateAssemblyItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "ChargeItem":
					result = MODELS.ChargeItem.TranslateChargeItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "DescriptionOnlyItem":
					result = MODELS.DescriptionOnlyItem.TranslateDescriptionOnlyItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "NonStockItem":
					result = MODELS.NonStockItem.TranslateNonStockItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "LaborItem":
					result = MODELS.LaborItem.TranslateLaborItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "MasterStockItem":
					result = MODELS.MasterStockItem.TranslateMasterStockItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "SerializedAssemblyItem":
					result = MODELS.SerializedAssemblyItem.TranslateSerializedAssemblyItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "SerializedStockItem":
					result = MODELS.SerializedStockItem.TranslateSerializedStockItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "ServiceItem":
					result = MODELS.ServiceItem.TranslateServiceItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "StockItem":
					result = MODELS.StockItem.TranslateStockItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "SubStockItem":
					result = MODELS.SubStockItem.TranslateSubStockItemPropertyFilterExpression(propExpr, childElement);
					break;
				case "InventoryItem":
					result = MODELS.InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, childElement);
					break;
				default:
					// Caller must have mistakenly supplied a path having a different root element.
					throw new ArgumentException("Unrecognized InventoryItem class used in property path");
			}
			return result;
		}
		#endregion ISupportsFilters Implementation

		#region Load and List support

		public override MODELS.InventoryItem Load(MODELS.EntityReference key)
		{
			// Unlike the subtype factories, this accepts any EntityReference without checking its
			// type.
			this.AssertOpenContext();
			return this.Load(key.AnyKey);
		}


		internal override MODELS.InventoryItem Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			// Checks the open context, not the open company as the subtype factories do.
			this.AssertOpenContext();
			// Creates an empty business object and loads it in place, then wraps it by its loaded
			// Class. No PostLoad is called on the result.
			BLL_OBJS.InventoryItem boItem = this.MyCompany.WrappedContext.Factories.InventoryItemFactory.Create();
			boItem.Load(keyInfo);
			return this.WrapBOItem(boItem);
		}


		/// <summary>
		/// Provides access to a particular <see cref="Inventory Item">Inventory Item</see> element (or all of them), 
		/// or a window upon such a member or set, thereof.
		/// </summary>
		/// <returns>a list representation of <see cref="Inventory Item"/></returns>
		public Collections.Generic.EntityList<MODELS.InventoryItem> List()
		{
			// No open-company check is made here, unlike the subtype factories' List methods.
			return new Collections.Generic.EntityList<MODELS.InventoryItem>(this.MyCompany);
		}
		#endregion Load and List support

	}
}
