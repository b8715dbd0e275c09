namespace Sage.Zenvato.Domain.Entities
{
	using System;
	using System.Collections.Generic;
	using Sage.Zenvato.BusinessLogic;
	using Sage.Zenvato.Domain.Factories;
	using Sage.Zenvato.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

	/// <summary>
	/// Represents a customer credit memo line that applies a credit to a sales invoice line.
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CustomerCreditMemoInvoiceLineFactory))]
	public class CustomerCreditMemoInvoiceLine : CustomerCreditMemoDetail, ISupportsJobs
	{
		#region fields
		private EntityReference<Job> m_job;
		#endregion

		#region internal methods
		/// <summary>
		/// Copies a given SalesInvoiceDetail to this as the line item to apply the credit to.
		/// </summary>
		/// <param name="siDetail">The SalesInvoiceDetail to copy.</param>
		internal void CopySalesInvoiceDetailToCustomerCreditMemoSalesInvoiceLine(SalesInvoiceDetail siDetail)
		{
			// The fields are copied in the order written here, so each setter sees the values
			// already copied before it. Quantity is copied as shown, so it passes through this
			// class's sign flip.
			this.AccountReference = siDetail.AccountReference;
			this.Amount = siDetail.Amount;
			this.Date = siDetail.Date;
			this.Description = siDetail.Description;
			// Only sources that support jobs provide a job; for other sources this line keeps the
			// job it already has.
			if (siDetail is Sage.Zenvato.Domain.Entities.ISupportsJobs)
			{
				this.JobReference = ((Sage.Zenvato.Domain.Entities.ISupportsJobs)siDetail).JobReference;
			}
			this.LinkJournalRowEx = siDetail.JournalRowEx;
			this.Quantity = siDetail.Quantity;
			// The row type is always set to the normal type, even when the source row is a
			// detail-only row.
			this.RowType = JrnlRowType.Normal;	// explicitly set the row type to be normal no matter if the app tree row is a 'detail only' row type
			this.StockingQuantity = siDetail.StockingQuantity;
			this.StockingUnitPrice = siDetail.StockingUnitPrice;
			this.InventoryItemReference = siDetail.InventoryItemReference;
			this.UnitOfMeasureReference = siDetail.UnitOfMeasureReference;
			this.UnitPrice = siDetail.UnitPrice;

			// set the transaction link to the SalesInvoiceDetail Line being applied to.
			this.MyEntity.LinkToAnotherTrx = siDetail.MyEntity.PostOrder;
			this.MyEntity.LinkToAnotherTrxIndex = siDetail.DistributionNumber;
		}

		/// <summary>
		/// Determines if the Credit Memo Invoice Line is related to the Sales Invoice Detail.
		/// </summary>
		/// <param name="siDetail">The sales invoice detail to check.</param>
		internal bool IsRelatedLine(SalesInvoiceDetail siDetail)
		{
			// Both parts have to match. Matching PostOrder alone only shows the line belongs to
			// the same invoice, not to the same invoice line.
			return this.MyEntity.LinkToAnotherTrx == siDetail.MyEntity.PostOrder && this.MyEntity.LinkToAnotherTrxIndex == siDetail.DistributionNumber;
		}
		#endregion

		#region public methods

		#region ctors
		/// <summary>
		/// Constructor for CustomerCreditMemoInvoiceLine
		/// </summary>
		internal CustomerCreditMemoInvoiceLine(Sage.Zenvato.Domain.CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{

		}
		#endregion

		#region Key Properties
		/// <summary>
		/// The key of the CustomerCreditMemoInvoiceLine.
		/// </summary>
		public EntityReference<CustomerCreditMemoInvoiceLine> Key
		{
			get
			{
				return (EntityReference<CustomerCreditMemoInvoiceLine>)KeyAsBaseType;
			}
		}

		/// <summary>
		/// Returns an EntityReference object that is generated from the BLLs wrapped entity.
		/// It copies the keys from the Entity over to the EntityReference's KeyInfo.
		/// </summary>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<CustomerCreditMemoInvoiceLine>(this.WrappedEntity.GetKeys());
		}
		#endregion

		#region per class helpers/methods

		/// <summary>
		/// Gets the underlying Zenvato entity that this object wraps.
		/// </summary>
		internal new Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail MyEntity
		{
			get { return (Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail)this.WrappedEntity; }
		}

		/// <summary>
		/// Gets the job for this line.
		/// </summary>
		public EntityReference<Job> JobReference
		{
			get
			{
				if (m_job == null)
				{
					// The reference is built even when JobRecordNumber is 0, so a line with no job
					// still returns a reference rather than null.
					m_job = EntityReference.Create<Job>(new KeyInfo<int>(this.MyEntity.JobRecordNumber));
				}
				return m_job;
			}
			set
			{
				// The job setter works like the base class reference setters: it compares
				// references, accepts only an int key, stores 0 for null or empty, and caches the
				// value as given.
				if (JobReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						// A non-empty job reference without an int key throws before anything is
						// stored.
						KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
						if (null != key)
						{
							this.MyEntity.JobRecordNumber = key.Key;
						}
						else
						{
							throw new RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						this.MyEntity.JobRecordNumber = 0;
					}
					m_job = value;
					PostPropertySet("JobReference", value);
				}
			}
		}



		/// <summary>
		/// Detaches the local object from its underlying datasource.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// The job cache is cleared before the base detach, which then clears the inherited
			// caches.
			m_job = null;

			base.DetachFromDataSource();
		}
		#endregion


		#region wrapped entity mapping/translation stuff

		/// <summary>
		/// Maps the CustomerCreditMemoInvoiceLine property path to the corresponding CustomerCreditMemoDetail property.
		/// </summary>
		internal static string MapCustomerCreditMemoInvoiceLinePropertyPath(string propertyPath)
		{
			string shadowPropertyPath = string.Empty;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				case "Key":
					// Key is mapped here again so it resolves to GUID for this type without going
					// through the base switch.
					shadowPropertyPath = "GUID";
					break;
				case "JobReference":
					shadowPropertyPath = "JobRecordNumber";
					break;
				default:
					// All other names go to the CustomerCreditMemoDetail mapping, which applies
					// the Quantity and SalesTaxType conversions and then falls back to
					// AccountingInvoiceDetail.
					shadowPropertyPath = CustomerCreditMemoDetail.MapCustomerCreditMemoDetailPropertyPath(propertyPath);
					break;
			}

			return shadowPropertyPath;
		}

		/// <summary>
		/// Maps the CustomerCreditMemoInvoiceLine property value to the corresponding CustomerCreditMemoDetail property value.
		/// </summary>
		internal static object TransformCustomerCreditMemoInvoiceLinePropertyValue(string propertyPath, object value)
		{
			object shadowPropertyValue = value;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				case "Key":
					// A Key filter has to use this subclass's reference type. An
					// EntityReference<CustomerCreditMemoDetail> throws here.
					if (value is EntityReference<CustomerCreditMemoInvoiceLine>)
					{
						var referenceInfo = ((EntityReference<CustomerCreditMemoInvoiceLine>)(value)).GetKey<KeyInfo<Guid>>();

						if (null != referenceInfo)
						{
							shadowPropertyValue = referenceInfo.Key;
						}
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				case "JobReference":
					if (value is EntityReference<Job>)
					{
						var referenceInfo = ((EntityReference<Job>)(value)).GetKey<KeyInfo<int>>();

						if (null != referenceInfo)
						{
							shadowPropertyValue = referenceInfo.Key;
						}
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				default:
					shadowPropertyValue = CustomerCreditMemoDetail.TransformCustomerCreditMemoDetailPropertyValue(propertyPath, value);
					break;
			}

			return shadowPropertyValue;
		}

		/// <summary>
		/// Translates a PropertyFilterExpression from the outside into a shadow PropertyFilterExpression.
		/// </summary>
		internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslateCustomerCreditMemoInvoiceLinePropertyFilterExpression(
			Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, string propertyPath)
		{
			Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression mappedFilter = null;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				case "Key":
					mappedFilter = propExpr;
					break;
				case "JobReference":
					mappedFilter = propExpr;
					break;
				default:
					// Quantity falls through to the base translation, so its negation still
					// applies to this subclass.
					mappedFilter = CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailPropertyFilterExpression(propExpr, propertyPath);
					break;
			}

			return mappedFilter;
		}

		/// <summary>
		/// Translates a sorter from the outside into a shadow sorter.
		/// </summary>
		internal static SortExpression TranslateCustomerCreditMemoInvoiceLineSorter(
			string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression mappedSorter = null;

			string domainPropertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);

			switch (domainPropertyName)
			{
				case "Key":
					if (isAscending)
					{
						mappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						mappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "JobReference":
					if (isAscending)
					{
						mappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						mappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				default:
					// The reversed Quantity sort is also inherited through this fallback.
					mappedSorter = CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}

			return mappedSorter;
		}

		/// <summary>
		/// Gets the domain property name from a wrapped (Zenvato) property name.
		/// </summary>
		/// <param name="wrappedPropertyName">A wrapped (Zenvato) property name.</param>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string propertyName = string.Empty;

			// This class's static dictionary only holds JobRecordNumber; every other wrapped name
			// is resolved by the base class's own dictionary.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
			{
				propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}
			return propertyName;
		}

        /// <summary>
        /// Wrapped Property Dictionary that maps the Wrapped Property Name to the corresponding domain object property name.
        /// This dictionary is used to validate reverse mapped Wrapped Properties directly as BLL as those Wrapped Properties
        /// do not need to be exposed to the end users.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
	        {"JobRecordNumber", "JobReference"}
        };
		
		/// <summary>
		/// Internal method to check if an individual property exists on the object.
		/// </summary>
		/// <param name="propertyName">Name of the property to check.</param>
		internal static bool DoesCustomerCreditMemoInvoiceLinePropertyExist(string propertyName)
		{
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || CustomerCreditMemoDetail.DoesCustomerCreditMemoDetailPropertyExist(propertyName);
		}
		#endregion
		#endregion
	}
}
