namespace Sage.Zenvato.Domain.Entities
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using Sage.Zenvato.DataTypes;
	using Sage.Zenvato.BusinessLogic;
	using Sage.Zenvato.Domain.Exceptions;
	using Sage.Zenvato.Domain.Factories;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
	using CompanyContext = Sage.Zenvato.Domain.CompanyContext;

	/// <summary>
	/// Represents a single line of detail within a CustomerCreditMemo on a customer credit memo
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.CustomerCreditMemoDetailFactory))]
	public class CustomerCreditMemoDetail : AccountingInvoiceDetail, ISalesTaxableLine
	{
		#region fields

		private EntityReference<SalesInvoiceDetail> m_salesInvoiceDetailReference;
		private EntityReference<SalesInvoice> m_salesInvoiceReference;
		private EntityReference<SalesTaxAgency> m_salesTaxAgency;
		private EntityReference<CustomerCreditMemo> m_parentTransactionReference;
		#endregion

		#region public properties

		/// <summary>
		/// Gets the "signed" amount of the line. This should be a negative number.
		/// </summary>
		decimal ISalesTaxableLine.AmountForTax
		{
			get
			{
				return this.Amount;
			}
		}
		/// <summary>
		/// Returns the SalesTaxType
		/// </summary>
		int ISalesTaxableLine.SalesTaxType
		{
			get
			{
				return this.SalesTaxType;
			}
		}
		#endregion


		#region Public Properties
		/// <summary>
		/// Gets or sets the quantity.  This is a signed number.
		/// </summary>
		public decimal Quantity
		{
			get
			{
				// The stored quantity has the opposite sign to the one shown, so a stored 3 reads
				// here as -3.
				return -this.MyEntity.Quantity;
			}
			set
			{
				if (this.Quantity != value)
				{
					// The sign is flipped back before storing, so setting -3 stores 3; the check
					// above compares shown values, so a repeated set stores nothing and raises no
					// notification.
					this.MyEntity.Quantity = -value;
					PostPropertySet("Quantity", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Sales Tax Type of the CustomerCreditMemo
		/// </summary>
		public int SalesTaxType
		{
			// The stored tax type is one lower than the shown value, so a stored 0 reads as 1 and
			// a stored 4 reads as 5.
			get { return Convert.ToInt32(this.MyEntity.SalesTaxType + 1); }
			set
			{
				if (this.SalesTaxType != value)
				{
					// Setting a value below 1 makes value - 1 negative, and Convert.ToUInt32
					// throws OverflowException for that before anything is stored; a value of 3
					// stores 2.
					this.MyEntity.SalesTaxType = Convert.ToUInt32(value - 1);
					PostPropertySet("SalesTaxType", value);
				}
			}
		}

		/// <summary>
		/// Gets the SalesInvoiceDetail associated with the line item (this only applies when the line is a positive quantity).
		/// </summary>
		public EntityReference<SalesInvoiceDetail> SalesInvoiceDetailReference
		{
			get
			{
				// Transactions created through this objects API have a JournalExType that
				// prevents CreditMemo lines from being tied to SalesInvoice lines.  While this
				// property will still return a value, no referenced lines will exist.
				if (m_salesInvoiceDetailReference == null)
				{
					// A reference is built only when the linked row is marked as a sales invoice
					// detail; otherwise this stays null and the check runs again on every read.
					if (this.MyEntity.AnotherTrxJournalExType == JournalExType.SalesInvoiceEx)
					{
						// The result is cached until DetachFromDataSource clears it, so later
						// changes to the linked key are not seen through this property.
						m_salesInvoiceDetailReference = EntityReference.Create<SalesInvoiceDetail>(this.MyEntity.AnotherTrxDetailKey);
					}
				}
				return m_salesInvoiceDetailReference;
			}
		}
		#endregion

		#region public methods

		#region ctors
		/// <summary>
		/// Internal ctor that is called from the factory.
		/// </summary>
		/// <param name="owningContext">The CompanyContext object that owns this domain object.</param>
		/// <param name="zenvatoEntity">The zenvato entity represented by this domain object.</param>
		internal CustomerCreditMemoDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{

		}
		#endregion


		#region Key Properties
		/// <summary>
		/// The key of the CustomerCreditMemoDetail.
		/// </summary>
		public EntityReference<CustomerCreditMemoDetail> Key
		{
			get
			{
				return (EntityReference<CustomerCreditMemoDetail>)KeyAsBaseType;
			}
		}


		/// <summary>
		/// Returns an EntityReference object that is generated from the BLLs wrapped entity.
		/// It copies the keys from the Entity over to the EntityReference's KeyInfo.
		/// </summary>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			// The key is rebuilt from the wrapped entity's own keys.
			return EntityReference.Create<CustomerCreditMemoDetail>(this.WrappedEntity.GetKeys());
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
		/// Gets the reference to the transaction this detail item belongs to.
		/// </summary>
		public EntityReference<CustomerCreditMemo> ParentTransactionReference
		{
			get
			{
				if (m_parentTransactionReference == null)
				{
					// A line with no parent gets a reference built from
					// TransactionReference.AnyKey.
					if (Parent != null)
					{
						// If the parent's key is not an EntityReference<CustomerCreditMemo>, the
						// "as" cast yields null, the field stays null and this lookup runs again
						// on the next read.
						m_parentTransactionReference = Parent.Key as EntityReference<CustomerCreditMemo>;
					}
					else
					{
						m_parentTransactionReference = EntityReference.Create<CustomerCreditMemo>(TransactionReference.AnyKey);
					}
				}
				return m_parentTransactionReference;
			}
		}

		/// <summary>
		/// Gets or sets the retainage percent rate for the transaction detail. Will only exist if the parent
		/// JournalRowEx is of type SalesInvoiceDetail.
		/// </summary>
		public decimal RetainagePercent
		{
			get { return this.MyEntity.RetainagePercent; }
			set
			{
				try
				{
					// Any failure from the business layer, including its validation, is rethrown
					// as a domain exception through ExceptionTranslator.
					if (this.RetainagePercent != value)
					{
						this.MyEntity.RetainagePercent = value;
						PostPropertySet("RetainagePercent", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the SalesInvoice associated with the line item.
		/// </summary>
		public EntityReference<SalesInvoice> SalesInvoiceReference
		{
			get
			{
				if (m_salesInvoiceReference == null)
				{
					// The reference is built even when LinkToAnotherTrx is 0, so a line with no
					// linked invoice still returns a reference rather than null.
					m_salesInvoiceReference = EntityReference.Create<SalesInvoice>(new KeyInfo<int>(this.MyEntity.LinkToAnotherTrx));
				}
				// Transactions created through this objects API have a JournalExType that
				// prevents CreditMemo lines from being tied to SalesInvoice lines.  While this
				// property will still return a value, it will not return Sales Invoice Lines.
				return m_salesInvoiceReference;
			}
			set
			{
				// This compares references, not keys, so a new reference to the same invoice still
				// writes the key and raises a notification.
				if (SalesInvoiceReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
						// A non-empty reference whose key is not a single int key is rejected with
						// RecordNotFoundException, and neither the entity nor the cache is
						// changed.
						if (null != key)
						{
							this.MyEntity.LinkToAnotherTrx = key.Key;
						}
						else
						{
							throw new RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// Null and empty references both clear the link by storing 0.
						this.MyEntity.LinkToAnotherTrx = 0;
					}
					// The value passed in is cached as given, so a later read returns that same
					// reference instead of one rebuilt from LinkToAnotherTrx.
					m_salesInvoiceReference = value;
					PostPropertySet("SalesInvoiceReference", value);
				}
			}
		}


		/// <summary>
		/// Gets or sets the tax authority code of the tax agency for the transaction detail.
		/// </summary>
		public EntityReference<SalesTaxAgency> SalesTaxAgencyReference
		{
			get
			{
				if (m_salesTaxAgency == null)
				{
					m_salesTaxAgency = EntityReference.Create<SalesTaxAgency>(new KeyInfo<string>(this.MyEntity.TaxAuthorityCode));
				}
				return m_salesTaxAgency;
			}
			set
			{
				// This uses the same pattern as SalesInvoiceReference: it compares references,
				// accepts only a string key, stores string.Empty for null or empty, and caches the
				// value as given.
				if (SalesTaxAgencyReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<string> key = value.GetKey<KeyInfo<string>>();
						if (null != key)
						{
							this.MyEntity.TaxAuthorityCode = key.Key;
						}
						else
						{
							throw new RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						this.MyEntity.TaxAuthorityCode = string.Empty;
					}
					m_salesTaxAgency = value;
					PostPropertySet("SalesTaxAgencyReference", value);
				}
			}
		}



		/// <summary>
		/// Detaches the local object from its underlying datasource.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// The cached references are cleared first so that the next read rebuilds them from the
			// entity once it is attached again.
			m_salesInvoiceDetailReference = null;
			m_salesInvoiceReference = null;
			m_salesTaxAgency = null;
			m_parentTransactionReference = null;

			base.DetachFromDataSource();
		}
		#endregion


		#region wrapped entity mapping/translation stuff

		/// <summary>
		/// Maps the CustomerCreditMemoDetail property path to the corresponding CustomerCreditMemoDetail property.
		/// </summary>
		internal static string MapCustomerCreditMemoDetailPropertyPath(string propertyPath)
		{
			// Names not listed here go to the base mapping in AccountingInvoiceDetail.
			// SalesInvoiceDetailReference is not listed, so it is resolved there too.
			string shadowPropertyPath = string.Empty;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				// The domain Key maps to the entity's GUID field, which is why Key values are
				// turned into a Guid when values are transformed.
				case "Key":
					shadowPropertyPath = "GUID";
					break;
				case "RetainagePercent":
					shadowPropertyPath = "RetainagePercent";
					break;
				case "SalesInvoiceReference":
					shadowPropertyPath = "LinkToAnotherTrx";
					break;
				case "SalesTaxAgencyReference":
					shadowPropertyPath = "TaxAuthorityCode";
					break;
				case "SalesTaxType":
					shadowPropertyPath = "SalesTaxType";
					break;
				default:
					shadowPropertyPath = AccountingInvoiceDetail.MapAccountingInvoiceDetailPropertyPath(propertyPath);
					break;
			}

			return shadowPropertyPath;
		}

		/// <summary>
		/// Maps the CustomerCreditMemoDetail property value to the corresponding CustomerCreditMemoDetail property value.
		/// </summary>
		internal static object TransformCustomerCreditMemoDetailPropertyValue(string propertyPath, object value)
		{
			object shadowPropertyValue = value;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				case "Key":
					// For reference properties only EntityReference values are accepted; anything
					// else throws. A reference of the right type whose key has another shape is
					// passed through unchanged.
					if (value is EntityReference<CustomerCreditMemoDetail>)
					{
						var referenceInfo = ((EntityReference<CustomerCreditMemoDetail>)(value)).GetKey<KeyInfo<Guid>>();

						if (null != referenceInfo)
						{
							shadowPropertyValue = referenceInfo.Key;
						}
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				case "SalesInvoiceDetailReference":
					if (value is EntityReference<SalesInvoiceDetail>)
					{
						// The detail reference holds a three-part key, and only its Key member is
						// used as the filter value.
						var referenceInfo = ((EntityReference<SalesInvoiceDetail>)(value)).GetKey<KeyInfo<int, uint, uint>>();

						if (null != referenceInfo)
						{
							shadowPropertyValue = referenceInfo.Key;
						}
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				case "SalesInvoiceReference":
					if (value is EntityReference<SalesInvoice>)
					{
						var referenceInfo = ((EntityReference<SalesInvoice>)(value)).GetKey<KeyInfo<int>>();

						if (null != referenceInfo)
						{
							shadowPropertyValue = referenceInfo.Key;
						}
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				case "SalesTaxAgencyReference":
					if (value is EntityReference<SalesTaxAgency>)
					{
						var referenceInfo = ((EntityReference<SalesTaxAgency>)(value)).GetKey<KeyInfo<string>>();

						if (null != referenceInfo)
						{
							shadowPropertyValue = referenceInfo.Key;
						}
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				case "SalesTaxType":
					// The exposed number is one higher than the stored unsigned value.
					if (value != null)
					{
						shadowPropertyValue = Convert.ToUInt32(Convert.ToInt32(value) - 1);
					}
					break;
				default:
					shadowPropertyValue = AccountingInvoiceDetail.TransformAccountingInvoiceDetailPropertyValue(propertyPath, value);
					break;
			}

			return shadowPropertyValue;
		}

		/// <summary>
		/// Translates a PropertyFilterExpression from the outside into a shadow PropertyFilterExpression.
		/// </summary>
		internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslateCustomerCreditMemoDetailPropertyFilterExpression(
			Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, string propertyPath)
		{
			Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression mappedFilter = null;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				case "Key":
					// The other properties listed here store the same value they show, so their
					// filters are passed on unchanged.
					mappedFilter = propExpr;
					break;
				case "Quantity":
					// Quantity is stored with the opposite sign, so its filter is negated too. A
					// filter Quantity > 2 has to match a stored quantity below -2.
					mappedFilter = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression.NegatedProperty(propExpr);
					break;
				case "RetainagePercent":
					mappedFilter = propExpr;
					break;
				case "SalesInvoiceReference":
					mappedFilter = propExpr;
					break;
				case "SalesTaxAgencyReference":
					mappedFilter = propExpr;
					break;
				case "SalesTaxType":
					mappedFilter = propExpr;
					break;
				default:
					mappedFilter = AccountingInvoiceDetail.TranslateAccountingInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
					break;
			}

			return mappedFilter;
		}

		/// <summary>
		/// Translates a sorter from the outside into a shadow sorter.
		/// </summary>
		internal static SortExpression TranslateCustomerCreditMemoDetailSorter(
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
				// Because of the sign flip, ascending shown quantity is descending stored
				// quantity. Shown values -1, -5 and 3 are stored as 1, 5 and -3, and sorting the
				// stored values descending gives them in shown order -5, -1, 3.
				case "Quantity":	// negated to account for presentation negation
					if (isAscending)
					{
						mappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					}
					else
					{
						mappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					}
					break;
				case "RetainagePercent":
					if (isAscending)
					{
						mappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						mappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "SalesInvoiceReference":
					if (isAscending)
					{
						mappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						mappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "SalesTaxAgencyReference":
					if (isAscending)
					{
						mappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						mappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "SalesTaxType":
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
					mappedSorter = AccountingInvoiceDetail.TranslateAccountingInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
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

			// The lookup is by key, which is the wrapped field name; only names not found fall
			// back to the base class.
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
	        {"RetainagePercent", "RetainagePercent"},
	        {"AnotherTrxDetailKey", "SalesInvoiceDetailReference"},
	        {"LinkToAnotherTrx", "SalesInvoiceReference"},
	        {"TaxAuthorityCode", "SalesTaxAgencyReference"},
	        {"SalesTaxType", "SalesTaxType"}
        };
		
		/// <summary>
		/// Internal method to check if an individual property exists on the object.
		/// </summary>
		/// <param name="propertyName">Name of the property to check.</param>
		internal static bool DoesCustomerCreditMemoDetailPropertyExist(string propertyName)
		{
			// Existence is checked against the dictionary values, which are the domain property
			// names, and not against the wrapped field names used as keys.
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || AccountingInvoiceDetail.DoesAccountingInvoiceDetailPropertyExist(propertyName);
		}
		#endregion
		#endregion
	}
}
