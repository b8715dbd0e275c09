/*
 * Wraps a business-layer purchase invoice detail record as a domain purchases line, and exposes
 * the record's integer job record number as a Job entity reference. JobReference builds that
 * reference lazily from the record. When it is set, it writes the job key back to the record and
 * then raises the property-set notification. DetachFromDataSource drops the cached reference so
 * that it is rebuilt later. The static mapping methods turn domain property paths, filter values,
 * filter expressions and sort orders into business-layer terms: they handle Key and JobReference
 * here and pass every other name to the base detail class.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using pvt = Sage.Zenvato;
using pvtbll = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass,
		typeof(pvtbll.PurchaseInvoiceDetail))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, 
		typeof(pvt.Domain.Factories.PurchaseInvoicePurchasesLineFactory))]
	public class PurchaseInvoicePurchasesLine : PurchaseInvoiceDetail, ISupportsJobs
	{
		/// <summary>
		/// Cached job reference. Null means it has not been built yet, or was cleared by detaching
		/// or by assigning null, so the getter rebuilds it from JobRecordNumber.
		/// </summary>
		private EntityReference<Job> m_job;

		#region Constructor

		internal PurchaseInvoicePurchasesLine(CompanyContext owningContext, pvtbll.PurchaseInvoiceDetail zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}
		#endregion // Constructor

		#region Properties

		public new EntityReference<PurchaseInvoicePurchasesLine> Key
		{
			// Casting through object lets the compiler accept the conversion from the base key to
			// this generic reference type; the check happens at runtime and throws
			// InvalidCastException if the stored key is of another type.
			get	{ return (EntityReference<PurchaseInvoicePurchasesLine>)(object)base.KeyAsBaseType; }
		}
		
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<PurchaseInvoicePurchasesLine>(WrappedEntity.GetKeys());
		}

		internal new pvtbll.PurchaseInvoiceDetail MyEntity
		{
			get { return (pvtbll.PurchaseInvoiceDetail)(object)base.WrappedEntity; }
		}
		
		public EntityReference<Job> JobReference
		{
			get
			{
				if (m_job == null)
				{
                    // A record number of 42 yields a reference whose integer key is 42; a record
                    // number of 0 still yields a reference, built from key 0.
                    m_job = EntityReference.Create<Job>(new KeyInfo<Int32>(MyEntity.JobRecordNumber));
				}
							
				return m_job;
			}
			set
			{
				// Reading JobReference here builds the cache first if needed; when the new value
				// compares equal, the record is left untouched and no notification is raised.
				if (JobReference != value)
				{
					// Set the Job entity attribute
					if (value != null && !value.IsEmpty)
					{
                        // A non-empty reference must carry an integer key; any other key form
                        // cannot be stored in JobRecordNumber and is reported as a missing record.
                        KeyInfo<Int32> key = value.GetKey<KeyInfo<Int32>>();
						if (key != null)
						{
                            MyEntity.JobRecordNumber = key.Key;
						}
						else
						{
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						// Null or empty references clear the job by storing 0, and because the
						// cache then holds null, the next read rebuilds a reference from key 0.
						MyEntity.JobRecordNumber = 0;
					}

					m_job = value;
					// The cache and the notification are updated only after the record, so
					// listeners see the record already holding the new job number.
					PostPropertySet("JobReference", value);
				}
			}
		}
		
		protected override void DetachFromDataSource()
		{
		    // Clearing the cache forces the next JobReference read to rebuild from the record
		    // instead of returning a reference built from earlier data.
		    m_job = null;
			base.DetachFromDataSource();
		}		

		#endregion // Properties
		
		#region Mapping Methods

		/// <summary>
		/// Key maps to the record's GUID and JobReference to JobRecordNumber; any other name, such
		/// as an inherited detail property, is resolved by the base detail mapping.
		/// </summary>
		internal static String MapPurchaseInvoicePurchasesLinePropertyPath(String propertyPath)
		{
			String bllPropertyPath = String.Empty;

			switch(GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					bllPropertyPath = nameof(pvtbll.PurchaseInvoiceDetail.GUID);
					break;
				case "JobReference":
					bllPropertyPath = nameof(pvtbll.PurchaseInvoiceDetail.JobRecordNumber);
					break;
				default:
					bllPropertyPath = pvt.Domain.Entities.PurchaseInvoiceDetail.MapPurchaseInvoiceDetailPropertyPath(propertyPath);
					break;
			}

			return bllPropertyPath;
		}

		internal static object TransformPurchaseInvoicePurchasesLinePropertyValue(String propertyPath, object value)
		{
			// Starts as the caller's value, so when the reference holds no key of the expected
			// form, the reference itself is returned unchanged.
			object newValue = value;
			String propertyName = GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				case "Key":
                    // Wrap line key and transform
					if (value is EntityReference<PurchaseInvoicePurchasesLine>)
					{
                        // A line key is unwrapped to its Guid, matching the GUID property that Key
                        // maps to.
                        KeyInfo<Guid> key = (value as EntityReference<PurchaseInvoicePurchasesLine>).GetKey<KeyInfo<Guid>>();

						if (key != null)
						{
							newValue = key.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				case "JobReference":
                    // Wrap job key and transform
					if (value is EntityReference<Job>)
					{
                        // For example, a job reference with key 42 becomes the plain integer 42,
                        // to be compared against JobRecordNumber.
                        KeyInfo<Int32> key = (value as EntityReference<Job>).GetKey<KeyInfo<Int32>>();
						
						if (key != null)
						{
							newValue = key.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				default:
					newValue = pvt.Domain.Entities.PurchaseInvoiceDetail.TransformPurchaseInvoiceDetailPropertyValue(propertyPath, value);
					break;
			}

			return newValue;
		}

		internal static FilterExpression TranslatePurchaseInvoicePurchasesLinePropertyFilterExpression(PropertyFilterExpression propExpr, String propertyPath)
		{
			FilterExpression filterExpr = null;

			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					// Key and JobReference expressions are returned exactly as given; only other
					// names are rewritten by the base detail class.
					filterExpr = propExpr;
					break;
				case "JobReference":
					filterExpr = propExpr;
					break;
				default:
					filterExpr = pvt.Domain.Entities.PurchaseInvoiceDetail.TranslatePurchaseInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
					break;
			}

			return filterExpr;
		}

		internal static SortExpression TranslatePurchaseInvoicePurchasesLineSorter(String domainPropertyPath, String bllPropertyPath, 
			bool isAscending)
		{
			SortExpression sortExpression = null;

			switch(GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				case "Key":
					// domainPropertyPath only selects the case; the sort itself is built on
					// bllPropertyPath exactly as passed in.
					sortExpression = (isAscending) ? 
                        SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "JobReference":
					sortExpression = (isAscending) ? 
                        SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
					break;
				default:
					sortExpression = pvt.Domain.Entities.PurchaseInvoiceDetail.TranslatePurchaseInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}

			return sortExpression;
		}
		
		internal override String GetPropertyFromWrappedProperty(String wrappedPropertyName)
		{
			String propertyName = String.Empty;

			// Only JobRecordNumber is listed locally, mapping to JobReference; every other wrapped
			// name is looked up by the base class.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
			{
				// The property doesn't exist in our list, so call the base class to search its list
				propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			return propertyName;
		}
		
		internal static bool DoesPurchaseInvoicePurchasesLinePropertyExist(string propertyName)
		{
			// The check searches the dictionary's values, so it matches exposed names such as
			// JobReference, not wrapped names; Key is not listed and counts only if the base
			// detail check knows it.
			if (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || 
				(pvt.Domain.Entities.PurchaseInvoiceDetail.DoesPurchaseInvoiceDetailPropertyExist(propertyName)))
			{
				return true;
			}
			else
			{
				return false;
			}
		}		
		#endregion
		
		// This dictionary maps the property name that exists on the wrapped class to the property name that we expose on
		// this class.
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String, String>()
		{
			{ nameof(pvtbll.PurchaseInvoiceDetail.JobRecordNumber), "JobReference" }
		};
	}
}
